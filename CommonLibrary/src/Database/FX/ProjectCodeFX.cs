/*
 * Loads project codes into a dictionary keyed by PK_ProjectCode. GetProjectCodeTable creates a
 * data context on the given connection, switches it to read uncommitted and returns an unexecuted
 * query. GetProjectCodeToDictinary orders that query and runs it when building the dictionary.
 */
using CommonLibrary.Database.Logic;

using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace CommonLibrary.Database.FX
{
    public class ProjectCodeFX
    {
        public static IQueryable<ProjectCode> GetProjectCodeTable(IDbConnection conn)
        {
            var DB = new DataClassesMeldevioDataContext(conn);
            // With read uncommitted, the read may include rows that other transactions have not
            // committed.
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var projectCodeTable = from re in DB.ProjectCodes
                               select re;
            return projectCodeTable;
        }
        public static Dictionary<short, ProjectCode> GetProjectCodeToDictinary(IDbConnection conn)
        {
            IQueryable<ProjectCode> projectCodeResults = GetProjectCodeTable(conn);

            var projectCodeTable = from re in projectCodeResults
                                    orderby re.PK_ProjectCode
                                    select re;

            // Throws on a duplicate PK_ProjectCode.
            return projectCodeTable.ToDictionary(se => se.PK_ProjectCode);
        }
    }
}
