namespace TapasApp
{
    partial class MainForm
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
            this.RibbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.bbiImport = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExport = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSave = new DevExpress.XtraBars.BarButtonItem();
            this.bbiConnect = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDisconnect = new DevExpress.XtraBars.BarButtonItem();
            this.bbiConnectUart = new DevExpress.XtraBars.BarButtonItem();
            this.bbiDisconnectUart = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExtendedSession = new DevExpress.XtraBars.BarButtonItem();
            this.bbiProgrammingSession = new DevExpress.XtraBars.BarButtonItem();
            this.bbiNormalSession = new DevExpress.XtraBars.BarButtonItem();
            this.bbiEcuReset = new DevExpress.XtraBars.BarButtonItem();
            this.bbiReadDtc = new DevExpress.XtraBars.BarButtonItem();
            this.bbiClearDtc = new DevExpress.XtraBars.BarButtonItem();
            this.bbiReadParameters = new DevExpress.XtraBars.BarButtonItem();
            this.bbiFlash = new DevExpress.XtraBars.BarButtonItem();
            this.bbiSendLog = new DevExpress.XtraBars.BarButtonItem();
            this.rpHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpConnection = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.rpgConfiguration = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgConnection = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgDiagnostics = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.rpgTools = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.tabScreens = new System.Windows.Forms.TabControl();
            this.tabConnection = new System.Windows.Forms.TabPage();
            this.connectionStatusControl = new TapasApp.UserForms.ConnectionStatusControl();
            this.tabDtcConfiguration = new System.Windows.Forms.TabPage();
            this.dtcControl = new TapasApp.UserForms.DtcControl_svcu();
            this.tabParameterConfiguration = new System.Windows.Forms.TabPage();
            this.parameterConfigurationControl = new TapasApp.UserForms.ParameterConfigurationControl_svcu();
            this.tabDtcDiagnostics = new System.Windows.Forms.TabPage();
            this.dtcDiagnosticsControl = new TapasApp.UserForms.DtcDiagnosticsControl_svcu();
            this.tabParameterDiagnostics = new System.Windows.Forms.TabPage();
            this.parameterDiagnosticsControl = new TapasApp.UserForms.ParameterDiagnosticsControl();
            this.tabSignals = new System.Windows.Forms.TabPage();
            this.signalsControl = new TapasApp.UserForms.SignalsControl();
            this.grpUart = new System.Windows.Forms.GroupBox();
            this.lblUartPort = new System.Windows.Forms.Label();
            this.cmbUartPort = new System.Windows.Forms.ComboBox();
            this.lblUartBaudrate = new System.Windows.Forms.Label();
            this.cmbUartBaudrate = new System.Windows.Forms.ComboBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this._backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl1)).BeginInit();
            this.tabScreens.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // RibbonControl1
            // 
            this.RibbonControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.RibbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiImport,
            this.bbiExport,
            this.bbiSave,
            this.bbiConnect,
            this.bbiDisconnect,
            this.bbiConnectUart,
            this.bbiDisconnectUart,
            this.bbiExtendedSession,
            this.bbiProgrammingSession,
            this.bbiNormalSession,
            this.bbiEcuReset,
            this.bbiReadDtc,
            this.bbiClearDtc,
            this.bbiReadParameters,
            this.bbiFlash,
            this.bbiSendLog});
            this.RibbonControl1.Name = "RibbonControl1";
            this.RibbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpHome,
            this.rpConnection});
            this.RibbonControl1.Size = new System.Drawing.Size(1200, 130);
            // 
            // bbiImport
            // 
            this.bbiImport.Caption = "Import";
            this.bbiImport.Name = "bbiImport";
            this.bbiImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiImport_ItemClick);
            // 
            // bbiExport
            // 
            this.bbiExport.Caption = "Export";
            this.bbiExport.Name = "bbiExport";
            this.bbiExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExport_ItemClick);
            // 
            // bbiSave
            // 
            this.bbiSave.Caption = "Save";
            this.bbiSave.Name = "bbiSave";
            this.bbiSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSave_ItemClick);
            // 
            // bbiConnect
            // 
            this.bbiConnect.Caption = "Connect CAN";
            this.bbiConnect.Name = "bbiConnect";
            this.bbiConnect.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiConnect_ItemClick);
            // 
            // bbiDisconnect
            // 
            this.bbiDisconnect.Caption = "Disconnect CAN";
            this.bbiDisconnect.Name = "bbiDisconnect";
            this.bbiDisconnect.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDisconnect_ItemClick);
            // 
            // bbiConnectUart
            // 
            this.bbiConnectUart.Caption = "Connect UART";
            this.bbiConnectUart.Name = "bbiConnectUart";
            this.bbiConnectUart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiConnectUart_ItemClick);
            // 
            // bbiDisconnectUart
            // 
            this.bbiDisconnectUart.Caption = "Disconnect UART";
            this.bbiDisconnectUart.Name = "bbiDisconnectUart";
            this.bbiDisconnectUart.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiDisconnectUart_ItemClick);
            // 
            // bbiExtendedSession
            // 
            this.bbiExtendedSession.Caption = "Extended Session";
            this.bbiExtendedSession.Name = "bbiExtendedSession";
            this.bbiExtendedSession.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExtendedSession_ItemClick);
            // 
            // bbiProgrammingSession
            // 
            this.bbiProgrammingSession.Caption = "Programming Session";
            this.bbiProgrammingSession.Name = "bbiProgrammingSession";
            this.bbiProgrammingSession.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiProgrammingSession_ItemClick);
            // 
            // bbiNormalSession
            // 
            this.bbiNormalSession.Caption = "Normal Session";
            this.bbiNormalSession.Name = "bbiNormalSession";
            this.bbiNormalSession.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiNormalSession_ItemClick);
            // 
            // bbiEcuReset
            // 
            this.bbiEcuReset.Caption = "Reset ECU";
            this.bbiEcuReset.Name = "bbiEcuReset";
            this.bbiEcuReset.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiEcuReset_ItemClick);
            // 
            // bbiReadDtc
            // 
            this.bbiReadDtc.Caption = "Read DTCs";
            this.bbiReadDtc.Name = "bbiReadDtc";
            this.bbiReadDtc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiReadDtc_ItemClick);
            // 
            // bbiClearDtc
            // 
            this.bbiClearDtc.Caption = "Clear DTCs";
            this.bbiClearDtc.Name = "bbiClearDtc";
            this.bbiClearDtc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiClearDtc_ItemClick);
            // 
            // bbiReadParameters
            // 
            this.bbiReadParameters.Caption = "Read Parameters";
            this.bbiReadParameters.Name = "bbiReadParameters";
            this.bbiReadParameters.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiReadParameters_ItemClick);
            // 
            // bbiFlash
            // 
            this.bbiFlash.Caption = "Flash S-Record";
            this.bbiFlash.Name = "bbiFlash";
            this.bbiFlash.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiFlash_ItemClick);
            // 
            // bbiSendLog
            // 
            this.bbiSendLog.Caption = "Send Log";
            this.bbiSendLog.Name = "bbiSendLog";
            this.bbiSendLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiSendLog_ItemClick);
            // 
            // rpHome
            // 
            this.rpHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgConfiguration,
            this.rpgDiagnostics,
            this.rpgTools});
            this.rpHome.Name = "rpHome";
            this.rpHome.Text = "Home";
            // 
            // rpConnection
            // 
            this.rpConnection.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgConnection});
            this.rpConnection.Name = "rpConnection";
            this.rpConnection.Text = "Connection";
            // 
            // rpgConfiguration
            // 
            this.rpgConfiguration.ItemLinks.Add(this.bbiImport);
            this.rpgConfiguration.ItemLinks.Add(this.bbiExport);
            this.rpgConfiguration.ItemLinks.Add(this.bbiSave);
            this.rpgConfiguration.Name = "rpgConfiguration";
            this.rpgConfiguration.Text = "Configuration";
            // 
            // rpgConnection
            // 
            this.rpgConnection.ItemLinks.Add(this.bbiConnect);
            this.rpgConnection.ItemLinks.Add(this.bbiDisconnect);
            this.rpgConnection.ItemLinks.Add(this.bbiConnectUart);
            this.rpgConnection.ItemLinks.Add(this.bbiDisconnectUart);
            this.rpgConnection.ItemLinks.Add(this.bbiExtendedSession);
            this.rpgConnection.ItemLinks.Add(this.bbiProgrammingSession);
            this.rpgConnection.ItemLinks.Add(this.bbiNormalSession);
            this.rpgConnection.ItemLinks.Add(this.bbiEcuReset);
            this.rpgConnection.Name = "rpgConnection";
            this.rpgConnection.Text = "Connection";
            // 
            // rpgDiagnostics
            // 
            this.rpgDiagnostics.ItemLinks.Add(this.bbiReadDtc);
            this.rpgDiagnostics.ItemLinks.Add(this.bbiClearDtc);
            this.rpgDiagnostics.ItemLinks.Add(this.bbiReadParameters);
            this.rpgDiagnostics.Name = "rpgDiagnostics";
            this.rpgDiagnostics.Text = "Diagnostics";
            // 
            // rpgTools
            // 
            this.rpgTools.ItemLinks.Add(this.bbiFlash);
            this.rpgTools.ItemLinks.Add(this.bbiSendLog);
            this.rpgTools.Name = "rpgTools";
            this.rpgTools.Text = "Tools";
            // 
            // tabScreens
            // 
            this.tabScreens.Controls.Add(this.tabConnection);
            this.tabScreens.Controls.Add(this.tabDtcConfiguration);
            this.tabScreens.Controls.Add(this.tabParameterConfiguration);
            this.tabScreens.Controls.Add(this.tabDtcDiagnostics);
            this.tabScreens.Controls.Add(this.tabParameterDiagnostics);
            this.tabScreens.Controls.Add(this.tabSignals);
            this.tabScreens.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabScreens.Name = "tabScreens";
            this.tabScreens.SelectedIndex = 0;
            this.tabScreens.TabIndex = 1;
            this.tabScreens.SelectedIndexChanged += new System.EventHandler(this.tabScreens_SelectedIndexChanged);
            // 
            // tabConnection
            // 
            this.tabConnection.Controls.Add(this.connectionStatusControl);
            this.tabConnection.Controls.Add(this.grpUart);
            this.tabConnection.Name = "tabConnection";
            this.tabConnection.Text = "Connection";
            // 
            // connectionStatusControl
            // 
            this.connectionStatusControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.connectionStatusControl.Size = new System.Drawing.Size(300, 500);
            this.connectionStatusControl.Name = "connectionStatusControl";
            // 
            // tabDtcConfiguration
            // 
            this.tabDtcConfiguration.Controls.Add(this.dtcControl);
            this.tabDtcConfiguration.Name = "tabDtcConfiguration";
            this.tabDtcConfiguration.Text = "DTC Configuration";
            // 
            // dtcControl
            // 
            this.dtcControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtcControl.Name = "dtcControl";
            // 
            // tabParameterConfiguration
            // 
            this.tabParameterConfiguration.Controls.Add(this.parameterConfigurationControl);
            this.tabParameterConfiguration.Name = "tabParameterConfiguration";
            this.tabParameterConfiguration.Text = "Parameter Configuration";
            // 
            // parameterConfigurationControl
            // 
            this.parameterConfigurationControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.parameterConfigurationControl.Name = "parameterConfigurationControl";
            // 
            // tabDtcDiagnostics
            // 
            this.tabDtcDiagnostics.Controls.Add(this.dtcDiagnosticsControl);
            this.tabDtcDiagnostics.Name = "tabDtcDiagnostics";
            this.tabDtcDiagnostics.Text = "DTC Diagnostics";
            // 
            // dtcDiagnosticsControl
            // 
            this.dtcDiagnosticsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtcDiagnosticsControl.Name = "dtcDiagnosticsControl";
            // 
            // tabParameterDiagnostics
            // 
            this.tabParameterDiagnostics.Controls.Add(this.parameterDiagnosticsControl);
            this.tabParameterDiagnostics.Name = "tabParameterDiagnostics";
            this.tabParameterDiagnostics.Text = "Parameter Diagnostics";
            // 
            // parameterDiagnosticsControl
            // 
            this.parameterDiagnosticsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.parameterDiagnosticsControl.Name = "parameterDiagnosticsControl";
            // 
            // tabSignals
            // 
            this.tabSignals.Controls.Add(this.signalsControl);
            this.tabSignals.Name = "tabSignals";
            this.tabSignals.Text = "Signals";
            // 
            // signalsControl
            // 
            this.signalsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.signalsControl.Name = "signalsControl";
            // 
            // grpUart
            // 
            this.grpUart.Controls.Add(this.lblUartPort);
            this.grpUart.Controls.Add(this.cmbUartPort);
            this.grpUart.Controls.Add(this.lblUartBaudrate);
            this.grpUart.Controls.Add(this.cmbUartBaudrate);
            this.grpUart.Location = new System.Drawing.Point(320, 20);
            this.grpUart.Name = "grpUart";
            this.grpUart.Size = new System.Drawing.Size(300, 100);
            this.grpUart.Text = "UART";
            // 
            // lblUartPort
            // 
            this.lblUartPort.Location = new System.Drawing.Point(10, 28);
            this.lblUartPort.Name = "lblUartPort";
            this.lblUartPort.Size = new System.Drawing.Size(80, 20);
            this.lblUartPort.Text = "Port";
            // 
            // cmbUartPort
            // 
            this.cmbUartPort.Location = new System.Drawing.Point(100, 25);
            this.cmbUartPort.Name = "cmbUartPort";
            this.cmbUartPort.Size = new System.Drawing.Size(180, 22);
            // 
            // lblUartBaudrate
            // 
            this.lblUartBaudrate.Location = new System.Drawing.Point(10, 63);
            this.lblUartBaudrate.Name = "lblUartBaudrate";
            this.lblUartBaudrate.Size = new System.Drawing.Size(80, 20);
            this.lblUartBaudrate.Text = "Baudrate";
            // 
            // cmbUartBaudrate
            // 
            this.cmbUartBaudrate.Items.AddRange(new object[] {
            "9600",
            "115200"});
            this.cmbUartBaudrate.Location = new System.Drawing.Point(100, 60);
            this.cmbUartBaudrate.Name = "cmbUartBaudrate";
            this.cmbUartBaudrate.Size = new System.Drawing.Size(180, 22);
            this.cmbUartBaudrate.Text = "115200";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "Ready";
            // 
            // _backgroundWorker1
            // 
            this._backgroundWorker1.WorkerSupportsCancellation = true;
            this._backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this._backgroundWorker1_DoWork);
            this._backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._backgroundWorker1_RunWorkerCompleted);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1200, 800);
            this.Controls.Add(this.tabScreens);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.RibbonControl1);
            this.Name = "MainForm";
            this.Text = "TapasApp";
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl1)).EndInit();
            this.tabScreens.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public DevExpress.XtraBars.Ribbon.RibbonControl RibbonControl1;
        public System.ComponentModel.BackgroundWorker _backgroundWorker1;
        private DevExpress.XtraBars.BarButtonItem bbiImport;
        private DevExpress.XtraBars.BarButtonItem bbiExport;
        private DevExpress.XtraBars.BarButtonItem bbiSave;
        private DevExpress.XtraBars.BarButtonItem bbiConnect;
        private DevExpress.XtraBars.BarButtonItem bbiDisconnect;
        private DevExpress.XtraBars.BarButtonItem bbiConnectUart;
        private DevExpress.XtraBars.BarButtonItem bbiDisconnectUart;
        private DevExpress.XtraBars.BarButtonItem bbiExtendedSession;
        private DevExpress.XtraBars.BarButtonItem bbiProgrammingSession;
        private DevExpress.XtraBars.BarButtonItem bbiNormalSession;
        private DevExpress.XtraBars.BarButtonItem bbiEcuReset;
        private DevExpress.XtraBars.BarButtonItem bbiReadDtc;
        private DevExpress.XtraBars.BarButtonItem bbiClearDtc;
        private DevExpress.XtraBars.BarButtonItem bbiReadParameters;
        private DevExpress.XtraBars.BarButtonItem bbiFlash;
        private DevExpress.XtraBars.BarButtonItem bbiSendLog;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpHome;
        private DevExpress.XtraBars.Ribbon.RibbonPage rpConnection;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgConfiguration;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgConnection;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgDiagnostics;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgTools;
        private System.Windows.Forms.TabControl tabScreens;
        private System.Windows.Forms.TabPage tabConnection;
        private TapasApp.UserForms.ConnectionStatusControl connectionStatusControl;
        private System.Windows.Forms.TabPage tabDtcConfiguration;
        private TapasApp.UserForms.DtcControl_svcu dtcControl;
        private System.Windows.Forms.TabPage tabParameterConfiguration;
        private TapasApp.UserForms.ParameterConfigurationControl_svcu parameterConfigurationControl;
        private System.Windows.Forms.TabPage tabDtcDiagnostics;
        private TapasApp.UserForms.DtcDiagnosticsControl_svcu dtcDiagnosticsControl;
        private System.Windows.Forms.TabPage tabParameterDiagnostics;
        private TapasApp.UserForms.ParameterDiagnosticsControl parameterDiagnosticsControl;
        private System.Windows.Forms.TabPage tabSignals;
        private TapasApp.UserForms.SignalsControl signalsControl;
        private System.Windows.Forms.GroupBox grpUart;
        private System.Windows.Forms.Label lblUartPort;
        private System.Windows.Forms.ComboBox cmbUartPort;
        private System.Windows.Forms.Label lblUartBaudrate;
        private System.Windows.Forms.ComboBox cmbUartBaudrate;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
    }
}
