/*
 * Two condition types on top of the base class: each constructor names the condition, picks the
 * comparer, builds both editors as drop-down lists from an enum type and its string table, and
 * chooses default entries. The base class later places these editors in containers and reads back
 * their SelectedIndex, and the GetXAsString overrides turn such indices back into text from the
 * same tables, giving "??" for any index at or past the table's length.
 */
using System.Windows.Forms;

namespace Meldevio.Economy.ExportDLL
{
    /// <summary>
    /// A condition picked from field functions, compared with the text signs only.
    /// </summary>
    public class ControlByControl_FieldFunctionHolder : BaseControlByControlClass
    {
        public ControlByControl_FieldFunctionHolder()
        {
            DisplayName = "Field function";
            CompareType = CompareTypes.CompareTypeString();
            // DropDownList keeps the user to the listed entries, so the stored value is always an
            // index into the table passed to Populate.
            ControlCondition1Holder = new ComboBoxEnum();
            (ControlCondition1Holder as ComboBoxEnum).DropDownStyle = ComboBoxStyle.DropDownList;
            (ControlCondition1Holder as ComboBoxEnum).Populate(typeof(Meldevio.TypeLibrary.EconomyExportTL.FieldFunction), Meldevio.TypeLibrary.EconomyExportTL.FieldFunctionStrings);
            (ControlCondition1Holder as ComboBoxEnum).SelectedIndex = 0;

            // Setting SelectedIndex to 2 needs Populate to have added at least three entries, or
            // the ComboBox setter throws.
            ControlCondition2Holder = new ComboBoxEnum();
            (ControlCondition2Holder as ComboBoxEnum).DropDownStyle = ComboBoxStyle.DropDownList;
            (ControlCondition2Holder as ComboBoxEnum).Populate(typeof(Meldevio.TypeLibrary.EconomyExportTL.FieldFunction), Meldevio.TypeLibrary.EconomyExportTL.FieldFunctionStrings);
            (ControlCondition2Holder as ComboBoxEnum).SelectedIndex = 2;
        }

        public override string GetCompareAsString(object Compare_Value)
        {
            // Values past the string table show as "??"; negative values still throw.
            if ((int)Compare_Value >= ComparesDef.CompareSignStrings.Length)
            {
                return "??";
            }

            return ComparesDef.CompareSignStrings[(int)Compare_Value];
        }

        public override string GetCondition1AsString(object Condition1_Value)
        {
            // The value is unboxed straight to int, so a null or a boxed long throws here before
            // the length check.
            if ((int)Condition1_Value >= Meldevio.TypeLibrary.EconomyExportTL.FieldFunctionStrings.Length)
            {
                return "??";
            }

            // With a table of five names, 4 returns the last name and 5 returns "??".
            return Meldevio.TypeLibrary.EconomyExportTL.FieldFunctionStrings[(int)Condition1_Value];
        }

        public override string GetCondition2AsString(object Condition2_Value)
        {
            // The second editor uses the same table as the first, so both read back through
            // FieldFunctionStrings.
            if ((int)Condition2_Value >= Meldevio.TypeLibrary.EconomyExportTL.FieldFunctionStrings.Length)
            {
                return "??";
            }

            return Meldevio.TypeLibrary.EconomyExportTL.FieldFunctionStrings[(int)Condition2_Value];
        }
        
    }

    /// <summary>
    /// A condition whose two editors pick False or True, compared with the text signs only.
    /// </summary>
    public class ControlByControl_ExportFieldHolder : BaseControlByControlClass
    {
        public ControlByControl_ExportFieldHolder()
        {
            DisplayName = "Export field";
            CompareType = CompareTypes.CompareTypeString();
            ControlCondition1Holder = new ComboBoxEnum();
            (ControlCondition1Holder as ComboBoxEnum).DropDownStyle = ComboBoxStyle.DropDownList;
            (ControlCondition1Holder as ComboBoxEnum).Populate(typeof(ComparesDef.TruthTypes), ComparesDef.TruthTypesStrings);
            (ControlCondition1Holder as ComboBoxEnum).SelectedIndex = 0;
            
            // The two editors start on different entries, index 0 and index 1, so a new condition
            // does not show the same value twice.
            ControlCondition2Holder = new ComboBoxEnum();
            (ControlCondition2Holder as ComboBoxEnum).DropDownStyle = ComboBoxStyle.DropDownList;
            (ControlCondition2Holder as ComboBoxEnum).Populate(typeof(ComparesDef.TruthTypes), ComparesDef.TruthTypesStrings);
            (ControlCondition2Holder as ComboBoxEnum).SelectedIndex = 1;
        }

        public override string GetCompareAsString(object Compare_Value)
        {
            if ((int)Compare_Value >= ComparesDef.CompareSignStrings.Length)
            {
                return "??";
            }

            return ComparesDef.CompareSignStrings[(int)Compare_Value];
        }

        public override string GetCondition1AsString(object Condition1_Value)
        {
            // The lookup uses TruthTypesStrings, the same table given to Populate, so the text
            // matches what the editor showed at that index.
            if ((int)Condition1_Value >= ComparesDef.TruthTypesStrings.Length)
            {
                return "??";
            }

            return ComparesDef.TruthTypesStrings[(int)Condition1_Value];
        }

        public override string GetCondition2AsString(object Condition2_Value)
        {
            // A TruthTypesStrings table with two entries gives text for 0 and 1 and "??" for 2 or
            // more.
            if ((int)Condition2_Value >= ComparesDef.TruthTypesStrings.Length)
            {
                return "??";
            }

            return ComparesDef.TruthTypesStrings[(int)Condition2_Value];
        }
    }
}
