/*
 * Shows MIS detail rows for a chosen date range and hotel selection in a DevExpress banded grid,
 * and draws, sums and formats their amounts under an including-VAT or excluding-VAT choice.
 * FormMain_Shown opens the shared connection and fills the hotel list, so it has to run before
 * Refresh or Recalc can query. Refresh reads the rows through MisDetailFX into mMisDetail, which
 * is the grid's data source and also the list read by the package editor and the display-text
 * handler. The amount getters at the end feed the unbound prices, the custom summaries, the
 * display text and the hover highlight, so all of them follow checkEditInclVat. MouseMove stores
 * the key of the hovered price cell in fields that CustomDrawCell reads to colour the matching
 * cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommonLibrary.Database;
using CommonLibrary.Database.FX;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using MisDetailViewer.Properties;
using CommonLibrary.Utilities;
using CommonLibrary.Database.Logic;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using Meldevio.Utilities;

namespace MisDetailViewer
{
    public partial class FormMain : Form
    {
        // The price cell under the mouse, whose related price cells are highlighted (see MouseMove).
        private int pwln = -2;
        /// <summary>
        /// Together with pwln, staffID and the two correction flags, this forms the key of the
        /// hovered price cell. The value -2 means no cell is hovered, and no row can match then,
        /// because CustomDrawCell also requires ProductWareLinkNumber &gt;= 0.
        /// </summary>
        private int folioNumber = -2;
        private int staffID = -2;
        private bool correctionMoved;
        private bool correctionDeleted;

        /// <summary>
        /// Opened once in InitConnection and kept open, then used by every query this form makes:
        /// hotels, MIS rows, recalculation and system date.
        /// </summary>
        private IDbConnection mConnection;
        // The bold font of the Spec columns' footers, made on their first paint.
        private Font footerBoldFont;
        // The rows of the last refresh: the grid's data source.
        private IEnumerable<MisDetail> mMisDetail = new List<MisDetail>();

        public FormMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets each cell's text colour. Corrected rows are drawn gray. In the six price and
        /// package columns, a cell turns violet when its row has the hovered key and a non-zero
        /// amount in that column; a moved correction turns thistle instead. For example, hovering
        /// an Actual price cell of a row with link number 12, folio 5 and staff 3 lights the
        /// non-zero Actual price cells of every row with those three values.
        /// </summary>
        private void bandedGridViewMisDetail_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            MisDetail misDetail;

            misDetail = bandedGridViewMisDetail.GetRow(e.RowHandle) as MisDetail;
            // Starts each cell from its column's own colour, so the gray and the highlights set
            // below are the only changes this handler makes.
            e.Appearance.ForeColor = e.Column.AppearanceCell.ForeColor;

            // Om det är korrigeringar skall hela raden grå-markeras 
            if ((misDetail.CorrectionMoved) || (misDetail.CorrectionDeleted))
                e.Appearance.ForeColor = Color.Gray;

            // RadCell för pris, ev paketpris
            if (e.Column == colActualPrice)
            {
                // The link number check excludes the cleared state (-2), and the zero check keeps
                // empty cells plain. The amount is taken under the current VAT choice, the same
                // value that MouseMove tested when it stored the key.
                if ((misDetail.ProductWareLinkNumber == pwln) &&
                    (misDetail.FolioNumber == folioNumber) && (misDetail.StaffID == staffID) &&
                    ((misDetail.CorrectionMoved == correctionMoved) || (misDetail.CorrectionDeleted == correctionDeleted)) &&
                    (misDetail.ProductWareLinkNumber >= 0) && (GetActualPrice(misDetail) != decimal.Zero))
                    if (!misDetail.CorrectionMoved)
                        e.Appearance.ForeColor = Color.Violet;
                    else
                        e.Appearance.ForeColor = Color.Thistle;
            }
            else
            {   
                // Each remaining branch repeats the same test and colouring, using the getter for
                // its own column.
                if (e.Column == colActualPriceExPack)
                {
                    if ((misDetail.ProductWareLinkNumber == pwln) && (misDetail.FolioNumber == folioNumber) && (misDetail.StaffID == staffID) &&
                        ((misDetail.CorrectionMoved == correctionMoved) || (misDetail.CorrectionDeleted == correctionDeleted)) &&
                        (misDetail.ProductWareLinkNumber >= 0) && (GetActualPriceExPack(misDetail) != decimal.Zero))
                        if (!misDetail.CorrectionMoved)
                            e.Appearance.ForeColor = Color.Violet;
                        else
                            e.Appearance.ForeColor = Color.Thistle;
                }
                else
                {
                    if (e.Column == colActualPackage)
                    {
                        if ((misDetail.ProductWareLinkNumber == pwln) && (misDetail.FolioNumber == folioNumber) && (misDetail.StaffID == staffID) &&
                            ((misDetail.CorrectionMoved == correctionMoved) || (misDetail.CorrectionDeleted == correctionDeleted)) &&
                            (misDetail.ProductWareLinkNumber >= 0) && (GetActualPackage(misDetail) != decimal.Zero))
                            if (!misDetail.CorrectionMoved)
                                e.Appearance.ForeColor = Color.Violet;
                            else
                                e.Appearance.ForeColor = Color.Thistle;
                    }
                    else
                    {
                        if (e.Column == colBookedPrice)
                        {
                            if ((misDetail.ProductWareLinkNumber == pwln) && (misDetail.FolioNumber == folioNumber) && (misDetail.StaffID == staffID) &&
                                ((misDetail.CorrectionMoved == correctionMoved) || (misDetail.CorrectionDeleted == correctionDeleted)) &&
                                (misDetail.ProductWareLinkNumber >= 0) && (GetBookedPrice(misDetail) != decimal.Zero))
                                if (!misDetail.CorrectionMoved)
                                    e.Appearance.ForeColor = Color.Violet;
                                else
                                    e.Appearance.ForeColor = Color.Thistle;
                        }
                        else
                        {
                            if (e.Column == colBookedPriceExPack)
                            {
                                if ((misDetail.ProductWareLinkNumber == pwln) && (misDetail.FolioNumber == folioNumber) && (misDetail.StaffID == staffID) &&
                                    ((misDetail.CorrectionMoved == correctionMoved) || (misDetail.CorrectionDeleted == correctionDeleted)) &&
                                    (misDetail.ProductWareLinkNumber >= 0) && (GetBookedPriceExPack(misDetail) != decimal.Zero))
                                    if (!misDetail.CorrectionMoved)
                                        e.Appearance.ForeColor = Color.Violet;
                                    else
                                        e.Appearance.ForeColor = Color.Thistle;
                            }
                            else
                            {
                                if (e.Column == colBookedPackage)
                                    if ((misDetail.ProductWareLinkNumber == pwln) && (misDetail.FolioNumber == folioNumber) && (misDetail.StaffID == staffID) &&
                                        ((misDetail.CorrectionMoved == correctionMoved) || (misDetail.CorrectionDeleted == correctionDeleted)) &&
                                        (misDetail.ProductWareLinkNumber >= 0) && (GetBookedPackage(misDetail) != decimal.Zero))
                                        if (!misDetail.CorrectionMoved)
                                            e.Appearance.ForeColor = Color.Violet;
                                        else
                                            e.Appearance.ForeColor = Color.Thistle;
                            }
                        }
                    }
                }
            }

            // Leaving Handled false lets the grid draw the cell itself, using the changed
            // appearance.
            e.Handled = false;
        }

        /// <summary>
        /// Clears the hover key, then fills it from the row under the pointer, but only when the
        /// pointer is on one of the six price or package cells and that cell's amount is non-zero.
        /// The whole view is invalidated on every move, so the highlight also disappears once the
        /// pointer leaves a price cell.
        /// </summary>
        private void bandedGridViewMisDetail_MouseMove(object sender, MouseEventArgs e)
        {
            pwln = -2;
            folioNumber = -2;
            staffID = -2;
            correctionMoved = false;

            // The hit info is taken from whichever view lies at the pointer. The `as` cast gives
            // null when that view does not produce grid hit info, and the null check below skips
            // that case.
            GridHitInfo hitInfo = gridControlMisDetail.GetViewAt(e.Location).CalcHitInfo(e.Location) as GridHitInfo;

            if (hitInfo != null)
                if (hitInfo.InRowCell)
                {
                    MisDetail misDetail = (MisDetail)bandedGridViewMisDetail.GetRow(hitInfo.RowHandle);
                    if (hitInfo.Column == colActualPrice)
                    {
                        if (GetActualPrice(misDetail) != decimal.Zero)
                        {
                            pwln = (int)misDetail.ProductWareLinkNumber;
                            folioNumber = misDetail.FolioNumber;
                            staffID = misDetail.StaffID;
                            correctionMoved = misDetail.CorrectionMoved;
                            correctionDeleted = misDetail.CorrectionDeleted;
                        }
                    }
                    else
                        if (hitInfo.Column == colActualPriceExPack)
                        {
                            if (GetActualPriceExPack(misDetail) != decimal.Zero)
                            {
                                pwln = (int)misDetail.ProductWareLinkNumber;
                                folioNumber = misDetail.FolioNumber;
                                staffID = misDetail.StaffID;
                                correctionMoved = misDetail.CorrectionMoved;
                                correctionDeleted = misDetail.CorrectionDeleted;
                            }
                        }
                        else
                            if (hitInfo.Column == colActualPackage)
                            {
                                if (GetActualPackage(misDetail) != decimal.Zero)
                                {
                                    pwln = (int)misDetail.ProductWareLinkNumber;
                                    folioNumber = misDetail.FolioNumber;
                                    staffID = misDetail.StaffID;
                                    correctionMoved = misDetail.CorrectionMoved;
                                    correctionDeleted = misDetail.CorrectionDeleted;
                                }
                            }
                            else
                                if (hitInfo.Column == colBookedPrice)
                                {
                                    if (GetBookedPrice(misDetail) != decimal.Zero)
                                    {
                                        pwln = (int)misDetail.ProductWareLinkNumber;
                                        folioNumber = misDetail.FolioNumber;
                                        staffID = misDetail.StaffID;
                                        correctionMoved = misDetail.CorrectionMoved;
                                        correctionDeleted = misDetail.CorrectionDeleted;
                                    }
                                }
                                else
                                    if (hitInfo.Column == colBookedPriceExPack)
                                    {
                                        if (GetBookedPriceExPack(misDetail) != decimal.Zero)
                                        {
                                            pwln = (int)misDetail.ProductWareLinkNumber;
                                            folioNumber = misDetail.FolioNumber;
                                            staffID = misDetail.StaffID;
                                            correctionMoved = misDetail.CorrectionMoved;
                                            correctionDeleted = misDetail.CorrectionDeleted;
                                        }
                                    }
                                    else
                                        if (hitInfo.Column == colBookedPackage)
                                        {
                                            if (GetBookedPackage(misDetail) != decimal.Zero)
                                            {
                                                pwln = (int)misDetail.ProductWareLinkNumber;
                                                folioNumber = misDetail.FolioNumber;
                                                staffID = misDetail.StaffID;
                                                correctionMoved = misDetail.CorrectionMoved;
                                                correctionDeleted = misDetail.CorrectionDeleted;
                                            }
                                        }
                }

            // A full repaint is needed because the highlighted cells can be in any visible row,
            // not only the one under the pointer.
            bandedGridViewMisDetail.Invalidate();
        }

        /// <summary>
        /// Draws a group row by hand when the view has group summary items: first the background
        /// with "Caption: value" text, then each summary value under its own column. When there are
        /// no items it returns before setting Handled, so the grid draws the row as usual.
        /// </summary>
        private void bandedGridViewMisDetail_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            GridView view = sender as GridView;
            ArrayList items = ExtractSummaryItems(view);
            if (items.Count == 0) return;
            DrawBackground(e, view);
            DrawSummaryValues(e, view, items);
            e.Handled = true;
        }

        /// <summary>
        /// Keeps only the group summary items whose SummaryType is not None, since items of type
        /// None have no value to draw.
        /// </summary>
        ArrayList ExtractSummaryItems(GridView view)
        {
            ArrayList res = new ArrayList();
            foreach (GridSummaryItem item in view.GroupSummary)
            {
                if (!(item is GridGroupSummaryItem))
                    continue;
                if (item.SummaryType == DevExpress.Data.SummaryItemType.None)
                    continue;
                res.Add(item);
            }
            return res;
        }

        /// <summary>
        /// The row level selects the grouped column, and a data row inside the group supplies the
        /// display text of the group value. A level-0 group on a column captioned "Date", for
        /// example, reads "Date: " followed by that row's display text for the column.
        /// </summary>
        void DrawBackground(RowObjectCustomDrawEventArgs e, GridView view)
        {
            GridGroupRowPainter painter = e.Painter as GridGroupRowPainter;
            GridGroupRowInfo info = e.Info as GridGroupRowInfo;
            int level = view.GetRowLevel(e.RowHandle);
            int rowHandle = view.GetDataRowHandleByGroupRowHandle(e.RowHandle);
            info.GroupText = String.Format("{0}: {1}",
                view.GroupedColumns[level].Caption,
                view.GetRowCellDisplayText(rowHandle, view.GroupedColumns[level]));
            e.Appearance.DrawBackground(e.Cache, info.Bounds);
            // The group row painter draws the row with the replaced text, so the summaries drawn
            // afterwards appear on top of it.
            painter.ElementsPainter.GroupRow.DrawObject(info);
        }

        /// <summary>
        /// For each summary item, the value is formatted by the item, placed at the right edge of
        /// its column and clipped against the group text. Spec columns are drawn red, MisExclPack
        /// columns purple, and all others black.
        /// </summary>
        void DrawSummaryValues(RowObjectCustomDrawEventArgs e, GridView view, ArrayList items)
        {
            Hashtable summaryValues = view.GetGroupSummaryValues(e.RowHandle);
            foreach (GridGroupSummaryItem item in items)
            {
                // An empty rectangle means the column has no entry in the view info, so there is
                // no place to draw its value.
                Rectangle columnBounds = GetColumnBounds(view, item);
                if (columnBounds.IsEmpty) continue;
                string displayText = item.GetDisplayText(summaryValues[item], false);
                Rectangle rect = CalcSummaryRect(displayText, e, view.Columns[item.FieldName]);
                // Cloning lets Trimming be set without changing the shared GenericTypographic
                // instance.
                StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();

                Brush fontBrush = Brushes.Black;
                if ((view.Columns[item.FieldName] == colActualAccountSpec) ||
                    (view.Columns[item.FieldName] == colBookedBudgetSpec))
                    fontBrush = Brushes.Red;
                else
                {
                    if ((view.Columns[item.FieldName] == colActualMisExclPack) || 
                        (view.Columns[item.FieldName] == colBookedMisExclPack))
                        fontBrush = Brushes.Purple;
                }

                Font font = e.Appearance.Font;
                format.Trimming = StringTrimming.EllipsisCharacter;
                e.Appearance.DrawString(e.Cache, displayText, rect, font, fontBrush, format);
            }
        }

        Rectangle GetColumnBounds(GridView view, GridGroupSummaryItem item)
        {
            GridColumn column = view.Columns[item.FieldName];
            return GetColumnBounds(column);
        }

        /// <summary>
        /// The bounds come from the view info's laid-out columns. Rectangle.Empty is returned when
        /// the column has no entry there.
        /// </summary>
        Rectangle GetColumnBounds(GridColumn column)
        {
            GridColumnInfoArgs columnInfo = ((GridViewInfo)column.View.GetViewInfo()).ColumnsInfo[column];
            if (columnInfo != null)
                return columnInfo.Bounds;
            return Rectangle.Empty;
        }

        /// <summary>
        /// The width is the measured text width rounded by Convert.ToInt32, plus 1. Example: column
        /// X=100 and width 80, with text 30.4 px wide, gives width 31. FixLeftEdge then computes
        /// dif = 80-31-2 = 47, so the rectangle becomes X=147, width 33. It is placed 2 px into the
        /// group row and finally trimmed against the group text.
        /// </summary>
        Rectangle CalcSummaryRect(string text, RowObjectCustomDrawEventArgs e, GridColumn column)
        {
            SizeF sizef = DevExpress.Utils.Text.TextUtils.GetStringSize(e.Graphics, text, e.Appearance.Font);
            int width = Convert.ToInt32(sizef.Width) + 1;
            Rectangle result = GetColumnBounds(column);
            result = FixLeftEdge(width, result);
            result.Width = result.Width;
            result.Y = e.Bounds.Y + 2;
            result.Height = e.Bounds.Height - 2;
            return PreventSummaryTextOverlapping(e, result);
        }

        /// <summary>
        /// Moves the left edge so the rectangle is the text width plus 2 and still ends at the
        /// column's right edge, which right-aligns the value. When the text is too wide (dif &lt;=
        /// 0) the full column is kept, and the ellipsis trimming shortens the text.
        /// </summary>
        Rectangle FixLeftEdge(int width, Rectangle result)
        {
            int dif = result.Width - width - 2;
            if (dif > 0)
            {
                result.X += dif;
                result.Width -= dif;
            }
            return result;
        }

        /// <summary>
        /// Estimates where the group text ends, starting 10 px right of the expand button. Example:
        /// group text ending at 200 and a rectangle 147..180 gives width 0, so nothing is drawn. A
        /// rectangle 190..230 becomes X=200, width 30.
        /// </summary>
        Rectangle PreventSummaryTextOverlapping(RowObjectCustomDrawEventArgs e, Rectangle rect)
        {
            GridGroupRowInfo info = (GridGroupRowInfo)e.Info;
            int groupTextLeft = info.ButtonBounds.Right + 10;
            int groupTextWidth = DevExpress.Utils.Text.TextUtils.GetStringSize(e.Graphics, info.GroupText, e.Appearance.Font).Width;
            // Only the horizontal extent of this rectangle is used, so its Y and height do not
            // affect the result.
            Rectangle groupTextBounds = new Rectangle(groupTextLeft, 0, groupTextWidth, e.Info.Bounds.Height);

            if (groupTextBounds.Right > rect.X)
            {
                if (groupTextBounds.Right > rect.Right)
                    rect.Width = 0;
                else
                {
                    rect.Width -= (groupTextBounds.Right - rect.X);
                    rect.X = groupTextBounds.Right;
                }
            }
            return rect;
        }

        /// <summary>
        /// Restores the filter choices saved by FormMain_FormClosing in the user settings.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            dateTimePickerFrom.Value = Settings.Default.FromDate;
            dateTimePickerTo.Value = Settings.Default.ToDate;
            checkEditInclVat.Checked = Settings.Default.IncludeVat;
            checkEditExclVat.Checked = Settings.Default.ExclusiveVat;
            textEditRef.Text = Settings.Default.ReferenceNumber;
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.FromDate = dateTimePickerFrom.Value;
            Settings.Default.ToDate = dateTimePickerTo.Value;
            Settings.Default.IncludeVat = checkEditInclVat.Checked;
            Settings.Default.ExclusiveVat = checkEditExclVat.Checked;
            Settings.Default.ReferenceNumber = textEditRef.Text;
            // Save writes the values so the next Load can read them. Without it, the changes would
            // last only for this run.
            Settings.Default.Save();
        }

        /// <summary>
        /// The row footer and the total footer handlers do the same work: they take the column's
        /// cell colour and make the two Spec columns bold.
        /// </summary>
        private void bandedGridViewMisDetail_CustomDrawRowFooterCell(object sender, FooterCellCustomDrawEventArgs e)
        {
            e.Appearance.ForeColor = e.Column.AppearanceCell.ForeColor;
            // The bold font is created once, from the first Spec footer painted, and then reused
            // by both footer handlers instead of creating a new Font on every paint.
            if ((e.Column == colActualAccountSpec) ||
                    (e.Column == colBookedBudgetSpec))
                e.Appearance.Font = footerBoldFont ?? (footerBoldFont = new Font(e.Appearance.Font, FontStyle.Bold));

            e.Handled = false;

        }

        private void bandedGridViewMisDetail_CustomDrawFooterCell(object sender, FooterCellCustomDrawEventArgs e)
        {
            e.Appearance.ForeColor = e.Column.AppearanceCell.ForeColor;
            if ((e.Column == colActualAccountSpec) ||
                    (e.Column == colBookedBudgetSpec))
                e.Appearance.Font = footerBoldFont ?? (footerBoldFont = new Font(e.Appearance.Font, FontStyle.Bold));

            e.Handled = false;
        }

        /// <summary>
        /// Resizes every column to fit its contents. This also applies when column auto width is
        /// off.
        /// </summary>
        private void buttonBestFit_Click(object sender, EventArgs e)
        {
            bandedGridViewMisDetail.BestFitColumns();
        }

        /// <summary>
        /// Runs once the form is shown. It opens the connection, then loads the hotel customers.
        /// Each list item carries an object[] of hotel keys, and that array is the SelectedValue
        /// passed to MisDetailFX. With keys 3 and 7, for example, the list becomes "All" {3,7},
        /// then {3} and {7}.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            InitConnection();
            IEnumerable<KeyValuePair<int, Customer>> hotelCustomers = CustomerFX.GetHotelCustomersToDictionary(mConnection);

            var hotels = hotelCustomers.Select(hc => new { LastName = hc.Value.LastName, HotelCustomer = new object[] { hc.Key } }).ToList();
            // The "All" entry is added only when there are at least two hotels. It holds every
            // hotel's key and goes first, so it is selected by default.
            if (hotels.Count() > 1)
                hotels.Insert(0, new { LastName = "All", HotelCustomer = hotels.Select(hc => hc.HotelCustomer[0]).ToArray() });

            // DisplayMember and ValueMember are set before DataSource so the list binds using them
            // from the start.
            comboBoxHotel.DisplayMember = "LastName";
            comboBoxHotel.ValueMember = "HotelCustomer";
            comboBoxHotel.DataSource = hotels;
        }

        private void checkEdit1_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Decides whether the focused cell's editor opens. It requires exactly one selected row.
        /// The package grid of userControlMisDetailPackage1 is bound to the actual or booked
        /// package field and filled with the package rows that share the focused row's link number.
        /// The editor is cancelled only when the row has a package amount but either has no link
        /// number (&lt; 0) or has no package rows.
        /// </summary>
        private void bandedGridViewMisDetail_ShowingEditor(object sender, CancelEventArgs e)
        {
            BandedGridView view;
            MisDetail misDetail;
            int[] rows;
            bool packageExist = false;

            view = sender as BandedGridView;
            misDetail = view.GetFocusedRow() as MisDetail;
            rows = view.GetSelectedRows();

            if ((misDetail == null) || (rows.Length != 1))
            {
                e.Cancel = true;
                return;
            }

            // Actual is the default. The booked field replaces it only when the focused column is
            // Booked price.
            userControlMisDetailPackage1.colPackage.FieldName = colActualPackage.FieldName;
            userControlMisDetailPackage1.colPackage.SummaryItem.FieldName = colActualPackage.FieldName;
            packageExist = (misDetail.ActualPriceInclPackage != decimal.Zero) || (misDetail.ActualOnlyPackage != decimal.Zero);

            if (view.FocusedColumn == colBookedPrice)
            {
                userControlMisDetailPackage1.colPackage.FieldName = colBookedPackage.FieldName;
                userControlMisDetailPackage1.colPackage.SummaryItem.FieldName = colBookedPackage.FieldName;
                packageExist = (misDetail.BookedPriceInclPackage != decimal.Zero) || (misDetail.BookedOnlyPackage != decimal.Zero);
            }

            // Filters the full result of the last refresh, so grid filtering and grouping do not
            // affect which package rows are shown.
            var packageRows = mMisDetail.Where(md => md.ProductWareLinkNumber == misDetail.ProductWareLinkNumber).Where(md => md.IsPackage);
            userControlMisDetailPackage1.gridControlMisDetail.DataSource = packageRows.ToList();
            e.Cancel = ((misDetail.ProductWareLinkNumber < 0) || (packageRows.ToList().Count() == 0)) && (packageExist);
        }

        /// <summary>
        /// Supplies values for the unbound columns on read. Set requests are ignored, so edits to
        /// these columns are not stored. Both prices follow the VAT choice. The correction icon
        /// uses image 0 for moved, which wins when both flags are set, image 1 for deleted, and
        /// null for neither. The owner-reservation column uses image 0 or null.
        /// </summary>
        private void bandedGridViewMisDetail_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            BandedGridView view = (BandedGridView)sender;
            MisDetail misDetail = (MisDetail)view.GetRow(e.RowHandle);

            if (e.IsGetData)
            {
                if (e.Column == colActualPrice)
                {
                    e.Value = GetActualPrice(misDetail);
                }
                else
                    if (e.Column == colBookedPrice)
                    {
                        e.Value = GetBookedPrice(misDetail);
                    }
                    else
                    {
                        if (e.Column == colCorrection)
                        {
                            int index = -1;
                            if (misDetail.CorrectionMoved)
                                index = 0;
                            else
                                if (misDetail.CorrectionDeleted)
                                    index = 1;

                            if (index >= 0)
                                e.Value = imageCollection1.Images[index];
                            else
                                e.Value = null;                            
                        }
                        else
                            if (e.Column == colOwnerReservation)
                            {
                                int index = -1;
                                if (misDetail.OwnerReservation)
                                    index = 0;

                                if (index >= 0)
                                    e.Value = imageCollection1.Images[index];
                                else
                                    e.Value = null;
                            }
                    }
            }
        }

        /// <summary>
        /// The row comes from the Tag set in bandedGridViewMisDetail_MouseUp. The menu is closed
        /// first, another process is brought to the front, and the folio is opened by number. The
        /// finally block restores the cursor even when opening fails.
        /// </summary>
        private void menuItemFolio_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            MisDetail misDetail = (MisDetail)menu.Tag;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Stäng meny
                (menu.Owner as ContextMenuStrip).Close();
                BringToFrontClass.BringProcessToFront("Cashier");
                MeldevioIntfClass.OpenFolio(misDetail.FolioNumber, "Pelsadex", "Demo");
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        private void menuItemReservation_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            MisDetail misDetail = (MisDetail)menu.Tag;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Stäng meny
                (menu.Owner as ContextMenuStrip).Close();
                BringToFrontClass.BringProcessToFront("Reception");
                // GuestNumber is read with .Value, so a row without a guest number throws here;
                // the finally block still restores the cursor.
                MeldevioIntfClass.OpenReservation(misDetail.ReferenceNumber, (int)misDetail.GuestNumber.Value, "Pelsadex", "Demo");
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens the hotel database named in UserId.Sys, as the rest of the program does.
        /// </summary>
        private void InitConnection()
        {
            ConnectionDataClass connectionData = new ConnectionDataClass(null);
            connectionData.GetConnectionData();
            // Builds a SQL Server connection string from the read data, with a 180-second connect
            // timeout. Because Open is called here, a failed connection throws out of
            // FormMain_Shown before the hotel list is filled.
            mConnection = new SqlConnection(string.Format("server={0:S}; Database={1:S}; uid={2:S}; pwd={3:S};Connection Timeout=180;",
                connectionData.mServerName, connectionData.mDatabase, connectionData.mUserName, connectionData.mPassword));
            mConnection.Open();
            toolStripStatusLabelDB.Text = string.Format("Database: {0} on {1}", connectionData.mDatabase, connectionData.mServerName);
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            // An empty or non-numeric Ref. no. shows every reservation.
            int referenceNumber;
            bool byReference = int.TryParse(textEditRef.Text, out referenceNumber);

            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Replaces mMisDetail and rebinds the grid to it, so the package editor and
                // display text read the same rows the grid shows. Without a numeric reference,
                // null is passed as the reference filter.
                mMisDetail = MisDetailFX.GetMisDetails(mConnection, dateTimePickerFrom.Value, dateTimePickerTo.Value,
                    comboBoxHotel.SelectedValue as object[], byReference ? referenceNumber : (int?)null);
                gridControlMisDetail.DataSource = mMisDetail;
                toolStripStatusLabelRecords.Text = string.Format("Records fetched: {0}", mMisDetail.Count());
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The stopwatch is read after the recalculation and before the refresh, so the reported
        /// time excludes reading the rows again. If the recalculation throws, the label update and
        /// the refresh are both skipped.
        /// </summary>
        private void buttonRecalc_Click(object sender, EventArgs e)
        {
            // The MIS calculation itself is not in this program: recalculating books each MIS row
            // of the chosen hotel(s) from the From date on again from the transaction it was made
            // from (see MisDetailFX), then the view is read again.
            Stopwatch stopwatch = Stopwatch.StartNew();
            this.Cursor = Cursors.WaitCursor;
            try
            {
                MisDetailFX.RecalcMisFromDate(mConnection, dateTimePickerFrom.Value, comboBoxHotel.SelectedValue as object[]);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            toolStripStatusLabelMisRecalcTime.Text = string.Format("Mis recalculate time: {0:N2} s", stopwatch.Elapsed.TotalSeconds);
            buttonRefresh_Click(sender, e);
        }

        /// <summary>
        /// Reads the system date from the database and sets both pickers to it. Setting From first
        /// may move To forward through the range handler; To is then set to the same date.
        /// </summary>
        private void buttonGotoSysDate_Click(object sender, EventArgs e)
        {
            DateTime systemDate = SystemMX.SystemDateClass.GetSystemDateAsDateTime(mConnection);
            dateTimePickerFrom.Value = systemDate;
            dateTimePickerTo.Value = systemDate;
        }

        /// <summary>
        /// Only the date parts are compared, so differing times of day on the same date never
        /// trigger a change. Example: setting From to the 10th while To is the 8th moves To to the
        /// 10th. The change to the other picker re-enters this handler, but the range is already in
        /// order, so nothing more happens.
        /// </summary>
        private void dateTimePickerFrom_ValueChanged(object sender, EventArgs e)
        {
            // Both pickers share this handler: the range is kept in order, the other picker
            // following the one just changed.
            if (dateTimePickerTo.Value.Date < dateTimePickerFrom.Value.Date)
            {
                if (sender == dateTimePickerTo)
                    dateTimePickerFrom.Value = dateTimePickerTo.Value;
                else
                    dateTimePickerTo.Value = dateTimePickerFrom.Value;
            }
        }

        private void checkEditInclVat_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler. The amounts shown, the unbound prices and
            // the summaries follow the VAT choice, so the view reads its rows again.
            bandedGridViewMisDetail.RefreshData();
        }

        /// <summary>
        /// Start resets the total to zero and Calculate adds the row's amount. Other stages leave
        /// the total unchanged, so it is the final value.
        /// </summary>
        private void bandedGridViewMisDetail_CustomSummaryCalculate(object sender, CustomSummaryEventArgs e)
        {
            // Each Custom summary is known by its Tag: footer items name fields that are not in
            // the rows ("AccountSpec", "BudgetSpec"), and group items the unbound price fields.
            if (e.SummaryProcess == CustomSummaryProcess.Start)
                e.TotalValue = decimal.Zero;
            else if (e.SummaryProcess == CustomSummaryProcess.Calculate)
                e.TotalValue = (decimal)e.TotalValue + GetSummaryAmount((MisDetail)e.Row, (e.Item as GridSummaryItem).Tag as string);
        }

        /// <summary>
        /// Price and package tags give amounts under the current VAT choice, while Spec and
        /// MisExclPack tags give the stored values as they are. A null tag, or any tag not listed,
        /// adds zero.
        /// </summary>
        private decimal GetSummaryAmount(MisDetail misDetail, string tag)
        {
            switch (tag)
            {
                case "ActualPrice": return GetActualPrice(misDetail);
                case "ActualPriceExPack": return GetActualPriceExPack(misDetail);
                case "ActualPackage": return GetActualPackage(misDetail);
                case "ActualAccountSpec": return misDetail.ActualAccountSpec;
                case "ActualMisExclPack": return misDetail.ActualMisExclPack;
                case "BookedPrice": return GetBookedPrice(misDetail);
                case "BookedPriceExPack": return GetBookedPriceExPack(misDetail);
                case "BookedPackage": return GetBookedPackage(misDetail);
                case "BookedBudgetSpec": return misDetail.BookedBudgetSpec;
                case "BookedMisExclPack": return misDetail.BookedMisExclPack;
            }
            return decimal.Zero;
        }

        /// <summary>
        /// ListSourceRowIndex indexes the data source list, so it picks the right row whatever the
        /// grid's sort or grouping. Example: price excl. pack 100 and VAT 25, with including VAT
        /// checked, shows "125.00" with the culture's separators.
        /// </summary>
        private void bandedGridViewMisDetail_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // The bound price and package columns hold amounts excluding VAT: they show the amount
            // under the VAT choice, like the unbound prices and the summaries. Other amounts show
            // with two decimals.
            MisDetail misDetail = mMisDetail.ElementAt(e.ListSourceRowIndex);
            if (e.Column == colActualPriceExPack)
                e.DisplayText = string.Format("{0:N2}", GetActualPriceExPack(misDetail));
            else if (e.Column == colActualPackage)
                e.DisplayText = string.Format("{0:N2}", GetActualPackage(misDetail));
            else if (e.Column == colBookedPriceExPack)
                e.DisplayText = string.Format("{0:N2}", GetBookedPriceExPack(misDetail));
            else if (e.Column == colBookedPackage)
                e.DisplayText = string.Format("{0:N2}", GetBookedPackage(misDetail));
            else if (e.Value is decimal)
                e.DisplayText = string.Format("{0:N2}", e.Value);
        }

        // The amounts shown for a row under the VAT choice. "Price" is the price including the
        // package (the "Price incl. P." columns).
        private decimal GetActualPrice(MisDetail misDetail)
        {
            // Example: price excl. pack 100 with VAT 25, and package 20 with VAT 5, gives 150 when
            // VAT is included and 120 when it is excluded.
            return GetActualPriceExPack(misDetail) + GetActualPackage(misDetail);
        }

        private decimal GetActualPriceExPack(MisDetail misDetail)
        {
            return checkEditInclVat.Checked ? misDetail.ActualPriceExPack + misDetail.ActualPriceExPackVat : misDetail.ActualPriceExPack;
        }

        private decimal GetActualPackage(MisDetail misDetail)
        {
            return checkEditInclVat.Checked ? misDetail.ActualPackage + misDetail.ActualPackageVat : misDetail.ActualPackage;
        }

        private decimal GetBookedPrice(MisDetail misDetail)
        {
            return GetBookedPriceExPack(misDetail) + GetBookedPackage(misDetail);
        }

        private decimal GetBookedPriceExPack(MisDetail misDetail)
        {
            return checkEditInclVat.Checked ? misDetail.BookedPriceExPack + misDetail.BookedPriceExPackVat : misDetail.BookedPriceExPack;
        }

        private decimal GetBookedPackage(MisDetail misDetail)
        {
            return checkEditInclVat.Checked ? misDetail.BookedPackage + misDetail.BookedPackageVat : misDetail.BookedPackage;
        }

        #region UIEvents

        /// <summary>
        /// Rebuilds the context menu on every mouse-up, clearing old items first so that items and
        /// their handlers do not pile up. The left button stops after clearing. Any other button on
        /// a data row focuses that row and adds two items tagged with it, then shows the menu at
        /// the pointer.
        /// </summary>
        private void bandedGridViewMisDetail_MouseUp(object sender, MouseEventArgs e)
        {
            contextMenuStripOpen.Items.Clear();

            if (e.Button == System.Windows.Forms.MouseButtons.Left) return;

            DevExpress.XtraGrid.Views.Grid.GridView gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo gridHitInfo = gridView.CalcHitInfo(e.Location);

            if (gridHitInfo.InDataRow)
            {
                // Set focus on selected row (select row)
                gridView.FocusedRowHandle = gridHitInfo.RowHandle;

                MisDetail misDetail = (MisDetail)gridView.GetRow(gridHitInfo.RowHandle);

                ToolStripMenuItem menuItemFolio = new ToolStripMenuItem(string.Format("Open folio: {0}", misDetail.FolioNumber));
                menuItemFolio.Tag = misDetail;
                contextMenuStripOpen.Items.Add(menuItemFolio);
                menuItemFolio.Click += new EventHandler(menuItemFolio_Click);

                ToolStripMenuItem menuItemReservation = new ToolStripMenuItem(string.Format("Open reservation: {0}", misDetail.ReferenceNumber));
                menuItemReservation.Tag = misDetail;
                contextMenuStripOpen.Items.Add(menuItemReservation);
                menuItemReservation.Click += new EventHandler(menuItemReservation_Click);

                contextMenuStripOpen.Show(gridView.GridControl, e.Location);
            }
        }
        /// <summary>
        /// When checked, the columns are stretched to fill the view's width. When unchecked, they
        /// keep their own widths and the view can scroll horizontally.
        /// </summary>
        private void checkEditColAuto_CheckedChanged(object sender, EventArgs e)
        {
            bandedGridViewMisDetail.OptionsView.ColumnAutoWidth = (sender as CheckEdit).Checked;
        }

        #endregion
    }
}
