using System;
using System.Windows.Forms;
using Meldevio.Common;
using Meldevio.DatabaseManager;
using Meldevio.ProjectData;
using Meldevio.UIDataViewer;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;

namespace MisDetailViewer
{
    public partial class FormMain : Form
    {
        #region UIEvents

        private void bandedGridViewMisDetail_MouseUp(object sender, MouseEventArgs e)
        {
            // Items are cleared on every mouse-up, so the menu never keeps entries from an earlier
            // row, even when the handler exits early.
            contextMenuStripOpen.Items.Clear();

            // Only the left button is ignored, so a middle click also opens the menu.
            if (e.Button == System.Windows.Forms.MouseButtons.Left) return;

            DevExpress.XtraGrid.Views.Grid.GridView gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo gridHitInfo = gridView.CalcHitInfo(e.Location);

            if (gridHitInfo.InRow)
            {
                // Set focus on selected row (select row)
                gridView.FocusedRowHandle = gridHitInfo.RowHandle;

                MisDetail misDetail = (MisDetail)gridView.GetRow(gridHitInfo.RowHandle);

                ToolStripMenuItem menuItemDownloadFolio = new ToolStripMenuItem(string.Format("Open folio: {0}", misDetail.FolioNumber));
                // The clicked row travels in Tag, so the click handlers act on this row even if
                // focus moves before the menu item is chosen.
                menuItemDownloadFolio.Tag = misDetail;
                contextMenuStripOpen.Items.Add(menuItemDownloadFolio);
                menuItemDownloadFolio.Click += new EventHandler(menuItemFolio_Click);

                ToolStripMenuItem menuItemDownloadReservation = new ToolStripMenuItem(string.Format("Open reservation: {0}", misDetail.ReferenceNumber));
                menuItemDownloadReservation.Tag = misDetail;
                contextMenuStripOpen.Items.Add(menuItemDownloadReservation);
                menuItemDownloadReservation.Click += new EventHandler(menuItemReservation_Click);

                // The hit test and the menu both use the grid control's coordinates, so the menu
                // opens at the cursor.
                contextMenuStripOpen.Show(gridView.GridControl, e.Location);
            }
        }
        private void checkEditColAuto_CheckedChanged(object sender, EventArgs e)
        {
            bandedGridViewMisDetail.OptionsView.ColumnAutoWidth = (sender as CheckEdit).Checked;
        }

        #endregion

        #region Public

        /// <summary>
        /// Releases the resources used by the Form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
