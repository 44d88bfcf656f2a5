namespace MisDetailViewer
{
    partial class FormMain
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
            if (disposing && footerBoldFont != null) footerBoldFont.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.gridControlMisDetail = new DevExpress.XtraGrid.GridControl();
            this.bandedGridViewMisDetail = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colMonth = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colDateStamp = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colValueType = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colReservationStatus = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colReferenceNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colGuestNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colFolioNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colSegmentNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colPointOfSaleNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colRoomTypeNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colAccountNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colDepartmentNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colProductNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colTurnOverGroupNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colCorrection = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colOwnerReservation = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colCustomerNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colContactPersonCustomerNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colActualPrice = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.userControlMisDetailPackage1 = new MisDetailViewer.UserControlMisDetailPackage();
            this.colActualPriceExPack = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colActualMisExclPack = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colActualPackage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colActualAccountSpec = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colActualPax = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colActualNumberOfRooms = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand3 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colBookedPrice = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colBookedPriceExPack = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colBookedMisExclPack = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colBookedPackage = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colBookedBudgetSpec = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colBookedPax = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colBookedNumberOfRooms = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.gridBand4 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colHotelCustomerNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colCampaignCode = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colProjectCode = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colStaffID = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colWareGroupNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colProductWareLinkNumber = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemGridLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit();
            this.repositoryItemGridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonRecalc = new System.Windows.Forms.Button();
            this.groupControlVat = new DevExpress.XtraEditors.GroupControl();
            this.checkEditExclVat = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditInclVat = new DevExpress.XtraEditors.CheckEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelRecords = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelMisRecalcTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelDB = new System.Windows.Forms.ToolStripStatusLabel();
            this.buttonGotoSysDate = new System.Windows.Forms.Button();
            this.buttonBestFit = new System.Windows.Forms.Button();
            this.comboBoxHotel = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.popupContainerEdit1 = new DevExpress.XtraEditors.PopupContainerEdit();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.label6 = new System.Windows.Forms.Label();
            this.textEditRef = new DevExpress.XtraEditors.TextEdit();
            this.contextMenuStripOpen = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.checkEditColAuto = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlMisDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridViewMisDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).BeginInit();
            this.popupContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlVat)).BeginInit();
            this.groupControlVat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditExclVat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditInclVat.Properties)).BeginInit();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditRef.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditColAuto.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlMisDetail
            // 
            this.gridControlMisDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlMisDetail.Location = new System.Drawing.Point(0, 117);
            this.gridControlMisDetail.LookAndFeel.SkinName = "Lilian";
            this.gridControlMisDetail.LookAndFeel.UseDefaultLookAndFeel = false;
            this.gridControlMisDetail.MainView = this.bandedGridViewMisDetail;
            this.gridControlMisDetail.Name = "gridControlMisDetail";
            this.gridControlMisDetail.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPopupContainerEdit1,
            this.repositoryItemGridLookUpEdit1,
            this.repositoryItemPictureEdit1});
            this.gridControlMisDetail.Size = new System.Drawing.Size(1196, 447);
            this.gridControlMisDetail.TabIndex = 0;
            this.gridControlMisDetail.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.bandedGridViewMisDetail});
            // 
            // bandedGridViewMisDetail
            // 
            this.bandedGridViewMisDetail.ActiveFilterEnabled = false;
            this.bandedGridViewMisDetail.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand1,
            this.gridBand2,
            this.gridBand3,
            this.gridBand4});
            this.bandedGridViewMisDetail.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colMonth,
            this.colDateStamp,
            this.colReferenceNumber,
            this.colGuestNumber,
            this.colFolioNumber,
            this.colSegmentNumber,
            this.colPointOfSaleNumber,
            this.colRoomTypeNumber,
            this.colActualPrice,
            this.colActualPriceExPack,
            this.colActualAccountSpec,
            this.colActualMisExclPack,
            this.colActualPackage,
            this.colActualPax,
            this.colActualNumberOfRooms,
            this.colBookedPrice,
            this.colBookedPriceExPack,
            this.colBookedMisExclPack,
            this.colBookedBudgetSpec,
            this.colBookedPackage,
            this.colBookedPax,
            this.colBookedNumberOfRooms,
            this.colValueType,
            this.colReservationStatus,
            this.colHotelCustomerNumber,
            this.colCampaignCode,
            this.colProjectCode,
            this.colStaffID,
            colWareGroupNumber,
            this.colAccountNumber,
            this.colProductWareLinkNumber,
            this.colProductNumber,
            this.colDepartmentNumber,
            this.colTurnOverGroupNumber,
            this.colCorrection,
            this.colOwnerReservation,
            this.colCustomerNumber,
            this.colContactPersonCustomerNumber});
            this.bandedGridViewMisDetail.GridControl = this.gridControlMisDetail;
            this.bandedGridViewMisDetail.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Custom, "ActualPriceUnbound", this.colActualPrice, "{0:N2}", "ActualPrice"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Custom, "ActualPriceExPack", this.colActualPriceExPack, "{0:N2}", "ActualPriceExPack"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Custom, "ActualPackage", this.colActualPackage, "{0:N2}", "ActualPackage"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Custom, "ActualAccountSpec", this.colActualAccountSpec, "{0:N2}", "ActualAccountSpec"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Custom, "BookedBudgetSpec", this.colBookedBudgetSpec, "{0:N2}", "BookedBudgetSpec"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Custom, "ActualMisExclPack", this.colActualMisExclPack, "{0:N2}", "ActualMisExclPack"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "ActualPax", this.colActualPax, ""),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "ActualNumberOfRooms", this.colActualNumberOfRooms, ""),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Custom, "BookedPriceUnbound", this.colBookedPrice, "{0:N2}", "BookedPrice"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Custom, "BookedPriceExPack", this.colBookedPriceExPack, "{0:N2}", "BookedPriceExPack"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Custom, "BookedMisExclPack", this.colBookedMisExclPack, "{0:N2}", "BookedMisExclPack"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Custom, "BookedPackage", this.colBookedPackage, "{0:N2}", "BookedPackage"),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "BookedPax", this.colBookedPax, ""),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "BookedNumberOfRooms", this.colBookedNumberOfRooms, "")});
            this.bandedGridViewMisDetail.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.bandedGridViewMisDetail.Name = "bandedGridViewMisDetail";
            this.bandedGridViewMisDetail.OptionsBehavior.AutoPopulateColumns = false;
            this.bandedGridViewMisDetail.OptionsView.ShowFooter = true;
            this.bandedGridViewMisDetail.Tag = "";
            this.bandedGridViewMisDetail.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.bandedGridViewMisDetail_CustomDrawCell);
            this.bandedGridViewMisDetail.CustomDrawRowFooterCell += new DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventHandler(this.bandedGridViewMisDetail_CustomDrawRowFooterCell);
            this.bandedGridViewMisDetail.CustomDrawFooterCell += new DevExpress.XtraGrid.Views.Grid.FooterCellCustomDrawEventHandler(this.bandedGridViewMisDetail_CustomDrawFooterCell);
            this.bandedGridViewMisDetail.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.bandedGridViewMisDetail_CustomDrawGroupRow);
            this.bandedGridViewMisDetail.CustomSummaryCalculate += new DevExpress.Data.CustomSummaryEventHandler(this.bandedGridViewMisDetail_CustomSummaryCalculate);
            this.bandedGridViewMisDetail.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.bandedGridViewMisDetail_ShowingEditor);
            this.bandedGridViewMisDetail.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.bandedGridViewMisDetail_CustomUnboundColumnData);
            this.bandedGridViewMisDetail.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.bandedGridViewMisDetail_CustomColumnDisplayText);
            this.bandedGridViewMisDetail.MouseUp += new System.Windows.Forms.MouseEventHandler(this.bandedGridViewMisDetail_MouseUp);
            this.bandedGridViewMisDetail.MouseMove += new System.Windows.Forms.MouseEventHandler(this.bandedGridViewMisDetail_MouseMove);
            // 
            // gridBand1
            // 
            this.gridBand1.Columns.Add(this.colMonth);
            this.gridBand1.Columns.Add(this.colDateStamp);
            this.gridBand1.Columns.Add(this.colValueType);
            this.gridBand1.Columns.Add(this.colReservationStatus);
            this.gridBand1.Columns.Add(this.colReferenceNumber);
            this.gridBand1.Columns.Add(this.colGuestNumber);
            this.gridBand1.Columns.Add(this.colFolioNumber);
            this.gridBand1.Columns.Add(this.colSegmentNumber);
            this.gridBand1.Columns.Add(this.colPointOfSaleNumber);
            this.gridBand1.Columns.Add(this.colRoomTypeNumber);
            this.gridBand1.Columns.Add(this.colAccountNumber);
            this.gridBand1.Columns.Add(this.colDepartmentNumber);
            this.gridBand1.Columns.Add(this.colProductNumber);
            this.gridBand1.Columns.Add(this.colTurnOverGroupNumber);
            this.gridBand1.Columns.Add(colWareGroupNumber);
            this.gridBand1.Name = "gridBand1";
            this.gridBand1.Width = 500;
            // 
            // colMonth
            // 
            this.colMonth.AppearanceCell.Options.UseTextOptions = true;
            this.colMonth.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colMonth.AppearanceHeader.Options.UseTextOptions = true;
            this.colMonth.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colMonth.Caption = "Month";
            this.colMonth.FieldName = "Month";
            this.colMonth.Name = "colMonth";
            this.colMonth.OptionsColumn.AllowEdit = false;
            this.colMonth.Visible = true;
            this.colMonth.Width = 22;
            // 
            // colDateStamp
            // 
            this.colDateStamp.AppearanceCell.Options.UseTextOptions = true;
            this.colDateStamp.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colDateStamp.AppearanceHeader.Options.UseTextOptions = true;
            this.colDateStamp.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colDateStamp.Caption = "Date";
            this.colDateStamp.FieldName = "DateStamp";
            this.colDateStamp.Name = "colDateStamp";
            this.colDateStamp.OptionsColumn.AllowEdit = false;
            this.colDateStamp.Visible = true;
            this.colDateStamp.Width = 20;
            // 
            // colValueType
            // 
            this.colValueType.AppearanceCell.Options.UseTextOptions = true;
            this.colValueType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colValueType.AppearanceHeader.Options.UseTextOptions = true;
            this.colValueType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colValueType.Caption = "Category";
            this.colValueType.FieldName = "ValueType";
            this.colValueType.Name = "colValueType";
            this.colValueType.OptionsColumn.AllowEdit = false;
            this.colValueType.Visible = true;
            this.colValueType.Width = 22;
            // 
            // colReservationStatus
            // 
            this.colReservationStatus.AppearanceCell.Options.UseTextOptions = true;
            this.colReservationStatus.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colReservationStatus.AppearanceHeader.Options.UseTextOptions = true;
            this.colReservationStatus.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colReservationStatus.Caption = "Status";
            this.colReservationStatus.FieldName = "ReservationStatus";
            this.colReservationStatus.Name = "colReservationStatus";
            this.colReservationStatus.OptionsColumn.AllowEdit = false;
            this.colReservationStatus.Visible = true;
            this.colReservationStatus.Width = 20;
            // 
            // colReferenceNumber
            // 
            this.colReferenceNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colReferenceNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colReferenceNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colReferenceNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colReferenceNumber.Caption = "Ref. no.";
            this.colReferenceNumber.FieldName = "ReferenceNumber";
            this.colReferenceNumber.Name = "colReferenceNumber";
            this.colReferenceNumber.OptionsColumn.AllowEdit = false;
            this.colReferenceNumber.Visible = true;
            this.colReferenceNumber.Width = 20;
            // 
            // colGuestNumber
            // 
            this.colGuestNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colGuestNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colGuestNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colGuestNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colGuestNumber.Caption = "Guest";
            this.colGuestNumber.FieldName = "GuestNumber";
            this.colGuestNumber.Name = "colGuestNumber";
            this.colGuestNumber.OptionsColumn.AllowEdit = false;
            this.colGuestNumber.Visible = true;
            this.colGuestNumber.Width = 56;
            // 
            // colFolioNumber
            // 
            this.colFolioNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colFolioNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colFolioNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colFolioNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colFolioNumber.Caption = "Folio";
            this.colFolioNumber.FieldName = "FolioNumber";
            this.colFolioNumber.Name = "colFolioNumber";
            this.colFolioNumber.OptionsColumn.AllowEdit = false;
            this.colFolioNumber.Visible = true;
            this.colFolioNumber.Width = 20;
            // 
            // colSegmentNumber
            // 
            this.colSegmentNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colSegmentNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colSegmentNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colSegmentNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colSegmentNumber.Caption = "Segment";
            this.colSegmentNumber.FieldName = "SegmentNumber";
            this.colSegmentNumber.Name = "colSegmentNumber";
            this.colSegmentNumber.OptionsColumn.AllowEdit = false;
            this.colSegmentNumber.Visible = true;
            this.colSegmentNumber.Width = 20;
            // 
            // colPointOfSaleNumber
            // 
            this.colPointOfSaleNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colPointOfSaleNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colPointOfSaleNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colPointOfSaleNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colPointOfSaleNumber.Caption = "P.O.S.";
            this.colPointOfSaleNumber.FieldName = "PointOfSaleNumber";
            this.colPointOfSaleNumber.Name = "colPointOfSaleNumber";
            this.colPointOfSaleNumber.OptionsColumn.AllowEdit = false;
            this.colPointOfSaleNumber.Visible = true;
            this.colPointOfSaleNumber.Width = 20;
            // 
            // colRoomTypeNumber
            // 
            this.colRoomTypeNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colRoomTypeNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colRoomTypeNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colRoomTypeNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colRoomTypeNumber.Caption = "Room Type";
            this.colRoomTypeNumber.FieldName = "RoomTypeNumber";
            this.colRoomTypeNumber.Name = "colRoomTypeNumber";
            this.colRoomTypeNumber.OptionsColumn.AllowEdit = false;
            this.colRoomTypeNumber.Visible = true;
            this.colRoomTypeNumber.Width = 22;
            // 
            // colAccountNumber
            // 
            this.colAccountNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colAccountNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colAccountNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colAccountNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colAccountNumber.Caption = "Account";
            this.colAccountNumber.FieldName = "ResultAccountNumber";
            this.colAccountNumber.Name = "colAccountNumber";
            this.colAccountNumber.OptionsColumn.AllowEdit = false;
            this.colAccountNumber.Visible = true;
            this.colAccountNumber.Width = 37;
            // 
            // colDepartmentNumber
            // 
            this.colDepartmentNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colDepartmentNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colDepartmentNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colDepartmentNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colDepartmentNumber.Caption = "Dep. No.";
            this.colDepartmentNumber.FieldName = "DepartmentNumber";
            this.colDepartmentNumber.Name = "colDepartmentNumber";
            this.colDepartmentNumber.OptionsColumn.AllowEdit = false;
            this.colDepartmentNumber.Visible = true;
            this.colDepartmentNumber.Width = 48;
            // 
            // colProductNumber
            // 
            this.colProductNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colProductNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colProductNumber.Caption = "PN.";
            this.colProductNumber.FieldName = "ProductNumber";
            this.colProductNumber.Name = "colProductNumber";
            this.colProductNumber.OptionsColumn.AllowEdit = false;
            this.colProductNumber.ToolTip = "Product name (number)";
            this.colProductNumber.Visible = true;
            this.colProductNumber.Width = 49;
            // 
            // colTurnOverGroupNumber
            // 
            this.colTurnOverGroupNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colTurnOverGroupNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colTurnOverGroupNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colTurnOverGroupNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colTurnOverGroupNumber.Caption = "TG";
            this.colTurnOverGroupNumber.FieldName = "TurnOverGroupNumber";
            this.colTurnOverGroupNumber.Name = "colTurnOverGroupNumber";
            this.colTurnOverGroupNumber.OptionsColumn.AllowEdit = false;
            this.colTurnOverGroupNumber.ToolTip = "TurnoverGroup Number";
            this.colTurnOverGroupNumber.Visible = true;
            this.colTurnOverGroupNumber.Width = 56;
            // 
            // colWareGroupNumber
            // 
            colWareGroupNumber.AppearanceCell.Options.UseTextOptions = true;
            colWareGroupNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            colWareGroupNumber.AppearanceHeader.Options.UseTextOptions = true;
            colWareGroupNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            colWareGroupNumber.Caption = "WG";
            colWareGroupNumber.FieldName = "WareGroupNumber";
            colWareGroupNumber.Name = "colWareGroupNumber";
            colWareGroupNumber.OptionsColumn.AllowEdit = false;
            colWareGroupNumber.ToolTip = "WareGroup";
            colWareGroupNumber.Visible = true;
            colWareGroupNumber.Width = 68;
            // 
            // colCorrection
            // 
            this.colCorrection.Caption = "Corr.";
            this.colCorrection.ColumnEdit = this.repositoryItemPictureEdit1;
            this.colCorrection.FieldName = "Correction";
            this.colCorrection.Name = "colCorrection";
            this.colCorrection.OptionsColumn.AllowEdit = false;
            this.colCorrection.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.colCorrection.Visible = true;
            this.colCorrection.Width = 43;
            // 
            // colOwnerReservation
            // 
            this.colOwnerReservation.Caption = "Owner";
            this.colOwnerReservation.FieldName = "OwnerReservation";
            this.colOwnerReservation.Name = "colOwnerReservation";
            this.colOwnerReservation.OptionsColumn.AllowEdit = false;
            this.colOwnerReservation.Visible = true;
            this.colOwnerReservation.Width = 45;
            // 
            // colCustomerNumber
            // 
            this.colCustomerNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colCustomerNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCustomerNumber.Caption = "Customer";
            this.colCustomerNumber.FieldName = "CustomerNumber";
            this.colCustomerNumber.Name = "colCustomerNumber";
            this.colCustomerNumber.OptionsColumn.AllowEdit = false;
            this.colCustomerNumber.Visible = true;
            // 
            // colContactPersonCustomerNumber
            // 
            this.colContactPersonCustomerNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colContactPersonCustomerNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colContactPersonCustomerNumber.Caption = "Contact";
            this.colContactPersonCustomerNumber.FieldName = "ContactPersonCustomerNumber";
            this.colContactPersonCustomerNumber.Name = "colContactPersonCustomerNumber";
            this.colContactPersonCustomerNumber.OptionsColumn.AllowEdit = false;
            this.colContactPersonCustomerNumber.Visible = true;
            // 
            // gridBand2
            // 
            this.gridBand2.AppearanceHeader.BackColor = System.Drawing.Color.Red;
            this.gridBand2.AppearanceHeader.ForeColor = System.Drawing.Color.Red;
            this.gridBand2.AppearanceHeader.Options.UseBackColor = true;
            this.gridBand2.AppearanceHeader.Options.UseForeColor = true;
            this.gridBand2.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBand2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBand2.Caption = "Actual";
            this.gridBand2.Columns.Add(this.colActualPrice);
            this.gridBand2.Columns.Add(this.colActualPriceExPack);
            this.gridBand2.Columns.Add(this.colActualMisExclPack);
            this.gridBand2.Columns.Add(this.colActualPackage);
            this.gridBand2.Columns.Add(this.colActualAccountSpec);
            this.gridBand2.Columns.Add(this.colActualPax);
            this.gridBand2.Columns.Add(this.colActualNumberOfRooms);
            this.gridBand2.Name = "gridBand2";
            this.gridBand2.Width = 256;
            // 
            // colActualPrice
            // 
            this.colActualPrice.AppearanceCell.Options.UseTextOptions = true;
            this.colActualPrice.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colActualPrice.AppearanceHeader.ForeColor = System.Drawing.Color.Red;
            this.colActualPrice.AppearanceHeader.Options.UseForeColor = true;
            this.colActualPrice.AppearanceHeader.Options.UseTextOptions = true;
            this.colActualPrice.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colActualPrice.Caption = "Price incl. P.";
            this.colActualPrice.ColumnEdit = this.repositoryItemPopupContainerEdit1;
            this.colActualPrice.DisplayFormat.FormatString = "{0:N2}";
            this.colActualPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colActualPrice.FieldName = "ActualPriceUnbound";
            this.colActualPrice.Name = "colActualPrice";
            this.colActualPrice.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colActualPrice.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "ActualPriceUnbound", "{0:N2}", "ActualPrice")});
            this.colActualPrice.Tag = "ActualPrice";
            this.colActualPrice.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.colActualPrice.Visible = true;
            this.colActualPrice.Width = 34;
            // 
            // repositoryItemPopupContainerEdit1
            // 
            this.repositoryItemPopupContainerEdit1.Appearance.Options.UseTextOptions = true;
            this.repositoryItemPopupContainerEdit1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.repositoryItemPopupContainerEdit1.AutoHeight = false;
            this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus, "", -1, true, true, true, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true)});
            this.repositoryItemPopupContainerEdit1.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F6);
            this.repositoryItemPopupContainerEdit1.DisplayFormat.FormatString = "{0:N2}";
            this.repositoryItemPopupContainerEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemPopupContainerEdit1.EditFormat.FormatString = "{0:N2}";
            this.repositoryItemPopupContainerEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            this.repositoryItemPopupContainerEdit1.PopupControl = this.popupContainerControl1;
            this.repositoryItemPopupContainerEdit1.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.Controls.Add(this.userControlMisDetailPackage1);
            this.popupContainerControl1.Location = new System.Drawing.Point(46, 303);
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.popupContainerControl1.Size = new System.Drawing.Size(542, 180);
            this.popupContainerControl1.TabIndex = 16;
            // 
            // userControlMisDetailPackage1
            // 
            this.userControlMisDetailPackage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlMisDetailPackage1.Location = new System.Drawing.Point(0, 0);
            this.userControlMisDetailPackage1.Name = "userControlMisDetailPackage1";
            this.userControlMisDetailPackage1.Size = new System.Drawing.Size(542, 180);
            this.userControlMisDetailPackage1.TabIndex = 0;
            // 
            // colActualPriceExPack
            // 
            this.colActualPriceExPack.AppearanceCell.Options.UseTextOptions = true;
            this.colActualPriceExPack.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colActualPriceExPack.AppearanceHeader.ForeColor = System.Drawing.Color.Red;
            this.colActualPriceExPack.AppearanceHeader.Options.UseForeColor = true;
            this.colActualPriceExPack.AppearanceHeader.Options.UseTextOptions = true;
            this.colActualPriceExPack.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colActualPriceExPack.Caption = "Price Ex. P.";
            this.colActualPriceExPack.FieldName = "ActualPriceExPack";
            this.colActualPriceExPack.Name = "colActualPriceExPack";
            this.colActualPriceExPack.OptionsColumn.AllowEdit = false;
            this.colActualPriceExPack.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "ActualPriceExPack", "{0:N2}", "ActualPriceExPack")});
            this.colActualPriceExPack.Tag = "ActualPriceExPack";
            this.colActualPriceExPack.ToolTip = "Real price exclusive packet";
            this.colActualPriceExPack.Visible = true;
            this.colActualPriceExPack.Width = 31;
            // 
            // colActualMisExclPack
            // 
            this.colActualMisExclPack.AppearanceCell.ForeColor = System.Drawing.Color.Purple;
            this.colActualMisExclPack.AppearanceCell.Options.UseForeColor = true;
            this.colActualMisExclPack.AppearanceCell.Options.UseTextOptions = true;
            this.colActualMisExclPack.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colActualMisExclPack.AppearanceHeader.ForeColor = System.Drawing.Color.Red;
            this.colActualMisExclPack.AppearanceHeader.Options.UseForeColor = true;
            this.colActualMisExclPack.AppearanceHeader.Options.UseTextOptions = true;
            this.colActualMisExclPack.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colActualMisExclPack.Caption = "Mis Ex. P.";
            this.colActualMisExclPack.FieldName = "ActualMisExclPack";
            this.colActualMisExclPack.Name = "colActualMisExclPack";
            this.colActualMisExclPack.OptionsColumn.AllowEdit = false;
            this.colActualMisExclPack.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "ActualMisExclPack", "{0:N2}", "ActualMisExclPack")});
            this.colActualMisExclPack.Tag = "ActualMisExclPack";
            this.colActualMisExclPack.ToolTip = "Mis price excl. packet as represented in Marketing";
            this.colActualMisExclPack.Width = 70;
            // 
            // colActualPackage
            // 
            this.colActualPackage.AppearanceCell.Options.UseTextOptions = true;
            this.colActualPackage.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colActualPackage.AppearanceHeader.ForeColor = System.Drawing.Color.Red;
            this.colActualPackage.AppearanceHeader.Options.UseForeColor = true;
            this.colActualPackage.AppearanceHeader.Options.UseTextOptions = true;
            this.colActualPackage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colActualPackage.Caption = "Package";
            this.colActualPackage.FieldName = "ActualPackage";
            this.colActualPackage.Name = "colActualPackage";
            this.colActualPackage.OptionsColumn.AllowEdit = false;
            this.colActualPackage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "ActualPackage", "{0:N2}", "ActualPackage")});
            this.colActualPackage.Tag = "ActualPackage";
            this.colActualPackage.Visible = true;
            this.colActualPackage.Width = 32;
            // 
            // colActualAccountSpec
            // 
            this.colActualAccountSpec.AppearanceCell.ForeColor = System.Drawing.Color.Red;
            this.colActualAccountSpec.AppearanceCell.Options.UseForeColor = true;
            this.colActualAccountSpec.AppearanceCell.Options.UseTextOptions = true;
            this.colActualAccountSpec.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colActualAccountSpec.AppearanceHeader.ForeColor = System.Drawing.Color.Red;
            this.colActualAccountSpec.AppearanceHeader.Options.UseForeColor = true;
            this.colActualAccountSpec.AppearanceHeader.Options.UseTextOptions = true;
            this.colActualAccountSpec.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colActualAccountSpec.Caption = "Acc. Spec.";
            this.colActualAccountSpec.FieldName = "ActualAccountSpec";
            this.colActualAccountSpec.Name = "colActualAccountSpec";
            this.colActualAccountSpec.OptionsColumn.AllowEdit = false;
            this.colActualAccountSpec.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "AccountSpec", "{0:N2}", "ActualAccountSpec")});
            this.colActualAccountSpec.Tag = "ActualAccountSpec";
            this.colActualAccountSpec.Visible = true;
            this.colActualAccountSpec.Width = 32;
            // 
            // colActualPax
            // 
            this.colActualPax.AppearanceHeader.ForeColor = System.Drawing.Color.Red;
            this.colActualPax.AppearanceHeader.Options.UseForeColor = true;
            this.colActualPax.AppearanceHeader.Options.UseTextOptions = true;
            this.colActualPax.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colActualPax.Caption = "Pax";
            this.colActualPax.FieldName = "ActualPax";
            this.colActualPax.Name = "colActualPax";
            this.colActualPax.OptionsColumn.AllowEdit = false;
            this.colActualPax.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum)});
            this.colActualPax.Visible = true;
            this.colActualPax.Width = 41;
            // 
            // colActualNumberOfRooms
            // 
            this.colActualNumberOfRooms.AppearanceHeader.ForeColor = System.Drawing.Color.Red;
            this.colActualNumberOfRooms.AppearanceHeader.Options.UseForeColor = true;
            this.colActualNumberOfRooms.AppearanceHeader.Options.UseTextOptions = true;
            this.colActualNumberOfRooms.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colActualNumberOfRooms.Caption = "Pieces";
            this.colActualNumberOfRooms.FieldName = "ActualNumberOfRooms";
            this.colActualNumberOfRooms.Name = "colActualNumberOfRooms";
            this.colActualNumberOfRooms.OptionsColumn.AllowEdit = false;
            this.colActualNumberOfRooms.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum)});
            this.colActualNumberOfRooms.Visible = true;
            this.colActualNumberOfRooms.Width = 86;
            // 
            // gridBand3
            // 
            this.gridBand3.AppearanceHeader.ForeColor = System.Drawing.Color.Green;
            this.gridBand3.AppearanceHeader.Options.UseForeColor = true;
            this.gridBand3.AppearanceHeader.Options.UseTextOptions = true;
            this.gridBand3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridBand3.Caption = "Booked";
            this.gridBand3.Columns.Add(this.colBookedPrice);
            this.gridBand3.Columns.Add(this.colBookedPriceExPack);
            this.gridBand3.Columns.Add(this.colBookedMisExclPack);
            this.gridBand3.Columns.Add(this.colBookedPackage);
            this.gridBand3.Columns.Add(this.colBookedBudgetSpec);
            this.gridBand3.Columns.Add(this.colBookedPax);
            this.gridBand3.Columns.Add(this.colBookedNumberOfRooms);
            this.gridBand3.Name = "gridBand3";
            this.gridBand3.Width = 241;
            // 
            // colBookedPrice
            // 
            this.colBookedPrice.AppearanceCell.Options.UseTextOptions = true;
            this.colBookedPrice.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBookedPrice.AppearanceHeader.ForeColor = System.Drawing.Color.Green;
            this.colBookedPrice.AppearanceHeader.Options.UseForeColor = true;
            this.colBookedPrice.AppearanceHeader.Options.UseTextOptions = true;
            this.colBookedPrice.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colBookedPrice.Caption = "Price incl. P.";
            this.colBookedPrice.ColumnEdit = this.repositoryItemPopupContainerEdit1;
            this.colBookedPrice.DisplayFormat.FormatString = "{0:N2}";
            this.colBookedPrice.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.colBookedPrice.FieldName = "BookedPriceUnbound";
            this.colBookedPrice.Name = "colBookedPrice";
            this.colBookedPrice.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.colBookedPrice.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "BookedPriceUnbound", "{0:N2}", "BookedPrice")});
            this.colBookedPrice.Tag = "BookedPrice";
            this.colBookedPrice.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            this.colBookedPrice.Visible = true;
            this.colBookedPrice.Width = 30;
            // 
            // colBookedPriceExPack
            // 
            this.colBookedPriceExPack.AppearanceCell.Options.UseTextOptions = true;
            this.colBookedPriceExPack.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBookedPriceExPack.AppearanceHeader.ForeColor = System.Drawing.Color.Green;
            this.colBookedPriceExPack.AppearanceHeader.Options.UseForeColor = true;
            this.colBookedPriceExPack.AppearanceHeader.Options.UseTextOptions = true;
            this.colBookedPriceExPack.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colBookedPriceExPack.Caption = "Price Ex. P.";
            this.colBookedPriceExPack.FieldName = "BookedPriceExPack";
            this.colBookedPriceExPack.Name = "colBookedPriceExPack";
            this.colBookedPriceExPack.OptionsColumn.AllowEdit = false;
            this.colBookedPriceExPack.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "BookedPriceExPack", "{0:N2}", "BookedPriceExPack")});
            this.colBookedPriceExPack.Tag = "BookedPriceExPack";
            this.colBookedPriceExPack.Visible = true;
            this.colBookedPriceExPack.Width = 48;
            // 
            // colBookedMisExclPack
            // 
            this.colBookedMisExclPack.AppearanceCell.ForeColor = System.Drawing.Color.Purple;
            this.colBookedMisExclPack.AppearanceCell.Options.UseForeColor = true;
            this.colBookedMisExclPack.AppearanceCell.Options.UseTextOptions = true;
            this.colBookedMisExclPack.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBookedMisExclPack.AppearanceHeader.ForeColor = System.Drawing.Color.Green;
            this.colBookedMisExclPack.AppearanceHeader.Options.UseForeColor = true;
            this.colBookedMisExclPack.AppearanceHeader.Options.UseTextOptions = true;
            this.colBookedMisExclPack.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colBookedMisExclPack.Caption = "Mis Ex. P.";
            this.colBookedMisExclPack.FieldName = "BookedMisExclPack";
            this.colBookedMisExclPack.Name = "colBookedMisExclPack";
            this.colBookedMisExclPack.OptionsColumn.AllowEdit = false;
            this.colBookedMisExclPack.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "BookedMisExclPack", "{0:N2}", "BookedMisExclPack")});
            this.colBookedMisExclPack.Tag = "BookedMisExclPack";
            this.colBookedMisExclPack.ToolTip = "Mis price excl. packet as represented in Marketing";
            // 
            // colBookedPackage
            // 
            this.colBookedPackage.AppearanceCell.Options.UseTextOptions = true;
            this.colBookedPackage.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBookedPackage.AppearanceHeader.ForeColor = System.Drawing.Color.Green;
            this.colBookedPackage.AppearanceHeader.Options.UseForeColor = true;
            this.colBookedPackage.AppearanceHeader.Options.UseTextOptions = true;
            this.colBookedPackage.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colBookedPackage.Caption = "Package";
            this.colBookedPackage.FieldName = "BookedPackage";
            this.colBookedPackage.Name = "colBookedPackage";
            this.colBookedPackage.OptionsColumn.AllowEdit = false;
            this.colBookedPackage.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "BookedPackage", "{0:N2}", "BookedPackage")});
            this.colBookedPackage.Tag = "BookedPackage";
            this.colBookedPackage.Visible = true;
            this.colBookedPackage.Width = 48;
            // 
            // colBookedBudgetSpec
            // 
            this.colBookedBudgetSpec.AppearanceCell.ForeColor = System.Drawing.Color.Red;
            this.colBookedBudgetSpec.AppearanceCell.Options.UseForeColor = true;
            this.colBookedBudgetSpec.AppearanceCell.Options.UseTextOptions = true;
            this.colBookedBudgetSpec.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colBookedBudgetSpec.AppearanceHeader.ForeColor = System.Drawing.Color.Green;
            this.colBookedBudgetSpec.AppearanceHeader.Options.UseForeColor = true;
            this.colBookedBudgetSpec.AppearanceHeader.Options.UseTextOptions = true;
            this.colBookedBudgetSpec.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colBookedBudgetSpec.Caption = "Bud. Spec.";
            this.colBookedBudgetSpec.FieldName = "BookedBudgetSpec";
            this.colBookedBudgetSpec.Name = "colBookedBudgetSpec";
            this.colBookedBudgetSpec.OptionsColumn.AllowEdit = false;
            this.colBookedBudgetSpec.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Custom, "BudgetSpec", "{0:N2}", "BookedBudgetSpec")});
            this.colBookedBudgetSpec.Tag = "BookedBudgetSpec";
            this.colBookedBudgetSpec.Visible = true;
            this.colBookedBudgetSpec.Width = 33;
            // 
            // colBookedPax
            // 
            this.colBookedPax.AppearanceHeader.ForeColor = System.Drawing.Color.Green;
            this.colBookedPax.AppearanceHeader.Options.UseForeColor = true;
            this.colBookedPax.AppearanceHeader.Options.UseTextOptions = true;
            this.colBookedPax.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colBookedPax.Caption = "Pax";
            this.colBookedPax.FieldName = "BookedPax";
            this.colBookedPax.Name = "colBookedPax";
            this.colBookedPax.OptionsColumn.AllowEdit = false;
            this.colBookedPax.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum)});
            this.colBookedPax.Visible = true;
            this.colBookedPax.Width = 20;
            // 
            // colBookedNumberOfRooms
            // 
            this.colBookedNumberOfRooms.AppearanceHeader.ForeColor = System.Drawing.Color.Green;
            this.colBookedNumberOfRooms.AppearanceHeader.Options.UseForeColor = true;
            this.colBookedNumberOfRooms.AppearanceHeader.Options.UseTextOptions = true;
            this.colBookedNumberOfRooms.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colBookedNumberOfRooms.Caption = "Pieces";
            this.colBookedNumberOfRooms.FieldName = "BookedNumberOfRooms";
            this.colBookedNumberOfRooms.Name = "colBookedNumberOfRooms";
            this.colBookedNumberOfRooms.OptionsColumn.AllowEdit = false;
            this.colBookedNumberOfRooms.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum)});
            this.colBookedNumberOfRooms.Visible = true;
            this.colBookedNumberOfRooms.Width = 62;
            // 
            // gridBand4
            // 
            this.gridBand4.Columns.Add(this.colHotelCustomerNumber);
            this.gridBand4.Columns.Add(this.colCampaignCode);
            this.gridBand4.Columns.Add(this.colProjectCode);
            this.gridBand4.Columns.Add(this.colStaffID);
            this.gridBand4.Columns.Add(this.colProductWareLinkNumber);
            this.gridBand4.Columns.Add(this.colCorrection);
            this.gridBand4.Columns.Add(this.colOwnerReservation);
            this.gridBand4.Columns.Add(this.colCustomerNumber);
            this.gridBand4.Columns.Add(this.colContactPersonCustomerNumber);
            this.gridBand4.Name = "gridBand4";
            this.gridBand4.Width = 367;
            // 
            // colHotelCustomerNumber
            // 
            this.colHotelCustomerNumber.AppearanceCell.Options.UseTextOptions = true;
            this.colHotelCustomerNumber.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colHotelCustomerNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colHotelCustomerNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colHotelCustomerNumber.Caption = "Hotel";
            this.colHotelCustomerNumber.FieldName = "HotelCustomerNumber";
            this.colHotelCustomerNumber.Name = "colHotelCustomerNumber";
            this.colHotelCustomerNumber.OptionsColumn.AllowEdit = false;
            this.colHotelCustomerNumber.Visible = true;
            this.colHotelCustomerNumber.Width = 20;
            // 
            // colCampaignCode
            // 
            this.colCampaignCode.AppearanceCell.Options.UseTextOptions = true;
            this.colCampaignCode.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colCampaignCode.AppearanceHeader.Options.UseTextOptions = true;
            this.colCampaignCode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colCampaignCode.Caption = "Campaign";
            this.colCampaignCode.FieldName = "CampaignCode";
            this.colCampaignCode.Name = "colCampaignCode";
            this.colCampaignCode.OptionsColumn.AllowEdit = false;
            this.colCampaignCode.Visible = true;
            this.colCampaignCode.Width = 20;
            // 
            // colProjectCode
            // 
            this.colProjectCode.AppearanceCell.Options.UseTextOptions = true;
            this.colProjectCode.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colProjectCode.AppearanceHeader.Options.UseTextOptions = true;
            this.colProjectCode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colProjectCode.Caption = "Project";
            this.colProjectCode.FieldName = "ProjectCode";
            this.colProjectCode.Name = "colProjectCode";
            this.colProjectCode.OptionsColumn.AllowEdit = false;
            this.colProjectCode.Visible = true;
            this.colProjectCode.Width = 20;
            // 
            // colStaffID
            // 
            this.colStaffID.AppearanceCell.Options.UseTextOptions = true;
            this.colStaffID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colStaffID.AppearanceHeader.Options.UseTextOptions = true;
            this.colStaffID.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colStaffID.Caption = "Staff";
            this.colStaffID.FieldName = "StaffID";
            this.colStaffID.Name = "colStaffID";
            this.colStaffID.OptionsColumn.AllowEdit = false;
            this.colStaffID.Visible = true;
            this.colStaffID.Width = 20;
            // 
            // colProductWareLinkNumber
            // 
            this.colProductWareLinkNumber.AppearanceHeader.Options.UseTextOptions = true;
            this.colProductWareLinkNumber.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colProductWareLinkNumber.Caption = "PWLN.";
            this.colProductWareLinkNumber.FieldName = "ProductWareLinkNumber";
            this.colProductWareLinkNumber.Name = "colProductWareLinkNumber";
            this.colProductWareLinkNumber.ToolTip = "ProductWareLinkNumber";
            this.colProductWareLinkNumber.Visible = true;
            this.colProductWareLinkNumber.Width = 49;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            this.repositoryItemPictureEdit1.NullText = " ";
            this.repositoryItemPictureEdit1.UseParentBackground = true;
            // 
            // repositoryItemGridLookUpEdit1
            // 
            this.repositoryItemGridLookUpEdit1.AutoHeight = false;
            this.repositoryItemGridLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemGridLookUpEdit1.Name = "repositoryItemGridLookUpEdit1";
            this.repositoryItemGridLookUpEdit1.View = this.repositoryItemGridLookUpEdit1View;
            // 
            // repositoryItemGridLookUpEdit1View
            // 
            this.repositoryItemGridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
            this.repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Image = global::MisDetailViewer.Properties.Resources.refresh;
            this.buttonRefresh.Location = new System.Drawing.Point(208, 3);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(187, 28);
            this.buttonRefresh.TabIndex = 1;
            this.buttonRefresh.Text = "Refresh current view";
            this.buttonRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // dateTimePickerFrom
            // 
            this.dateTimePickerFrom.Checked = false;
            this.dateTimePickerFrom.Location = new System.Drawing.Point(36, 3);
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.Size = new System.Drawing.Size(166, 20);
            this.dateTimePickerFrom.TabIndex = 2;
            this.dateTimePickerFrom.Value = new System.DateTime(2011, 7, 8, 13, 25, 49, 0);
            this.dateTimePickerFrom.ValueChanged += new System.EventHandler(this.dateTimePickerFrom_ValueChanged);
            // 
            // dateTimePickerTo
            // 
            this.dateTimePickerTo.Checked = false;
            this.dateTimePickerTo.Location = new System.Drawing.Point(36, 29);
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.Size = new System.Drawing.Size(166, 20);
            this.dateTimePickerTo.TabIndex = 3;
            this.dateTimePickerTo.Value = new System.DateTime(2011, 7, 8, 13, 26, 16, 0);
            this.dateTimePickerTo.ValueChanged += new System.EventHandler(this.dateTimePickerFrom_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-1, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "From:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(-1, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "To:";
            // 
            // buttonRecalc
            // 
            this.buttonRecalc.Image = global::MisDetailViewer.Properties.Resources.form_yellow_edit;
            this.buttonRecalc.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRecalc.Location = new System.Drawing.Point(208, 38);
            this.buttonRecalc.Name = "buttonRecalc";
            this.buttonRecalc.Size = new System.Drawing.Size(187, 28);
            this.buttonRecalc.TabIndex = 6;
            this.buttonRecalc.Text = "Recalc and view mis from date";
            this.buttonRecalc.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonRecalc.UseVisualStyleBackColor = true;
            this.buttonRecalc.Click += new System.EventHandler(this.buttonRecalc_Click);
            // 
            // groupControlVat
            // 
            this.groupControlVat.Controls.Add(this.checkEditExclVat);
            this.groupControlVat.Controls.Add(this.checkEditInclVat);
            this.groupControlVat.Location = new System.Drawing.Point(401, 5);
            this.groupControlVat.LookAndFeel.SkinName = "Lilian";
            this.groupControlVat.LookAndFeel.UseDefaultLookAndFeel = false;
            this.groupControlVat.Name = "groupControlVat";
            this.groupControlVat.Size = new System.Drawing.Size(90, 94);
            this.groupControlVat.TabIndex = 7;
            this.groupControlVat.Text = "Vat";
            // 
            // checkEditExclVat
            // 
            this.checkEditExclVat.AllowDrop = true;
            this.checkEditExclVat.Location = new System.Drawing.Point(13, 55);
            this.checkEditExclVat.Name = "checkEditExclVat";
            this.checkEditExclVat.Properties.Caption = "Excl. Vat";
            this.checkEditExclVat.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditExclVat.Properties.RadioGroupIndex = 0;
            this.checkEditExclVat.Size = new System.Drawing.Size(75, 19);
            this.checkEditExclVat.TabIndex = 1;
            this.checkEditExclVat.TabStop = false;
            this.checkEditExclVat.CheckedChanged += new System.EventHandler(this.checkEditInclVat_CheckedChanged);
            // 
            // checkEditInclVat
            // 
            this.checkEditInclVat.EditValue = true;
            this.checkEditInclVat.Location = new System.Drawing.Point(13, 30);
            this.checkEditInclVat.Name = "checkEditInclVat";
            this.checkEditInclVat.Properties.Caption = "Incl. Vat";
            this.checkEditInclVat.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditInclVat.Properties.RadioGroupIndex = 0;
            this.checkEditInclVat.Size = new System.Drawing.Size(75, 19);
            this.checkEditInclVat.TabIndex = 0;
            this.checkEditInclVat.CheckedChanged += new System.EventHandler(this.checkEditInclVat_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(658, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(339, 106);
            this.label3.TabIndex = 9;
            this.label3.Text = "Note: This tool will specify MIS in detail. Use it for analyzing what actually m" +
                "akes up MIS.\r\nYou can view data directly without recalculating.";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelRecords,
            this.toolStripStatusLabelMisRecalcTime,
            this.toolStripStatusLabelDB});
            this.statusStrip1.Location = new System.Drawing.Point(0, 563);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1196, 24);
            this.statusStrip1.TabIndex = 10;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabelRecords
            // 
            this.toolStripStatusLabelRecords.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelRecords.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripStatusLabelRecords.Name = "toolStripStatusLabelRecords";
            this.toolStripStatusLabelRecords.Size = new System.Drawing.Size(99, 19);
            this.toolStripStatusLabelRecords.Text = "Records fetched:";
            // 
            // toolStripStatusLabelMisRecalcTime
            // 
            this.toolStripStatusLabelMisRecalcTime.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelMisRecalcTime.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripStatusLabelMisRecalcTime.Name = "toolStripStatusLabelMisRecalcTime";
            this.toolStripStatusLabelMisRecalcTime.Size = new System.Drawing.Size(120, 19);
            this.toolStripStatusLabelMisRecalcTime.Text = "Mis recalculate time:";
            // 
            // toolStripStatusLabelDB
            // 
            this.toolStripStatusLabelDB.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelDB.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripStatusLabelDB.Name = "toolStripStatusLabelDB";
            this.toolStripStatusLabelDB.Size = new System.Drawing.Size(59, 19);
            this.toolStripStatusLabelDB.Text = "Database";
            // 
            // buttonGotoSysDate
            // 
            this.buttonGotoSysDate.BackColor = System.Drawing.SystemColors.Control;
            this.buttonGotoSysDate.Location = new System.Drawing.Point(0, 55);
            this.buttonGotoSysDate.Name = "buttonGotoSysDate";
            this.buttonGotoSysDate.Size = new System.Drawing.Size(106, 23);
            this.buttonGotoSysDate.TabIndex = 11;
            this.buttonGotoSysDate.Text = "Goto system date";
            this.buttonGotoSysDate.UseVisualStyleBackColor = false;
            this.buttonGotoSysDate.Click += new System.EventHandler(this.buttonGotoSysDate_Click);
            // 
            // buttonBestFit
            // 
            this.buttonBestFit.Location = new System.Drawing.Point(208, 74);
            this.buttonBestFit.Name = "buttonBestFit";
            this.buttonBestFit.Size = new System.Drawing.Size(187, 28);
            this.buttonBestFit.TabIndex = 12;
            this.buttonBestFit.Text = "Columns best fit";
            this.buttonBestFit.UseVisualStyleBackColor = true;
            this.buttonBestFit.Click += new System.EventHandler(this.buttonBestFit_Click);
            // 
            // comboBoxHotel
            // 
            this.comboBoxHotel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHotel.FormattingEnabled = true;
            this.comboBoxHotel.Location = new System.Drawing.Point(501, 22);
            this.comboBoxHotel.Name = "comboBoxHotel";
            this.comboBoxHotel.Size = new System.Drawing.Size(151, 21);
            this.comboBoxHotel.TabIndex = 13;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(501, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Hotel:";
            // 
            // popupContainerEdit1
            // 
            this.popupContainerEdit1.Location = new System.Drawing.Point(983, 75);
            this.popupContainerEdit1.Name = "popupContainerEdit1";
            this.popupContainerEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupContainerEdit1.Size = new System.Drawing.Size(100, 20);
            this.popupContainerEdit1.TabIndex = 17;
            this.popupContainerEdit1.Visible = false;
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            this.imageCollection1.Images.SetKeyName(0, "Moved1.bmp");
            this.imageCollection1.Images.SetKeyName(1, "Deleted1.bmp");
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(-1, 90);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 13);
            this.label6.TabIndex = 19;
            this.label6.Text = "Ref. no.";
            // 
            // textEditRef
            // 
            this.textEditRef.EditValue = "";
            this.textEditRef.Location = new System.Drawing.Point(46, 87);
            this.textEditRef.Name = "textEditRef";
            this.textEditRef.Properties.Mask.EditMask = "##########";
            this.textEditRef.Size = new System.Drawing.Size(156, 20);
            this.textEditRef.TabIndex = 20;
            // 
            // contextMenuStripOpen
            // 
            this.contextMenuStripOpen.Name = "contextMenuStrip1";
            this.contextMenuStripOpen.Size = new System.Drawing.Size(61, 4);
            // 
            // checkEditColAuto
            // 
            this.checkEditColAuto.EditValue = true;
            this.checkEditColAuto.Location = new System.Drawing.Point(497, 53);
            this.checkEditColAuto.Name = "checkEditColAuto";
            this.checkEditColAuto.Properties.Caption = "Columns auto width";
            this.checkEditColAuto.Size = new System.Drawing.Size(129, 19);
            this.checkEditColAuto.TabIndex = 21;
            this.checkEditColAuto.CheckedChanged += new System.EventHandler(this.checkEditColAuto_CheckedChanged);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1196, 587);
            this.Controls.Add(this.checkEditColAuto);
            this.Controls.Add(this.textEditRef);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.popupContainerEdit1);
            this.Controls.Add(this.popupContainerControl1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.comboBoxHotel);
            this.Controls.Add(this.buttonBestFit);
            this.Controls.Add(this.buttonGotoSysDate);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupControlVat);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonRecalc);
            this.Controls.Add(this.dateTimePickerTo);
            this.Controls.Add(this.dateTimePickerFrom);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.gridControlMisDetail);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MIS Detail Viewer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlMisDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bandedGridViewMisDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).EndInit();
            this.popupContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemGridLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlVat)).EndInit();
            this.groupControlVat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditExclVat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditInclVat.Properties)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditRef.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditColAuto.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        #endregion

        private DevExpress.XtraGrid.GridControl gridControlMisDetail;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView bandedGridViewMisDetail;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMonth;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colDateStamp;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colValueType;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colReservationStatus;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colReferenceNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colGuestNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colFolioNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colSegmentNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colPointOfSaleNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colRoomTypeNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colAccountNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colDepartmentNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colProductNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colTurnOverGroupNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCorrection;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOwnerReservation;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCustomerNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colContactPersonCustomerNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand2;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colActualPrice;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private MisDetailViewer.UserControlMisDetailPackage userControlMisDetailPackage1;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colActualPriceExPack;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colActualMisExclPack;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colActualPackage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colActualAccountSpec;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colActualPax;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colActualNumberOfRooms;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand3;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colBookedPrice;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colBookedPriceExPack;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colBookedMisExclPack;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colBookedPackage;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colBookedBudgetSpec;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colBookedPax;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colBookedNumberOfRooms;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand4;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colHotelCustomerNumber;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colCampaignCode;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colProjectCode;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colStaffID;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colProductWareLinkNumber;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit repositoryItemGridLookUpEdit1;
        private DevExpress.XtraGrid.Views.Grid.GridView repositoryItemGridLookUpEdit1View;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
        private System.Windows.Forms.DateTimePicker dateTimePickerTo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonRecalc;
        private DevExpress.XtraEditors.GroupControl groupControlVat;
        private DevExpress.XtraEditors.CheckEdit checkEditExclVat;
        private DevExpress.XtraEditors.CheckEdit checkEditInclVat;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelRecords;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMisRecalcTime;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelDB;
        private System.Windows.Forms.Button buttonGotoSysDate;
        private System.Windows.Forms.Button buttonBestFit;
        private System.Windows.Forms.ComboBox comboBoxHotel;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEdit1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.TextEdit textEditRef;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripOpen;
        private DevExpress.XtraEditors.CheckEdit checkEditColAuto;
    }
}
