/*
 * The main window ties the ribbon buttons to a shared CanSingleton object, an Excel workbook
 * import and export path, a UART connection and the diagnostics tab pages. Handlers mostly pass
 * straight through to `can` or to a user control, then report on `lblStatus` through StatusText. A
 * BackgroundWorker loop sends tester present while `can.background` is 1 and
 * `can.bDeactivateTesterPresent` is false. When the worker ends, the completion handler restarts
 * it if those flags ask for it again. The diagnostics tabs fill their rows lazily, on first
 * display or after an import that follows their first display.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using TapasApp.Helpers;
using TapasApp.UserForms;

namespace TapasApp
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Every handler in this form uses this one reference, so flags set on it elsewhere steer
        /// the worker loop below.
        /// </summary>
        private CanSingleton can = CanSingleton.Instance();

        public MainForm()
        {
            InitializeComponent();
            can.mainForm = this;
            // The connection screen's tester-present check boxes are the only way to reach them.
            connectionStatusControl._chkPeriodicTester.Visible = true;
            connectionStatusControl._chkSuppress.Visible = true;
            // The port list is filled once, at construction, so ports that appear later are not
            // offered.
            cmbUartPort.Items.AddRange(new Serial().GetAllPortsNames());
            dtcControl.RenderRibbon();
            parameterConfigurationControl.RenderRibbon();
        }

        public string StatusText
        {
            get { return lblStatus.Text; }
            set
            {
                // The setter can run on the worker thread. BeginInvoke queues the change for the
                // UI thread and returns at once, so a read straight after may still see the old
                // text.
                if (InvokeRequired)
                    BeginInvoke(new Action(() => lblStatus.Text = value));
                else
                    lblStatus.Text = value;
            }
        }

        private void _backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Sends tester present every two seconds while CanSingleton's flags ask for it.
            while (!_backgroundWorker1.CancellationPending)
            {
                if (can.background == 1 && !can.bDeactivateTesterPresent)
                    can.TesterPresent();
                // The wait is cut into 20 slices of 100 ms, which is two seconds in all, so a
                // cancel request ends the loop within about 100 ms.
                for (int i = 0; i < 20 && !_backgroundWorker1.CancellationPending; i++)
                    Thread.Sleep(100);
            }
            // Only reached once cancellation is pending, so the completed event reports Cancelled.
            e.Cancel = true;
        }

        /// <summary>
        /// Restarting is allowed here because the worker no longer counts as busy when this event
        /// is raised; RunWorkerAsync throws while it is busy.
        /// </summary>
        private void _backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The periodic tester present was ticked again while the worker was ending.
            if (!can.bDeactivateTesterPresent)
                _backgroundWorker1.RunWorkerAsync();
        }

        private void tabScreens_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The diagnostics screens load their rows the first time they are shown.
            if (tabScreens.SelectedTab == tabDtcDiagnostics && !DtcDiagnosticsControl_svcu.kDtcDiagnosticInitialized)
                dtcDiagnosticsControl.LoadData();
            if (tabScreens.SelectedTab == tabParameterDiagnostics && !ParameterDiagnosticsControl.kParameterDiagnosticInitialized)
                parameterDiagnosticsControl.LoadData();
        }

        public void SaveData()
        {
            dtcControl.SaveData();
            parameterConfigurationControl.SaveData();
            StatusText = "Saved";
        }

        public void ImportWorkbook(string path)
        {
            // Parsing comes first so every control reloads from the new workbook data. Diagnostics
            // screens not shown yet are skipped, because the tab handler loads them on first
            // display.
            new ExcelHelper().ParseExcel(path);
            dtcControl.LoadData();
            parameterConfigurationControl.LoadData();
            if (DtcDiagnosticsControl_svcu.kDtcDiagnosticInitialized)
                dtcDiagnosticsControl.LoadData();
            if (ParameterDiagnosticsControl.kParameterDiagnosticInitialized)
                parameterDiagnosticsControl.LoadData();
            StatusText = "Imported " + path;
        }

        public void ExportWorkbook(string path)
        {
            new ExcelHelper().ExportConfiguration_svcu(path);
            StatusText = "Exported " + path;
        }

        public void ConnectUart(string port, int baudrate)
        {
            bool opened = false;
            // The Serial object is stored even when opening fails, and `opened` becomes the UART
            // flag. The session is set to NormalSession in both cases, and a failed open leaves an
            // empty status text.
            can.UART_Connection = new Serial(port, baudrate, 0, 8, 1, ref opened);
            can.UART = opened;
            can.sessionStatus = CanSingleton.SessionStatusEnum.NormalSession;
            StatusText = opened ? "UART connected: " + port : "";
        }

        public void DisconnectUart()
        {
            // The null check covers a disconnect before any connect; the UART flag is cleared
            // either way.
            if (can.UART_Connection != null)
                can.UART_Connection.ClosePort();
            can.UART = false;
            StatusText = "UART disconnected";
        }

        private static string ChooseFile(FileDialog dialog, string filter)
        {
            dialog.Filter = filter;
            // Cancelling the dialog gives null, which every caller tests before acting.
            return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
        }

        private void bbiSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SaveData();
        }

        private void bbiImport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string path = ChooseFile(new OpenFileDialog(), "Excel workbook (*.xlsx)|*.xlsx");
            if (path != null)
                ImportWorkbook(path);
        }

        private void bbiExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string path = ChooseFile(new SaveFileDialog(), "Excel workbook (*.xlsx)|*.xlsx");
            if (path != null)
                ExportWorkbook(path);
        }

        private void bbiConnect_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The ribbon reuses the connection screen's own handler, so connect logic stays in
            // that control.
            connectionStatusControl.btnConnect_Click(sender, EventArgs.Empty);
        }

        private void bbiDisconnect_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            connectionStatusControl.btnDisconnect_Click(sender, EventArgs.Empty);
        }

        private void bbiConnectUart_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Convert.ToInt32 throws FormatException for non-numeric baudrate text, before
            // ConnectUart runs.
            ConnectUart(cmbUartPort.Text, Convert.ToInt32(cmbUartBaudrate.Text));
        }

        private void bbiDisconnectUart_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DisconnectUart();
        }

        private void bbiExtendedSession_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            can.ExtendedSession();
        }

        private void bbiProgrammingSession_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            can.ProgrammingSession();
        }

        private void bbiNormalSession_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            can.NormalSession();
        }

        private void bbiEcuReset_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            can.EcuReset();
        }

        private void bbiReadDtc_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Showing the screen the first time queues the binding of its rows; the read comes after it.
            tabScreens.SelectedTab = tabDtcDiagnostics;
            BeginInvoke(new Action(dtcDiagnosticsControl.LoadMemmoryData));
        }

        private void bbiClearDtc_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            tabScreens.SelectedTab = tabDtcDiagnostics;
            // Unlike the read buttons, the clear runs at once and is not queued behind the tab
            // change.
            dtcDiagnosticsControl.ClearDiagnosticsInformation();
        }

        private void bbiReadParameters_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            tabScreens.SelectedTab = tabParameterDiagnostics;
            BeginInvoke(new Action(parameterDiagnosticsControl.LoadMemmoryData));
        }

        private void bbiFlash_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Each filter entry is a label and its patterns separated by "|"; the second entry
            // lets any file be chosen.
            string path = ChooseFile(new OpenFileDialog(), "S-record (*.s19;*.s28;*.s37;*.srec;*.mot)|*.s19;*.s28;*.s37;*.srec;*.mot|All files (*.*)|*.*");
            if (path != null)
                can.FlashSrec(path);
        }

        private void bbiSendLog_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string path = ChooseFile(new OpenFileDialog(), "Core configuration (*.cfg)|*.cfg|All files (*.*)|*.*");
            if (path != null)
                new TapasWebService().SendLogAndExecute(path, null);
        }
    }
}
