namespace TapasApp.UserForms
{
    partial class DtcDiagnosticsControl_svcu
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
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            this.groupControl1_svcu = new DevExpress.XtraEditors.GroupControl();
            this.grdcDtcConfiguration_svcu = new DevExpress.XtraGrid.GridControl();
            this.grdDtcConfiguration_svcu = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFaultSeverity = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnResetTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnErrorCountLimit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnDtcActions = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1_svcu)).BeginInit();
            this.groupControl1_svcu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdcDtcConfiguration_svcu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDtcConfiguration_svcu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDtcActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1_svcu
            // 
            this.groupControl1_svcu.Controls.Add(this.grdcDtcConfiguration_svcu);
            this.groupControl1_svcu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1_svcu.Location = new System.Drawing.Point(0, 0);
            this.groupControl1_svcu.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupControl1_svcu.Name = "groupControl1_svcu";
            this.groupControl1_svcu.Size = new System.Drawing.Size(1109, 572);
            this.groupControl1_svcu.TabIndex = 6;
            this.groupControl1_svcu.Text = "Dtc Daignostics";
            // 
            // grdcDtcConfiguration_svcu
            // 
            this.grdcDtcConfiguration_svcu.DataSource = typeof(TapasApp.DAL.Dtc_svcu);
            this.grdcDtcConfiguration_svcu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdcDtcConfiguration_svcu.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grdcDtcConfiguration_svcu.Location = new System.Drawing.Point(2, 25);
            this.grdcDtcConfiguration_svcu.MainView = this.grdDtcConfiguration_svcu;
            this.grdcDtcConfiguration_svcu.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grdcDtcConfiguration_svcu.Name = "grdcDtcConfiguration";
            this.grdcDtcConfiguration_svcu.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.btnDtcActions});
            this.grdcDtcConfiguration_svcu.Size = new System.Drawing.Size(1105, 545);
            this.grdcDtcConfiguration_svcu.TabIndex = 3;
            this.grdcDtcConfiguration_svcu.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdDtcConfiguration_svcu});
            // 
            // grdDtcConfiguration_svcu
            // 
            this.grdDtcConfiguration_svcu.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnID,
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
            this.grdDtcConfiguration_svcu.OptionsMenu.ShowAutoFilterRowItem = false;
            this.grdDtcConfiguration_svcu.OptionsView.ShowAutoFilterRow = true;
            this.grdDtcConfiguration_svcu.OptionsView.ShowGroupPanel = false;
            this.grdDtcConfiguration_svcu.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.grdDtcConfiguration_svcu_RowStyle);
            this.grdDtcConfiguration_svcu.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.grdDtcConfiguration_svcu_CustomColumnSort);
            // 
            // gridColumnID
            // 
            this.gridColumnID.Caption = "DTC ID";
            this.gridColumnID.FieldName = "id";
            this.gridColumnID.MinWidth = 27;
            this.gridColumnID.Name = "gridColumnID";
            this.gridColumnID.OptionsColumn.AllowEdit = false;
            this.gridColumnID.OptionsColumn.AllowFocus = false;
            this.gridColumnID.Visible = true;
            this.gridColumnID.VisibleIndex = 1;
            this.gridColumnID.Width = 137;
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
            this.gridColumnName.VisibleIndex = 2;
            this.gridColumnName.Width = 137;
            // 
            // gridColumnFaultSeverity
            // 
            this.gridColumnFaultSeverity.Caption = "Fault Severity";
            this.gridColumnFaultSeverity.FieldName = "severity";
            this.gridColumnFaultSeverity.MinWidth = 27;
            this.gridColumnFaultSeverity.Name = "gridColumnFaultSeverity";
            this.gridColumnFaultSeverity.OptionsColumn.AllowEdit = false;
            this.gridColumnFaultSeverity.OptionsColumn.AllowFocus = false;
            this.gridColumnFaultSeverity.Visible = true;
            this.gridColumnFaultSeverity.VisibleIndex = 3;
            this.gridColumnFaultSeverity.Width = 137;
            // 
            // gridColumnResetTime
            // 
            this.gridColumnResetTime.Caption = "Reset Time";
            this.gridColumnResetTime.FieldName = "reset_time";
            this.gridColumnResetTime.MinWidth = 27;
            this.gridColumnResetTime.Name = "gridColumnResetTime";
            this.gridColumnResetTime.OptionsColumn.AllowEdit = false;
            this.gridColumnResetTime.OptionsColumn.AllowFocus = false;
            this.gridColumnResetTime.Visible = true;
            this.gridColumnResetTime.VisibleIndex = 4;
            this.gridColumnResetTime.Width = 137;
            // 
            // gridColumnErrorCountLimit
            // 
            this.gridColumnErrorCountLimit.Caption = "Error Count Limit";
            this.gridColumnErrorCountLimit.FieldName = "count_limit";
            this.gridColumnErrorCountLimit.MinWidth = 27;
            this.gridColumnErrorCountLimit.Name = "gridColumnErrorCountLimit";
            this.gridColumnErrorCountLimit.OptionsColumn.AllowEdit = false;
            this.gridColumnErrorCountLimit.OptionsColumn.AllowFocus = false;
            this.gridColumnErrorCountLimit.Visible = true;
            this.gridColumnErrorCountLimit.VisibleIndex = 0;
            this.gridColumnErrorCountLimit.Width = 197;
            // 
            // btnDtcActions
            // 
            this.btnDtcActions.AutoHeight = false;
            this.btnDtcActions.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Dela", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Dela", -1, true, true, false, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.btnDtcActions.Name = "btnDtcActions";
            this.btnDtcActions.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // DtcDiagnosticsControl_svcu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1_svcu);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "DtcDiagnosticsControl_svcu";
            this.Size = new System.Drawing.Size(1109, 572);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1_svcu)).EndInit();
            this.groupControl1_svcu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdcDtcConfiguration_svcu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDtcConfiguration_svcu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDtcActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.GroupControl groupControl1_svcu;
        private DevExpress.XtraGrid.GridControl grdcDtcConfiguration_svcu;
        private DevExpress.XtraGrid.Views.Grid.GridView grdDtcConfiguration_svcu;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnID;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFaultSeverity;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnResetTime;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnErrorCountLimit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btnDtcActions;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
    }
}
