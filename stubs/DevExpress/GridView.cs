// Stand-in for the DevExpress grid views (see README): not the vendor's code, only the members this
// project calls. GridView lays out and paints headers, data rows, group rows, group footers and the
// footer itself, raising the custom-draw events first; BandedGridView adds band headers over their
// columns. Hit-testing, focus, the popup editor, best fit, automatic column widths, and grouping
// through a column header's right-click menu.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { CellFocus, RowFocus, None }

    public delegate void FooterCellCustomDrawEventHandler(object sender, FooterCellCustomDrawEventArgs e);

    public class FooterCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        public GridColumn Column { get; internal set; }
        public int RowHandle { get; internal set; }
    }

    public class GridOptionsView
    {
        private readonly GridView view;
        private bool showFooter, columnAutoWidth = true;

        internal GridOptionsView(GridView view) { this.view = view; ShowGroupPanel = true; }

        public bool ShowFooter { get { return showFooter; } set { showFooter = value; view.LayoutChanged(); } }
        public bool ColumnAutoWidth { get { return columnAutoWidth; } set { columnAutoWidth = value; view.LayoutChanged(); } }
        /// <summary>
        /// The stub only stores ShowGroupPanel and never draws a group panel. In DevExpress, the
        /// default value true shows a group panel above the column headers, where columns can be
        /// dragged to group by them.
        /// </summary>
        public bool ShowGroupPanel { get; set; }
    }

    public class GridOptionsBehavior
    {
        public GridOptionsBehavior() { AutoPopulateColumns = true; }
        public bool AutoPopulateColumns { get; set; }
    }

    public class GridOptionsSelection
    {
        public GridOptionsSelection() { EnableAppearanceFocusedCell = true; }
        public bool EnableAppearanceFocusedCell { get; set; }
    }

    public class GridView : ColumnView
    {
        private static readonly Color LineColor = Color.FromArgb(215, 215, 215), FocusColor = Color.FromArgb(205, 222, 245),
            FocusCellColor = Color.FromArgb(175, 200, 238), GroupColor = Color.FromArgb(236, 236, 236), FooterColor = Color.FromArgb(246, 246, 246);
        private List<DisplayRow> display;
        private GridViewInfo viewInfo;
        private readonly GridGroupRowPainter groupPainter = new GridGroupRowPainter();
        private readonly ToolTip toolTip = new ToolTip();
        private string toolTipText;

        public GridView()
        {
            OptionsView = new GridOptionsView(this);
            OptionsBehavior = new GridOptionsBehavior();
            OptionsSelection = new GridOptionsSelection();
            GroupSummary = new GridSummaryItemCollection();
            GroupSummary.Changed = RefreshData;
        }

        public GridOptionsView OptionsView { get; private set; }
        public GridOptionsBehavior OptionsBehavior { get; private set; }
        public GridOptionsSelection OptionsSelection { get; private set; }
        public GridSummaryItemCollection GroupSummary { get; private set; }
        /// <summary>
        /// The stub stores HorzScrollVisibility but never reads it. Calc enables the horizontal
        /// scroll bar only when the laid-out column widths exceed the client width. In DevExpress,
        /// this setting controls when the horizontal scroll bar is shown.
        /// </summary>
        public ScrollVisibility HorzScrollVisibility { get; set; }
        /// <summary>
        /// The stub stores FocusRectStyle but never reads it, and Draw paints no focus rectangle.
        /// The focused row and cell get only fill colours. In DevExpress, this setting chooses
        /// whether a focus rectangle is drawn around the focused cell or row, or not at all.
        /// </summary>
        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event FooterCellCustomDrawEventHandler CustomDrawRowFooterCell;
        public event FooterCellCustomDrawEventHandler CustomDrawFooterCell;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;

        internal override IEnumerable<GridSummaryItem> GroupSummaryItems { get { return GroupSummary; } }

        public int GetRowLevel(int rowHandle)
        {
            GroupRow group = GetGroup(rowHandle);
            return group != null ? group.Level : GroupedColumns.Count;
        }

        public int GetDataRowHandleByGroupRowHandle(int groupRowHandle)
        {
            GroupRow group = GetGroup(groupRowHandle);
            return group != null ? group.First : GridControl.InvalidRowHandle;
        }

        public Hashtable GetGroupSummaryValues(int rowHandle)
        {
            GroupRow group = GetGroup(rowHandle);
            return group != null ? group.Summaries : new Hashtable();
        }

        public bool GetRowExpanded(int groupRowHandle)
        {
            GroupRow group = GetGroup(groupRowHandle);
            return group != null && group.Expanded;
        }

        public void SetRowExpanded(int groupRowHandle, bool expanded)
        {
            GroupRow group = GetGroup(groupRowHandle);
            if (group != null) SetExpanded(group, expanded);
        }

        public new GridHitInfo CalcHitInfo(Point point) { return (GridHitInfo)base.CalcHitInfo(point); }

        public override BaseViewInfo GetViewInfo() { return Calc(); }

        internal override void LayoutChanged()
        {
            display = null;
            viewInfo = null;
            base.LayoutChanged();
        }

        /// <summary>Sets each visible column as wide as its caption, its cells' texts and its summary.</summary>
        public void BestFitColumns()
        {
            if (GridControl == null) return;
            using (Graphics g = GridControl.CreateGraphics())
            {
                Func<string, Font, int> measure = (text, font) => (int)Math.Ceiling(g.MeasureString(text ?? "", font).Width);
                Font font = GridControl.Font;
                foreach (GridColumn column in GetVisibleColumns())
                {
                    int width = measure(column.Caption, font) + 12;
                    int button = HasButton(column) ? 18 : 0;
                    for (int h = 0; h < DataRowCount; h++)
                    {
                        Image image = GetRowCellValue(h, column) as Image;
                        width = Math.Max(width, image != null ? image.Width + 8 : measure(GetRowCellDisplayText(h, column), font) + 10 + button);
                    }
                    foreach (GridSummaryItem item in column.Summary)
                        width = Math.Max(width, measure(item.GetDisplayText(item.SummaryValue, true), new Font(font, FontStyle.Bold)) + 10);
                    column.Width = width;
                }
            }
        }

        internal virtual IEnumerable<GridColumn> GetVisibleColumns()
        {
            return Columns.Where(c => c.Visible);
        }

        internal virtual bool HasBands { get { return false; } }

        private bool HasGroupFooter
        {
            get { return GroupSummary.OfType<GridGroupSummaryItem>().Any(i => i.ShowInGroupColumnFooter != null && i.SummaryType != SummaryItemType.None); }
        }

        private bool HasButton(GridColumn column)
        {
            RepositoryItemButtonEdit edit = column.ColumnEdit as RepositoryItemButtonEdit;
            return edit != null && edit.Buttons.Count > 0 && column.ShowButtonMode == ShowButtonModeEnum.ShowAlways;
        }

        private int TopRowIndex { get { return GridControl.VScroll.Value; } }

        private List<DisplayRow> Display
        {
            get
            {
                if (display == null)
                {
                    display = new List<DisplayRow>();
                    AddDisplayRows(RootGroups, 0, DataRowCount);
                }
                return display;
            }
        }

        private void AddDisplayRows(List<GroupRow> groups, int first, int count)
        {
            if (GroupedColumns.Count == 0 || groups == null || groups.Count == 0)
            {
                for (int h = first; h < first + count; h++) display.Add(new DisplayRow { Handle = h });
                return;
            }
            foreach (GroupRow group in groups)
            {
                display.Add(new DisplayRow { Handle = group.Handle });
                if (!group.Expanded) continue;
                AddDisplayRows(group.Children, group.First, group.Count);
                if (HasGroupFooter) display.Add(new DisplayRow { Handle = group.Handle, Footer = true });
            }
        }

        /// <summary>Lays the view out in the grid control's client area and sets its scroll bars.</summary>
        internal GridViewInfo Calc()
        {
            if (viewInfo != null || GridControl == null) return viewInfo ?? new GridViewInfo();
            GridViewInfo vi = new GridViewInfo();
            Rectangle bounds = GridControl.ViewBounds;
            vi.Bounds = bounds;
            vi.RowHeight = GridControl.Font.Height + 6;
            vi.HeaderHeight = GridControl.Font.Height + 8;
            vi.HeaderTop = HasBands ? vi.HeaderHeight : 0;
            vi.RowsTop = vi.HeaderTop + vi.HeaderHeight;
            vi.RowsBottom = OptionsView.ShowFooter ? bounds.Bottom - vi.HeaderHeight : bounds.Bottom;

            List<GridColumn> columns = GetVisibleColumns().ToList();
            int total = columns.Sum(c => c.Width);
            double scale = OptionsView.ColumnAutoWidth && total > 0 ? (double)bounds.Width / total : 1;
            int[] widths = columns.Select(c => Math.Max(1, (int)(c.Width * scale))).ToArray();
            if (OptionsView.ColumnAutoWidth && widths.Length > 0) widths[widths.Length - 1] += bounds.Width - widths.Sum();
            total = widths.Sum();

            HScrollBar hScroll = GridControl.HScroll;
            bool scrollX = total > bounds.Width;
            hScroll.Enabled = scrollX;
            if (scrollX)
            {
                if (hScroll.Maximum != total - 1) hScroll.Maximum = total - 1;
                hScroll.LargeChange = Math.Max(1, bounds.Width);
                if (hScroll.Value > total - bounds.Width) hScroll.Value = total - bounds.Width;
            }
            else if (hScroll.Value != 0) hScroll.Value = 0;

            int x = -hScroll.Value;
            for (int i = 0; i < columns.Count; i++)
            {
                Rectangle header = new Rectangle(x, vi.HeaderTop, widths[i], vi.HeaderHeight);
                vi.Columns.Add(new KeyValuePair<GridColumn, Rectangle>(columns[i], header));
                if (header.Right > 0 && header.Left < bounds.Width)
                    vi.ColumnsInfo.Add(columns[i], new GridColumnInfoArgs { Column = columns[i], Bounds = header });
                x += widths[i];
            }

            VScrollBar vScroll = GridControl.VScroll;
            int visibleRows = Math.Max(1, (vi.RowsBottom - vi.RowsTop) / vi.RowHeight);
            vScroll.Maximum = Math.Max(0, Display.Count - 1);
            vScroll.LargeChange = visibleRows;
            vScroll.Enabled = Display.Count > visibleRows;
            int maxTop = Math.Max(0, Display.Count - visibleRows);
            if (vScroll.Value > maxTop) vScroll.Value = maxTop;
            viewInfo = vi;
            return vi;
        }

        internal override void Draw(Graphics graphics)
        {
            viewInfo = null;
            GridViewInfo vi = Calc();
            GraphicsCache cache = new GraphicsCache(graphics);
            Font font = GridControl.Font;
            DrawBandHeaders(cache, vi);
            foreach (KeyValuePair<GridColumn, Rectangle> column in vi.Columns)
                DrawHeader(cache, column.Value, column.Key.Caption, column.Key.AppearanceHeader.Clone(font));

            graphics.SetClip(new Rectangle(0, vi.RowsTop, vi.Bounds.Width, Math.Max(0, vi.RowsBottom - vi.RowsTop)));
            int y = vi.RowsTop;
            for (int i = TopRowIndex; i < Display.Count && y < vi.RowsBottom; i++, y += vi.RowHeight)
            {
                DisplayRow row = Display[i];
                Rectangle bounds = new Rectangle(0, y, vi.Bounds.Width, vi.RowHeight);
                if (row.Handle >= 0)
                    DrawDataRow(cache, vi, row.Handle, bounds);
                else if (row.Footer)
                    DrawFooterRow(cache, vi, bounds, GetGroup(row.Handle));
                else
                    DrawGroupRow(cache, row.Handle, bounds);
            }
            graphics.ResetClip();
            if (OptionsView.ShowFooter)
                DrawFooterRow(cache, vi, new Rectangle(0, vi.RowsBottom, vi.Bounds.Width, vi.HeaderHeight), null);
        }

        internal virtual void DrawBandHeaders(GraphicsCache cache, GridViewInfo vi) { }

        internal void DrawHeader(GraphicsCache cache, Rectangle bounds, string caption, AppearanceObject appearance)
        {
            // Header back colours are not applied, as under a skin.
            cache.Graphics.FillRectangle(SystemBrushes.Control, bounds);
            ControlPaint.DrawBorder3D(cache.Graphics, bounds, Border3DStyle.Etched);
            appearance.DrawString(cache, caption, Rectangle.Inflate(bounds, -3, 0));
        }

        private void DrawDataRow(GraphicsCache cache, GridViewInfo vi, int rowHandle, Rectangle bounds)
        {
            Graphics g = cache.Graphics;
            bool focused = rowHandle == FocusedRowHandle;
            using (Brush back = new SolidBrush(focused ? FocusColor : SystemColors.Window))
                g.FillRectangle(back, bounds);
            foreach (KeyValuePair<GridColumn, Rectangle> column in vi.Columns)
            {
                Rectangle cell = new Rectangle(column.Value.X, bounds.Y, column.Value.Width, bounds.Height);
                if (cell.Right < 0 || cell.Left > bounds.Right) continue;
                if (focused && column.Key == FocusedColumn && OptionsSelection.EnableAppearanceFocusedCell)
                    using (Brush back = new SolidBrush(FocusCellColor)) g.FillRectangle(back, cell);
                object value = GetRowCellValue(rowHandle, column.Key);
                RowCellCustomDrawEventArgs e = new RowCellCustomDrawEventArgs
                {
                    RowHandle = rowHandle, Column = column.Key, CellValue = value, Cache = cache, Bounds = cell,
                    Appearance = column.Key.AppearanceCell.Clone(GridControl.Font),
                    DisplayText = GetRowCellDisplayText(rowHandle, column.Key)
                };
                if (CustomDrawCell != null) CustomDrawCell(this, e);
                if (!e.Handled) DrawCell(e);
                using (Pen pen = new Pen(LineColor)) g.DrawRectangle(pen, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
            }
        }

        private void DrawCell(RowCellCustomDrawEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle text = Rectangle.Inflate(e.Bounds, -3, 0);
            Image image = e.CellValue as Image;
            if (image != null)
            {
                g.DrawImage(image, e.Bounds.X + (e.Bounds.Width - image.Width) / 2, e.Bounds.Y + (e.Bounds.Height - image.Height) / 2, image.Width, image.Height);
                return;
            }
            if (e.CellValue is bool)
            {
                ControlPaint.DrawCheckBox(g, new Rectangle(e.Bounds.X + (e.Bounds.Width - 13) / 2, e.Bounds.Y + (e.Bounds.Height - 13) / 2, 13, 13),
                    (bool)e.CellValue ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                return;
            }
            if (HasButton(e.Column))
            {
                Rectangle button = new Rectangle(e.Bounds.Right - 17, e.Bounds.Y + 1, 16, e.Bounds.Height - 2);
                ControlPaint.DrawButton(g, button, ButtonState.Normal);
                bool plus = ((RepositoryItemButtonEdit)e.Column.ColumnEdit).Buttons[0].Kind == ButtonPredefines.Plus;
                TextRenderer.DrawText(g, plus ? "+" : "v", e.Appearance.Font, button, SystemColors.ControlText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                text.Width -= 17;
            }
            if (!e.Appearance.Options.UseTextOptions || e.Appearance.TextOptions.HAlignment == HorzAlignment.Default)
            {
                AppearanceObject edit = e.Column.ColumnEdit != null ? e.Column.ColumnEdit.Appearance : null;
                e.Appearance.TextOptions.HAlignment = edit != null && edit.Options.UseTextOptions ? edit.TextOptions.HAlignment
                    : e.CellValue is decimal || e.CellValue is int || e.CellValue is short || e.CellValue is double ? HorzAlignment.Far : HorzAlignment.Near;
            }
            e.Appearance.DrawString(e.Cache, e.DisplayText, text);
        }

        private void DrawGroupRow(GraphicsCache cache, int rowHandle, Rectangle bounds)
        {
            GroupRow group = GetGroup(rowHandle);
            GridColumn column = GroupedColumns[group.Level];
            AppearanceObject appearance = new AppearanceObject();
            appearance.BackColor = GroupColor;
            appearance.Font = GridControl.Font;
            GridGroupRowInfo info = new GridGroupRowInfo
            {
                Bounds = bounds, Cache = cache, RowHandle = rowHandle, Level = group.Level, Expanded = group.Expanded, Appearance = appearance,
                ButtonBounds = new Rectangle(bounds.X + 4 + group.Level * 14, bounds.Y + (bounds.Height - 11) / 2, 11, 11),
                GroupText = String.Format("{0}: {1}", column.Caption, GetRowCellDisplayText(group.First, column))
            };
            RowObjectCustomDrawEventArgs e = new RowObjectCustomDrawEventArgs
            {
                RowHandle = rowHandle, Painter = groupPainter, Info = info, Appearance = appearance, Cache = cache, Bounds = bounds
            };
            if (CustomDrawGroupRow != null) CustomDrawGroupRow(this, e);
            if (e.Handled) return;
            e.Appearance.DrawBackground(cache, bounds);
            groupPainter.ElementsPainter.GroupRow.DrawObject(info);
        }

        /// <summary>The footer (group == null) or a group's footer, one summary per column.</summary>
        private void DrawFooterRow(GraphicsCache cache, GridViewInfo vi, Rectangle bounds, GroupRow group)
        {
            using (Brush back = new SolidBrush(FooterColor)) cache.Graphics.FillRectangle(back, bounds);
            cache.Graphics.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Top, bounds.Right, bounds.Top);
            foreach (KeyValuePair<GridColumn, Rectangle> column in vi.Columns)
            {
                GridSummaryItem item;
                object value;
                if (group == null)
                {
                    item = column.Key.Summary.FirstOrDefault(i => i.SummaryType != SummaryItemType.None);
                    value = item != null ? item.SummaryValue : null;
                }
                else
                {
                    item = GroupSummary.OfType<GridGroupSummaryItem>().FirstOrDefault(i => i.ShowInGroupColumnFooter == column.Key && i.SummaryType != SummaryItemType.None);
                    value = item != null ? group.Summaries[item] : null;
                }
                if (item == null) continue;
                Rectangle cell = new Rectangle(column.Value.X, bounds.Y, column.Value.Width, bounds.Height);
                AppearanceObject appearance = new AppearanceObject();
                appearance.Font = GridControl.Font;
                appearance.TextOptions.HAlignment = HorzAlignment.Far;
                FooterCellCustomDrawEventArgs e = new FooterCellCustomDrawEventArgs
                {
                    Column = column.Key, RowHandle = group != null ? group.Handle : GridControl.InvalidRowHandle,
                    Appearance = appearance, Cache = cache, Bounds = cell
                };
                if (group == null) { if (CustomDrawFooterCell != null) CustomDrawFooterCell(this, e); }
                else if (CustomDrawRowFooterCell != null) CustomDrawRowFooterCell(this, e);
                if (!e.Handled) e.Appearance.DrawString(cache, item.GetDisplayText(value, true), Rectangle.Inflate(cell, -3, 0));
            }
        }

        protected override object CalcHitInfoCore(Point point)
        {
            GridViewInfo vi = Calc();
            GridHitInfo hit = new GridHitInfo { HitPoint = point, RowHandle = GridControl.InvalidRowHandle };
            hit.Column = vi.Columns.Where(c => point.X >= c.Value.Left && point.X < c.Value.Right).Select(c => c.Key).FirstOrDefault();
            if (point.Y >= vi.HeaderTop && point.Y < vi.RowsTop)
                hit.InColumn = hit.Column != null;
            else if (point.Y >= vi.RowsTop && point.Y < vi.RowsBottom && point.X < vi.Bounds.Width)
            {
                int index = TopRowIndex + (point.Y - vi.RowsTop) / vi.RowHeight;
                if (index < Display.Count && !Display[index].Footer)
                {
                    hit.RowHandle = Display[index].Handle;
                    // InRow holds for a group row too, InDataRow and InRowCell for data rows only.
                    hit.InGroupRow = hit.RowHandle < 0;
                    hit.InDataRow = hit.RowHandle >= 0;
                    hit.InRow = true;
                    hit.InRowCell = hit.InDataRow && hit.Column != null;
                }
            }
            if (!hit.InRowCell && !hit.InColumn) hit.Column = null;
            return hit;
        }

        internal override void OnMouseDown(MouseEventArgs e)
        {
            GridHitInfo hit = CalcHitInfo(e.Location);
            if (e.Button != MouseButtons.Left) return;
            // In this stub, a left click anywhere on a group row focuses that row and toggles
            // whether it is expanded. In DevExpress, a single click on a group row only focuses
            // it. Expanding or collapsing takes a click on its expand button or a double-click on
            // the row.
            if (hit.InGroupRow)
            {
                FocusedRowHandle = hit.RowHandle;
                SetExpanded(GetGroup(hit.RowHandle), !GetRowExpanded(hit.RowHandle));
                return;
            }
            if (!hit.InRow) return;
            FocusedColumn = hit.Column;
            FocusedRowHandle = hit.RowHandle;
            RepositoryItemPopupContainerEdit popup = hit.InRowCell ? hit.Column.ColumnEdit as RepositoryItemPopupContainerEdit : null;
            // The stub opens no in-place editor. After ShowingEditor is allowed, it does something
            // only for a popup container editor, whose PopupControl it shows under the clicked
            // cell. Every other ColumnEdit leaves the cell as painted text. In DevExpress, the
            // grid activates the column's editor inside the cell.
            if (hit.Column == null || !hit.Column.OptionsColumn.AllowEdit || hit.Column.ColumnEdit == null || !RaiseShowingEditor()) return;
            if (popup != null && popup.PopupControl != null && popup.ShowDropDown != ShowDropDown.Never)
            {
                GridViewInfo vi = Calc();
                Rectangle header = vi.Columns.First(c => c.Key == hit.Column).Value;
                int rowTop = vi.RowsTop + (e.Y - vi.RowsTop) / vi.RowHeight * vi.RowHeight;
                popup.PopupControl.ShowPopup(GridControl, new Point(Math.Max(0, header.Left), rowTop + vi.RowHeight));
            }
        }

        internal override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            GridHitInfo hit = CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Right && hit.InColumn) ShowColumnMenu(hit.Column, e.Location);
        }

        internal override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            GridHitInfo hit = CalcHitInfo(e.Location);
            string text = hit.InColumn ? hit.Column.ToolTip : null;
            if (text != toolTipText) toolTip.SetToolTip(GridControl, toolTipText = text);
        }

        /// <summary>
        /// The stub's header menu holds only grouping commands. In DevExpress, the column header
        /// menu also offers items such as sorting, showing the group panel, the column chooser and
        /// best fit.
        /// </summary>
        private void ShowColumnMenu(GridColumn column, Point location)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            if (column.GroupIndex < 0)
                menu.Items.Add("Group By This Column", null, delegate { column.GroupIndex = GroupedColumns.Count; });
            else
                menu.Items.Add("UnGroup", null, delegate { column.GroupIndex = -1; });
            if (GroupedColumns.Count > 0)
                menu.Items.Add("Clear Grouping", null, delegate { foreach (GridColumn c in GroupedColumns.ToList()) c.GroupIndex = -1; });
            menu.Show(GridControl, location);
        }

        private class DisplayRow
        {
            public int Handle;
            public bool Footer;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridViewInfo : BaseViewInfo
    {
        public GridViewInfo() { ColumnsInfo = new GridColumnsInfo(); }

        public GridColumnsInfo ColumnsInfo { get; private set; }
        internal readonly List<KeyValuePair<GridColumn, Rectangle>> Columns = new List<KeyValuePair<GridColumn, Rectangle>>();
        internal Rectangle Bounds;
        internal int RowHeight, HeaderHeight, HeaderTop, RowsTop, RowsBottom;
    }

    /// <summary>The header bounds of each column that is laid out in view; null for the others.</summary>
    public class GridColumnsInfo
    {
        private readonly Dictionary<GridColumn, GridColumnInfoArgs> columns = new Dictionary<GridColumn, GridColumnInfoArgs>();

        public GridColumnInfoArgs this[GridColumn column]
        {
            get { GridColumnInfoArgs info; return column != null && columns.TryGetValue(column, out info) ? info : null; }
        }

        internal void Add(GridColumn column, GridColumnInfoArgs info) { columns[column] = info; }
    }

    public class GridHitInfo
    {
        public Point HitPoint { get; internal set; }
        public bool InRow { get; internal set; }
        public bool InDataRow { get; internal set; }
        public bool InRowCell { get; internal set; }
        public bool InColumn { get; internal set; }
        public bool InGroupRow { get; internal set; }
        public int RowHandle { get; internal set; }
        public GridColumn Column { get; internal set; }
    }

    public class GridGroupRowInfo : ObjectInfoArgs
    {
        public string GroupText { get; set; }
        public Rectangle ButtonBounds { get; set; }
        public bool Expanded { get; set; }
        public int RowHandle { get; internal set; }
        public int Level { get; internal set; }
        internal AppearanceObject Appearance;
    }
}

namespace DevExpress.XtraGrid.Drawing
{
    public class GridColumnInfoArgs : ObjectInfoArgs
    {
        public GridColumn Column { get; internal set; }
    }

    public class GridElementsPainter
    {
        internal GridElementsPainter() { GroupRow = new GroupRowObjectPainter(); }
        public ObjectPainter GroupRow { get; private set; }
    }

    public class GridGroupRowPainter : ObjectPainter
    {
        public GridGroupRowPainter() { ElementsPainter = new GridElementsPainter(); }
        public GridElementsPainter ElementsPainter { get; private set; }
        public override void DrawObject(ObjectInfoArgs e) { ElementsPainter.GroupRow.DrawObject(e); }
    }

    /// <summary>Draws a group row's expand button and its GroupText ten pixels to the button's right.</summary>
    public class GroupRowObjectPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            GridGroupRowInfo info = (GridGroupRowInfo)e;
            Graphics g = info.Graphics;
            Rectangle button = info.ButtonBounds;
            g.FillRectangle(SystemBrushes.Window, button);
            g.DrawRectangle(SystemPens.ControlDark, button.X, button.Y, button.Width - 1, button.Height - 1);
            int middleY = button.Y + button.Height / 2, middleX = button.X + button.Width / 2;
            g.DrawLine(SystemPens.ControlText, button.X + 2, middleY, button.Right - 3, middleY);
            if (!info.Expanded) g.DrawLine(SystemPens.ControlText, middleX, button.Y + 2, middleX, button.Bottom - 3);
            Font font = info.Appearance != null ? info.Appearance.Font : Control.DefaultFont;
            Rectangle text = new Rectangle(button.Right + 10, info.Bounds.Y, Math.Max(0, info.Bounds.Right - button.Right - 10), info.Bounds.Height);
            TextRenderer.DrawText(g, info.GroupText, font, text, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    using DevExpress.XtraGrid.Views.Grid;

    public class BandedGridColumn : GridColumn
    {
        public GridBand OwnerBand { get; internal set; }
    }

    public class GridBandColumnCollection : List<BandedGridColumn>
    {
        private readonly GridBand band;

        internal GridBandColumnCollection(GridBand band) { this.band = band; }

        public new void Add(BandedGridColumn column)
        {
            column.OwnerBand = band;
            base.Add(column);
            if (band.View != null) band.View.LayoutChanged();
        }
    }

    public class GridBand
    {
        public GridBand()
        {
            AppearanceHeader = new AppearanceObject();
            Columns = new GridBandColumnCollection(this);
            Caption = "";
        }

        public AppearanceObject AppearanceHeader { get; private set; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public int Width { get; set; }
        public GridBandColumnCollection Columns { get; private set; }
        public BandedGridView View { get; internal set; }
    }

    public class GridBandCollection : List<GridBand>
    {
        private readonly BandedGridView view;

        internal GridBandCollection(BandedGridView view) { this.view = view; }

        /// <summary>
        /// Only AddRange sets each band's View and relayouts the view. A band added through the
        /// inherited List Add keeps View null, so later additions to its Columns trigger no
        /// LayoutChanged. In DevExpress, adding a band to a view's Bands collection in any way
        /// attaches it to that view.
        /// </summary>
        public new void AddRange(IEnumerable<GridBand> bands)
        {
            foreach (GridBand band in bands)
            {
                band.View = view;
                Add(band);
            }
            view.LayoutChanged();
        }
    }

    /// <summary>A grid view whose columns stand under bands, in the bands' order.</summary>
    public class BandedGridView : GridView
    {
        public BandedGridView() { Bands = new GridBandCollection(this); }

        public GridBandCollection Bands { get; private set; }

        internal override bool HasBands { get { return Bands.Count > 0; } }

        internal override IEnumerable<GridColumn> GetVisibleColumns()
        {
            return Bands.SelectMany(b => b.Columns).Where(c => c.Visible).Cast<GridColumn>();
        }

        internal override void DrawBandHeaders(GraphicsCache cache, GridViewInfo vi)
        {
            foreach (GridBand band in Bands)
            {
                List<Rectangle> columns = vi.Columns.Where(c => ((BandedGridColumn)c.Key).OwnerBand == band).Select(c => c.Value).ToList();
                if (columns.Count == 0) continue;
                Rectangle bounds = new Rectangle(columns[0].Left, 0, columns[columns.Count - 1].Right - columns[0].Left, vi.HeaderHeight);
                DrawHeader(cache, bounds, band.Caption, band.AppearanceHeader.Clone(GridControl.Font));
            }
        }
    }
}
