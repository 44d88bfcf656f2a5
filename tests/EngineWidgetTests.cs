/*
 * Tests of the engine's WinForms controls and of the control-by rule editor. IntBox and EcoList
 * subclass controls to reach their protected key, leave and message handlers without a form.
 * RuleEditor gives a rule bare containers and combo boxes; ReadInternalValuesToControls fills them
 * from the rule's stored values, and StoreInternalValuesFromControls reads them back. The editor
 * tests therefore read, change the controls, then store.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Meldevio.Economy.ExportDLL;
using Xunit;
using FieldFunction = Meldevio.TypeLibrary.EconomyExportTL.FieldFunction;

public class EngineWidgetTests
{
    class IntBox : TextBoxInt
    {
        /// <summary>
        /// Returns Handled: true means the box rejected the key.
        /// </summary>
        public bool Type(char c) { var e = new KeyPressEventArgs(c); OnKeyPress(e); return e.Handled; }
        public void LeaveBox() { OnLeave(EventArgs.Empty); }
    }

    class EcoList : ListView_EcoExp
    {
        /// <summary>
        /// A message with zero handle and parameters is passed straight to WndProc; the test
        /// expects 515 to raise DoubleClick and 0x0115 to raise VScrollValueChanged.
        /// </summary>
        public void Send(int msg) { Message m = Message.Create(IntPtr.Zero, msg, IntPtr.Zero, IntPtr.Zero); WndProc(ref m); }
    }

    [Fact]
    public void ComboBoxEnumListsTheEnumWithItsTextsAndSelectsByValue()
    {
        var cb = new ComboBoxEnum();
        // Items follow the enum's values, with display texts taken from the strings array.
        cb.Populate(typeof(FieldFunction), Meldevio.TypeLibrary.EconomyExportTL.FieldFunctionStrings);
        Assert.Equal(Enum.GetValues(typeof(FieldFunction)).Length, cb.Items.Count);
        // Populate leaves the first item selected.
        Assert.Equal(0, cb.SelectedIndex);
        Assert.Equal("Group by", ((ComboBoxEnum.ComboBoxNameValueClass)cb.Items[2]).Text);

        // Selection is made by enum name, and SelectedItemValue returns the enum value.
        cb.SelectedItemValue = "Sum";
        Assert.Equal(3, cb.SelectedIndex);
        Assert.Equal(FieldFunction.Sum, cb.SelectedItemValue);
        // An unknown name leaves the selection as it was.
        cb.SelectedItemValue = "Nothing";
        Assert.Equal(3, cb.SelectedIndex);
    }

    [Fact]
    public void TextBoxIntTakesDigitsOnlyAndIsNeverLeftEmpty()
    {
        var box = new IntBox();
        // The box starts at "0".
        Assert.Equal("0", box.Text);
        Assert.True(box.Type('a'));
        Assert.False(box.Type('7'));
        // Backspace (char 8) is let through so digits can be deleted.
        Assert.False(box.Type((char)8));
        box.Text = "";
        // Leaving an emptied box puts "0" back.
        box.LeaveBox();
        Assert.Equal("0", box.Text);
    }

    [Fact]
    public void ListViewEcoExpCountsSelectsAndRaisesItsMessages()
    {
        var lv = new EcoList();
        // Setting ItemsCount creates that many items, each a ListViewItem_ext.
        lv.ItemsCount = 3;
        Assert.Equal(3, lv.ItemsCount);
        Assert.All(lv.Items.Cast<ListViewItem>(), i => Assert.IsType<ListViewItem_ext>(i));
        // -1 means nothing is selected.
        Assert.Equal(-1, lv.GetSelectedItemIndex());
        lv.Items[2].Selected = true;
        lv.Items[1].Selected = true;
        // With items 1 and 2 selected, the lowest selected index is returned.
        Assert.Equal(1, lv.GetSelectedItemIndex());
        lv.UnselectAll();
        Assert.Equal(-1, lv.GetSelectedItemIndex());

        int doubleClicks = 0, vScrolls = 0;
        lv.DoubleClick += (s, e) => doubleClicks++;
        lv.VScrollValueChanged += (s, e) => vScrolls++;
        lv.Send(515);
        lv.Send(0x0115);
        Assert.Equal(1, doubleClicks);
        Assert.Equal(1, vScrolls);
    }

    [Fact]
    public void ListViewItemExtNamesOneSubItemPerColumn()
    {
        var item = new ListViewItem_ext();
        // One sub-item per column, each keyed by its column name.
        Assert.Equal(7, item.SubItems.Count);
        Assert.Equal(4, item.SubItems.IndexOfKey("FieldFunction"));
        item.SubItems["Author"].Text = "User";
        Assert.Equal("User", item.SubItems[6].Text);
    }

    const string SplitDomino = "5E800E9C-9C81-4695-8482-2D2DCFCA009E";

    // The rule editor's controls for an export rule on the UI setting; each condition container already holds
    // the given number of other controls.
    static ControlFieldByHSClass RuleEditor(FieldClass field, string setting, string value, int otherControls = 0)
    {
        // Argument2 1 controls export, and Compare 1 is the <> test: if the setting differs from
        // the value, Condition1 (0, not exported) applies, otherwise Condition2 (1, exported).
        var rule = new ControlFieldByHSClass(field) { ControlFieldType_Value = ControlFieldType.UserInterface, Argument1_Value = setting, Argument2_Value = 1, Compare_Value = 1, Value_Value = value, Condition1_Value = 0, Condition2_Value = 1 };
        rule.ValueControlContainer = new Panel();
        rule.ConditionControlContainer1 = new Panel();
        rule.ConditionControlContainer2 = new Panel();
        for (int i = 0; i < otherControls; i++)
        {
            rule.ConditionControlContainer1.Controls.Add(new Label());
            rule.ConditionControlContainer2.Controls.Add(new Label());
        }
        // Only the setting list gets a BindingContext, so it can show a bound list without a form.
        rule.Argument1 = new ComboBox() { BindingContext = new BindingContext() };
        rule.Argument2 = new ComboBox();
        rule.Compare = new ComboBox();
        rule.StepNextCondition1 = new CheckBox();
        rule.StepNextCondition2 = new CheckBox();
        return rule;
    }

    [Fact]
    public void ControlByRuleEditorShowsAndStoresTheRule()
    {
        var eeb = new BookkeepingClass();
        eeb.InitializeToDefault();
        FieldClass field = eeb.FieldCollections[0].List[2];
        var rule = RuleEditor(field, SplitDomino, "True");

        // Reading selects the setting by ID, the controlled property by Argument2, and puts that
        // property's condition editors into the containers.
        rule.ReadInternalValuesToControls();
        Assert.Equal("Split domino export files", ((UserInterfaceItemClass)((ComboBox)rule.Argument1).SelectedItem).Name);
        Assert.Equal(1, ((ComboBox)rule.Argument2).SelectedIndex);
        // The first container holds the condition editor that Argument2Collection[1] owns, not a
        // copy.
        Assert.Same(rule.Argument2Collection[1].ControlCondition1Holder, rule.ConditionControlContainer1.Controls[0]);
        Assert.Equal("If (UI Split domino export files <> True) then Export field = False else Export field = True", rule.ComposeText());

        ((ComboBox)rule.Compare).SelectedIndex = 0;
        ((ComboBox)rule.Argument2Collection[1].ControlCondition1Holder).SelectedIndex = 1;
        ((ComboBox)rule.ValueControlContainer.Controls[0]).SelectedIndex = 0;
        // The edits above switch to the equal test, set condition 1 to its second entry and the
        // value to its first entry ("False").
        rule.StepNextCondition2.Checked = true;
        rule.StoreInternalValuesFromControls();
        Assert.Equal(0, rule.Compare_Value);
        Assert.Equal(1, rule.Condition1_Value);
        Assert.Equal("False", rule.Value_Value);
        Assert.True(rule.StepNextCondition_Value2);
        // The test expects the second condition's editor to be disabled once that condition steps
        // on.
        Assert.False(rule.ConditionControlContainer2.Controls[0].Enabled);
    }

    [Fact]
    public void ControlByRuleEditorShowsARuleOfAGoneSettingAndOnlyItsConditionsInTheirContainers()
    {
        var eeb = new BookkeepingClass();
        eeb.InitializeToDefault();
        FieldClass field = eeb.FieldCollections[0].List[2];

        // The setting the stored rule names is no longer in the template: no setting is selected.
        var gone = RuleEditor(field, Guid.NewGuid().ToString().ToUpper(), "True");
        // Reading still succeeds when the stored setting ID is missing from the template.
        Assert.True(gone.ReadInternalValuesToControls());
        Assert.Null(((ComboBox)gone.Argument1).SelectedItem);

        // Containers holding other controls keep only the rule's condition editors.
        var rule = RuleEditor(field, SplitDomino, "True", 3);
        rule.ReadInternalValuesToControls();
        // After reading, the three labels are gone and only the rule's own editor remains in each
        // container.
        Assert.Same(rule.Argument2Collection[1].ControlCondition1Holder, Assert.Single(rule.ConditionControlContainer1.Controls.Cast<Control>()));
        Assert.Same(rule.Argument2Collection[1].ControlCondition2Holder, Assert.Single(rule.ConditionControlContainer2.Controls.Cast<Control>()));
    }

    [Fact]
    public void RuleEditorsOfTwoLoadedTemplatesEditTheSettingsValueApart()
    {
        var saved = new BookkeepingClass();
        saved.InitializeToDefault();
        string file = System.IO.Path.GetTempFileName();
        saved.SaveXMLDocToFile(file, DateTime.Now);
        var first = new BookkeepingClass();
        first.LoadXMLDocFromFile(file);
        var second = new BookkeepingClass();
        second.LoadXMLDocFromFile(file);
        System.IO.File.Delete(file);

        // Each template's editor shows a rule on the same setting, each with its own value.
        var one = RuleEditor(first.FieldCollections[0].List[2], SplitDomino, "True");
        one.ReadInternalValuesToControls();
        var two = RuleEditor(second.FieldCollections[0].List[2], SplitDomino, "False");
        two.ReadInternalValuesToControls();

        // The value container holds a single editor for the rule's value.
        Assert.Single(one.ValueControlContainer.Controls);
        one.StoreInternalValuesFromControls();
        two.StoreInternalValuesFromControls();
        // Each editor stores its own value, so the two templates do not share one value editor.
        Assert.Equal("True", one.Value_Value);
        Assert.Equal("False", two.Value_Value);
    }
}
