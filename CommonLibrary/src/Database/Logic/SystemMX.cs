/*
 * Reads the system date from dbo.System. It uses a plain DataContext and a private mapping that
 * exposes only the SystemDate string column. The string method returns the first row's value, or
 * null on an empty table. The DateTime method parses that string as yyyyMMdd.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Linq.Expressions;

namespace CommonLibrary.Database.Logic
{
    public class SystemMX
    {

        public static class SystemDateClass
        {
            /// <summary>
            /// Only SystemDate is mapped, so other columns of dbo.System are never read.
            /// </summary>
            [Table(Name = "dbo.System")]
            class SystemTable
            {
                [Column]
                public string SystemDate { get; set; }

            }

            #region Get System Date

            public static string GetSystemDateAsString(IDbConnection connection)
            {
                DataContext DB = new DataContext(connection);
                Table<SystemTable> myTable = DB.GetTable<SystemTable>();

                var query = from hs in myTable
                            select new { SystemDate = hs.SystemDate };
                try
                {
                    // With no orderby, which row is returned when the table holds several is up to
                    // the database.
                    var r = query.FirstOrDefault();

                    if (r != null)
                    {
                        return r.SystemDate;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            public static DateTime GetSystemDateAsDateTime(IDbConnection connection)
            {
                string SystemDateAsString = GetSystemDateAsString(connection);

                // A null value, from an empty table, throws ArgumentNullException. Text not in the
                // eight-digit yyyyMMdd form throws FormatException. The result has a midnight time
                // part.
                return DateTime.ParseExact(SystemDateAsString, "yyyyMMdd", null);

            }


            #endregion Get System Date
        }
    }
}
