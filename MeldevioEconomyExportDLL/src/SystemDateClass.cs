/*
 * Reads one date string from the dbo.System table through LINQ to SQL and can parse it as a
 * yyyyMMdd date. GetSystemDate opens a DataContext on the shared connection string and returns the
 * first row's SystemDate, or null when the table is empty. GetSystemDateAsDateTime builds on that
 * result.
 */
using System.Linq;

namespace Meldevio.Economy.ExportDLL
{
    public static class SystemDateClass
    {
        [System.Data.Linq.Mapping.Table(Name = "dbo.System")]
        private class SystemTable
        {
            [System.Data.Linq.Mapping.Column]
            public string SystemDate { get; set; }    
        }

        public static string GetSystemDate()
        {
            System.Data.Linq.DataContext econDC =
                new System.Data.Linq.DataContext(ConnectionInfoClass.ConnectionString);

            System.Data.Linq.Table<SystemTable> systemRecords = econDC.GetTable<SystemTable>();

            var systemQry = from hs in systemRecords
                            select new
                            {
                                SystemDate = hs.SystemDate
                            };

            try
            {
                // The query runs here and only the first row is read; with no rows FirstOrDefault
                // yields null.
                var system = systemQry.FirstOrDefault();

                return system != null ? system.SystemDate : null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public static System.DateTime GetSystemDateAsDateTime()
        {
            // A null return from an empty table, or any text not exactly eight year-month-day
            // digits, makes ParseExact throw.
            return System.DateTime.ParseExact(GetSystemDate(), "yyyyMMdd", null);
        }
    }
}
