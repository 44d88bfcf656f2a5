/*
 * Converts values between text and database column types: the first overload parses a string into
 * the CLR value matching a DbType, and the second reports which CLR Type a DbType maps to. Both
 * are stateless switches with no dependency on each other, so callers may use either one alone.
 * When parsing fails, the first overload returns the input string unchanged instead of throwing.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Data.Linq;

namespace Meldevio.Economy.ExportDLL
{
    public static class ConvertDBType
    {
        /// <summary>
        /// Picks a Convert method by fieldType and returns the boxed result. Parsing follows the
        /// current culture. A null stringValue gives the Convert default for numeric and boolean
        /// types (0 or false) and DateTime.MinValue for date types. For example, Int32 with "42"
        /// returns the int 42, but Int32 with "abc" hits the catch and returns "abc", so callers
        /// must not assume the result's type.
        /// </summary>
        static public Object ConvertToSystemType(DbType fieldType, String stringValue)
        {
            try
            {
                switch (fieldType)
                {
                    case DbType.AnsiString: return Convert.ToString(stringValue);
                    case DbType.AnsiStringFixedLength: return Convert.ToString(stringValue);
                    // LINQ ToArray on a string yields a char[] of its characters, not decoded
                    // bytes; a null input throws here and falls to the catch, which returns null.
                    case DbType.Binary: return stringValue.ToArray();
                    // Only "True" or "False" text in any case parses; "1" or "yes" throws
                    // FormatException and the original string is returned.
                    case DbType.Boolean: return Convert.ToBoolean(stringValue);
                    // Values outside 0..255, such as "300", throw OverflowException and come back
                    // as the original string.
                    case DbType.Byte: return Convert.ToByte(stringValue);
                    case DbType.Currency: return Convert.ToDecimal(stringValue);
                    case DbType.Date: return Convert.ToDateTime(stringValue);
                    case DbType.DateTime: return Convert.ToDateTime(stringValue);
                    case DbType.DateTime2: return Convert.ToDateTime(stringValue);
                    // Produces a DateTime rather than a DateTimeOffset, so the result carries no
                    // offset.
                    case DbType.DateTimeOffset: return Convert.ToDateTime(stringValue);
                    case DbType.Decimal: return Convert.ToDecimal(stringValue);
                    case DbType.Double: return Convert.ToDouble(stringValue);
                    // Guid text is passed through as a string and is not parsed into a Guid.
                    case DbType.Guid: return Convert.ToString(stringValue);
                    case DbType.Int16: return Convert.ToInt16(stringValue);
                    case DbType.Int32: return Convert.ToInt32(stringValue);
                    case DbType.Int64: return Convert.ToInt64(stringValue);
                    case DbType.Object: return stringValue;
                    case DbType.SByte: return Convert.ToSByte(stringValue);
                    case DbType.Single: return Convert.ToSingle(stringValue);
                    case DbType.String: return Convert.ToString(stringValue);
                    case DbType.StringFixedLength: return Convert.ToString(stringValue);
                    case DbType.Time: return Convert.ToDateTime(stringValue);
                    case DbType.UInt16: return Convert.ToUInt16(stringValue);
                    case DbType.UInt32: return Convert.ToUInt32(stringValue);
                    case DbType.UInt64: return Convert.ToUInt64(stringValue);
                    case DbType.VarNumeric: return Convert.ToDecimal(stringValue);
                    case DbType.Xml: return Convert.ToString(stringValue);
                    // Any DbType not listed above returns the text unchanged.
                    default: return stringValue;
                }
            }
            catch
            {
                // Catches every conversion exception (format, overflow, null) so this method never
                // throws to its caller.
                return stringValue;
            }
        }

        
        /// <summary>
        /// Maps a DbType to the CLR Type used to represent it, for example to type a column. Every
        /// string-like kind, plus Xml and any unlisted value, maps to String.
        /// </summary>
        static public Type ConvertToSystemType(DbType dbtype)
        {
            switch (dbtype)
            {
                case DbType.AnsiString: return typeof(String);
                case DbType.AnsiStringFixedLength: return typeof(String);
                // Binary here is System.Data.Linq.Binary, not byte[].
                case DbType.Binary: return typeof(Binary);
                case DbType.Boolean: return typeof(Boolean);
                case DbType.Byte: return typeof(Byte);
                case DbType.Currency: return typeof(Decimal);
                case DbType.Date: return typeof(DateTime);
                case DbType.DateTime: return typeof(DateTime);
                case DbType.DateTime2: return typeof(DateTime);
                // Offset-bearing values map to DateTime, in line with the value overload above.
                case DbType.DateTimeOffset: return typeof(DateTime);
                case DbType.Decimal: return typeof(Decimal);
                case DbType.Double: return typeof(Double);
                case DbType.Guid: return typeof(Guid);
                case DbType.Int16: return typeof(Int16);
                case DbType.Int32: return typeof(Int32);
                case DbType.Int64: return typeof(Int64);
                case DbType.Object: return typeof(Object);
                case DbType.SByte: return typeof(SByte);
                case DbType.Single: return typeof(Single);
                case DbType.String: return typeof(String);
                case DbType.StringFixedLength: return typeof(String);
                case DbType.Time: return typeof(DateTime);
                case DbType.UInt16: return typeof(UInt16);
                case DbType.UInt32: return typeof(UInt32);
                case DbType.UInt64: return typeof(UInt64);
                case DbType.VarNumeric: return typeof(Decimal);
                case DbType.Xml: return typeof(String);
                default: return typeof(String);
            }
        }

    }
}
