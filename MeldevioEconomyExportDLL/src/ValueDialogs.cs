/*
 * ValueDialogBase lays out a two-column table in which each AddComboBox call adds a label and its
 * combo box as one row, above a bottom bar holding the buttons. Each subclass creates its boxes in
 * its constructor and binds them in OnLoad, so its data property (EconomyExport or Group) must be
 * set before the dialog is shown. Callers read the choice from the public combo box fields.
 */
using System;
using System.Windows.Forms;
using Meldevio.TypeLibrary.OCRTL;

namespace Meldevio.Economy.ExportDLL
{
    /// <summary>
    /// Modal picker with one labelled combo box per argument and OK/Cancel; the function
    /// dialogs fill the boxes when shown and read the selection after OK.
    /// </summary>
    public class ValueDialogBase : Form
    {
        /// <summary>
        /// Two columns make each label and its combo box fill consecutive cells of one row.
        /// </summary>
        private TableLayoutPanel mTable = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };

        public ValueDialogBase(string caption)
        {
            Text = caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            Width = 400;
            Height = 200;

            // Because each button has a DialogResult, clicking it closes a modal dialog with that
            // result without any handler.
            Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right };
            Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right };
            FlowLayoutPanel buttons = new FlowLayoutPanel() { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            // With RightToLeft flow, Cancel, added first, sits rightmost and OK sits to its left.
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;

            // The buttons, added last, are docked first, so the filling table takes only the space
            // above them.
            Controls.Add(mTable);
            Controls.Add(buttons);
        }

        protected ComboBox AddComboBox(string label)
        {
            // DropDownList lets the user pick only items from the list.
            ComboBox cb = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            mTable.Controls.Add(new Label() { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            mTable.Controls.Add(cb);
            return cb;
        }

        protected static void Bind(ComboBox cb, object dataSource, string member)
        {
            // Display and value use the same member, so SelectedValue gives the same property text
            // that is shown.
            cb.DisplayMember = member;
            cb.ValueMember = member;
            cb.DataSource = dataSource;
        }
    }

    /// <summary>
    /// Picks group, field output name and resolve mode for GetCurrentFieldValue and SumOfSpecificField.
    /// </summary>
    public class FormCurrentFieldValue : ValueDialogBase
    {
        public EconomyExportBase EconomyExport { get; set; }
        public ComboBox comboBox1;
        public ComboBox comboBox2;
        public ComboBox comboBox3;

        public FormCurrentFieldValue() : base("Current field value")
        {
            comboBox1 = AddComboBox("Group");
            comboBox2 = AddComboBox("Field output");
            comboBox3 = AddComboBox("Resolve mode");
            // Index 0 makes PreEdit the default mode.
            comboBox3.Items.AddRange(new object[] { "PreEdit", "PostEdit" });
            comboBox3.SelectedIndex = 0;
            // The handler refills the field list whenever the group changes, including the first
            // selection made when the groups are bound in OnLoad.
            comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // EconomyExport must be set before showing; if it is null, this throws.
            Bind(comboBox1, EconomyExport.FieldCollections, "FieldCollectionName");
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The as cast gives null when nothing is selected, and the field list then keeps its
            // previous contents.
            FieldCollectionClass group = comboBox1.SelectedItem as FieldCollectionClass;
            if (group != null)
                Bind(comboBox2, group.List, "OutputName");
        }
    }

    /// <summary>
    /// Picks a user interface item by name for GetUserInterfaceItemValue.
    /// </summary>
    public class FormUIValue : ValueDialogBase
    {
        public EconomyExportBase EconomyExport { get; set; }
        public ComboBox comboBox1;

        public FormUIValue() : base("User interface value")
        {
            comboBox1 = AddComboBox("Setting");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The lookup depends on EconomyExport, which must be set before the dialog loads.
            Bind(comboBox1, EconomyExport.UserInterfaceClass.UserInterFaceCollection, "Name");
        }
    }

    /// <summary>
    /// Picks a field output name of the group for FieldValue.
    /// </summary>
    public class DialogFieldValue : ValueDialogBase
    {
        public FieldCollectionClass Group { get; set; }
        public ComboBox comboBoxFieldOutputName;

        public DialogFieldValue() : base("Field value")
        {
            comboBoxFieldOutputName = AddComboBox("Field output");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Group must be set before the dialog loads.
            Bind(comboBoxFieldOutputName, Group.List, "OutputName");
        }
    }

    /// <summary>
    /// Picks the payment identification for Kid_OCR; Auto takes the hotel setup value.
    /// </summary>
    public class DialogKIDOCRValue : ValueDialogBase
    {
        public EconomyExportBase EconomyExport { get; set; }
        public ComboBox comboBoxInvoicePaymentIdentification;

        public DialogKIDOCRValue() : base("KID/OCR")
        {
            comboBoxInvoicePaymentIdentification = AddComboBox("Invoice payment identification");
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // With no DisplayMember, the enum names are shown and SelectedItem is the enum value
            // itself.
            comboBoxInvoicePaymentIdentification.DataSource = Enum.GetValues(typeof(PaymentIdentificationType));
        }
    }
}
