namespace MisDetailViewer
{
    partial class UserControlMisDetailPackage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.gridControlMisDetail = new DevExpress.XtraGrid.GridControl();
            this.gridViewPackage = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDateStamp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFolioNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProductNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWareGroupNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPackage = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlMisDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPackage)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlMisDetail
            // 
            this.gridControlMisDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlMisDetail.MainView = this.gridViewPackage;
            this.gridControlMisDetail.Name = "gridControlMisDetail";
            this.gridControlMisDetail.TabIndex = 0;
            // 
            // gridViewPackage
            // 
            this.gridViewPackage.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDateStamp,
            this.colFolioNumber,
            this.colProductNumber,
            this.colWareGroupNumber,
            this.colPackage});
            this.gridViewPackage.GridControl = this.gridControlMisDetail;
            this.gridViewPackage.Name = "gridViewPackage";
            this.gridViewPackage.OptionsBehavior.AutoPopulateColumns = false;
            this.gridViewPackage.OptionsView.ShowFooter = true;
            // 
            // colDateStamp
            // 
            this.colDateStamp.Caption = "Date";
            this.colDateStamp.FieldName = "DateStamp";
            this.colDateStamp.Name = "colDateStamp";
            this.colDateStamp.OptionsColumn.AllowEdit = false;
            this.colDateStamp.Visible = true;
            // 
            // colFolioNumber
            // 
            this.colFolioNumber.Caption = "Folio";
            this.colFolioNumber.FieldName = "FolioNumber";
            this.colFolioNumber.Name = "colFolioNumber";
            this.colFolioNumber.OptionsColumn.AllowEdit = false;
            this.colFolioNumber.Visible = true;
            // 
            // colProductNumber
            // 
            this.colProductNumber.Caption = "PN.";
            this.colProductNumber.FieldName = "ProductNumber";
            this.colProductNumber.Name = "colProductNumber";
            this.colProductNumber.OptionsColumn.AllowEdit = false;
            this.colProductNumber.Visible = true;
            // 
            // colWareGroupNumber
            // 
            this.colWareGroupNumber.Caption = "WG";
            this.colWareGroupNumber.FieldName = "WareGroupNumber";
            this.colWareGroupNumber.Name = "colWareGroupNumber";
            this.colWareGroupNumber.OptionsColumn.AllowEdit = false;
            this.colWareGroupNumber.Visible = true;
            // 
            // colPackage
            // 
            this.colPackage.Caption = "Package";
            this.colPackage.DisplayFormat.FormatString = "{0:N2}";
            this.colPackage.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colPackage.FieldName = "ActualPackage";
            this.colPackage.Name = "colPackage";
            this.colPackage.OptionsColumn.AllowEdit = false;
            this.colPackage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "ActualPackage", "{0:N2}", null)});
            this.colPackage.Visible = true;
            // 
            // UserControlMisDetailPackage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControlMisDetail);
            this.Name = "UserControlMisDetailPackage";
            this.Size = new System.Drawing.Size(542, 180);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlMisDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPackage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        public DevExpress.XtraGrid.GridControl gridControlMisDetail;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewPackage;
        private DevExpress.XtraGrid.Columns.GridColumn colDateStamp;
        private DevExpress.XtraGrid.Columns.GridColumn colFolioNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colProductNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colWareGroupNumber;
        public DevExpress.XtraGrid.Columns.GridColumn colPackage;
    }
}
