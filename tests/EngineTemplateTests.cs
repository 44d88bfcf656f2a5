/*
 * Round-trip tests of the template XML. A template is saved with a fixed stamp, loaded into a new
 * instance of the same type and saved again, and the two files must match apart from the
 * user-controlled node list the load adds. After that, single pieces are checked on the loaded
 * copy: union links, conditioned joins, control-by and post-field rules, filters, tree nodes and
 * their data.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Meldevio.Economy.ExportDLL;
using Xunit;

public class EngineTemplateTests
{
    /// <summary>
    /// Both saves write this stamp, so the files can be compared as text.
    /// </summary>
    static readonly DateTime Stamp = new DateTime(2024, 1, 2, 3, 4, 5);
    const string SplitDomino = "5E800E9C-9C81-4695-8482-2D2DCFCA009E";

    // Saves, loads into a new template of the same kind, saves again: both files must be equal.
    // Without settings stored in the database a load gives every setting its default value, so
    // the settings start at their defaults here.
    static T RoundTrip<T>(T eeb, out string first, out string second) where T : EconomyExportBase, new()
    {
        // A new template has no App path (no key is written); read back it is "".
        eeb.AppPath = eeb.AppPath ?? "";
        var items = eeb.UserInterfaceClass.UserInterFaceCollection;
        for (int i = 0; i < items.Count; i++)
        {
            items[i] = items[i].Clone();
            // With UserValue equal to DefaultValue, the first file already holds what a load
            // without stored settings gives back.
            items[i].UserValue = items[i].DefaultValue;
        }
        string a = Path.GetTempFileName(), b = Path.GetTempFileName();
        eeb.SaveXMLDocToFile(a, Stamp);
        // The new() constraint lets the loaded copy be the same template type as the saved one.
        T back = new T();
        back.LoadXMLDocFromFile(a);
        back.SaveXMLDocToFile(b, Stamp);
        first = File.ReadAllText(a);
        // The load lists the user-controlled nodes as settings; the rest must be as written.
        second = System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(b), @"\s*<UserInterfaceNodeControl>.*?</UserInterfaceNodeControl>", "", System.Text.RegularExpressions.RegexOptions.Singleline);
        File.Delete(a);
        File.Delete(b);
        return back;
    }

    [Fact]
    public void NewBookkeepingTemplateSavesToXmlAndLoadsBackIntact()
    {
        var eeb = new BookkeepingClass();
        eeb.InitializeToDefault();
        eeb.AppPath = "Apps\\Some.dll";
        eeb.ExportFormat = Meldevio.TypeLibrary.EconomyExportTL.ExportFormats.CSV;
        eeb.Delimiter = ';';
        eeb.JumpExportDayType = TypeLibLocal.JumpExportDayEnum.Month;
        FieldCollectionClass group = eeb.FieldCollections[0];
        // A non-zero union link must survive the round trip (asserted as 2 below).
        group.UnionLinkNumber = 2;
        group.GlobalSQL.GlobalJoins.Add(new GlobalJoins(group) { ControlFieldType_Value = ControlFieldType.UserInterface, Argument1_Value = SplitDomino, Compare_Value = 1, Value_Value = "True", Condition1_Value = "LEFT JOIN X ON 1 = 1", ConditionEnabled_Value = true });
        FieldClass text = group.GetFieldByFieldID("E1573BEF-5999-4690-A56C-8580654BA317", true);
        text.SortDirection = FieldClass.SortDirectionTypes.Descending;
        // StepNextCondition_Value2 is set so that the second step-next flag is checked after
        // loading.
        text.ControlByCollection.Add(new ControlFieldByHSClass(text) { ControlFieldType_Value = ControlFieldType.UserInterface, Argument1_Value = SplitDomino, Argument2_Value = 1, Compare_Value = 0, Value_Value = "True", Condition1_Value = 1, Condition2_Value = 0, StepNextCondition_Value2 = true });
        text.PostFieldEditCollection.Add(new PostFieldClass(text) { Argument1_Value = 2, Value_Value = "1", Argument2_Value = text.FieldID, Condition1_Value = "none" });
        text.Filter = new FilterAccountTypeClass() { FieldClassOwner = text, Inc_Exc = FilterInc_Exc.Exclude, SelectionList = new[] { "Diff" } };
        // Path from the root node to the first group's node and then to its second child.
        TreeNode node = eeb.TemplateOut.TreeView.Nodes[0].Nodes[0].Nodes[1];
        var data = (TreeNodeDataClass)node.Tag;
        // A user-controlled node is what the load lists in UserInterfaceNodeControlCollection,
        // hence the single entry asserted at the end.
        data.UserNodeControl.UserControlled = true;
        data.ConditionFilterString = "[Account Number] > 1000";
        data.ConditionFilterEnabled = true;
        // The empty second header line must be kept as well.
        data.Header = new[] { "H {DateEnum}", "" };

        string first, second;
        var back = RoundTrip(eeb, out first, out second);

        Assert.Equal(first, second);
        // The default bookkeeping group has 11 fields.
        Assert.Equal(11, back.FieldCollections[0].List.Count);
        Assert.Equal(eeb.UserInterfaceClass.UserInterFaceCollection.Count, back.UserInterfaceClass.UserInterFaceCollection.Count);
        Assert.Equal("Apps\\Some.dll", back.AppPath);
        Assert.Equal(';', back.Delimiter);
        Assert.Equal(2, back.FieldCollections[0].UnionLinkNumber);
        GlobalJoins join = back.FieldCollections[0].GlobalSQL.GlobalJoins.Last();
        Assert.True(join.ConditionEnabled_Value);
        Assert.Equal(1, (int)join.Compare_Value);
        FieldClass text2 = back.FieldCollections[0].GetFieldByFieldID(text.FieldID, true);
        Assert.Equal(FieldClass.SortDirectionTypes.Descending, text2.SortDirection);
        Assert.Equal(1, (int)text2.ControlByCollection[0].Argument2_Value);
        Assert.True(text2.ControlByCollection[0].StepNextCondition_Value2);
        Assert.Equal("none", text2.PostFieldEditCollection[0].Condition1_Value);
        // The "Diff" selection comes back as the number 7, against the field's column.
        Assert.Equal(" Accounts.AccountText NOT IN (7)", text2.Filter.GetWhereSQL());
        TreeNode node2 = back.TemplateOut.TreeView.Nodes[0].Nodes[0].Nodes[1];
        Assert.Equal(TemplateOutClass.GetTreeNodesList(eeb.TemplateOut.TreeView.Nodes[0]).Count, TemplateOutClass.GetTreeNodesList(back.TemplateOut.TreeView.Nodes[0]).Count);
        Assert.Equal(data.ID, ((TreeNodeDataClass)node2.Tag).ID);
        // A loaded node may carry no Group, in which case GetGroup finds it from the tree; either
        // way it must be the loaded group instance.
        Assert.Same(back.FieldCollections[0], ((TreeNodeDataClass)node2.Tag).Group ?? TemplateOutClass.GetGroup(node2));
        Assert.Equal("[Account Number] > 1000", ((TreeNodeDataClass)node2.Tag).ConditionFilterString);
        Assert.Single(back.UserInterfaceClass.UserInterfaceNodeControlCollection);
    }

    [Fact]
    public void NewInvoiceTemplateSavesToXmlAndLoadsBackIntact()
    {
        var eeb = new InvoiceClass();
        eeb.InitializeToDefault();
        string first, second;
        var back = RoundTrip(eeb, out first, out second);

        Assert.Equal(first, second);
        FieldCollectionClass group = back.FieldCollections[0];
        Assert.Equal(InvoiceDefintion.DefaultFieldCollection.Count, group.List.Count);
        Assert.Equal(InvoiceDefintion.DefaultGlobalSQL.GlobalJoins.Select(j => j.Condition1_Value), group.GlobalSQL.GlobalJoins.Select(j => j.Condition1_Value));
        Assert.Equal(InvoiceDefintion.DefaultGlobalSQL.GlobalWhereClause, group.GlobalSQL.GlobalWhereClause);
        // The invoice default filter excludes payment type 3 and DirectMiscellaneousDebit.
        Assert.Equal(" Transactions.Payment NOT IN (3, " + (int)Meldevio.TypeLibrary.EconomyTL.PaymentType.DirectMiscellaneousDebit + ")", group.GetFieldByFieldID("b592093e-adfa-4f4f-b78e-7a2140cd5240", true).Filter.GetWhereSQL());
        ControlFieldByHSClass rule = group.GetFieldByFieldID("efd5eef9-e78e-4f78-a12e-7ef147aeeb1b", true).ControlByCollection.Single();
        Assert.Equal(ControlFieldType.HotelSetup, rule.ControlFieldType_Value);
        Assert.Equal("CentralBookingType", rule.Argument1_Value);
        Assert.True(rule.StepNextCondition_Value1);
        // A new invoice template's group node has one child per field that could be exported.
        Assert.Equal(group.Get_PotentialExportedFieldsToList(false).Count, back.TemplateOut.TreeView.Nodes[0].Nodes[0].Nodes.Count);
    }
}
