/*
 * Deletes every AnalyticBudgets row whose Type equals the given value. It works through a new data
 * context with the read-uncommitted command issued first, and commits all deletes in one
 * SubmitChanges.
 */
using CommonLibrary.Database.FX;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace CommonLibrary.Database.Logic
{
    public class AnalyticBudgetMX
    {
        public static void DeleteAnalyticBudgetDataByType(IDbConnection conn, int type)
        {
            DataClassesMeldevioDataContext DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var r = from a in DB.AnalyticBudgets
                    where a.Type == type
                    select a;

            // Enumerating runs the query. If no rows match, nothing is queued.
            foreach (var a in r)
                DB.AnalyticBudgets.DeleteOnSubmit(a);

            DB.SubmitChanges();
        }

    }
}
