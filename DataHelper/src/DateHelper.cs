using System;
using System.Globalization;
using System.Linq;

namespace DataHelper
{
    public static class DateHelper
    {
        /// <summary>
        /// Attempt to parse the contents of a string into a valid date object. If it fails a DateTime.MinValue value is returned instead,
        /// otherwise the valid DateTime will be returned.
        /// 
        /// This method requires for sure that you pass in a value in the valid dateformat else it will fail. This version is 
        /// useful if you are reading in a string from the web.config that you default the value for to indicate what you are
        /// expecting to pass in.
        /// </summary>
        /// <param name="date">The source date to parse</param>
        /// <param name="dateFormat">The date format in the string to be parsed.</param>
        /// <param name="style">The DateTimeStyle</param>
        /// <returns></returns>
        public static DateTime ParseDateFromString(String date, String dateFormat = "yyyyMMdd", DateTimeStyles style = DateTimeStyles.None)
        {
            try
            {
                // Any parse failure, including a null date, returns DateTime.MinValue, so callers
                // must compare against it rather than catch.
                return DateTime.ParseExact(date, dateFormat, CultureInfo.InvariantCulture, style);
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Detrime whether a string is a valid datetime object
        /// </summary>
        /// <param name="checkDate">The string to be checked</param>
        /// <returns></returns>
        public static bool IsDate(String checkDate)
        {
            try
            {
                // DateTime.Parse uses the current thread culture, so the same string can pass on
                // one server and fail on another.
                DateTime.Parse(checkDate);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static DateTime RoundUp(this DateTime dt, TimeSpan d)
        {
            // The outer modulo leaves an aligned value unchanged. With 15 minutes, 10:00 gives
            // delta 0 and 10:05 gives 10 minutes, so 10:15. A zero span throws
            // DivideByZeroException.
            var delta = (d.Ticks - (dt.Ticks % d.Ticks)) % d.Ticks;
            return new DateTime(dt.Ticks + delta, dt.Kind);
        }

        public static DateTime RoundDown(this DateTime dt, TimeSpan d)
        {
            var delta = dt.Ticks % d.Ticks;
            return new DateTime(dt.Ticks - delta, dt.Kind);
        }

        public static DateTime RoundToNearest(this DateTime dt, TimeSpan d)
        {
            var delta = dt.Ticks % d.Ticks;
            // The comparison is strictly greater, so an exact midpoint rounds down. With 15
            // minutes, 10:07:30 becomes 10:00.
            bool roundUp = delta > d.Ticks / 2;

            return roundUp ? dt.RoundUp(d) : dt.RoundDown(d);
        }

        /// <summary>
        /// Attempt to parse the contents of a string into a valid int. If it fails a false will be returned,
        /// otherwise true will be returned.
        /// </summary>
        /// <param name="checkInt">The string to be checked</param>
        /// <returns></returns>
        public static bool IsInteger(String checkInt)
        {
            try
            {
                // Null, empty and out-of-range values all return false.
                int.Parse(checkInt);
                return true;
            }
            catch { return false; }
        }
    }
}
