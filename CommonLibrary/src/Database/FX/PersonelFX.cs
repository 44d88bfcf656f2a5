/*
 * Loads the staff table into a dictionary keyed by UserIDNumber. GetPersonelTable builds an
 * unexecuted query on a new data context set to read uncommitted. GetPersonelToDictinary orders
 * that query and runs it when the dictionary is built.
 */
using CommonLibrary.Database.Logic;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace CommonLibrary.Database.FX
{
    public class PersonelFX
    {
        public static IQueryable<PERSONEL> GetPersonelTable(IDbConnection conn)
        {
            var DB = new DataClassesMeldevioDataContext(conn);
            // Under read uncommitted, the later read can see changes that other transactions have
            // not yet committed.
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var personelTable = from re in DB.PERSONELs
                               select re;
            return personelTable;
        }
        public static Dictionary<int, PERSONEL> GetPersonelToDictinary(IDbConnection conn)
        {
            IQueryable<PERSONEL> personelResults = GetPersonelTable(conn);

            var personelTable = from re in personelResults
                                    orderby re.UserIDNumber
                                    select re;

            // ToDictionary throws if two staff rows share a UserIDNumber.
            return personelTable.ToDictionary(pe => pe.UserIDNumber);
        }
    }
}
