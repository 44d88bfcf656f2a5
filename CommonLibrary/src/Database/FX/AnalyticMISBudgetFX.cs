/*
 * Builds LINQ to SQL queries over the AnalyticMISBudgets table. Each public method creates its own
 * data context on the given connection and issues SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED
 * through it before building the query. The queries are deferred, so nothing is read until the
 * caller enumerates them. The private helper returns the whole table from a context the caller
 * already set up, and the template lookup narrows that to one template number.
 */
using CommonLibrary.Database.Logic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace CommonLibrary.Database.FX
{
    public class AnalyticMISBudgetFX
    {
        /// <summary>
        /// Takes an existing context so the caller's extra filters run on that context and its
        /// connection, after its isolation command.
        /// </summary>
        private static IQueryable<AnalyticMISBudget> DoGetAnalyticMISBudgetTable(DataClassesMeldevioDataContext DB)
        {
            var analyticMISBudgetTable = from re in DB.AnalyticMISBudgets
                               select re;
            return analyticMISBudgetTable;
        }

        public static IQueryable<AnalyticMISBudget> GetAnalyticMISBudgetTable(IDbConnection conn)
        {
            var DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var analyticMISBudgetTable = from re in DB.AnalyticMISBudgets
                               select re;
            return analyticMISBudgetTable;
            
        }
        public static IQueryable<AnalyticMISBudget> GetAnalyticMISBudgetByTemplateNumber(IDbConnection conn, int templateNumber)
        {
            var DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var analyticMISBudgetTable = DoGetAnalyticMISBudgetTable(DB);

            var TableResult = from re in analyticMISBudgetTable
                              where re.TemplateNumber == templateNumber
                              orderby re.TemplateNumber
                              select re;

            // The query keeps a reference to the context created above and runs on it only when
            // enumerated. No rows matching gives an empty sequence, not null.
            return TableResult;

        }
    }
}
