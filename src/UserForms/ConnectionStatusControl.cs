using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using System.IO.Ports;
using Peak.Can.Basic;

namespace TapasApp.UserForms
{
    public partial class ConnectionStatusControl : UserControl
    {
        private MainForm myParent;
        public CheckBox _chkPeriodicTester => chkPeriodicTester;
        public CheckBox _chkSuppress => chkSupress;
        CanSingleton can = CanSingleton.Instance();
        public ConnectionStatusControl()
        {
            InitializeComponent();
            can.connectionStatusControl = this;
            // Selecting the first entry raises SelectedIndexChanged, so the shared baud rate
            // starts at 250K, matching the list.
            ddlBaudrate.SelectedIndex = 0;
        }
        private void btnEdit_EditValueChanged(object sender, EventArgs e)
        {
            
        }
        public void btnConnect_Click(object sender, EventArgs e)
        {
            // A connection that is open is closed first, so a changed baud rate takes effect.
            can.CAN_Connection.vdDelete();
            can.CAN_Connection = new CAN(PCANBasic.PCAN_CHANNEL1, can.m_Baudrate);
            // A new connection finds the ECU in its default session.
            can.sessionStatus = CanSingleton.SessionStatusEnum.NormalSession;
            if (can.CAN_Connection.IsDeleted())
            {
                // CAN has shown its message; an empty connection tells the screens there is none.
                can.CAN_Connection = new CAN();
                can.SetStatusText("");
                return;
            }
            can.SetStatusText("CAN connected");
        }
        public void btnDisconnect_Click(object sender, EventArgs e)
        {
            can.CAN_Connection.vdDelete();
            can.CAN_Connection = new CAN();
            can.sessionStatus = CanSingleton.SessionStatusEnum.NormalSession;
            can.SetStatusText("CAN disconnected");
        }

        private void ddlBaudrate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cases follow the order of the list items in the designer; any other index leaves the
            // baud rate unchanged.
            switch (ddlBaudrate.SelectedIndex)
            {
                case 0:// "250 kBit/sec"
                    can.m_Baudrate = TPCANBaudrate.PCAN_BAUD_250K;
                    break;
                case 1:// "500 kBit/sec"
                    can.m_Baudrate = TPCANBaudrate.PCAN_BAUD_500K;
                    break;
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            can.EcuReset();
        }

        private void btnProgrammingMode_Click(object sender, EventArgs e)
        {
            can.ProgrammingSession();
        }

        private void btnExtendedSession_Click(object sender, EventArgs e)
        {
            can.ExtendedSession();
        }

        private void btnNormalSession_Click(object sender, EventArgs e)
        {
            can.NormalSession();
        }

        private void chkPeriodicTester_CheckedChanged(object sender, EventArgs e)
        {
            if(chkPeriodicTester.Checked == true)
            {
                can.bDeactivateTesterPresent = false;
                can.background = 1;
                // The flags are set before this call so the worker sees them when it starts. A worker
                // still ending its cancellation is started again by the main window once it has ended.
                if (!can.mainForm._backgroundWorker1.IsBusy)
                    can.mainForm._backgroundWorker1.RunWorkerAsync(); 
            }
            else
            {
                can.bDeactivateTesterPresent = true;
                can.background = 0; // Back to Normal session
                // CancelAsync only asks the worker to stop; the worker ends on its own.
                can.mainForm._backgroundWorker1.CancelAsync();
                can.sessionStatus = CanSingleton.SessionStatusEnum.NormalSession;
            }
        }
    }
}
