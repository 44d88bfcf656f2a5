/*
 * Defines the compare signs, value kinds and truth values used by filters, plus static tests that
 * apply a sign to a value. CompareTypes builds a CompareClass for each value kind. Its
 * CompareTypeRange holds one CompareClassDisplayer per allowed sign, placed at the index equal to
 * the sign's value. A selected list index can therefore be cast straight back to a CompareSign and
 * passed to CompareBool, CompareString or CompareNumber. The string arrays in ComparesDef are
 * indexed by the same enum values.
 */
using System;

namespace Meldevio.Economy.ExportDLL
{
    public static class ComparesDef
    {
        /// <summary>
        /// Ordered to match CompareSign: entry i is the symbol for sign value i, e.g. LessThan (2)
        /// maps to "&lt;".
        /// </summary>
        public static string[] CompareSignStrings = { "=", "<>", "<", ">", "<=", ">=" };
        /// <summary>
        /// Indexed by TruthTypes: False 0, True 1.
        /// </summary>
        public static string[] TruthTypesStrings = { "False", "True" };

        public enum CompareType : int
        {
            String,
            Bool,
            Number,
            Byte
        }

        /// <summary>
        /// Values run 0 to 5 in the order of CompareSignStrings, and reordering either one breaks
        /// the index lookups.
        /// </summary>
        public enum CompareSign : int
        {
            Equal = 0,
            NotEqual,
            LessThan,
            BiggerThan,
            LessThanOrEqual,
            BiggerThanOrEqual
        }

        public enum TruthTypes : int
        {
            False = 0,
            True = 1
        }
    }

    /// <summary>
    /// Pairs a sign with its symbol for display. A new instance whose Compare was never set reports
    /// Equal and "=".
    /// </summary>
    public class CompareClassDisplayer
    {
        private String mDisplayName;
        private ComparesDef.CompareSign mCompare;
        public ComparesDef.CompareSign Compare
        {
            get { return mCompare; }
            set
            {
                mCompare = value;
                mDisplayName = ComparesDef.CompareSignStrings[(int)mCompare];
            }
        }
        public string DisplayName
        {
            get
            {
                // Recomputes the symbol from mCompare on every read and stores it back in
                // mDisplayName.
                return mDisplayName = ComparesDef.CompareSignStrings[(int)mCompare];
            }
        }
    }

    public class CompareClass
    {
        /// <summary>
        /// Typed object[] but filled with CompareClassDisplayer arrays, so by array covariance,
        /// storing any other type in it throws ArrayTypeMismatchException.
        /// </summary>
        public object[] CompareTypeRange { get; set; }
        public ComparesDef.CompareType CompareType { get; set; }

        /// <summary>
        /// Truth is unboxed as TruthTypes, so it must hold that enum or a boxed int (0 False, 1
        /// True). Equal with True and NotEqual with False return Input itself. Every other pair
        /// returns its negation, including signs other than Equal or NotEqual. Example: Input true,
        /// NotEqual, Truth True gives false.
        /// </summary>
        public static bool CompareBool(object Input, ComparesDef.CompareSign CompareSign, object Truth)
        {
            try
            {
                if (CompareSign == ComparesDef.CompareSign.Equal && (ComparesDef.TruthTypes)Truth == ComparesDef.TruthTypes.True)
                {
                    return (bool)Input;
                }

                if (CompareSign == ComparesDef.CompareSign.NotEqual && (ComparesDef.TruthTypes)Truth == ComparesDef.TruthTypes.False)
                {
                    return (bool)Input;
                }

                return !(bool)Input;
            }
            catch (Exception ex)
            {
                // Any failure, such as a non-bool Input or a null Truth, is rethrown as a plain
                // Exception carrying the method name and the original message.
                throw new Exception(String.Format("CompareClass.CompareBool error. {0}", ex.Message));
            }
        }

        /// <summary>
        /// Only Equal and NotEqual can succeed, and other signs return false. The match is ordinal
        /// and case-sensitive.
        /// </summary>
        public static bool CompareString(object Input1, ComparesDef.CompareSign CompareSign, string Input2)
        {
            // A null or non-string Input1 fails the test for every sign, NotEqual included.
            if (!(Input1 is string))
            {
                return false;
            }

            try
            {
                if (Input1.ToString() == Input2 && CompareSign == ComparesDef.CompareSign.Equal)
                {
                    return true;
                }

                if (Input1.ToString() != Input2 && CompareSign == ComparesDef.CompareSign.NotEqual)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("CompareClass.CompareString error. {0}", ex.Message));
            }
        }

        /// <summary>
        /// DBNull fails every sign. Otherwise Input1 goes through Convert.ToDecimal, so numeric
        /// types and parseable strings compare by value and a null converts to 0. Example: Input1 5
        /// and Input2 3 is true for NotEqual, BiggerThan and BiggerThanOrEqual and false for the
        /// rest.
        /// </summary>
        public static bool CompareNumber(object Input1, ComparesDef.CompareSign CompareSign, decimal Input2)
        {
            if (Input1 == System.DBNull.Value)
            {
                return false;
            }

            try
            {
                decimal v = Convert.ToDecimal(Input1);
                if (v == Input2 && CompareSign == ComparesDef.CompareSign.Equal)
                    return true;
                if (v != Input2 && CompareSign == ComparesDef.CompareSign.NotEqual)
                    return true;
                if (v < Input2 && CompareSign == ComparesDef.CompareSign.LessThan)
                    return true;
                if (v > Input2 && CompareSign == ComparesDef.CompareSign.BiggerThan)
                    return true;
                if (v <= Input2 && CompareSign == ComparesDef.CompareSign.LessThanOrEqual)
                    return true;
                if (v >= Input2 && CompareSign == ComparesDef.CompareSign.BiggerThanOrEqual)
                    return true;
            }
            catch (Exception ex)
            {
                // A value that cannot convert, such as a non-numeric string, ends up here and is
                // rethrown with the method name prefixed.
                throw new Exception(String.Format("CompareClass.CompareNumber error. {0}", ex.Message));
            }

            // Reached when the chosen sign's test does not hold.
            return false;
        }
    }

    public static class CompareTypes
    {
        /// <summary>
        /// Number and Byte offer all six signs, and the array size follows the CompareSign member
        /// count.
        /// </summary>
        public static CompareClass CompareTypeNumber()
        {
            CompareClass temp = new CompareClass();

            temp.CompareType = ComparesDef.CompareType.Number;

            temp.CompareTypeRange = new CompareClassDisplayer[Enum.GetValues(typeof(ComparesDef.CompareSign)).Length];
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.Equal] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.Equal };
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.NotEqual] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.NotEqual };
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.LessThan] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.LessThan };
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.BiggerThan] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.BiggerThan };
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.LessThanOrEqual] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.LessThanOrEqual };
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.BiggerThanOrEqual] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.BiggerThanOrEqual };

            return temp;
        }

        public static CompareClass CompareTypeString()
        {
            CompareClass temp = new CompareClass();

            temp.CompareType = ComparesDef.CompareType.String;

            // String offers only Equal (index 0) and NotEqual (index 1), which fill the two-slot
            // array exactly.
            temp.CompareTypeRange = new CompareClassDisplayer[2];
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.Equal] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.Equal };
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.NotEqual] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.NotEqual };

            return temp;
        }
        
        public static CompareClass CompareTypeBool()
        {
            CompareClass temp = new CompareClass();

            temp.CompareType = ComparesDef.CompareType.Bool;

            // Same two signs as String, matching the two cases CompareBool separates.
            temp.CompareTypeRange = new CompareClassDisplayer[2];
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.Equal] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.Equal };
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.NotEqual] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.NotEqual };

            return temp;
        }

        public static CompareClass CompareTypeByte()
        {
            CompareClass temp = new CompareClass();

            temp.CompareType = ComparesDef.CompareType.Byte;

            temp.CompareTypeRange = new CompareClassDisplayer[Enum.GetValues(typeof(ComparesDef.CompareSign)).Length];
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.Equal] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.Equal };
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.NotEqual] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.NotEqual };
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.LessThan] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.LessThan };
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.BiggerThan] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.BiggerThan };
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.LessThanOrEqual] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.LessThanOrEqual };
            temp.CompareTypeRange[(int)ComparesDef.CompareSign.BiggerThanOrEqual] = new CompareClassDisplayer { Compare = ComparesDef.CompareSign.BiggerThanOrEqual };

            return temp;
        }
    }
}
