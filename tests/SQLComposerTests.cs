/*
 * Builds field groups by hand on an InvoiceClass and compares the text returned by
 * SQLComposerClass.ComposeSQL clause by clause. The first test sets the group's base table, join
 * type, global group-by and global order-by. It then adds fields for each case: a group-by field,
 * a grouping-only field with a filter, a sum with having and sort formulas, a field with its own
 * join, and a field switched off by the user. The second test changes sort numbers through
 * SortOrderClass.InsertSortItem and checks that the other sorted fields shift around the moved
 * one.
 */
using System;
using System.Data;
using System.Linq;
using Meldevio.Economy.ExportDLL;
using Xunit;
using FieldFunction = Meldevio.TypeLibrary.EconomyExportTL.FieldFunction;

// The rules by which SQLComposerClass builds a group's SELECT (beside EngineRulesTests' composed SQL and union).
public class SQLComposerTests
{
    static FieldClass Field(FieldCollectionClass group, string output, string name, FieldFunction function)
    {
        // Every field is typed as a string and is added to the group's list so the composer sees
        // it. It is returned for further setup.
        var f = new FieldClass(group) { FieldID = Guid.NewGuid().ToString(), OutputName = output, FieldName = name, FieldFunction = function, FieldType = DbType.String };
        group.List.Add(f);
        return f;
    }

    [Fact]
    public void GroupingHavingSortingJoinsAndFiltersGoToTheirClauses()
    {
        var eeb = new InvoiceClass();
        var group = eeb.FieldCollections[0];
        group.GlobalSQL.BaseTable = "Invoice";
        group.GlobalSQL.UseGlobalJoinsType = TypeLibLocal.UseJoinsTypes.Invoice;
        // The global group-by and order-by entries are expected after the fields' own entries in
        // their clauses.
        group.GlobalSQL.GlobalGroupByClause = new[] { "Invoice.PkInvoice" };
        group.GlobalSQL.GlobalOrderByClause = new[] { "Invoice.PkInvoice DESC" };

        FieldClass number = Field(group, "Invoice no", "Invoice.InvoiceNumber", FieldFunction.GroupBy);
        // Amount (SortNumber 0) sorts before this field (1). The result is ORDER BY ABS(SUM(…)),
        // [Invoice no] DESC, then the global entry.
        number.SortNumber = 1;
        number.SortDirection = FieldClass.SortDirectionTypes.Descending;
        // Grouped by, but not read.
        FieldClass account = Field(group, "Account", "Accounts.AccountNumber", FieldFunction.Grouping);
        // This formula replaces the field name in GROUP BY, adding both columns there. The field
        // itself never appears in the SELECT list.
        account.GroupbyFormula = "Accounts.AccountNumber, Accounts.Code";
        // The exclusion list becomes the NOT IN condition asserted in the WHERE clause below.
        account.Filter = new FilterAccountTypeClass() { FieldClassOwner = account, Inc_Exc = FilterInc_Exc.Exclude, SelectionList = new[] { "Diff" } };
        FieldClass amount = Field(group, "Amount", "Transactions.PriceOverwrite", FieldFunction.Sum);
        amount.HavingFormula = "SUM(Transactions.PriceOverwrite) <> 0";
        amount.SortNumber = 0;
        // A sort formula is used as written. Fields without one are sorted by their bracketed
        // output name.
        amount.SortFormula = "ABS(SUM(Transactions.PriceOverwrite))";
        FieldClass card = Field(group, "Card", "CD.PK_Card", FieldFunction.GroupBy);
        card.Joins = new[] { "LEFT JOIN Card CD WITH (NOLOCK) ON FCX.FK_Card = CD.PK_Card" };
        // Switched off by the user (its node): not read, not joined.
        FieldClass note = Field(group, "Note", "Notes.Text", FieldFunction.GroupBy);
        note.Joins = new[] { "LEFT JOIN Notes ON 1 = 1" };
        note.TempIgnoredByUser = true;

        string sql = SQLComposerClass.ComposeSQL(group, SQLComposerClass.ComposeType.Normal);

        // The composer separates lines with "\r\n", so splitting on it gives one clause or select
        // item per element.
        string[] lines = sql.Split(new[] { "\r\n" }, StringSplitOptions.None);
        // Only read fields are selected: commas end every item but the last, and the grouping-only
        // and switched-off fields are absent.
        Assert.Equal("SELECT Invoice.InvoiceNumber AS [Invoice no],", lines[0]);
        Assert.Equal("       SUM(Transactions.PriceOverwrite) AS [Amount],", lines[1]);
        Assert.Equal("       CD.PK_Card AS [Card]", lines[2]);
        Assert.Equal("FROM Invoice", lines[3]);
        // The invoice defaults' joins, the card join once only, nothing of the switched-off field.
        Assert.Equal(InvoiceDefintion.DefaultGlobalSQL.GlobalJoins.Select(j => ((string)j.Condition1_Value).Trim()), lines.Skip(4).Take(InvoiceDefintion.DefaultGlobalSQL.GlobalJoins.Count));
        Assert.Single(lines, l => l.StartsWith("LEFT JOIN Card CD"));
        Assert.DoesNotContain("Notes", sql);
        // The WHERE, GROUP BY and HAVING clauses are each expected on a line of their own.
        Assert.Contains("\r\nWHERE (Accounts.AccountNumber NOT IN (7))\r\n", sql);
        Assert.Contains("\r\nGROUP BY Invoice.InvoiceNumber, Accounts.AccountNumber, Accounts.Code, CD.PK_Card, Invoice.PkInvoice\r\n", sql);
        Assert.Contains("\r\nHAVING (SUM(Transactions.PriceOverwrite) <> 0)\r\n", sql);
        Assert.EndsWith("\r\nORDER BY ABS(SUM(Transactions.PriceOverwrite)), [Invoice no] DESC, Invoice.PkInvoice DESC", sql);
    }

    [Fact]
    public void AMovedSortFieldTakesThePlaceItIsGivenAmongTheSortedFields()
    {
        var eeb = new InvoiceClass();
        var group = eeb.FieldCollections[0];
        // A field with no sort number is left out of ORDER BY.
        Field(group, "Not sorted", "Invoice.Note", FieldFunction.GroupBy);
        FieldClass[] sorted = { Field(group, "A", "Invoice.A", FieldFunction.GroupBy), Field(group, "B", "Invoice.B", FieldFunction.GroupBy), Field(group, "C", "Invoice.C", FieldFunction.GroupBy) };
        // The fields start as A=0, B=1, C=2.
        for (int i = 0; i < sorted.Length; i++)
            sorted[i].SortNumber = i;

        // A down to the second place, then C up to the first.
        sorted[0].SortNumber = 1;
        // Moving A to 1 shifts B down to 0, giving B, A, C. Moving C to 0 then gives C, B, A.
        SortOrderClass.InsertSortItem(sorted[0], group.List);
        Assert.EndsWith("\r\nORDER BY [B], [A], [C]", SQLComposerClass.ComposeSQL(group, SQLComposerClass.ComposeType.Normal));
        sorted[2].SortNumber = 0;
        SortOrderClass.InsertSortItem(sorted[2], group.List);
        Assert.EndsWith("\r\nORDER BY [C], [B], [A]", SQLComposerClass.ComposeSQL(group, SQLComposerClass.ComposeType.Normal));
    }
}
