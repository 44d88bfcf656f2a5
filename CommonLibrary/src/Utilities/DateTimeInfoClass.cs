using System;
using System.Globalization;

namespace CommonLibrary.Utilities
{
    public static class DateTimeInfoClass
    {
        /// <summary>
        /// Week number by the current culture's calendar, week rule and first day of week.
        /// </summary>
        public static int GetWeekOfYear(DateTime date)
        {
            DateTimeFormatInfo dfi = CultureInfo.CurrentCulture.DateTimeFormat;
            return dfi.Calendar.GetWeekOfYear(date, dfi.CalendarWeekRule, dfi.FirstDayOfWeek);
        }
    }
}
