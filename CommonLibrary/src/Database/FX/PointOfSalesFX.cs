/*
 * Loads the point-of-sale table into a dictionary keyed by the short NUMBER column.
 * GetPointOfSaleTable returns a deferred query on a new data context whose session was set to read
 * uncommitted. GetPointOfSalesToDictinary orders that query by NUMBER and executes it through
 * ToDictionary.
 */
using CommonLibrary.Database.Logic;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace CommonLibrary.Database.FX
{
    public class PointOfSalesFX
    {
        public static IQueryable<POINTOFSALE> GetPointOfSaleTable(IDbConnection conn)
        {
            var DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var pointOfSaleTable = from re in DB.POINTOFSALEs
                                  select re;

            // Nothing has been read yet. The query runs on the context created here when the
            // caller enumerates it.
            return pointOfSaleTable;
        }
        public static Dictionary<short, POINTOFSALE> GetPointOfSalesToDictinary(IDbConnection conn)
        {
            IQueryable<POINTOFSALE> pointOfSalesResults = GetPointOfSaleTable(conn);

            var pointOfSalesTable = from re in pointOfSalesResults
                                    orderby re.NUMBER
                                    select re;

            // Keyed by NUMBER; a duplicate NUMBER throws while the dictionary is built.
            return pointOfSalesTable.ToDictionary(ps => ps.NUMBER);
        }
    }
}
