/*
 * Reads conference room types. The table method creates a data context on the connection, issues
 * the read-uncommitted command and returns a deferred query of all rows. Both dictionary methods
 * build on it and run the query at once: one keys whole rows by ConferenceRoomTypeNumber, the
 * other maps that number to Type.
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
    public class ConferenceRoomTypeFX
    {
        public static IQueryable<CONFERENCEROOMTYPE> GetConferenceRoomTypeTable(IDbConnection conn)
        {
            var DB = new DataClassesMeldevioDataContext(conn);
            DB.ExecuteCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");

            var conferenceRoomTypeTable = from re in DB.CONFERENCEROOMTYPEs
                               select re;
            return conferenceRoomTypeTable;
        }
        public static Dictionary<int, CONFERENCEROOMTYPE> GetConferenceRoomTypeToDictinary(IDbConnection conn)
        {
            IQueryable<CONFERENCEROOMTYPE> conferenceRoomTypeResults = GetConferenceRoomTypeTable(conn);

            var r = from re in conferenceRoomTypeResults
                                    orderby re.ConferenceRoomTypeNumber
                                    select re;

            // ToDictionary runs the query and throws ArgumentException if two rows share a
            // ConferenceRoomTypeNumber. The orderby only affects read order, not lookup. An empty
            // table gives an empty dictionary.
            return r.ToDictionary(cr => cr.ConferenceRoomTypeNumber);
        }
        public static Dictionary<int, string> GetConferenceRoomTypeToDictinaryAsType(IDbConnection conn)
        {
            IQueryable<CONFERENCEROOMTYPE> conferenceRoomTypeResults = GetConferenceRoomTypeTable(conn);
            // Same key rule as above. Only the Type column is kept as the value, so callers get
            // display text without the row.
            return conferenceRoomTypeResults.ToDictionary(row => row.ConferenceRoomTypeNumber, row => row.Type);
        }
    }
}
