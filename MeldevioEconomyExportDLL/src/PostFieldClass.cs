/*
 * PostFieldBaseClass keeps one rule's settings as loosely typed objects. DoCalculate converts them
 * into a test kind, a comparison sign and a target, compares the current value through
 * CompareClass, and returns one of the two condition texts. Clone copies the settings and binds
 * the copy to a given owner field. PostFieldClass reads and writes the six settings at an XML node
 * addressed by collection, field and rule index. Read and write build that node path the same way,
 * so the two must change together.
 */
using System;
using System.Data;
using System.Linq;
using Meldevio.Utilities;

namespace Meldevio.Economy.ExportDLL
{
    /// <summary>
    /// One post edit rule of a field: tests the value read for the field (Argument1_Value picks
    /// the test) against Value_Value with Compare_Value, and gives the text Condition1_Value when
    /// the test holds and Condition2_Value otherwise. The text is resolved into the field whose
    /// FieldID is Argument2_Value.
    /// </summary>
    public class PostFieldBaseClass : ICloneable
    {
        /// <summary>
        /// Same order as the editor's holders FieldClassHolder, IsNumberHolder and IsDBNullHolder.
        /// </summary>
        public enum TestTypes
        {
            /// <summary>
            /// Argument1_Value stores these members as ints and saved rules persist that int, so
            /// reordering the members changes the meaning of existing rules.
            /// </summary>
            FieldValue,
            IsNumber,
            IsDBNull
        }

        /// <summary>
        /// The field types FieldClassHolder can edit a value for.
        /// </summary>
        private static DbType[] mValidDBTypes = { DbType.String, DbType.Int16, DbType.Int32, DbType.Int64, DbType.Currency, DbType.Decimal, DbType.Double, DbType.Boolean, DbType.Byte };

        public FieldClass Owner_FieldClass { get; set; }
        public object Argument1_Value { get; set; }
        public object Compare_Value { get; set; }
        /// <summary>
        /// Its meaning depends on the test. For IsNumber, IsDBNull and Boolean fields it is a
        /// TruthTypes int, for numeric fields a decimal, and otherwise a string.
        /// </summary>
        public object Value_Value { get; set; }
        public object Argument2_Value { get; set; }
        public object Condition1_Value { get; set; }
        public object Condition2_Value { get; set; }

        public PostFieldBaseClass(FieldClass owner)
        {
            Owner_FieldClass = owner;
            Argument1_Value = (int)TestTypes.FieldValue;
            Compare_Value = (int)ComparesDef.CompareSign.Equal;
            Value_Value = "";
            // The parameterless PostFieldClass constructor passes null, so the target field id
            // starts as "".
            Argument2_Value = owner == null ? "" : owner.FieldID;
            Condition1_Value = "";
            Condition2_Value = "";
        }

        object ICloneable.Clone()
        {
            // The interface form keeps the current owner.
            return Clone(Owner_FieldClass);
        }

        public PostFieldBaseClass Clone(FieldClass owner)
        {
            // The copy shares its setting values with the original, and only the owner is
            // replaced, so a clone can be attached to another field.
            PostFieldBaseClass temp = (PostFieldBaseClass)this.MemberwiseClone();
            temp.Owner_FieldClass = owner;
            return temp;
        }

        /// <summary>
        /// The condition text chosen by the test, or null when that text is empty.
        /// </summary>
        public string DoCalculate(object currentValue)
        {
            ComparesDef.CompareSign sign = (ComparesDef.CompareSign)Convert.ToInt32(Compare_Value);
            bool holds;

            switch ((TestTypes)Convert.ToInt32(Argument1_Value))
            {
                case TestTypes.IsNumber:
                    // The value is tested as a string, and the boolean result is compared with the
                    // TruthTypes held in Value_Value.
                    holds = CompareClass.CompareBool(IsNumber.IsNumberFunc(Convert.ToString(currentValue)), sign, (ComparesDef.TruthTypes)Convert.ToInt32(Value_Value));
                    break;
                case TestTypes.IsDBNull:
                    holds = CompareClass.CompareBool(IsDBNull.IsNullFunc(currentValue), sign, (ComparesDef.TruthTypes)Convert.ToInt32(Value_Value));
                    break;
                default:
                    // Only this branch reads the owner's FieldType, so Owner_FieldClass must be
                    // non-null for a FieldValue rule.
                    switch (Owner_FieldClass.FieldType)
                    {
                        case DbType.Byte:
                        case DbType.Int16:
                        case DbType.Int32:
                        case DbType.Int64:
                        case DbType.Currency:
                        case DbType.Decimal:
                        case DbType.Double:
                            // Every numeric type compares as decimal; for example, a Value_Value
                            // of "10" becomes 10m.
                            holds = CompareClass.CompareNumber(currentValue, sign, Convert.ToDecimal(Value_Value));
                            break;
                        case DbType.Boolean:
                            holds = CompareClass.CompareBool(currentValue, sign, (ComparesDef.TruthTypes)Convert.ToInt32(Value_Value));
                            break;
                        default:
                            // String and any type not listed above compare as text.
                            holds = CompareClass.CompareString(Convert.ToString(currentValue), sign, Convert.ToString(Value_Value));
                            break;
                    }
                    break;
            }

            string expression = Convert.ToString(holds ? Condition1_Value : Condition2_Value);
            // Convert.ToString turns a null condition into "", so both an empty and a null
            // condition yield null.
            return expression == "" ? null : expression;
        }

        public static bool ValidPostFieldForFieldType(DbType fieldType)
        {
            return mValidDBTypes.Contains(fieldType);
        }

        public static string GetListOfValidDBTypes()
        {
            // Gives one type name per line, for example "String\nInt16\n…".
            return string.Join("\n", mValidDBTypes.Select(t => t.ToString()).ToArray());
        }
    }

    public class PostFieldClass : PostFieldBaseClass
    {
        /// <summary>
        /// This is the element name of each rule node under its field.
        /// </summary>
        private const string KeyPreName = "PostFieldEdit";

        public PostFieldClass(FieldClass owner) : base(owner)
        {
        }

        public PostFieldClass() : this(null)
        {
        }

        /// <summary>
        /// Each rule sits at FieldCollection[i]/Fields[j]/PostFieldEdit[k]; false when it is missing.
        /// </summary>
        public bool ReadPropertiesFromXMLDoc(XMLIniClass xic, int fieldCollectionIndex, int fieldIndex, string CollIndex)
        {
            // Collection 0, field 2 and CollIndex "1" give
            // "//Properties//FieldCollection[0]//Fields[2]//PostFieldEdit[1]".
            string path = String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//{2}[{3}]", fieldCollectionIndex, fieldIndex, KeyPreName, CollIndex);
            // When the node is absent, the current settings are left unchanged.
            if (xic.NodeExists(path) == null)
                return false;

            // The default 0 is TestTypes.FieldValue.
            Argument1_Value = xic.ReadValue(path, "Argument1", 0);
            Compare_Value = xic.ReadValue(path, "Compare", 0);
            Value_Value = xic.ReadValue(path, "Value", "");
            Argument2_Value = xic.ReadValue(path, "Argument2", "");
            Condition1_Value = xic.ReadValue(path, "Condition1", "");
            Condition2_Value = xic.ReadValue(path, "Condition2", "");
            return true;
        }

        public void WritePropertiesToXMLDoc(XMLIniClass xic, int fieldCollectionIndex, int fieldIndex, string CollIndex)
        {
            string path = String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//{2}[{3}]", fieldCollectionIndex, fieldIndex, KeyPreName, CollIndex);

            // The ints written here match the Convert.ToInt32 reads in DoCalculate.
            xic.WriteValue(path, "Argument1", Convert.ToInt32(Argument1_Value));
            xic.WriteValue(path, "Compare", Convert.ToInt32(Compare_Value));
            xic.WriteValue(path, "Value", Convert.ToString(Value_Value));
            xic.WriteValue(path, "Argument2", Convert.ToString(Argument2_Value));
            xic.WriteValue(path, "Condition1", Convert.ToString(Condition1_Value));
            xic.WriteValue(path, "Condition2", Convert.ToString(Condition2_Value));
        }
    }
}
