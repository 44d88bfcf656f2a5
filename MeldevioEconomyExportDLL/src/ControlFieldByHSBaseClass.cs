/*
 * Holds one conditional rule for an export field and evaluates it. The source is a hotel setup key
 * or a user interface item, chosen by ControlFieldType_Value. The rule compares the source value
 * with Value_Value using the sign in Compare_Value. The holder that Argument2_Value selects from
 * Argument2Collection decides whether the outcome is a field function or an export on/off flag.
 * GetFieldFunctionInfo and GetExportFieldInfo look up the source and return the Condition1 outcome
 * when the comparison holds and the Condition2 outcome otherwise. ReadPropertiesFromXMLDoc and
 * WritePropertiesToXMLDoc move the stored values to and from one ControlFieldBy node, and loading
 * ends with ValidateInternalValues, which reports problems to the owner's field collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommonLibrary.Database;
using static Meldevio.TypeLibrary.EconomyExportTL;

namespace Meldevio.Economy.ExportDLL
{
    public class ControlFieldByHSBaseClass : ICloneable
    {
        /// <summary>
        /// Keyname for XMLFile.
        /// </summary>
        private const string KeyPreName = "ControlFieldBy";

        /// <summary>
        /// Owning field, used for user interface item lookups and for reporting warnings and
        /// errors; Clone swaps it for the new owner.
        /// </summary>
        private FieldClass mOwner_FieldClass;
        /// <summary>
        /// HotelSetup makes Argument1_Value a hotel setup key name; any other value makes it a user
        /// interface item id.
        /// </summary>
        public ControlFieldType ControlFieldType_Value
        {
            get;
            set;
        }
        /// <summary>
        /// Key name or item id, cast to String wherever it is looked up.
        /// </summary>
        public Object Argument1_Value
        {
            get;
            set;
        }
        /// <summary>
        /// Boxed int index into Argument2Collection; by constructor order 0 is the field-function
        /// holder and 1 the export-field holder.
        /// </summary>
        public Object Argument2_Value
        {
            get;
            set;
        }
        /// <summary>
        /// Boxed int used both as a ComparesDef.CompareSign and as an index into the compare type
        /// and sign string tables.
        /// </summary>
        public Object Compare_Value
        {
            get;
            set;
        }
        /// <summary>
        /// Text compared against the source's current value.
        /// </summary>
        public Object Value_Value
        {
            get;
            set;
        }
        /// <summary>
        /// Outcome when the comparison holds: cast to FieldFunction for the field-function holder,
        /// or unboxed as int and turned into a bool for the export-field holder.
        /// </summary>
        public Object Condition1_Value
        {
            get;
            set;
        }
        public Object Condition2_Value
        {
            get;
            set;
        }

        /// <summary>
        /// Copied into the result when Condition1 is chosen; StepNextCondition_Value2 is copied
        /// when Condition2 is chosen.
        /// </summary>
        public bool StepNextCondition_Value1
        {
            get;
            set;
        }
        public bool StepNextCondition_Value2
        {
            get;
            set;
        }

        public FieldClass Owner_FieldClass
        {
            get
            {
                return mOwner_FieldClass;
            }
            set
            {
                mOwner_FieldClass = value;
            }
        }
        /// <summary>
        /// Holder picked by Argument2_Value; an index of 2 or more throws
        /// ArgumentOutOfRangeException, since the list holds two entries.
        /// </summary>
        public BaseControlByControlClass Argument2Function
        {
            get
            {
                return Argument2Collection[(int)Argument2_Value];
            }
        }
        /// <summary>
        /// Filled by the constructor; its order gives Argument2_Value its meaning and the editor's
        /// combobox items.
        /// </summary>
        public List<BaseControlByControlClass> Argument2Collection = new List<BaseControlByControlClass>();
        /// <summary>
        /// The ICloneable copy keeps the current owner.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone(mOwner_FieldClass);
        }
        public ControlFieldByHSBaseClass(FieldClass owner_FieldClass)
        {
            mOwner_FieldClass = owner_FieldClass;
            // Index 0.
            Argument2Collection.Add(new ControlByControl_FieldFunctionHolder());
            // Index 1.
            Argument2Collection.Add(new ControlByControl_ExportFieldHolder());
        }
        /// <summary>
        /// Returns the current settings as a copy.
        /// </summary>
        /// <returns>Returns a copy of this object.</returns>
        public ControlFieldByHSBaseClass Clone(FieldClass owner)
        {
            // MemberwiseClone is shallow, so the copy shares Argument2Collection, its holders and
            // the boxed values with the original; only the owner reference is replaced.
            ControlFieldByHSBaseClass temp = ((ControlFieldByHSBaseClass)this.MemberwiseClone());
            temp.mOwner_FieldClass = owner;
            return temp;
        }


        public BaseControlByControlClass GetObjectType()
        {
            return Argument2Collection[(int)Argument2_Value];
        }

        /// <summary>
        /// The runtime type of Argument1 picks the comparison: string compares as text, bool as
        /// bool, int as decimal after converting both sides. For example, Argument1 5 and
        /// InputParam "5" both become 5m. Any other type leaves boolCondition false, so Condition2
        /// is returned.
        /// </summary>
        private FieldFunctionReturnClass CalculateFieldFunction(Object Argument1, Object InputParam)
        {
            bool boolCondition = false;
            if (Argument1 is String)
            {
                boolCondition = CompareClass.CompareString((String)Argument1, (ComparesDef.CompareSign)this.Compare_Value, (String)InputParam);
            }
            else if (Argument1 is bool)
            {
                boolCondition = CompareClass.CompareBool(Argument1, (ComparesDef.CompareSign)this.Compare_Value, Convert.ToBoolean(InputParam));
            }
            else if (Argument1 is int)
            {
                boolCondition = CompareClass.CompareNumber(Convert.ToDecimal(Argument1), (ComparesDef.CompareSign)this.Compare_Value, Convert.ToDecimal(InputParam));
            }

            // A true comparison yields Condition1 with its step flag; otherwise Condition2 with
            // its own.
            if (boolCondition == true)
            {
                FieldFunctionReturnClass OutObj = new FieldFunctionReturnClass();
                OutObj.FieldFunction = (FieldFunction)this.Condition1_Value;
                OutObj.ActiveCondition = ControlFieldByHSClass.ActiveCondition.Condition1;
                OutObj.StepNextCondition = StepNextCondition_Value1;
                OutObj.Owner = this;
                return OutObj;
            }
            else
            {
                FieldFunctionReturnClass OutObj = new FieldFunctionReturnClass();
                OutObj.FieldFunction = (FieldFunction)this.Condition2_Value;
                OutObj.ActiveCondition = ControlFieldByHSClass.ActiveCondition.Condition2;
                OutObj.StepNextCondition = StepNextCondition_Value2;
                OutObj.Owner = this;
                return OutObj;
            }
        }
        /// <summary>
        /// Always a string comparison. The chosen condition is unboxed as int, and
        /// Convert.ToBoolean maps 0 to false and any nonzero value to true, so Condition1_Value 1
        /// gives FieldExport true.
        /// </summary>
        private FieldExportReturnClass CalculateExportField(Object Argument1, String InputParam)
        {
            if (CompareClass.CompareString((String)Argument1, (ComparesDef.CompareSign)this.Compare_Value, InputParam))
            {
                FieldExportReturnClass OutObj = new FieldExportReturnClass();
                OutObj.FieldExport = Convert.ToBoolean((int)Condition1_Value);
                OutObj.ActiveCondition = ControlFieldByHSClass.ActiveCondition.Condition1;
                OutObj.StepNextCondition = StepNextCondition_Value1;
                OutObj.Owner = this;
                return OutObj;
            }
            else
            {
                FieldExportReturnClass OutObj = new FieldExportReturnClass();
                OutObj.FieldExport = Convert.ToBoolean((int)Condition2_Value);
                OutObj.ActiveCondition = ControlFieldByHSClass.ActiveCondition.Condition2;
                OutObj.StepNextCondition = StepNextCondition_Value2;
                OutObj.Owner = this;
                return OutObj;
            }
        }

        /// <summary>
        /// Returns null when the selected holder is not the field-function one. It throws when the
        /// named source is not registered.
        /// </summary>
        public FieldFunctionReturnClass GetFieldFunctionInfo()
        {
            if (Argument2Collection[(int)Argument2_Value] is ControlByControl_FieldFunctionHolder)
            {
                if (ControlFieldType_Value == ControlFieldType.HotelSetup)
                {
                    // The type of KeyValue decides which comparison CalculateFieldFunction uses.
                    HOTELSETUP keyI = HotelSetupClass.GetItem((String)Argument1_Value);
                    if (keyI == null)
                    {
                        throw new Exception(String.Format("HotelSetupSetting: \"{0}\" is not contained in the registered settings in HotelSetup. Please select a valid HotelSetup setting.", (String)Argument1_Value));
                    }

                    return CalculateFieldFunction(keyI.KeyValue, (String)Value_Value);
                }
                else
                {
                    // Goes through the owner chain, so Owner_FieldClass must be set on this path.
                    UserInterfaceItemClass item = Owner_FieldClass.EconomyExport.UserInterfaceClass.GetUserInterFaceCollectionItem((String)Argument1_Value);
                    if (item == null)
                    {
                        throw new Exception(String.Format("Userinterface item with id: \"{0}\" is not contained in the registered settings in Userinterface. Please select a valid userinterface item.", (String)Argument1_Value));
                    }

                    return CalculateFieldFunction(item.UserValue, (String)Value_Value);
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Mirrors GetFieldFunctionInfo for the export-field holder: null for the other holder, an
        /// exception for an unknown source.
        /// </summary>
        public FieldExportReturnClass GetExportFieldInfo()
        {
            if (Argument2Collection[(int)Argument2_Value] is ControlByControl_ExportFieldHolder)
            {
                if (ControlFieldType_Value == ControlFieldType.HotelSetup)
                {
                    HOTELSETUP keyI = HotelSetupClass.GetItem((String)Argument1_Value);
                    if (keyI == null)
                    {
                        throw new Exception(String.Format("HotelSetupSetting: \"{0}\" is not contained in the registered settings in HotelSetup. Please select a valid HotelSetup setting.", (String)Argument1_Value));
                    }

                    return CalculateExportField(keyI.KeyValue, (String)Value_Value);
                }
                else
                {
                    UserInterfaceItemClass item = Owner_FieldClass.EconomyExport.UserInterfaceClass.GetUserInterFaceCollectionItem((String)Argument1_Value);
                    if (item == null)
                    {
                        throw new Exception(String.Format("Userinterface item with id: \"{0}\" is not contained in the registered settings in Userinterface. Please select a valid userinterface item.", (String)Argument1_Value));
                    }

                    return CalculateExportField(item.UserValue, (String)Value_Value);
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the node path from the three indexes; for example 1, 2 and "3" give
        /// "//Properties//FieldCollection[1]//Fields[2]//ControlFieldBy[3]". A missing node returns
        /// false and leaves every value unchanged. Absent attributes fall back to the given
        /// defaults.
        /// </summary>
        public bool ReadPropertiesFromXMLDoc(Utilities.XMLIniClass xic, int fieldCollectionIndex, int fieldIndex, string CollIndex)
        {
            if (xic.NodeExists(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex)) != null)
            {
                // The stored int is cast straight to the enum.
                ControlFieldType_Value = (ControlFieldType)xic.ReadValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex), "ControlFieldType", 0);
                Argument1_Value = xic.ReadValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex), "Argument1", "");
                Argument2_Value = xic.ReadValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex), "Argument2", 0);
                Compare_Value = xic.ReadValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex), "Compare", 0);
                Value_Value = xic.ReadValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex), "Value", "");
                Condition1_Value = xic.ReadValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex), "Condition1", 0);
                Condition2_Value = xic.ReadValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex), "Condition2", 0);
                StepNextCondition_Value1 = xic.ReadValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex), "StepNextCondition1", false);
                StepNextCondition_Value2 = xic.ReadValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex), "StepNextCondition2", false);

                // The values stay assigned even when validation fails.
                return ValidateInternalValues();
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Writes the same attributes that ReadPropertiesFromXMLDoc reads and returns true. The
        /// object values are written through ToString, so each must be non-null or a
        /// NullReferenceException is thrown.
        /// </summary>
        public bool WritePropertiesToXMLDoc(Utilities.XMLIniClass xic, int fieldCollectionIndex, int fieldIndex, string CollIndex)
        {
            xic.WriteValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex),
                                                "ControlFieldType", (int)ControlFieldType_Value);
            xic.WriteValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex),
                                                "Argument1", Argument1_Value.ToString());
            xic.WriteValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex),
                                                "Argument2", Argument2_Value.ToString());
            xic.WriteValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex),
                                                "Compare", Compare_Value.ToString());
            xic.WriteValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex),
                                                "Value", Value_Value.ToString());
            xic.WriteValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex),
                                                "Condition1", Condition1_Value.ToString());
            xic.WriteValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex),
                                                "Condition2", Condition2_Value.ToString());
            xic.WriteValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex),
                                                "StepNextCondition1", StepNextCondition_Value1);
            xic.WriteValue(String.Format("//Properties//FieldCollection[{0}]//Fields[{1}]//ControlFieldBy[{2}]",
                                                fieldCollectionIndex.ToString(), fieldIndex.ToString(), CollIndex),
                                                "StepNextCondition2", StepNextCondition_Value2);

            return true;
        }



        /// <summary>
        /// Formatting of stored values is left to the selected holder; these three differ from the
        /// editor's versions, which read live control state.
        /// </summary>
        public String GetCompare_ValueAsString()
        {
            return Argument2Function.GetCompareAsString(Compare_Value);
        }

        public String GetCondition1_ValueAsString()
        {
            return Argument2Function.GetCondition1AsString(Condition1_Value);
        }

        public String GetCondition2_ValueAsString()
        {
            return Argument2Function.GetCondition2AsString(Condition2_Value);
        }

        /// <summary>
        /// A missing source only appends to WarningSummation and does not fail. Range problems go
        /// to ErrorSummation and make the result false.
        /// </summary>
        protected bool ValidateInternalValues()
        {
            int errorIndex = 0;
            StringBuilder StrErrors = new StringBuilder();

            if (ControlFieldType_Value == ControlFieldType.HotelSetup)
            {
                if (HotelSetupClass.GetItem((String)Argument1_Value) == null)
                {
                    mOwner_FieldClass.Owner_FieldCollectionClass.WarningSummation += String.Format("ControlFieldByHSClass.ValidateInternalValues failed for field: {0}. HotelSetupSetting: \"{1}\" is not contained in the registered settings in HotelSetup.\n", mOwner_FieldClass.OutputName, (String)Argument1_Value);
                }
            }
            else
            {
                if (Owner_FieldClass.EconomyExport.UserInterfaceClass.GetUserInterFaceCollectionItem((String)Argument1_Value) == null)
                {
                    mOwner_FieldClass.Owner_FieldCollectionClass.WarningSummation += String.Format("ControlFieldByHSClass.ValidateInternalValues failed for field: {0}. Userinterface item: \"{1}\" is not contained in the registered settings in Userinterface.\n", mOwner_FieldClass.OutputName, (String)Argument1_Value);
                }
            }

            // Because || short-circuits, an Argument2_Value past the end of the list stops the
            // check before the list is indexed. The condition limits are the item counts of the
            // selected holder's condition comboboxes.
            if ((int)Argument2_Value >= Argument2Collection.Count ||
                    (int)Compare_Value >= CompareTypes.CompareTypeString().CompareTypeRange.Length ||
                    (int)Condition1_Value >= (Argument2Collection[(int)Argument2_Value].ControlCondition1Holder as System.Windows.Forms.ComboBox).Items.Count ||
                    (int)Condition2_Value >= (Argument2Collection[(int)Argument2_Value].ControlCondition2Holder as System.Windows.Forms.ComboBox).Items.Count)
            {
                // Entries are numbered from 0, so the first reads "0. Range error.".
                StrErrors.Append((errorIndex++).ToString() + ". ");
                StrErrors.Append("Range error.\n");
            }


            if (StrErrors.Length != 0)
            {
                // The header is prepended, and the whole block is added to the collection's errors
                // followed by a blank line.
                StrErrors.Insert(0, "ControlFieldByHSClass.ValidateInternalValues failed for field: " + mOwner_FieldClass.OutputName + ". Following errors was detected:\n\n");
                mOwner_FieldClass.Owner_FieldCollectionClass.ErrorSummation = mOwner_FieldClass.Owner_FieldCollectionClass.ErrorSummation + StrErrors.ToString() + "\n";
                return false;
            }

            return true;
        }
    }
}
