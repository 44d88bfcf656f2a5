using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using MisDetailViewer;
using Xunit;

/// <summary>
/// The MIS Detail Viewer driven through its own form: handlers are called as the controls call them.
/// </summary>
public class MisDetailViewerTests
{
    /// <summary>
    /// Reads a private instance field declared on FormMain. Its value is cast to the control type
    /// the test expects.
    /// </summary>
    static T Field<T>(FormMain form, string name)
    {
        return (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    /// <summary>
    /// Invokes a private instance method of FormMain. An exception thrown inside reaches the test
    /// wrapped in a TargetInvocationException.
    /// </summary>
    static object Call(FormMain form, string name, params object[] args)
    {
        return typeof(FormMain).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
    }

    /// <summary>Shows rows in the form's grid as a refresh does.</summary>
    static BandedGridView ShowRows(FormMain form, List<MisDetail> rows)
    {
        // The private row list and the grid's data source are set to the same list object.
        typeof(FormMain).GetField("mMisDetail", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, rows);
        Field<GridControl>(form, "gridControlMisDetail").DataSource = rows;
        return Field<BandedGridView>(form, "bandedGridViewMisDetail");
    }

    /// <summary>
    /// Three rows: two of ValueType 1 and one of ValueType 2. The amounts give different totals
    /// with and without VAT, and different totals per group.
    /// </summary>
    static List<MisDetail> Rows()
    {
        return new List<MisDetail>
        {
            new MisDetail { ValueType = 1, ActualPriceExPack = 100m, ActualPriceExPackVat = 25m, ActualPackage = 40m, ActualPackageVat = 10m,
                ActualAccountSpec = 140m, ActualMisExclPack = 100m, BookedPriceExPack = 80m, BookedPriceExPackVat = 20m,
                BookedPackage = 8m, BookedPackageVat = 2m, BookedBudgetSpec = 90m, BookedMisExclPack = 80m, ActualPax = 2, BookedPax = 1 },
            new MisDetail { ValueType = 1, ActualPriceExPack = 200m, ActualPriceExPackVat = 50m, ActualAccountSpec = 200m, ActualMisExclPack = 200m,
                BookedPriceExPack = 200m, BookedPriceExPackVat = 50m, BookedBudgetSpec = 210m, BookedMisExclPack = 200m, ActualPax = 1, BookedPax = 3 },
            new MisDetail { ValueType = 2, ActualPackage = 60m, ActualPackageVat = 15m, ActualAccountSpec = 60m,
                BookedPackage = 60m, BookedPackageVat = 15m, BookedBudgetSpec = 60m, ActualPax = 4, BookedPax = 4 },
        };
    }

    [Fact]
    public void PriceHelpersGiveTheAmountUnderTheVatChoice()
    {
        using (FormMain form = new FormMain())
        {
            // Row 0 with VAT included: ActualPrice is 100+25+40+10 = 175 and BookedPrice is
            // 80+20+8+2 = 110. With VAT excluded the VAT parts drop out, giving 140 and 88.
            MisDetail row = Rows()[0];
            string[] helpers = { "GetActualPrice", "GetActualPriceExPack", "GetActualPackage", "GetBookedPrice", "GetBookedPriceExPack", "GetBookedPackage" };
            Func<string, decimal> amount = helper => (decimal)Call(form, helper, row);

            // The two VAT boxes act as a pair: checking one clears the other.
            Field<CheckEdit>(form, "checkEditInclVat").Checked = true;
            Assert.False(Field<CheckEdit>(form, "checkEditExclVat").Checked);
            Assert.Equal(new[] { 175m, 125m, 50m, 110m, 100m, 10m }, Array.ConvertAll(helpers, h => amount(h)));

            Field<CheckEdit>(form, "checkEditExclVat").Checked = true;
            Assert.False(Field<CheckEdit>(form, "checkEditInclVat").Checked);
            Assert.Equal(new[] { 140m, 100m, 40m, 88m, 80m, 8m }, Array.ConvertAll(helpers, h => amount(h)));
        }
    }

    [Fact]
    public void CustomSummariesAreKeyedOnTheirTag()
    {
        using (FormMain form = new FormMain())
        {
            // Worked footers with VAT excluded: ActualPrice is 140+200+60 = 400 and BookedPrice is
            // 88+200+60 = 348. The Spec items equal the row sums 140+200+60 = 400 and 90+210+60 =
            // 360.
            Field<CheckEdit>(form, "checkEditExclVat").Checked = true;
            BandedGridView view = ShowRows(form, Rows());
            Func<string, object> footer = column => Field<GridColumn>(form, column).SummaryItem.SummaryValue;

            // Footer items: the Spec items name fields the rows do not have ("AccountSpec", "BudgetSpec").
            Assert.Equal(400m, footer("colActualPrice"));
            Assert.Equal(300m, footer("colActualPriceExPack"));
            Assert.Equal(40m + 60m, footer("colActualPackage"));
            Assert.Equal(400m, footer("colActualAccountSpec"));
            Assert.Equal(300m, footer("colActualMisExclPack"));
            Assert.Equal(348m, footer("colBookedPrice"));
            Assert.Equal(360m, footer("colBookedBudgetSpec"));
            Assert.Equal(280m, footer("colBookedMisExclPack"));
            Assert.Equal(7m, footer("colActualPax"));

            // Group items, per group of the grouped column, under the VAT choice.
            Field<CheckEdit>(form, "checkEditInclVat").Checked = true;
            // Grouping by ValueType creates two group rows. Their handles are -1 for ValueType 1
            // and -2 for ValueType 2.
            Field<GridColumn>(form, "colValueType").GroupIndex = 0;
            Hashtable first = view.GetGroupSummaryValues(-1), second = view.GetGroupSummaryValues(-2);
            // The group values come back in a Hashtable keyed by summary item, so each value is
            // found by matching the item's Tag.
            Func<Hashtable, string, object> byTag = (values, tag) =>
            {
                foreach (DictionaryEntry entry in values)
                    if (tag.Equals(((GridSummaryItem)entry.Key).Tag)) return entry.Value;
                return null;
            };
            // With VAT included, group 1's ActualPrice is 175+250 = 425 and group 2's BookedPrice
            // is 60+15 = 75. The Spec totals, 140+200 = 340 and 60, are the same under either
            // choice.
            Assert.Equal(425m, byTag(first, "ActualPrice"));
            Assert.Equal(340m, byTag(first, "ActualAccountSpec"));
            Assert.Equal(75m, byTag(second, "BookedPrice"));
            Assert.Equal(60m, byTag(second, "BookedBudgetSpec"));
        }
    }

    [Fact]
    public void RightClickOnADataRowOffersItsFolioAndReservationAndOnAGroupRowNothing()
    {
        using (FormMain form = new FormMain())
        {
            BandedGridView view = ShowRows(form, Rows());
            ContextMenuStrip menu = Field<ContextMenuStrip>(form, "contextMenuStripOpen");
            Func<Func<GridHitInfo, bool>, int> rightClick = hit =>
            {
                // Scans y from 0 to 399 at x = 5 for the first point the predicate accepts. First
                // throws if no such point shows in the grid.
                int y = Enumerable.Range(0, 400).First(i => hit(view.CalcHitInfo(new Point(5, i))));
                // Passes the handler a right-button release at that point, as the grid would.
                Call(form, "bandedGridViewMisDetail_MouseUp", view, new MouseEventArgs(MouseButtons.Right, 1, 5, y, 0));
                // Closes any menu the handler opened, so the item count is read from a menu that
                // is shut again.
                menu.Close();
                return menu.Items.Count;
            };
            // A data row offers two items. Once grouped, the top rows are group rows, and the menu
            // there has none.
            Assert.Equal(2, rightClick(hit => hit.InDataRow));
            Field<GridColumn>(form, "colValueType").GroupIndex = 0;
            Assert.Equal(0, rightClick(hit => hit.InGroupRow));
        }
    }

    [Fact]
    public void FiltersAreKeptBetweenRuns()
    {
        try
        {
            using (FormMain form = new FormMain())
            {
                // The Load handler runs first, so the values set below replace what it loaded. The
                // Closing handler then stores them.
                Call(form, "FormMain_Load", form, EventArgs.Empty);
                Field<DateTimePicker>(form, "dateTimePickerFrom").Value = new DateTime(2024, 3, 1);
                Field<DateTimePicker>(form, "dateTimePickerTo").Value = new DateTime(2024, 3, 5);
                Field<CheckEdit>(form, "checkEditExclVat").Checked = true;
                Field<TextEdit>(form, "textEditRef").Text = "501";
                Call(form, "FormMain_FormClosing", form, new FormClosingEventArgs(CloseReason.UserClosing, false));
            }

            // The next run reads the settings from the user's file.
            MisDetailViewer.Properties.Settings.Default.Reload();
            using (FormMain form = new FormMain())
            {
                Call(form, "FormMain_Load", form, EventArgs.Empty);
                Assert.Equal(new DateTime(2024, 3, 1), Field<DateTimePicker>(form, "dateTimePickerFrom").Value.Date);
                Assert.Equal(new DateTime(2024, 3, 5), Field<DateTimePicker>(form, "dateTimePickerTo").Value.Date);
                Assert.False(Field<CheckEdit>(form, "checkEditInclVat").Checked);
                Assert.True(Field<CheckEdit>(form, "checkEditExclVat").Checked);
                Assert.Equal("501", Field<TextEdit>(form, "textEditRef").Text);
            }
        }
        finally
        {
            // Reset puts the stored settings back to their defaults, so later runs do not start
            // with these filters.
            MisDetailViewer.Properties.Settings.Default.Reset();
        }
    }
}

/// <summary>
/// The viewer's jobs on the stand-in database, seeded with the README's rows (MisDetailViewer/seed-mis.sql).
/// </summary>
[Collection(SqlServerStandIn.Shared)]
public class MisDetailViewerDatabaseTests
{
    static T Field<T>(FormMain form, string name)
    {
        return (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    /// <summary>
    /// Calls a private handler with the form as sender and empty event arguments.
    /// </summary>
    static void Click(FormMain form, string handler)
    {
        typeof(FormMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
    }

    /// <summary>Seeds the rows, then opens the form as it is shown: connection and hotel list.</summary>
    static FormMain Open()
    {
        // The seed script runs before every form is opened, so each test opens its form just after
        // it has run.
        string seed = File.ReadAllText(Path.Combine(SqlServerStandIn.RepositoryRoot, "MisDetailViewer", "seed-mis.sql"));
        SqlServerStandIn.Execute(SqlServerStandIn.Hotel, seed);
        FormMain form = new FormMain();
        // The Shown handler opens the connection and fills the hotel list that Refresh picks from.
        Click(form, "FormMain_Shown");
        return form;
    }

    static void Close(FormMain form)
    {
        // The connection is held in a private field and disposed before the form.
        Field<IDbConnection>(form, "mConnection").Dispose();
        form.Dispose();
    }

    /// <summary>Chooses the seeded hotel and the dates, then refreshes.</summary>
    static BandedGridView Refresh(FormMain form, DateTime from, DateTime to)
    {
        ComboBox hotels = Field<ComboBox>(form, "comboBoxHotel");
        // FindStringExact gives -1 when the seeded hotel is missing, and the assertion stops the
        // test there.
        hotels.SelectedIndex = hotels.FindStringExact("Viewer Hotel");
        Assert.NotEqual(-1, hotels.SelectedIndex);
        Field<DateTimePicker>(form, "dateTimePickerFrom").Value = from;
        Field<DateTimePicker>(form, "dateTimePickerTo").Value = to;
        Click(form, "buttonRefresh_Click");
        return Field<BandedGridView>(form, "bandedGridViewMisDetail");
    }

    static object Footer(FormMain form, string column)
    {
        return Field<GridColumn>(form, column).SummaryItem.SummaryValue;
    }

    [Fact]
    public void RefreshShowsTheRowsOfTheDatesWithTheirTotals()
    {
        FormMain form = Open();
        try
        {
            Field<CheckEdit>(form, "checkEditInclVat").Checked = true;
            BandedGridView view = Refresh(form, new DateTime(2024, 3, 1), new DateTime(2024, 3, 2));

            // 1 to 2 March hold three rows. The status label reports the count, and the third row
            // is flagged as a moved correction.
            Assert.Equal("Records fetched: 3", Field<ToolStripStatusLabel>(form, "toolStripStatusLabelRecords").Text);
            Assert.Equal(3, view.DataRowCount);
            Assert.True(((MisDetail)view.GetRow(2)).CorrectionMoved);
            Assert.Equal(2612m, Footer(form, "colActualPrice"));
            Assert.Equal(2562m, Footer(form, "colBookedPrice"));
            Assert.Equal(2100m, Footer(form, "colActualAccountSpec"));
            Assert.Equal(2060m, Footer(form, "colBookedBudgetSpec"));
            Assert.Equal(6m, Footer(form, "colActualPax"));
        }
        finally
        {
            Close(form);
        }
    }

    [Fact]
    public void RefNoTakesDigitsOnlyAndShowsThatReservation()
    {
        FormMain form = Open();
        try
        {
            TextEdit reference = Field<TextEdit>(form, "textEditRef");
            // Appends one character at a time. Only the digits stay in the box.
            foreach (char key in "ab8002x")
                reference.Text += key;   // key by key, as typed
            Assert.Equal("8002", reference.Text);

            // 1 to 3 March hold four rows: three of reservation 8001, one of 8002.
            BandedGridView view = Refresh(form, new DateTime(2024, 3, 1), new DateTime(2024, 3, 3));
            // The reference filter leaves only reservation 8002's row.
            Assert.Equal(1, view.DataRowCount);
            Assert.Equal(8002, ((MisDetail)view.GetRow(0)).ReferenceNumber);
        }
        finally
        {
            Close(form);
        }
    }

    [Fact]
    public void VatSwitchChangesTheAmounts()
    {
        FormMain form = Open();
        try
        {
            Field<CheckEdit>(form, "checkEditInclVat").Checked = true;
            BandedGridView view = Refresh(form, new DateTime(2024, 3, 1), new DateTime(2024, 3, 2));
            GridColumn priceExPack = Field<GridColumn>(form, "colActualPriceExPack");
            // The display text is compared through string.Format with N2, so the expected text
            // follows the current culture's separators.
            Assert.Equal(string.Format("{0:N2}", 1250m), view.GetRowCellDisplayText(0, priceExPack));

            // Switching to excluding VAT changes the cell values and footers without another
            // refresh: 1250 becomes 1000, and the ActualPrice footer moves from 2612 to 2100.
            Field<CheckEdit>(form, "checkEditExclVat").Checked = true;
            Assert.Equal(string.Format("{0:N2}", 1000m), view.GetRowCellDisplayText(0, priceExPack));
            Assert.Equal(1000m, view.GetRowCellValue(0, Field<GridColumn>(form, "colActualPrice")));
            Assert.Equal(2100m, Footer(form, "colActualPrice"));
            Assert.Equal(2060m, Footer(form, "colBookedPrice"));
        }
        finally
        {
            Close(form);
        }
    }

    [Fact]
    public void GotoSystemDateSetsThePickers()
    {
        FormMain form = Open();
        try
        {
            // The system date is changed after the form opened, and the handler reads the new
            // value: 29 February 2024, a leap day.
            SqlServerStandIn.Execute(SqlServerStandIn.Hotel, "UPDATE dbo.System SET SystemDate = @p0", "20240229");
            Click(form, "buttonGotoSysDate_Click");
            Assert.Equal(new DateTime(2024, 2, 29), Field<DateTimePicker>(form, "dateTimePickerFrom").Value.Date);
            Assert.Equal(new DateTime(2024, 2, 29), Field<DateTimePicker>(form, "dateTimePickerTo").Value.Date);
        }
        finally
        {
            Close(form);
        }
    }

    [Fact]
    public void RecalcBooksTheMisRowsFromTheirTransactions()
    {
        FormMain form = Open();
        try
        {
            Field<CheckEdit>(form, "checkEditExclVat").Checked = true;
            BandedGridView view = Refresh(form, new DateTime(2024, 3, 1), new DateTime(2024, 3, 3));
            // Before the recalculation the first row holds the booked amount 960.
            Assert.Equal(960m, ((MisDetail)view.GetRow(0)).BookedPriceExPack);

            // The recalculation writes 1000 into both the grid row and Analytic row 904001, and
            // stamps the status label with its run time.
            Click(form, "buttonRecalc_Click");

            Assert.StartsWith("Mis recalculate time: ", Field<ToolStripStatusLabel>(form, "toolStripStatusLabelMisRecalcTime").Text);
            Assert.Equal(1000m, ((MisDetail)view.GetRow(0)).BookedPriceExPack);
            Assert.Equal(1000m, Convert.ToDecimal(SqlServerStandIn.Scalar(SqlServerStandIn.Hotel,
                "SELECT Turnover FROM dbo.Analytic WHERE AnalyticNumber = 904001")));
            // The booking without a transaction keeps its amount.
            Assert.Equal(900m, ((MisDetail)view.GetRow(3)).BookedPriceExPack);
        }
        finally
        {
            Close(form);
        }
    }
}
