/*
 * Ties the base rule to Windows Forms controls for editing. Assigning the combobox and checkbox
 * properties fills their items and hooks events, and selection changes rebuild the value and
 * condition panels. StoreInternalValuesFromControls copies the control state into the stored
 * values. ReadInternalValuesToControls validates the stored values and then pushes them back, so
 * the controls and containers must be assigned before either call. GetActiveCondition and
 * ComposeText report the rule's current outcome and a readable "If ... then ... else" summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Meldevio.Economy.ExportDLL
{
    public class ControlFieldByHSClass : ControlFieldByHSBaseClass
    {
        /// <summary>
        /// None is returned when neither holder yields a result.
        /// </summary>
        public enum ActiveCondition
        {
            None=0,
            Condition1=1,
            Condition2=2
        }

        /// <summary>
        /// All three are held as Object and cast to ComboBox on each use.
        /// </summary>
        private Object mArgument1 = null;   //Combobox with states
        private Object mArgument2 = null;   //Combobox with states
        private Object mCompare = null;     //Combobox with states
        /// <summary>
        /// A single text box that is reused to show and edit the hotel setup value whenever a key
        /// is selected.
        /// </summary>
        private TextBox mTextBoxValueHolderHotelSetup = new TextBox() { Dock = DockStyle.Fill };
        private CheckBox mStepNextCondition1;
        private CheckBox mStepNextCondition2;

        /// <summary>
        /// Items come from hotel setup or the user interface list depending on
        /// ControlFieldType_Value at assignment time, so the type must be set first. Each
        /// assignment adds one more handler.
        /// </summary>
        public Object Argument1
        {
            get
            {
                return mArgument1;
            }
            set
            {
                mArgument1 = value;
              
                if (ControlFieldType_Value == ControlFieldType.HotelSetup)
                {
                    HotelSetupClass.PopulateCombobox(mArgument1 as ComboBox);
                }
                else
                {
                    Owner_FieldClass.EconomyExport.UserInterfaceClass.PopulateCombobox(mArgument1 as ComboBox);
                }
                (mArgument1 as ComboBox).SelectedIndexChanged += new EventHandler(Argument1_SelectedIndexChanged);
            }
        }
        /// <summary>
        /// Items are the Argument2Collection holders in list order, so SelectedIndex matches
        /// Argument2_Value.
        /// </summary>
        public Object Argument2
        {
            get
            {
                return mArgument2;
            }
            set
            {
                mArgument2 = value;
                (mArgument2 as ComboBox).SelectedIndexChanged += new EventHandler(Argument2_SelectedIndexChanged);
                (mArgument2 as ComboBox).DisplayMember = "DisplayName";
                (mArgument2 as ComboBox).Items.AddRange(Argument2Collection.ToArray());
            }
        }
        /// <summary>
        /// Fills the items from the compare type table and selects the first entry.
        /// </summary>
        public Object Compare
        {
            get
            {
                return mCompare;
            }
            set
            {
                mCompare = value;
                (mCompare as ComboBox).DisplayMember = "DisplayName";
                CompareClass CompObj = CompareTypes.CompareTypeString();
                (mCompare as ComboBox).Items.AddRange(CompObj.CompareTypeRange);
                (mCompare as ComboBox).SelectedIndex = 0;
            }
        }
        public Panel ValueControlContainer { get; set; }
        public Panel ConditionControlContainer1 { get; set; }
        public Panel ConditionControlContainer2 { get; set; }
        /// <summary>
        /// The shared handler reads both checkboxes and both containers, so all four must be
        /// assigned before either box is toggled.
        /// </summary>
        public CheckBox StepNextCondition1
        {
            get
            {
                return mStepNextCondition1;
            }
            set
            {
                mStepNextCondition1 = value;
                mStepNextCondition1.CheckedChanged += new EventHandler(EnableStepNextCondition_CheckedChanged);
            }
        }
        public CheckBox StepNextCondition2
        {
            get
            {
                return mStepNextCondition2;
            }
            set
            {
                mStepNextCondition2 = value;
                mStepNextCondition2.CheckedChanged += new EventHandler(EnableStepNextCondition_CheckedChanged);
            }
        }

        /// <summary>
        /// Index -1 (no selection) is ignored. A hotel setup key shows the shared text box filled
        /// with that key's current value, and a user interface item supplies its own value control.
        /// </summary>
        private void Argument1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as ComboBox).SelectedIndex >= 0)
            {
                if (ControlFieldType_Value == ControlFieldType.HotelSetup)
                {
                    ValueControlContainer.Controls.Clear();
                    ValueControlContainer.Controls.Add(mTextBoxValueHolderHotelSetup);
                    mTextBoxValueHolderHotelSetup.Text = HotelSetupClass.GetKeyValueAsString((String)(sender as ComboBox).SelectedItem);
                }
                else
                {
                    ValueControlContainer.Controls.Clear();
                    ValueControlContainer.Controls.Add(((sender as ComboBox).SelectedItem as UserInterfaceItemClass).ValueControlHolder(UserInterfaceValueItem.ControlByValue));
                }
            }
        }

        /// <summary>
        /// Returns without changes when no holder is selected or the first container is missing;
        /// the second container is filled only after the first.
        /// </summary>
        private void Argument2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as ComboBox).SelectedItem as BaseControlByControlClass == null)
            {
                return;
            }
            if (ConditionControlContainer1 == null)
            {
                return;
            }
            ((sender as ComboBox).SelectedItem as BaseControlByControlClass).PopulateConditionControlContainer1(ConditionControlContainer1);
            if (ConditionControlContainer2 == null)
            {
                return;
            }
            ((sender as ComboBox).SelectedItem as BaseControlByControlClass).PopulateConditionControlContainer2(ConditionControlContainer2);
        }

        /// <summary>
        /// A checked step-next box disables the first control in its condition container, which
        /// must hold at least one control.
        /// </summary>
        private void EnableStepNextCondition_CheckedChanged(object sender, EventArgs e)
        {
            ConditionControlContainer1.Controls[0].Enabled = !StepNextCondition1.Checked;
            ConditionControlContainer2.Controls[0].Enabled = !StepNextCondition2.Checked;
        }

        public ControlFieldByHSClass(FieldClass fc) : base(fc)
        {
        }

        /// <summary>
        /// Passes a null owner; the user interface item paths dereference Owner_FieldClass, so an
        /// owner must be set before they run.
        /// </summary>
        public ControlFieldByHSClass() : this(null)
        {
        }

        /// <summary>
        /// Stores the hotel setup key name or the user interface item ID. The two combobox indexes
        /// are stored as boxed ints, which are -1 when nothing is selected. The condition values
        /// come from the selected holder's controls.
        /// </summary>
        public void StoreInternalValuesFromControls()
        {
            //ArgumentKeyIndex
            if (ControlFieldType_Value == ControlFieldType.HotelSetup)
            {
                Argument1_Value = (String)(Argument1 as ComboBox).SelectedItem;
            }
            else
            {
                Argument1_Value = ((Argument1 as ComboBox).SelectedItem as UserInterfaceItemClass).ID;
            }
            //ICheckState
            Argument2_Value = (Argument2 as ComboBox).SelectedIndex;
            //CompareIndex
            Compare_Value = (Compare as ComboBox).SelectedIndex;
            //ValueType
            if (ControlFieldType_Value == ControlFieldType.HotelSetup)
            {
                Value_Value = mTextBoxValueHolderHotelSetup.Text;
            }
            else
            {
                Value_Value = ((Argument1 as ComboBox).SelectedItem as UserInterfaceItemClass).GetValueFromControl(UserInterfaceValueItem.ControlByValue);
            }
            //Condition1
            Condition1_Value = ((Argument2 as ComboBox).SelectedItem as BaseControlByControlClass).Control_Condition1;
            //Condition2
            Condition2_Value = ((Argument2 as ComboBox).SelectedItem as BaseControlByControlClass).Control_Condition2;
            //StepNextCondition1
            StepNextCondition_Value1 = StepNextCondition1.Checked;
            //StepNextCondition2
            StepNextCondition_Value2 = StepNextCondition2.Checked;
        }

        /// <summary>
        /// Argument1 is set first because its selection handler rebuilds the value panel, which the
        /// value step then fills. Argument2 is set before the conditions so that its handler has
        /// populated the holder's containers.
        /// </summary>
        public bool ReadInternalValuesToControls()
        {
            // Out-of-range values are reported and not shown, since SelectedIndex below would
            // throw on them.
            if (!ValidateInternalValues())
            {
                return false;
            }

            //ArgumentKeyIndex
            if (ControlFieldType_Value == ControlFieldType.HotelSetup)
            {
                (Argument1 as ComboBox).SelectedIndex = (Argument1 as ComboBox).FindStringExact((String)Argument1_Value);
            }
            else
            {
                (Argument1 as ComboBox).SelectedItem = Owner_FieldClass.EconomyExport.UserInterfaceClass.GetUserInterFaceCollectionItem((String)Argument1_Value);
            }
                
            //ICheckState
            (Argument2 as ComboBox).SelectedIndex = (int)Argument2_Value;
            //CompareIndex
            (Compare as ComboBox).SelectedIndex = (int)Compare_Value;
            //ValueType
            if (ControlFieldType_Value == ControlFieldType.HotelSetup)
            {
                // Overwrites the key's current value that the selection handler just put in the
                // text box.
                mTextBoxValueHolderHotelSetup.Text = (String)Value_Value;
            }
            else
            {
                // A UI item no longer registered leaves no item selected and no value shown.
                ((Argument1 as ComboBox).SelectedItem as UserInterfaceItemClass)?.SetValueToControl(UserInterfaceValueItem.ControlByValue, (String)Value_Value);
            }
            //Condition1
            ((Argument2 as ComboBox).SelectedItem as BaseControlByControlClass).Control_Condition1 = Condition1_Value;
            //Condition2
            ((Argument2 as ComboBox).SelectedItem as BaseControlByControlClass).Control_Condition2 = Condition2_Value;
            //StepNextCondition1
            StepNextCondition1.Checked = StepNextCondition_Value1;
            //StepNextCondition2
            StepNextCondition2.Checked = StepNextCondition_Value2;

            return true;
        }

        /// <summary>
        /// Both lookups run and either may throw; at most one returns non-null, because the
        /// selected holder is only one of the two types.
        /// </summary>
        public ControlFieldByHSClass.ActiveCondition GetActiveCondition()
        {
            FieldFunctionReturnClass tempFunction = GetFieldFunctionInfo();
            FieldExportReturnClass tempExport = GetExportFieldInfo();

            if (tempFunction != null)
            {
                return tempFunction.ActiveCondition;
            }
            else if (tempExport != null)
            {
                return tempExport.ActiveCondition;
            }
            else
            {
                return ControlFieldByHSClass.ActiveCondition.None;
            }
        }

        /// <summary>
        /// An unregistered user interface id yields an empty name.
        /// </summary>
        public String GetArgument1_DisplayName()
        {
            if (ControlFieldType_Value == ControlFieldType.HotelSetup)
            {
                return "HS " + (String)Argument1_Value;
            }
            UserInterfaceItemClass item = Owner_FieldClass.EconomyExport.UserInterfaceClass.GetUserInterFaceCollectionItem((String)Argument1_Value);
            if (item != null)
            {
                return "UI " + item.Name;
            }
            else
            {
                return "";
            }
            
        }

        /// <summary>
        /// Uses the live combobox selection instead of the stored Compare_Value.
        /// </summary>
        public String GetCompareAsString()
        {
            return Argument2Function.GetCompareAsString((Compare as ComboBox).SelectedIndex);
        }

        public String GetCondition1AsString()
        {
            return Argument2Function.GetCondition1AsString(((Argument2 as ComboBox).SelectedItem as BaseControlByControlClass).Control_Condition1);
        }

        public String GetCondition2AsString()
        {
            return Argument2Function.GetCondition2AsString(((Argument2 as ComboBox).SelectedItem as BaseControlByControlClass).Control_Condition2);
        }

        /// <summary>
        /// Placeholder {3}, the holder's name, is used twice, giving for example "If (HS key sign
        /// 1) then holder = c1 else holder = c2". Compare_Value indexes the sign strings directly.
        /// </summary>
        public String ComposeText()
        {
            String strCompare = ComparesDef.CompareSignStrings[(int)Compare_Value];

            return String.Format("If ({0} {1} {2}) then {3} = {4} else {3} = {5}", new Object[] { GetArgument1_DisplayName(), strCompare, (String)Value_Value, Argument2Function.DisplayName, GetCondition1_ValueAsString(), GetCondition2_ValueAsString() });
        }
    }
}
