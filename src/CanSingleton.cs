// Compile skeleton; replaced by the CAN layer.
using System.Data;
using Peak.Can.Basic;

namespace TapasApp
{
    class CanSingleton
    {
        public static uint u32TransmitID_DIAG_APP = 0x7E0;
        public static uint u32ReceiveID_DIAG_APP = 0x7E8;
        public enum SessionStatusEnum { NormalSession, ProgrammingSession, ExtendedSession }
        private static CanSingleton instance;
        public static CanSingleton Instance() { return instance ?? (instance = new CanSingleton()); }
        public UserForms.ConnectionStatusControl connectionStatusControl;
        public MainForm mainForm;
        public TPCANBaudrate m_Baudrate;
        public CAN CAN_Connection = new CAN();
        public bool UART;
        public Serial UART_Connection;
        public SessionStatusEnum sessionStatus;
        public int background;
        public bool bDeactivateTesterPresent = true;
        public bool nrcShowError;
        public void EcuReset() { }
        public void ProgrammingSession() { }
        public void ExtendedSession() { }
        public void NormalSession() { }
        public void TesterPresent() { }
        public void SetStatusText(string text) { if (mainForm != null) mainForm.StatusText = text; }
        public void SetPeriodicTesterCheckbox(bool on) { }
        public DataTable ReadDiagnosticsInformation() { return null; }
        public void ClearDiagnosticsInformation() { }
        public uint? ReadMemmoryByAddress(string hexAddress, bool bShowMessage) { return null; }
        public void WriteMemmoryByAddress(string hexAddress, uint value) { }
        public bool SendFrame(uint id, byte dlc, ref byte[] data) { return false; }
        public bool ReceiveFrame(uint id, ref byte[] data) { return false; }
        public bool FlashSrec(string path) { return false; }
    }
}
