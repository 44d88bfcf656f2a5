/*
 * Loads segments into a dictionary keyed by NUMBER. GetSegmentsTable returns an unexecuted query
 * on a new data context set to read uncommitted. GetSegmentsToDictinary orders that query by
 * NUMBER and runs it once through ToDictionary.
 */
using CommonLibrary.Database.Logic;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace CommonLibrary.Database.FX
{
    public class SegmentsFX
    {
        public static IQueryable<SEGMENT> GetSegmentsTable(IDbConnection conn)
        {
            var DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var segmentTable = from re in DB.SEGMENTs
                               select re;
            return segmentTable;
        }
        public static Dictionary<short, SEGMENT> GetSegmentsToDictinary(IDbConnection conn)
        {
            IQueryable<SEGMENT> segmentResults = GetSegmentsTable(conn);

            // An empty table gives an empty dictionary. The ordering does not change how keys are
            // looked up.
            var segmentTable = from re in segmentResults
                                    orderby re.NUMBER
                                    select re;

            // Throws if two segments share a NUMBER.
            return segmentTable.ToDictionary(se => se.NUMBER);
        }
    }
}
