using System;
using System.Linq;
using ConnectionPool = Meldevio.ConnectionPool;

namespace MeldevioService
{
    /// <summary>
    /// The hotel setup values and the schedules the service works from, read from the hotel
    /// database by GetAllData.
    /// </summary>
    public class MeldevioDBClass
    {
        /// <summary>
        /// HOTELSETUP values, by search key: ExportTemplateName1|2 (KeyValue the template name,
        /// TextValue "1" system or "2" user template), ExecuteExportAfterNightAudit1|2 (KeyValue
        /// "1" on, "0" off) and CustomerImportProfileID (KeyValue the profile number). A missing
        /// key, or an empty profile, leaves its value as set here.
        /// </summary>
        public class HotelSetupValues
        {
            public string ExportTemplateName1 = "";
            public string ExportTemplateName2 = "";
            public string UserCreated1 = "";
            public string UserCreated2 = "";
            public bool ExecuteExportAfterNightAudit1 = false;
            public bool ExecuteExportAfterNightAudit2 = false;
            public int CustomerImportProfileID = -1;
        }

        public HotelSetupValues hotelSetup = new HotelSetupValues();
        public ReOcurrenceClass reOcurrence = new ReOcurrenceClass();

        /// <summary>
        /// Connects on the first call (settings from UserId.Sys), then reads the hotel setup
        /// values and the schedules.
        /// </summary>
        public void GetAllData()
        {
            if (ConnectionPool.ConnectionPool.dbConnection == null)
                ConnectionPool.ConnectionPool.connectionData.GetConnectionData();
            ConnectionPool.ConnectionPool.CreateDatabaseConnection();
            DataClassMeldevioDataContext db = new DataClassMeldevioDataContext(ConnectionPool.ConnectionPool.dbConnection);

            HotelSetupValues hs = new HotelSetupValues();
            HOTELSETUP item = GetHotelSetupItem(db, "ExportTemplateName1");
            if (item != null)
            {
                hs.ExportTemplateName1 = item.KeyValue;
                hs.UserCreated1 = item.TextValue;
            }
            item = GetHotelSetupItem(db, "ExportTemplateName2");
            if (item != null)
            {
                hs.ExportTemplateName2 = item.KeyValue;
                hs.UserCreated2 = item.TextValue;
            }
            item = GetHotelSetupItem(db, "ExecuteExportAfterNightAudit1");
            if (item != null)
                hs.ExecuteExportAfterNightAudit1 = item.KeyValue == "1";
            item = GetHotelSetupItem(db, "ExecuteExportAfterNightAudit2");
            if (item != null)
                hs.ExecuteExportAfterNightAudit2 = item.KeyValue == "1";
            item = GetHotelSetupItem(db, "CustomerImportProfileID");
            if (item != null && !string.IsNullOrWhiteSpace(item.KeyValue))
                hs.CustomerImportProfileID = Convert.ToInt32(item.KeyValue);
            hotelSetup = hs;

            reOcurrence.GetSchedules(db, DateTime.Now);
            MainClass.LogMeldevioService.Write(string.Format("MeldevioService.MeldevioDBClass.GetAllData(), data loaded: export 1 '{0}', export 2 '{1}', {2} schedule(s) pending.",
                hs.ExportTemplateName1, hs.ExportTemplateName2, reOcurrence.SchedulesList.Count), false);
        }

        /// <summary>
        /// The HOTELSETUP row of the search key, or null.
        /// </summary>
        public static HOTELSETUP GetHotelSetupItem(DataClassMeldevioDataContext db, string searchKey)
        {
            return db.HOTELSETUPs.Where(hs => hs.SEARCHKEY == searchKey).FirstOrDefault();
        }
    }
}
