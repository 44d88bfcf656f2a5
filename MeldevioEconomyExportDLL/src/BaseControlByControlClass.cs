/*
 * Holds two WinForms condition controls for a filter and exposes a ComboBox's selected index as
 * each condition value. It also moves a holder control into a container on demand. Subclasses set
 * the holders and CompareType, and turn compare and condition values into text through the
 * abstract methods.
 */
using System.Linq;
using System.Windows.Forms;

namespace Meldevio.Economy.ExportDLL
{
    public abstract class BaseControlByControlClass
    {
        public string DisplayName { get; set; }
        public CompareClass CompareType { get; set; }

        public Control ControlCondition1Holder { get; set; }
        public Control ControlCondition2Holder { get; set; }

        /// <summary>
        /// Reads as the boxed SelectedIndex when the holder is a ComboBox and as null for any other
        /// control. The setter unboxes to int, so it needs a boxed int, and it does nothing for
        /// non-ComboBox holders.
        /// </summary>
        public object Control_Condition1
        {
            get 
            {
                if (ControlCondition1Holder is ComboBox)
                {
                    return (ControlCondition1Holder as ComboBox).SelectedIndex;
                }

                return null;
            }
            set
            {
                if (ControlCondition1Holder is ComboBox)
                {
                    (ControlCondition1Holder as ComboBox).SelectedIndex = (int) value;
                }
            }
        }
        /// <summary>
        /// Same rules as Control_Condition1, applied to ControlCondition2Holder.
        /// </summary>
        public object Control_Condition2
        {
            get 
            {
                if (ControlCondition2Holder is ComboBox)
                {
                    return (ControlCondition2Holder as ComboBox).SelectedIndex;
                }

                return null;
            }
            set
            {
                if (ControlCondition2Holder is ComboBox)
                {
                    (ControlCondition2Holder as ComboBox).SelectedIndex = (int)value;
                }
            }
        }

        /// <summary>
        /// Empties the container, then docks ControlCondition1Holder in it to fill it, so the
        /// holder must be set first. Layout is suspended so the removals and the new child are laid
        /// out once.
        /// </summary>
        public virtual void PopulateConditionControlContainer1(Control ConditionControlContainer)
        {
            ConditionControlContainer.SuspendLayout();

            // Setting Parent to null removes the child from the collection, so a copy of it is
            // enumerated.
            foreach (Control c in ConditionControlContainer.Controls.Cast<Control>().ToArray())
            {
                c.Parent = null;
            }

            // Setting Parent adds the holder to the container's Controls, and BringToFront places
            // it first in z-order for Fill docking.
            ControlCondition1Holder.Parent = ConditionControlContainer;
            ControlCondition1Holder.Dock = DockStyle.Fill;
            ControlCondition1Holder.BringToFront();

            ConditionControlContainer.ResumeLayout();
        }
        /// <summary>
        /// Same steps as container 1, for ControlCondition2Holder.
        /// </summary>
        public virtual void PopulateConditionControlContainer2(Control ConditionControlContainer)
        {
            ConditionControlContainer.SuspendLayout();

            foreach (Control c in ConditionControlContainer.Controls.Cast<Control>().ToArray())
            {
                c.Parent = null;
            }

            ControlCondition2Holder.Parent = ConditionControlContainer;
            ControlCondition2Holder.Dock = DockStyle.Fill;
            ControlCondition2Holder.BringToFront();

            ConditionControlContainer.ResumeLayout();
        }

        /// <summary>
        /// Subclasses turn a stored compare or condition value into display text.
        /// </summary>
        public abstract string GetCompareAsString(object Compare_Value);
        public abstract string GetCondition1AsString(object Condition1_Value);
        public abstract string GetCondition2AsString(object Condition2_Value);
    }
}
