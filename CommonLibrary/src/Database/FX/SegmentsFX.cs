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

            var pointInpointRes = from re in DB.SEGMENTs
                               select re;
            return pointInpointRes;
        }
        public static Dictionary<short, SEGMENT> GetSegmentsToDictinary(IDbConnection conn)
        {
            IQueryable<SEGMENT> pointInpointRes = GetSegmentsTable(conn);

            var pointOfSalesTable = from re in pointInpointRes
                                    orderby re.NUMBER
                                    select re;

            // Throws if two segments share a NUMBER.
            return pointOfSalesTable.ToDictionary(se => se.NUMBER);
        }
    }
}
