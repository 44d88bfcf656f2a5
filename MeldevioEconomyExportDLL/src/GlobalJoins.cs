/*
 * Binds one optional condition for an export field to a set of WinForms controls and persists it
 * as XML. The condition compares either a cached HotelSetup setting or a user-interface item with
 * a value. Each condition part lives twice: as a control (Argument1, Compare, Condition1,
 * ConditionEnabled and the value panel) and as a plain `*_Value` property.
 * StoreInternalValuesFromControls and ReadInternalValuesToControls copy between the two sides, and
 * the XML read and write methods touch only the `*_Value` side. ControlFieldType_Value chooses
 * which source fills and reads the controls, so it must be set before the controls are assigned.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Collections.Generic;
using Meldevio.Utilities;

namespace Meldevio.Economy.ExportDLL
{
    public class GlobalJoins : ICloneable
    {
        /// <summary>
        /// Element name used in every XML path, for example
        /// "//Properties//FieldCollection[2]//GlobalJoins[1]" for fieldCollectionIndex 2 and
        /// CollIndex "1".
        /// </summary>
        private const string KeyPreName = "GlobalJoins";
        private object mArgument1;
        private object mCompare;
        /// <summary>
        /// One text box, created in the constructor, that is reused as the value editor whenever a
        /// HotelSetup key is selected.
        /// </summary>
        private TextBox mTextBoxValueHolderHotelSetup;

        private Panel mValueControlContainer;
        private TextBox mCondition1;
        private CheckBox mCondtionEnabled;

        /// <summary>
        /// Explicit ICloneable member that forwards to the typed Clone.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }


        /// <summary>
        /// Parent collection that gives access to the user-interface items; every non-HotelSetup
        /// path dereferences it, so it must be set for those.
        /// </summary>
        public FieldCollectionClass Owner_FieldCollectionClass
        {
            get;
            set;
        }
        
        public ControlFieldType ControlFieldType_Value
        {
            get;
            set;
        }

        

        /// <summary>
        /// HotelSetup argument 1 
        /// </summary>
        public object Argument1_Value
        {
            get;
            set;
        }

        /// <summary>
        /// Compare 
        /// </summary>
        public object Compare_Value
        {
            get;
            set;
        }
        /// <summary>
        /// The value compared against; HotelSetup conditions hold text, and user-interface
        /// conditions hold whatever the item's value control returns.
        /// </summary>
        public object Value_Value
        {
            get;
            set;
        }
        public object Condition1_Value
        {
            get;
            set;
        }
        public bool ConditionEnabled_Value
        {
            get;
            set;
        }

        /// <summary>
        /// HotelSetup argument 1 
        /// </summary>
        public object Argument1
        {
            get
            {
                return mArgument1;
            }

            set
            {
                mArgument1 = value;
                // The assigned object must be a ComboBox: it is filled from the HotelSetup cache
                // or from the owner's user-interface items, depending on ControlFieldType_Value at
                // assignment time.
                ComboBox cbx = mArgument1 as ComboBox;
                if (ControlFieldType_Value == ControlFieldType.HotelSetup)
                {
                    HotelSetupClass.PopulateCombobox(cbx);
                }
                else
                {
                    Owner_FieldCollectionClass.EconomyExportBaseOwner.UserInterfaceClass.PopulateCombobox(cbx);
                }
                // Subscribing here means each reassignment of the property adds another handler to
                // that combo box.
                cbx.SelectedIndexChanged += new EventHandler(Argument1_SelectedIndexChanged);
            }
        }
        public object Compare
        {
            get
            {
                return mCompare;
            }

            set
            {
                mCompare = value;
                ComboBox cbx = mCompare as ComboBox;
              
                // Items get their text from a DisplayName member, and Compare_Value later stores
                // the selected index, so the order of CompareTypeRange must match
                // ComparesDef.CompareSignStrings used in ComposeText.
                cbx.DisplayMember = "DisplayName";                
                CompareClass cc = CompareTypes.CompareTypeString();
                cbx.Items.AddRange(cc.CompareTypeRange);
                // Preselects the first comparison, so a fresh condition never has an empty compare
                // box.
                cbx.SelectedIndex = 0;
            }
        }


        public Panel ValueControlContainer
        {
            get
            {
                return mValueControlContainer;
            }
            set
            {
                mValueControlContainer = value;
               
            }
        }
        
        
        public TextBox Condition1
        {
            get
            {
                return mCondition1;
            }
            set
            {
                mCondition1 = value;
            }
        }
        public CheckBox ConditionEnabled
        {
            get
            {
                return mCondtionEnabled;
            }
            set
            {
                mCondtionEnabled = value;
            }
        }
        public List<BaseControlByControlClass> Argument2Collection = new List<BaseControlByControlClass>();
       
        

        /// <summary>
        /// Rebuilds the value panel on every argument change, so the editor always matches the
        /// selected argument.
        /// </summary>
        private void Argument1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ControlFieldType_Value == ControlFieldType.HotelSetup)
            {
                mValueControlContainer.Controls.Clear();
                mValueControlContainer.Controls.Add(mTextBoxValueHolderHotelSetup);
                // Shows the setting's current stored value; GetKeyValueAsString returns null for
                // an unresolved key, which leaves the box empty.
                mTextBoxValueHolderHotelSetup.Text = HotelSetupClass.GetKeyValueAsString((string)((sender as ComboBox).SelectedItem));
            }
            else
            {
                mValueControlContainer.Controls.Clear();
                // For user-interface items, the item itself supplies the value control.
                mValueControlContainer.Controls.Add(((UserInterfaceItemClass)((sender as ComboBox).SelectedItem)).ValueControlHolder(UserInterfaceValueItem.ControlByValue));
            }
        }
        /// <summary>
        /// Constructor 
        /// </summary>
        public GlobalJoins(FieldCollectionClass owner)
        {
            // Fill docking lets the shared box take the whole value panel when it is added.
            mTextBoxValueHolderHotelSetup = new TextBox()
            {
                Dock=DockStyle.Fill
            };
            Owner_FieldCollectionClass = owner;
        }

        /// <summary>
        /// Leaves Owner_FieldCollectionClass null, so only HotelSetup conditions work until an
        /// owner is assigned.
        /// </summary>
        public GlobalJoins() : this(null)
        {
        }

        /// <summary>
        /// MemberwiseClone is shallow: the clone shares the same controls, the same value text box
        /// and the same Argument2Collection list.
        /// </summary>
        public GlobalJoins Clone()
        {
            return (GlobalJoins)this.MemberwiseClone();
        }
        
        public bool ReadPropertiesFromXMLDoc(XMLIniClass xic, int fieldCollectionIndex, string CollIndex)
        {
            // A missing node returns false and leaves all current values unchanged.
            if (xic.NodeExists("//Properties//FieldCollection[" + fieldCollectionIndex + "]//" + KeyPreName + "[" + CollIndex + "]") != null)
            {
                ControlFieldType_Value = (ControlFieldType)xic.ReadValue("//Properties//FieldCollection[" + fieldCollectionIndex + "]//" + KeyPreName + "[" + CollIndex + "]", "ControlFieldType", 0);
                Argument1_Value = xic.ReadValue("//Properties//FieldCollection[" + fieldCollectionIndex + "]//" + KeyPreName + "[" + CollIndex + "]", "Argument1", "");
                Compare_Value = xic.ReadValue("//Properties//FieldCollection[" + fieldCollectionIndex + "]//" + KeyPreName + "[" + CollIndex + "]", "Compare", 0);
                Value_Value = xic.ReadValue("//Properties//FieldCollection[" + fieldCollectionIndex + "]//" + KeyPreName + "[" + CollIndex + "]", "Value", "");
                Condition1_Value = xic.ReadValue("//Properties//FieldCollection[" + fieldCollectionIndex + "]//" + KeyPreName + "[" + CollIndex + "]", "Condition1", "");
                ConditionEnabled_Value = xic.ReadValue("//Properties//FieldCollection[" + fieldCollectionIndex + "]//" + KeyPreName + "[" + CollIndex + "]", "ConditionEnabled", false);
                // With the condition enabled, an argument that no longer resolves makes the read
                // throw after the values have already been assigned.
                ValidateInternalValues();
                return true;
            }
            else
            {
                return false;
            }
        }
        
        public bool WritePropertiesToXMLDoc(XMLIniClass xic, int fieldCollectionIndex, string CollIndex)
        {
            xic.WriteValue("//Properties//FieldCollection[" + fieldCollectionIndex + "]//" + KeyPreName + "[" + CollIndex + "]", "ControlFieldType", (int)ControlFieldType_Value);
            // Null values are replaced by defaults before ToString, and the defaults also stay in
            // the properties afterwards.
            if (Argument1_Value == null)
                Argument1_Value = "";
            xic.WriteValue("//Properties//FieldCollection[" + fieldCollectionIndex + "]//" + KeyPreName + "[" + CollIndex + "]", "Argument1", Argument1_Value.ToString());

            if (Compare_Value == null)
            {
                Compare_Value = 0;
            }
            // Compare is written as the index text, for example "0" for the first comparison.
            xic.WriteValue("//Properties//FieldCollection[" + fieldCollectionIndex + "]//" + KeyPreName + "[" + CollIndex + "]", "Compare", Compare_Value.ToString());

            if (Value_Value == null)
                Value_Value = "";
            xic.WriteValue("//Properties//FieldCollection[" + fieldCollectionIndex + "]//" + KeyPreName + "[" + CollIndex + "]", "Value", Value_Value.ToString());
            xic.WriteValue("//Properties//FieldCollection[" + fieldCollectionIndex + "]//" + KeyPreName + "[" + CollIndex + "]", "Condition1", Condition1_Value.ToString());
            xic.WriteValue("//Properties//FieldCollection[" + fieldCollectionIndex + "]//" + KeyPreName + "[" + CollIndex + "]", "ConditionEnabled", ConditionEnabled_Value.ToString());
            return true;
        }

        /// <summary>
        /// Checks only enabled conditions, so a disabled condition with a stale argument still
        /// loads. An unknown HotelSetup key surfaces as the exception that GetItem throws.
        /// </summary>
        protected void ValidateInternalValues()
        {
            if (ConditionEnabled_Value)
            {
                if (ControlFieldType_Value == ControlFieldType.HotelSetup)
                {
                    if (HotelSetupClass.GetItem((string)Argument1_Value) == null)
                    {
                        throw new Exception(
                            string.Format(
                                "GlobalJoins.ValidateInternalValues failed.. HotelSetupSetting: \"{0}\" is not contained in the registered settings in HotelSetup.\n",
                                ((string)Argument1_Value)));
                    }
                }

                else
                {
                    if (Owner_FieldCollectionClass.EconomyExportBaseOwner.UserInterfaceClass.GetUserInterFaceCollectionItem((string)Argument1_Value) == null)
                    {
                        throw new Exception(string.Format("GlobalJoins.ValidateInternalValues failed.. User interface item: \"{0}\" is not contained in the registered settings of user interface items.\n", (string)Argument1_Value));
                    }
                }
                
            }
        }

        /// <summary>
        /// Stores values from the controls to the internal variables.  Call thid routine once Generating the export precedure.
        /// </summary>
        public void StoreInternalValuesFromControls()
        {
            // Resets to defaults first, so a disabled condition or an empty argument box stores
            // "", 0 and "".
            Argument1_Value = "";
            Compare_Value = 0;
            Value_Value = "";
            if (ConditionEnabled.Checked && (Argument1 as ComboBox).SelectedItem != null)
            {

                if (ControlFieldType_Value == ControlFieldType.HotelSetup)
                {
                    Argument1_Value = ((string)(Argument1 as ComboBox).SelectedItem);
                }
                else
                {
                  Argument1_Value = (((UserInterfaceItemClass)(Argument1 as ComboBox).SelectedItem).ID);
                }
                // Stored as an index into the compare list, not as the item itself.
                Compare_Value = (Compare as ComboBox).SelectedIndex;
                if (ControlFieldType_Value == ControlFieldType.HotelSetup)
                {
                    Value_Value = (mTextBoxValueHolderHotelSetup.Text);
                }
                else
                    Value_Value = ((UserInterfaceItemClass)((Argument1 as ComboBox).SelectedItem)).GetValueFromControl(UserInterfaceValueItem.ControlByValue);
            }
            // Condition text and the enabled flag are copied even when the condition is disabled.
            Condition1_Value = Condition1.Text;
            ConditionEnabled_Value = ConditionEnabled.Checked;
        }
        public bool ReadInternalValuesToControls()
        {

            // Validation runs before any control is touched, so a failing argument leaves the
            // controls as they were.
            ValidateInternalValues();

            Condition1.Text = (string)Condition1_Value;
            ConditionEnabled.Checked = ConditionEnabled_Value;

            // Restores the argument before the value. Selecting the argument fires
            // SelectedIndexChanged, which rebuilds the value panel, so the value must be written
            // afterwards or it would go into the wrong control. FindStringExact returns -1 for a
            // missing key, which clears the selection.
            if (ConditionEnabled_Value)
            {
                if (ControlFieldType_Value == ControlFieldType.HotelSetup)
                {
                    (Argument1 as ComboBox).SelectedIndex = (Argument1 as ComboBox).FindStringExact((string)Argument1_Value);
                }
                else
                {
                    (Argument1 as ComboBox).SelectedItem = Owner_FieldCollectionClass.EconomyExportBaseOwner.UserInterfaceClass.GetUserInterFaceCollectionItem((string)Argument1_Value);
                }
                (Compare as ComboBox).SelectedIndex = (int)Compare_Value;
                if (ControlFieldType_Value == ControlFieldType.HotelSetup)
                {
                    // Overwrites the setting text that the selection handler put into the box with
                    // the stored comparison value.
                    mTextBoxValueHolderHotelSetup.Text=((string)Value_Value);
                }

                else
                {
                    ((UserInterfaceItemClass)
                    (Argument1 as ComboBox).SelectedItem).SetValueToControl(UserInterfaceValueItem.ControlByValue, (string)Value_Value);
                }
            }
            return true;
        }
        /// <summary>
        /// Prefixes the source, for example a HotelSetup key "abc" gives "HS abc".
        /// </summary>
        public string GetArgument1_DisplayName()
        {
            if (ControlFieldType_Value == ControlFieldType.HotelSetup)
            {
                return "HS " + (string)Argument1_Value;
            }
            else
            {
                UserInterfaceItemClass uic = Owner_FieldCollectionClass.EconomyExportBaseOwner.UserInterfaceClass.GetUserInterFaceCollectionItem((string)Argument1_Value);
                // An unresolved user-interface item falls through to an empty string.
                if (uic != null)
                {
                    return "UI " + uic.Name;
                }
            }
            return "";
        }
        public string GetCompareAsString()
        {
            return "";
        }
        public string GetCondition1AsString()
        {
            return "";
        }
        /// <summary>
        /// Example: enabled, HotelSetup key "abc", Compare_Value 0 and value "5" give "If (HS abc s
        /// 5)", where s is CompareSignStrings[0].
        /// </summary>
        public string ComposeText()
        {
            try
            {
                if (ConditionEnabled_Value)
                {
                    // Casting Compare_Value to int needs a boxed int; any failure here or in the
                    // name lookup is caught below.
                    string c = ComparesDef.CompareSignStrings[(int)Compare_Value];

                    return string.Format("If ({0} {1} {2})", GetArgument1_DisplayName(), c, (string)Value_Value);
                }
                else
                {
                    return "No condition";
                }
            }
            catch
            {
                // Any exception while composing yields this fixed text instead of propagating.
                return "Error in condition";
            }
        }
    }
}
