namespace TapasApp.UserForms
{
    partial class DtcControl_svcu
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
            if (disposing)
            {
                dbContext?.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DtcControl_svcu));
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.grdcDtcConfiguration_svcu = new DevExpress.XtraGrid.GridControl();
            this.grdDtcConfiguration_svcu = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnDTCID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFaultSeverity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBoxFaultSeverity = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gridColumnResetTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnErrorCountLimit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemLookUpEditFaultSeverity = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.groupControl1_svcu = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdcDtcConfiguration_svcu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDtcConfiguration_svcu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxFaultSeverity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditFaultSeverity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1_svcu)).BeginInit();
            this.groupControl1_svcu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.barButtonItem1});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.ribbonControl1.MaxItemId = 3;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            this.ribbonControl1.Size = new System.Drawing.Size(981, 176);
            this.ribbonControl1.Visible = false;
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Enable diagnostics";
            this.barButtonItem1.Id = 1;
            this.barButtonItem1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem1.ImageOptions.Image")));
            this.barButtonItem1.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem1.ImageOptions.LargeImage")));
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "Diagnostics";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem1);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "Diagnostics";
            // 
            // grdcDtcConfiguration_svcu
            // 
            this.grdcDtcConfiguration_svcu.DataSource = typeof(TapasApp.DAL.Dtc_svcu);
            this.grdcDtcConfiguration_svcu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdcDtcConfiguration_svcu.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grdcDtcConfiguration_svcu.Location = new System.Drawing.Point(2, 25);
            this.grdcDtcConfiguration_svcu.MainView = this.grdDtcConfiguration_svcu;
            this.grdcDtcConfiguration_svcu.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grdcDtcConfiguration_svcu.MenuManager = this.ribbonControl1;
            this.grdcDtcConfiguration_svcu.Name = "grdcDtcConfiguration_svcu";
            this.grdcDtcConfiguration_svcu.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemLookUpEditFaultSeverity,
            this.repositoryItemComboBoxFaultSeverity});
            this.grdcDtcConfiguration_svcu.Size = new System.Drawing.Size(977, 282);
            this.grdcDtcConfiguration_svcu.TabIndex = 3;
            this.grdcDtcConfiguration_svcu.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdDtcConfiguration_svcu});
            this.grdcDtcConfiguration_svcu.ProcessGridKey += new System.Windows.Forms.KeyEventHandler(this.grdcDtcConfiguration_svcu_ProcessGridKey);
            // 
            // grdDtcConfiguration_svcu
            // 
            this.grdDtcConfiguration_svcu.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDTCID,
            this.gridColumnName,
            this.gridColumnFaultSeverity,
            this.gridColumnResetTime,
            this.gridColumnErrorCountLimit});
            this.grdDtcConfiguration_svcu.DetailHeight = 431;
            this.grdDtcConfiguration_svcu.GridControl = this.grdcDtcConfiguration_svcu;
            this.grdDtcConfiguration_svcu.Name = "grdDtcConfiguration_svcu";
            this.grdDtcConfiguration_svcu.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.grdDtcConfiguration_svcu.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.grdDtcConfiguration_svcu.OptionsFilter.AllowAutoFilterConditionChange = DevExpress.Utils.DefaultBoolean.False;
            this.grdDtcConfiguration_svcu.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.grdDtcConfiguration_svcu.OptionsView.ShowAutoFilterRow = true;
            this.grdDtcConfiguration_svcu.OptionsView.ShowGroupPanel = false;
            this.grdDtcConfiguration_svcu.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.grdDtcConfiguration_svcu_InitNewRow);
            this.grdDtcConfiguration_svcu.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.grdDtcConfiguration_svcu_CustomColumnSort);
            // 
            // gridColumnDTCID
            // 
            this.gridColumnDTCID.Caption = "DTC ID";
            this.gridColumnDTCID.FieldName = "id";
            this.gridColumnDTCID.MinWidth = 27;
            this.gridColumnDTCID.Name = "gridColumnDTCID";
            this.gridColumnDTCID.OptionsColumn.AllowEdit = false;
            this.gridColumnDTCID.OptionsColumn.AllowFocus = false;
            this.gridColumnDTCID.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.gridColumnDTCID.Visible = true;
            this.gridColumnDTCID.VisibleIndex = 0;
            this.gridColumnDTCID.Width = 100;
            // 
            // gridColumnName
            // 
            this.gridColumnName.Caption = "Name";
            this.gridColumnName.FieldName = "name";
            this.gridColumnName.MinWidth = 27;
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 1;
            this.gridColumnName.Width = 100;
            // 
            // gridColumnFaultSeverity
            // 
            this.gridColumnFaultSeverity.Caption = "Fault Severity";
            this.gridColumnFaultSeverity.ColumnEdit = this.repositoryItemComboBoxFaultSeverity;
            this.gridColumnFaultSeverity.FieldName = "severity";
            this.gridColumnFaultSeverity.MinWidth = 27;
            this.gridColumnFaultSeverity.Name = "gridColumnFaultSeverity";
            this.gridColumnFaultSeverity.Visible = true;
            this.gridColumnFaultSeverity.VisibleIndex = 2;
            this.gridColumnFaultSeverity.Width = 100;
            // 
            // repositoryItemComboBoxFaultSeverity
            // 
            this.repositoryItemComboBoxFaultSeverity.AutoHeight = false;
            this.repositoryItemComboBoxFaultSeverity.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBoxFaultSeverity.Name = "repositoryItemComboBoxFaultSeverity";
            // 
            // gridColumnResetTime
            // 
            this.gridColumnResetTime.Caption = "Reset Time";
            this.gridColumnResetTime.FieldName = "reset_time";
            this.gridColumnResetTime.MinWidth = 27;
            this.gridColumnResetTime.Name = "gridColumnResetTime";
            this.gridColumnResetTime.Visible = true;
            this.gridColumnResetTime.VisibleIndex = 3;
            this.gridColumnResetTime.Width = 100;
            // 
            // gridColumnErrorCountLimit
            // 
            this.gridColumnErrorCountLimit.Caption = "Error Count Limit";
            this.gridColumnErrorCountLimit.FieldName = "count_limit";
            this.gridColumnErrorCountLimit.MinWidth = 27;
            this.gridColumnErrorCountLimit.Name = "gridColumnErrorCountLimit";
            this.gridColumnErrorCountLimit.Visible = true;
            this.gridColumnErrorCountLimit.VisibleIndex = 4;
            this.gridColumnErrorCountLimit.Width = 100;
            // 
            // repositoryItemLookUpEditFaultSeverity
            // 
            this.repositoryItemLookUpEditFaultSeverity.AutoHeight = false;
            this.repositoryItemLookUpEditFaultSeverity.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEditFaultSeverity.Name = "repositoryItemLookUpEditFaultSeverity";
            // 
            // groupControl1_svcu
            // 
            this.groupControl1_svcu.Controls.Add(this.grdcDtcConfiguration_svcu);
            this.groupControl1_svcu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1_svcu.Location = new System.Drawing.Point(0, 176);
            this.groupControl1_svcu.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupControl1_svcu.Name = "groupControl1_svcu";
            this.groupControl1_svcu.Size = new System.Drawing.Size(981, 309);
            this.groupControl1_svcu.TabIndex = 5;
            this.groupControl1_svcu.Text = "Dtc Confogiration";
            // 
            // DtcControl_svcu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1_svcu);
            this.Controls.Add(this.ribbonControl1);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "DtcControl_svcu";
            this.Size = new System.Drawing.Size(981, 485);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdcDtcConfiguration_svcu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDtcConfiguration_svcu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxFaultSeverity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditFaultSeverity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1_svcu)).EndInit();
            this.groupControl1_svcu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraGrid.GridControl grdcDtcConfiguration_svcu;
        private DevExpress.XtraGrid.Views.Grid.GridView grdDtcConfiguration_svcu;
        private DevExpress.XtraEditors.GroupControl groupControl1_svcu;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDTCID;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFaultSeverity;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnResetTime;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnErrorCountLimit;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditFaultSeverity;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxFaultSeverity;
    }
}
