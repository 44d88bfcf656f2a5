/*
 * Holds enums for the export engine's join mode, control source, day periods, comparison sign and
 * truth values, plus display labels for two of them.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using CommonLibrary.Database;
using System.Data.Linq;

namespace Meldevio.Economy.ExportDLL
{
    public class TypeLibLocal
    {
        public enum UseJoinsTypes
        {
            Custom,
            Bookkeeping,
            Invoice
        }

        public enum ControlByTypes
        {
            FieldFunction,
            ExportField
        }

        /// <summary>
        /// Index-aligned with ControlByTypes, so (int)ExportField, which is 1, selects "Export
        /// field"; reorder both together.
        /// </summary>
        public static string[] ControlByTypesStrings = new string[] { "Field function", "Export field" };

        public enum IgnoreExportDayEnum
        {
            Week,
            Month,
            Year
        }

        public enum JumpExportDayEnum
        {
            Day,
            Week,
            Month,
            Year
        }

        public enum CompareSign
        {
            Equal,
            NotEqual
        }

        public enum TruthTypes { True, False }
        /// <summary>
        /// Index-aligned with TruthTypes: True is 0 and maps to "True".
        /// </summary>
        public static string[] TruthTypesStrings = new string[] { "True", "False" };
    }
}
