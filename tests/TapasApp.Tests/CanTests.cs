using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Peak.Can.Basic;
using Xunit;

namespace TapasApp.Tests
{
    // The main window connected over CAN at 500 kBit/s to the ECU stand-in with the given state file lines.
    internal sealed class EcuBench : IDisposable
    {
        public readonly string StatePath = Path.Combine(Path.GetTempPath(), "ecu-" + Guid.NewGuid().ToString("N") + ".txt");
        public readonly CanSingleton Can = CanSingleton.Instance();
        public readonly MainForm Window;

        public EcuBench(params string[] state)
        {
            File.WriteAllLines(StatePath, state);
            Environment.SetEnvironmentVariable("TAPAS_ECU_STATE", StatePath);
            Window = new MainForm();
            Can.m_Baudrate = TPCANBaudrate.PCAN_BAUD_500K;
            Can.connectionStatusControl.btnConnect_Click(null, EventArgs.Empty);
        }

        // The ECU's memory as the state file holds it afterwards.
        public byte? Memory(uint address)
        {
            foreach (var f in File.ReadAllLines(StatePath).Select(l => l.Split(' ')).Where(f => f[0] == "mem"))
            {
                uint start = Convert.ToUInt32(f[1], 16);
                if (address >= start && address < start + f[2].Length / 2)
                    return Convert.ToByte(f[2].Substring((int)(address - start) * 2, 2), 16);
            }
            return null;
        }

        public void Dispose()
        {
            Can.SetPeriodicTesterCheckbox(false);
            Can.connectionStatusControl.btnDisconnect_Click(null, EventArgs.Empty);
            Window.Dispose();
            File.Delete(StatePath);
        }
    }

    public class CanTests
    {
        static readonly CanSingleton can = CanSingleton.Instance();

        [Fact]
        public void J6_SessionsResetPeriodicTesterPresentAndDisconnect()
        {
            using (var bench = new EcuBench("baud 500"))
            {
                Assert.False(can.CAN_Connection.vdIsEmpty());
                can.ExtendedSession();
                Assert.Equal(CanSingleton.SessionStatusEnum.ExtendedSession, can.sessionStatus);
                can.ProgrammingSession();
                Assert.Equal(CanSingleton.SessionStatusEnum.ProgrammingSession, can.sessionStatus);
                can.NormalSession();
                Assert.Equal(CanSingleton.SessionStatusEnum.NormalSession, can.sessionStatus);
                can.ExtendedSession();
                can.EcuReset();
                Assert.Equal(CanSingleton.SessionStatusEnum.NormalSession, can.sessionStatus);

                // The worker sends a tester present at once; the ECU's answer is on the bus.
                can.connectionStatusControl._chkPeriodicTester.Checked = true;
                Thread.Sleep(500);
                var frame = new byte[8];
                Assert.True(can.ReceiveFrame(CanSingleton.u32ReceiveID_DIAG_APP, ref frame));
                Assert.Equal(new byte[] { 0x02, 0x7E, 0x00 }, frame.Take(3));
                can.connectionStatusControl._chkPeriodicTester.Checked = false;

                can.connectionStatusControl.btnDisconnect_Click(null, EventArgs.Empty);
                Assert.True(can.CAN_Connection.vdIsEmpty());
            }
        }

        [Fact]
        public void AnAnswerLongerThanOneFrameComesInConsecutiveFrames()
        {
            // 40 DTCs: 162 bytes, 23 consecutive frames, so the sequence number wraps.
            using (new EcuBench(Enumerable.Range(1, 40).Select(i => "dtc " + i + " " + i * 300 + " " + i % 4).ToArray()))
            {
                DataTable table = can.ReadDiagnosticsInformation();
                Assert.Equal(40, table.Rows.Count);
                string[] severities = { "NoError", "Warning", "FaultLevel1", "FaultLevel2" };
                foreach (DataRow row in table.Rows)
                {
                    int id = (int)row["ID"];
                    Assert.Equal(id * 300, row["ErrorCount"]);
                    Assert.Equal(severities[id % 4], row["Severity"]);
                }
            }
        }

        [Fact]
        public void J12_ReadsDtcsAndMemoryOverAPseudoTerminalPair()
        {
            Assert.True((Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "").Contains("libptymodem.so"),
                "Mono's SerialPort opens a pty only with stubs/EcuSerial's libptymodem.so in LD_PRELOAD");
            string dir = Path.Combine(Path.GetTempPath(), "uart-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string state = Path.Combine(dir, "ecu.txt");
            File.WriteAllLines(state, new[] { "dtc 3 9 1", "mem 20001000 0000007B" });
            string ecuExe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../../stubs/EcuSerial/bin/Debug/net48/EcuSerial.exe"));
            using (var socat = Process.Start("socat", "pty,raw,echo=0,link=" + dir + "/ecu pty,raw,echo=0,link=" + dir + "/app"))
            {
                Process ecu = null;
                var window = new MainForm();
                try
                {
                    for (int i = 0; i < 50 && !File.Exists(dir + "/app"); i++)
                        Thread.Sleep(100);
                    ecu = Process.Start(new ProcessStartInfo("mono", ecuExe + " " + dir + "/ecu 115200 " + state) { UseShellExecute = false });
                    Thread.Sleep(1500);
                    window.ConnectUart(dir + "/app", 115200);
                    Assert.True(can.UART);

                    DataRow dtc = can.ReadDiagnosticsInformation().Rows.Cast<DataRow>().Single();
                    Assert.Equal(new object[] { 3, 9, "Warning" }, dtc.ItemArray);
                    Assert.Equal(123u, can.ReadMemmoryByAddress("0x20001000", false));
                }
                finally
                {
                    window.DisconnectUart();
                    window.Dispose();
                    if (ecu != null) { ecu.Kill(); ecu.Dispose(); }
                    socat.Kill();
                    Directory.Delete(dir, true);
                }
            }
        }
    }
}
