/*
 * Reads room types in several shapes from one deferred query. That query comes from a new data
 * context that has issued the read-uncommitted command. The dictionary methods run it at once and
 * key the rows by RoomTypeNumber or SortNumber, or map RoomTypeNumber to Type.
 */
using CommonLibrary.Database.Logic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace CommonLibrary.Database.FX
{
    public class RoomTypeFX
    {
        public static IQueryable<ROOMTYPE> GetRoomTypeTable(IDbConnection conn)
        {
            var DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var roomTypeTable = from re in DB.ROOMTYPEs
                               select re;
            return roomTypeTable;
        }
        public static Dictionary<int, ROOMTYPE> GetRoomTypeToDictinary(IDbConnection conn)
        {
            IQueryable<ROOMTYPE> roomTypeResults = GetRoomTypeTable(conn);

            var r = from re in roomTypeResults
                                    orderby re.RoomTypeNumber
                                    select re;

            // A repeated RoomTypeNumber makes ToDictionary throw ArgumentException.
            return r.ToDictionary(cr => cr.RoomTypeNumber);
        }

        public static Dictionary<byte?, ROOMTYPE> GetRoomTypeToDictinaryBySortNumber(IDbConnection conn)
        {
            IQueryable<ROOMTYPE> roomTypeResults = GetRoomTypeTable(conn);

            // The filter and sort run in SQL, and the grouping runs in memory after AsEnumerable.
            // Within equal SortNumbers the rows are ordered by RoomTypeNumber, which decides the
            // survivor. For example, rows (number 3, sort 1), (2, 1) and (5, null) give {1: room
            // type 2}.
            var r = from re in roomTypeResults
                    where re.SortNumber != null
                    orderby re.SortNumber, re.RoomTypeNumber
                    select re;

            // SortNumber is nullable and a dictionary key cannot be null, so room types without a
            // sort number are left out. Of room types sharing a SortNumber the first one is kept.
            return r.AsEnumerable().GroupBy(cr => cr.SortNumber).ToDictionary(g => g.Key, g => g.First());
        }

        public static Dictionary<int, string> GetRoomTypeToDictinaryAsType(IDbConnection conn)
        {
            IQueryable<ROOMTYPE> roomTypeResults = GetRoomTypeTable(conn);
            // Throws ArgumentException on a repeated RoomTypeNumber, unlike the SortNumber
            // variant, which drops duplicates.
            return roomTypeResults.ToDictionary(row => row.RoomTypeNumber, row => row.Type);
        }
    }
}
