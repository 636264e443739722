namespace TapasApp.UserForms
{
    partial class ParameterDiagnosticsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterDiagnosticsControl));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.grdcParameterDiagnostics = new DevExpress.XtraGrid.GridControl();
            this.grdParameterDiagnostics = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnHwAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCurrentValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnRes = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnOffset = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSend = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnSendToECU = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.gridColumnAction = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdcParameterDiagnostics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdParameterDiagnostics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSendToECU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdcParameterDiagnostics
            // 
            this.grdcParameterDiagnostics.DataSource = typeof(TapasApp.DAL.Parameters_svcu);
            this.grdcParameterDiagnostics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdcParameterDiagnostics.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.grdcParameterDiagnostics.Location = new System.Drawing.Point(2, 25);
            this.grdcParameterDiagnostics.MainView = this.grdParameterDiagnostics;
            this.grdcParameterDiagnostics.Margin = new System.Windows.Forms.Padding(4);
            this.grdcParameterDiagnostics.Name = "grdcParameterDiagnostics";
            this.grdcParameterDiagnostics.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.btnSendToECU});
            this.grdcParameterDiagnostics.Size = new System.Drawing.Size(1020, 415);
            this.grdcParameterDiagnostics.TabIndex = 3;
            this.grdcParameterDiagnostics.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdParameterDiagnostics});
            // 
            // grdParameterDiagnostics
            // 
            this.grdParameterDiagnostics.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnHwAddress,
            this.gridColumnId,
            this.gridColumnName,
            this.gridColumnCurrentValue,
            this.gridColumnRes,
            this.gridColumnOffset,
            this.gridColumnSend});
            this.grdParameterDiagnostics.DetailHeight = 431;
            this.grdParameterDiagnostics.GridControl = this.grdcParameterDiagnostics;
            this.grdParameterDiagnostics.Name = "grdParameterDiagnostics";
            this.grdParameterDiagnostics.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.grdParameterDiagnostics.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.grdParameterDiagnostics.OptionsFilter.AllowAutoFilterConditionChange = DevExpress.Utils.DefaultBoolean.False;
            this.grdParameterDiagnostics.OptionsMenu.ShowAutoFilterRowItem = false;
            this.grdParameterDiagnostics.OptionsView.ShowAutoFilterRow = true;
            this.grdParameterDiagnostics.OptionsView.ShowGroupPanel = false;
            this.grdParameterDiagnostics.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.grdParameterDiagnostics_RowCellStyle);
            this.grdParameterDiagnostics.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.grdParameterDiagnostics_CellValueChanged);
            this.grdParameterDiagnostics.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.grdParameterDiagnostics_CustomColumnSort);
            // 
            // gridColumnHwAddress
            // 
            this.gridColumnHwAddress.Caption = "Hw Address";
            this.gridColumnHwAddress.FieldName = "address";
            this.gridColumnHwAddress.MinWidth = 27;
            this.gridColumnHwAddress.Name = "gridColumnHwAddress";
            this.gridColumnHwAddress.Width = 100;
            // 
            // gridColumnId
            // 
            this.gridColumnId.Caption = "Parameter ID";
            this.gridColumnId.FieldName = "id";
            this.gridColumnId.MinWidth = 27;
            this.gridColumnId.Name = "gridColumnId";
            this.gridColumnId.OptionsColumn.AllowEdit = false;
            this.gridColumnId.OptionsColumn.AllowFocus = false;
            this.gridColumnId.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.gridColumnId.Visible = true;
            this.gridColumnId.VisibleIndex = 0;
            this.gridColumnId.Width = 191;
            // 
            // gridColumnName
            // 
            this.gridColumnName.Caption = "Name";
            this.gridColumnName.FieldName = "name";
            this.gridColumnName.MinWidth = 27;
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.OptionsColumn.AllowEdit = false;
            this.gridColumnName.OptionsColumn.AllowFocus = false;
            this.gridColumnName.Visible = true;
            this.gridColumnName.VisibleIndex = 1;
            this.gridColumnName.Width = 191;
            // 
            // gridColumnCurrentValue
            // 
            this.gridColumnCurrentValue.Caption = "Current Value";
            this.gridColumnCurrentValue.FieldName = "default_val";
            this.gridColumnCurrentValue.MinWidth = 27;
            this.gridColumnCurrentValue.Name = "gridColumnCurrentValue";
            this.gridColumnCurrentValue.Visible = true;
            this.gridColumnCurrentValue.VisibleIndex = 4;
            this.gridColumnCurrentValue.Width = 376;
            // 
            // gridColumnRes
            // 
            this.gridColumnRes.Caption = "Resolution";
            this.gridColumnRes.FieldName = "res";
            this.gridColumnRes.MinWidth = 25;
            this.gridColumnRes.Name = "gridColumnRes";
            this.gridColumnRes.Visible = true;
            this.gridColumnRes.VisibleIndex = 2;
            this.gridColumnRes.Width = 94;
            // 
            // gridColumnOffset
            // 
            this.gridColumnOffset.Caption = "Offset";
            this.gridColumnOffset.FieldName = "offset_";
            this.gridColumnOffset.MinWidth = 25;
            this.gridColumnOffset.Name = "gridColumnOffset";
            this.gridColumnOffset.Visible = true;
            this.gridColumnOffset.VisibleIndex = 3;
            this.gridColumnOffset.Width = 94;
            // 
            // gridColumnSend
            // 
            this.gridColumnSend.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnSend.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridColumnSend.Caption = "Action";
            this.gridColumnSend.ColumnEdit = this.btnSendToECU;
            this.gridColumnSend.FieldName = "ParameterID";
            this.gridColumnSend.MinWidth = 27;
            this.gridColumnSend.Name = "gridColumnSend";
            this.gridColumnSend.Visible = true;
            this.gridColumnSend.VisibleIndex = 5;
            this.gridColumnSend.Width = 67;
            // 
            // btnSendToECU
            // 
            this.btnSendToECU.AutoHeight = false;
            editorButtonImageOptions1.Image = ((System.Drawing.Image)(resources.GetObject("editorButtonImageOptions1.Image")));
            this.btnSendToECU.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.btnSendToECU.Name = "btnSendToECU";
            this.btnSendToECU.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.btnSendToECU.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnSendToECU_ButtonClick);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.grdcParameterDiagnostics);
            this.groupControl1.Location = new System.Drawing.Point(3, 0);
            this.groupControl1.Margin = new System.Windows.Forms.Padding(4);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(1024, 442);
            this.groupControl1.TabIndex = 6;
            this.groupControl1.Text = "Memory diagnostics";
            // 
            // gridColumnAction
            // 
            this.gridColumnAction.Caption = "Send";
            this.gridColumnAction.ColumnEdit = this.btnSendToECU;
            this.gridColumnAction.Name = "gridColumnAction";
            this.gridColumnAction.Visible = true;
            this.gridColumnAction.VisibleIndex = 4;
            this.gridColumnAction.Width = 48;
            // 
            // ParameterDiagnosticsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ParameterDiagnosticsControl";
            this.Size = new System.Drawing.Size(1024, 442);
            ((System.ComponentModel.ISupportInitialize)(this.grdcParameterDiagnostics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdParameterDiagnostics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSendToECU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private DevExpress.XtraGrid.GridControl grdcParameterDiagnostics;
        private DevExpress.XtraGrid.Views.Grid.GridView grdParameterDiagnostics;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCurrentValue;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnSendToECU;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAction;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSend;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnHwAddress;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRes;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnOffset;
    }
}
