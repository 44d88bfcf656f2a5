/*
 * Unit tests for the export engine's rule pieces: comparers, filters that build WHERE fragments,
 * control-by rules that choose a field's function and export flag from a user-interface setting,
 * conditioned global joins, the SQL composer and post-field rules. Most tests start from
 * NewBookkeeping, a default bookkeeping template, and attach rules built by UIRule to a field's
 * ControlByCollection. They then flip the split-domino setting's UserValue between asserts, and
 * the computed getters and the composer are expected to follow the current value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Meldevio.Economy.ExportDLL;
using Meldevio.TypeLibrary;
using Xunit;
using FieldFunction = Meldevio.TypeLibrary.EconomyExportTL.FieldFunction;

public class EngineRulesTests
{
    /// <summary>
    /// ID of the setting whose Name is "Split domino export files", as the join test's ComposeText
    /// assert shows; every rule here compares its UserValue.
    /// </summary>
    const string SplitDomino = "5E800E9C-9C81-4695-8482-2D2DCFCA009E";
    /// <summary>
    /// ID of the default bookkeeping field that is output as [Account Text] and whose filter is
    /// written against Accounts.AccountText.
    /// </summary>
    const string AccountText = "E1573BEF-5999-4690-A56C-8580654BA317";

    /// <summary>
    /// Each call gives a fresh template, so rules added to its fields and values written to its
    /// settings stay within one test.
    /// </summary>
    static BookkeepingClass NewBookkeeping()
    {
        var eeb = new BookkeepingClass();
        eeb.InitializeToDefault();
        // Settings of its own, so the test does not change the shared default items.
        var items = eeb.UserInterfaceClass.UserInterFaceCollection;
        // Replacing each item by index keeps the collection's order and count, so lookups by
        // setting ID still find the clone.
        for (int i = 0; i < items.Count; i++)
            items[i] = items[i].Clone();
        return eeb;
    }

    /// <summary>
    /// Argument2 picks what the rule controls: 0 the field function and 1 the export flag.
    /// Compare_Value 0 is the equal test. Condition1 applies when the setting equals the value and
    /// Condition2 when it does not, and stepNext1 lets a matching rule pass the decision on.
    /// </summary>
    static ControlFieldByHSClass UIRule(FieldClass owner, int argument2, string value, int condition1, int condition2, bool stepNext1 = false)
    {
        return new ControlFieldByHSClass(owner) { ControlFieldType_Value = ControlFieldType.UserInterface, Argument1_Value = SplitDomino, Argument2_Value = argument2, Compare_Value = 0, Value_Value = value, Condition1_Value = condition1, Condition2_Value = condition2, StepNextCondition_Value1 = stepNext1 };
    }

    [Fact]
    public void ComparersMatchOnlyTheirSigns()
    {
        Assert.True(CompareClass.CompareString("a", ComparesDef.CompareSign.Equal, "a"));
        Assert.True(CompareClass.CompareString("a", ComparesDef.CompareSign.NotEqual, "b"));
        Assert.False(CompareClass.CompareString("a", ComparesDef.CompareSign.LessThan, "b"));
        // A non-string left side never matches, even with NotEqual.
        Assert.False(CompareClass.CompareString(1, ComparesDef.CompareSign.NotEqual, "b"));
        // A numeric string is read as a number, so "5" <= 5 holds.
        Assert.True(CompareClass.CompareNumber("5", ComparesDef.CompareSign.LessThanOrEqual, 5m));
        Assert.True(CompareClass.CompareNumber(7, ComparesDef.CompareSign.BiggerThan, 5m));
        // DBNull matches no sign, not even NotEqual.
        Assert.False(CompareClass.CompareNumber(DBNull.Value, ComparesDef.CompareSign.NotEqual, 5m));
        Assert.True(CompareClass.CompareBool(true, ComparesDef.CompareSign.Equal, ComparesDef.TruthTypes.True));
        Assert.False(CompareClass.CompareBool(true, ComparesDef.CompareSign.NotEqual, ComparesDef.TruthTypes.True));
        Assert.True(CompareClass.CompareBool(false, ComparesDef.CompareSign.Equal, ComparesDef.TruthTypes.False));
    }

    [Fact]
    public void FiltersGiveInOrNotInWithEnumValuesAndCheckTheirSelection()
    {
        var owner = new FieldClass() { FieldName = "Transactions.Payment" };
        var payment = new FilterPaymentTypeClass() { FieldClassOwner = owner, SelectionList = new[] { "Cash", "Creditor" } };
        // Names in SelectionList become their enum numbers. The fragment starts with a space so it
        // can be appended to a WHERE clause, and its column is the owner's FieldName.
        Assert.Equal(" Transactions.Payment IN (3, 14)", payment.GetWhereSQL());

        // Exclude gives NOT IN, and account numbers pass through as written; the column is still
        // the owner's FieldName.
        var account = new FilterAccountNumberClass() { FieldClassOwner = owner, Inc_Exc = FilterInc_Exc.Exclude, SelectionList = new[] { "1000", "2000" } };
        Assert.Equal(" Transactions.Payment NOT IN (1000, 2000)", account.GetWhereSQL());
        // An empty selection yields null rather than an empty IN list.
        account.SelectionList = new string[0];
        Assert.Null(account.GetWhereSQL());

        var type = new FilterAccountTypeClass() { SelectionList = new[] { "VAT", "Diff" } };
        var list = new CheckedListBox();
        // Every AccountType name is listed in enum order, and only those in SelectionList are
        // checked.
        type.PopulateCheckedListBox(list);
        Assert.Equal(Enum.GetNames(typeof(AccountTL.AccountType)), list.Items.Cast<string>().ToArray());
        Assert.Equal(new[] { "VAT", "Diff" }, list.CheckedItems.Cast<string>().ToArray());
    }

    [Fact]
    public void ControlByRulesSetTheFieldFunctionAndExportFromTheSetting()
    {
        var eeb = NewBookkeeping();
        FieldClass text = eeb.FieldCollections[0].GetFieldByFieldID(AccountText, true);
        UserInterfaceItemClass split = eeb.UserInterfaceClass.GetUserInterFaceCollectionItem(SplitDomino);

        // Condition 1 (GroupBy) when the setting is True, else condition 2 (System).
        text.ControlByCollection.Add(UIRule(text, 0, "True", (int)FieldFunction.GroupBy, (int)FieldFunction.System));
        split.UserValue = "True";
        Assert.Equal(FieldFunction.GroupBy, text.GetFieldFunctionComputed());
        split.UserValue = "False";
        Assert.Equal(FieldFunction.System, text.GetFieldFunctionComputed());
        // A field whose function is System is not exported.
        Assert.False(text.IsFieldCurrentlyExported());

        // A rule that steps on hands over to the next one; the last one always decides.
        text.ControlByCollection.Insert(0, UIRule(text, 0, "False", (int)FieldFunction.Export, (int)FieldFunction.Sum, true));
        // Trace: the first rule matches ("False" = "False") but steps on, and the second compares
        // "False" with "True", fails and gives Condition2, System.
        Assert.Equal(FieldFunction.System, text.GetFieldFunctionComputed());
        text.ControlByCollection[0].StepNextCondition_Value1 = false;
        // Without stepping on, the first matching rule decides and gives Export.
        Assert.Equal(FieldFunction.Export, text.GetFieldFunctionComputed());

        // Export rules: index 1 is exported, 0 is not; without a rule FieldVisible decides.
        Assert.True(text.GetFieldExportComputed());
        // The setting is "False", not "True", so Condition2 (0) applies and the field is not
        // exported.
        text.ControlByCollection.Add(UIRule(text, 1, "True", 1, 0));
        Assert.False(text.GetFieldExportComputed());
        Assert.True(text.IsExportFieldControlled());
    }

    [Fact]
    public void ConditionedGlobalJoinsFollowTheSetting()
    {
        var eeb = NewBookkeeping();
        FieldCollectionClass group = eeb.FieldCollections[0];
        eeb.UserInterfaceClass.GetUserInterFaceCollectionItem(SplitDomino).UserValue = "True";
        var equal = new GlobalJoins(group) { ControlFieldType_Value = ControlFieldType.UserInterface, Argument1_Value = SplitDomino, Compare_Value = 0, Value_Value = "True", Condition1_Value = "JOIN A", ConditionEnabled_Value = true };
        var notEqual = new GlobalJoins(group) { ControlFieldType_Value = ControlFieldType.UserInterface, Argument1_Value = SplitDomino, Compare_Value = 1, Value_Value = "True", Condition1_Value = "JOIN B", ConditionEnabled_Value = true };
        var always = new GlobalJoins(group) { Condition1_Value = "JOIN C" };

        // JOIN A is kept because the setting equals "True", and JOIN B is dropped because its <>
        // test fails. JOIN C has no control type and is kept; the input order is preserved.
        var joins = EconomyExportBase.GetGlobalJoinsComputed(new List<GlobalJoins> { equal, notEqual, always });
        Assert.Equal(new[] { "JOIN A", "JOIN C" }, joins.Select(j => (string)j.Condition1_Value).ToArray());
        Assert.Equal("If (UI Split domino export files <> True)", notEqual.ComposeText());
    }

    [Fact]
    public void ComposedSQLSelectsTheReadFieldsByOutputNameAndGroupsSumsPerAccount()
    {
        var eeb = NewBookkeeping();
        FieldCollectionClass group = eeb.FieldCollections[0];
        FieldClass text = group.GetFieldByFieldID(AccountText, true);
        // The setting is left at its default, under which the equal test fails, so the field
        // becomes System and is selected as NULL and left out of GROUP BY.
        text.ControlByCollection.Add(UIRule(text, 0, "True", (int)FieldFunction.GroupBy, (int)FieldFunction.System));
        // A field's PreSQL is written as the first line, before SELECT.
        group.List[1].PreSQL = "SET NOCOUNT ON";

        string sql = SQLComposerClass.ComposeSQL(group, SQLComposerClass.ComposeType.Normal);

        string[] lines = sql.Split(new[] { "\r\n" }, StringSplitOptions.None);
        Assert.Equal("SET NOCOUNT ON", lines[0]);
        Assert.Equal("SELECT Transactions.DateStamp AS [DateStamp],", lines[1]);
        Assert.Contains("NULL AS [Account Text],", sql);
        // Sum fields wrap the column in SUM and negate non-debit rows.
        Assert.Contains("SUM(Case when Transactions.Debit = 0 then Transactions.PriceOverwrite*-1 else Transactions.PriceOverwrite end) AS [PriceOverWrite With Vat],", sql);
        Assert.Contains("HotelCustomer.HotelNumber AS [Hotel Number]\r\nFROM Transactions\r\nINNER JOIN Accounts", sql);
        Assert.DoesNotContain("AltResNo", sql);
        Assert.DoesNotContain("Reservations", sql);
        Assert.Contains("WHERE (Transactions.MovedDeleted = 0)\r\n  AND (convert(varchar,Transactions.DateStamp,112) = {DateEnum})", sql);
        // Every non-sum selected column is grouped on, and ORDER BY uses the output names.
        Assert.Contains("GROUP BY Transactions.DateStamp, Accounts.AccountNumber, Accounts.Code, Transactions.FK_DepartmentNumber, Accounts.ExportDepartmentNumber, HotelCustomer.HotelNumber\r\nORDER BY [DateStamp], [Account Number]", sql);
        Assert.False(SQLComposerClass.IsFieldUsedInSQL(text));
        Assert.True(sql.EndsWith("[Account Number]"));
        // Verify leaves out the PreSQL.
        Assert.DoesNotContain("NOCOUNT", SQLComposerClass.ComposeSQL(group, SQLComposerClass.ComposeType.Verify));
    }

    [Fact]
    public void GroupsWithTheSameUnionLinkAreReadAsOneUnionByTheFirst()
    {
        var eeb = NewBookkeeping();
        // The same UnionLinkNumber as the first group (set below) joins both into one union.
        var second = new FieldCollectionClass(eeb) { FieldCollectionName = "Second", UnionLinkNumber = 1 };
        second.InitializeGlobalSQLToDefault();
        second.GlobalSQL.BaseTable = "OtherTransactions";
        // Fields are cloned with the new group as their owner.
        second.List.AddRange(eeb.FieldCollections[0].List.Select(f => f.Clone(second)));
        eeb.FieldCollections.Add(second);
        eeb.FieldCollections[0].UnionLinkNumber = 1;

        string union = SQLComposerClass.ComposeSQL(eeb.FieldCollections[0], SQLComposerClass.ComposeType.Verify);
        Assert.Contains("FROM Transactions", union);
        Assert.Contains("\r\nUNION ALL\r\nSELECT", union);
        Assert.Contains("FROM OtherTransactions", union);
        // The union as a whole gets a single ORDER BY.
        Assert.Equal(1, union.Split(new[] { "ORDER BY" }, StringSplitOptions.None).Length - 1);
        Assert.DoesNotContain("UNION", SQLComposerClass.ComposeSQL(eeb.FieldCollections[0], SQLComposerClass.ComposeType.VerifyAndIgnoreUnionGroups));
        // Only the first group of a union link reads the union; the second composed alone does
        // not.
        Assert.DoesNotContain("UNION", SQLComposerClass.ComposeSQL(second, SQLComposerClass.ComposeType.Normal));
    }

    [Fact]
    public void PostFieldRulesPickTheirConditionText()
    {
        var number = new FieldClass() { FieldType = System.Data.DbType.Double };
        // BiggerThan 0: a positive value gives Condition1, and otherwise the empty Condition2
        // gives null.
        var rule = new PostFieldClass(number) { Compare_Value = (int)ComparesDef.CompareSign.BiggerThan, Value_Value = "0", Condition1_Value = "{ABS(1)}", Condition2_Value = "" };
        Assert.Equal("{ABS(1)}", rule.DoCalculate(5.5m));
        Assert.Null(rule.DoCalculate(-1m));

        // This test checks for DBNull instead of comparing.
        var isNull = new PostFieldClass(number) { Argument1_Value = (int)PostFieldBaseClass.TestTypes.IsDBNull, Value_Value = "1", Condition1_Value = "null", Condition2_Value = "value" };
        Assert.Equal("null", isNull.DoCalculate(DBNull.Value));
        Assert.Equal("value", isNull.DoCalculate(2m));
        Assert.False(PostFieldBaseClass.ValidPostFieldForFieldType(System.Data.DbType.DateTime));
        Assert.Contains("Double", PostFieldBaseClass.GetListOfValidDBTypes());
    }
}
