/*
 * Exercises CAN diagnostics end to end through the real main window. EcuBench writes the ECU's
 * starting state as text lines such as "baud", "dtc" and "mem" to a temp file, names that file in
 * TAPAS_ECU_STATE, shows MainForm and connects from the ribbon. Each test then clicks ribbon items
 * or calls the shared CanSingleton directly, and checks session status, frames on the bus, grid
 * columns and, through Memory, the bytes the state file holds afterwards. The tests that use the
 * database seed rows inside a TestDatabase before the bench connects. The last test skips the
 * bench and talks over a socat pseudo-terminal pair to a separately started ECU process instead.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using TapasApp.DAL;
using TapasApp.UserForms;
using Xunit;

namespace TapasApp.Tests
{
    // The main window, connected from its ribbon at 500 kBit/s to the ECU stand-in with the given state file lines.
    internal sealed class EcuBench : IDisposable
    {
        /// <summary>
        /// A GUID in the name gives each bench its own state file, so leftovers from another run
        /// never feed this one.
        /// </summary>
        public readonly string StatePath = Path.Combine(Path.GetTempPath(), "ecu-" + Guid.NewGuid().ToString("N") + ".txt");
        public readonly CanSingleton Can = CanSingleton.Instance();
        /// <summary>
        /// Field initializers run before the constructor body, so the window already exists before
        /// the state file is written and TAPAS_ECU_STATE is set; only Show and the connect click
        /// come after.
        /// </summary>
        public readonly MainForm Window = new MainForm();

        /// <summary>
        /// Both static "initialized" flags are cleared first, so the first Read DTCs or Read
        /// Parameters click takes the path of a screen never shown, which the tests marked "before
        /// the screen was ever shown" rely on.
        /// </summary>
        public EcuBench(params string[] state)
        {
            // A new main window: its diagnostics screens were never shown.
            DtcDiagnosticsControl_svcu.kDtcDiagnosticInitialized = ParameterDiagnosticsControl.kParameterDiagnosticInitialized = false;
            File.WriteAllLines(StatePath, state);
            // The variable is process-wide, so it names whichever bench was built last.
            Environment.SetEnvironmentVariable("TAPAS_ECU_STATE", StatePath);
            Window.Show();
            // Index 1 is taken to be the 500 kBit/sec entry of the one combo box that lists it;
            // Single throws if no combo box, or more than one, has that item.
            UiDriver.All(Window).OfType<ComboBoxEdit>().Single(c => c.Properties.Items.Contains("500 kBit/sec")).SelectedIndex = 1;
            UiDriver.ClickRibbonItem(Window, "Connect CAN");
        }

        // A diagnostics screen's grid.
        public GridControl Grid<T>() where T : Control => UiDriver.Grid(UiDriver.All(Window).OfType<T>().Single());

        /// <summary>
        /// Returns one column's values for every data row in the view's order, found by field name;
        /// First throws if no column has that field, and the values come back as the grid holds
        /// them (strings in these tests).
        /// </summary>
        public static object[] Column(GridControl grid, string field) => Enumerable.Range(0, grid.View.DataRowCount)
            .Select(i => grid.View.GetRowCellValue(i, grid.View.Columns.First(c => c.FieldName == field))).ToArray();

        // The ECU's memory as the state file holds it afterwards.
        public byte? Memory(uint address)
        {
            // Each "mem <hex start> <hex bytes>" line covers one byte per pair of hex digits. For
            // example, "mem 20001000 00000082" spans 0x20001000–0x20001003, and address 0x20001003
            // gives offset 3, substring "82" and byte 130.
            foreach (var f in File.ReadAllLines(StatePath).Select(l => l.Split(' ')).Where(f => f[0] == "mem"))
            {
                uint start = Convert.ToUInt32(f[1], 16);
                // The end bound is the start plus half the hex length; the first line covering the
                // address wins.
                if (address >= start && address < start + f[2].Length / 2)
                    return Convert.ToByte(f[2].Substring((int)(address - start) * 2, 2), 16);
            }
            // Null means no mem line covers the address, which is how an unwritten byte shows.
            return null;
        }

        /// <summary>
        /// The periodic tester is switched off before the disconnect click, the same order the
        /// session test keeps. The file is deleted only after the window is gone.
        /// </summary>
        public void Dispose()
        {
            Can.SetPeriodicTesterCheckbox(false);
            UiDriver.ClickRibbonItem(Window, "Disconnect CAN");
            Window.Dispose();
            File.Delete(StatePath);
        }
    }

    public class CanTests
    {
        /// <summary>
        /// The tests read status and frames off this instance after the bench has connected it.
        /// </summary>
        static readonly CanSingleton can = CanSingleton.Instance();

        [Fact]
        public void SessionsResetPeriodicTesterPresentAndDisconnect()
        {
            using (var bench = new EcuBench("baud 500"))
            {
                Assert.False(can.CAN_Connection.vdIsEmpty());
                // Each click must leave sessionStatus as listed; Reset ECU is expected to fall
                // back to NormalSession even from an extended session.
                var steps = new[] { ("Extended Session", CanSingleton.SessionStatusEnum.ExtendedSession),
                    ("Programming Session", CanSingleton.SessionStatusEnum.ProgrammingSession),
                    ("Normal Session", CanSingleton.SessionStatusEnum.NormalSession),
                    ("Extended Session", CanSingleton.SessionStatusEnum.ExtendedSession),
                    ("Reset ECU", CanSingleton.SessionStatusEnum.NormalSession) };
                foreach (var step in steps)
                {
                    UiDriver.ClickRibbonItem(bench.Window, step.Item1);
                    Assert.Equal(step.Item2, can.sessionStatus);
                }

                // The worker sends a tester present at once; the ECU's answer is on the bus.
                can.connectionStatusControl._chkPeriodicTester.Checked = true;
                // 0x7E is the positive response to tester present (0x3E + 0x40), and the frame's
                // first bytes are length 2, service 0x7E and sub-function 0x00.
                Thread.Sleep(500);
                var frame = new byte[8];
                Assert.True(can.ReceiveFrame(CanSingleton.u32ReceiveID_DIAG_APP, ref frame));
                Assert.Equal(new byte[] { 0x02, 0x7E, 0x00 }, frame.Take(3));
                can.connectionStatusControl._chkSuppress.Checked = true;
                // With suppression ticked, the next tester present asks for no answer, so after
                // this wait no frame is waiting on the diagnostic receive id.
                Thread.Sleep(2500);   // the next one asks for no answer
                Assert.False(can.ReceiveFrame(CanSingleton.u32ReceiveID_DIAG_APP, ref frame));
                // Ticked again before the cancelled worker has ended: it starts again once it has.
                can.connectionStatusControl._chkPeriodicTester.Checked = false;
                // Unticking and at once ticking again leaves the old worker cancelling; WaitFor
                // passes only once a new run is busy with no cancellation pending.
                can.connectionStatusControl._chkPeriodicTester.Checked = true;
                var worker = bench.Window._backgroundWorker1;
                UiDriver.WaitFor(() => worker.IsBusy && !worker.CancellationPending);
                can.connectionStatusControl._chkPeriodicTester.Checked = false;

                UiDriver.ClickRibbonItem(bench.Window, "Disconnect CAN");
                // After the disconnect click, the connection object must report itself empty
                // again.
                Assert.True(can.CAN_Connection.vdIsEmpty());
            }
        }

        [Fact]
        public void AReceiveTakesAnAnswerAlreadyThereAndEndsThreeSecondsAfterItStarts()
        {
            using (var bench = new EcuBench())
            {
                byte[] testerPresent = { 0x02, 0x3E, 0x00, 0x55, 0x55, 0x55, 0x55, 0x55 }, frame = new byte[8];
                Assert.True(can.CAN_Connection.vdSendFrame(0x7E0, 8, testerPresent));
                // The 200 ms pause makes the ECU's answer arrive before vdReceiveFrame is called,
                // so the receive has to pick up a frame already queued.
                Thread.Sleep(200);   // the answer has arrived before the receive starts
                Assert.True(can.CAN_Connection.vdReceiveFrame(0x7E8, ref frame));
                Assert.Equal(new byte[] { 0x02, 0x7E, 0x00 }, frame.Take(3));

                // Steady answers on 0x7E8 while 0x123 never comes.
                bool stop = false;
                // Sends a tester present every 200 ms, at most 50 times (about 10 s), so answers
                // keep arriving on 0x7E8 while the receive waits for 0x123; the stop flag is read
                // with Volatile so the loop sees it once it is set.
                var traffic = new Thread(() => { for (int i = 0; i < 50 && !Volatile.Read(ref stop); i++) { can.CAN_Connection.vdSendFrame(0x7E0, 8, testerPresent); Thread.Sleep(200); } });
                traffic.Start();
                var clock = Stopwatch.StartNew();
                Assert.False(can.CAN_Connection.vdReceiveFrame(0x123, ref frame));
                Volatile.Write(ref stop, true);
                traffic.Join();
                // The receive must give up about 3 s after it started even though unrelated frames
                // keep coming; the upper bound leaves room for the Join, which can wait up to one
                // 200 ms sleep.
                Assert.InRange(clock.ElapsedMilliseconds, 2900, 4500);
            }
        }

        /// <summary>
        /// State lines are "dtc &lt;id&gt; &lt;count&gt; &lt;severity&gt;", so id 7 has count 2100
        /// and severity 7 % 4 = 3. The answer of 4 bytes per DTC plus 2 is 162 bytes; after the
        /// first frame's 6 bytes, (162 − 6) / 7 rounded up gives 23 consecutive frames, more than
        /// the 4-bit sequence number counts before it wraps.
        /// </summary>
        [Fact]
        public void AnAnswerLongerThanOneFrameComesInConsecutiveFrames()
        {
            // 40 DTCs: 162 bytes, 23 consecutive frames, so the sequence number wraps.
            using (new EcuBench(Enumerable.Range(1, 40).Select(i => "dtc " + i + " " + i * 300 + " " + i % 4).ToArray()))
            {
                DataTable table = can.ReadDiagnosticsInformation();
                Assert.Equal(40, table.Rows.Count);
                // Indexed by the severity number written to the state file.
                string[] severities = { "NoError", "Warning", "FaultLevel1", "FaultLevel2" };
                foreach (DataRow row in table.Rows)
                {
                    int id = (int)row["ID"];
                    Assert.Equal(id * 300, row["ErrorCount"]);
                    Assert.Equal(severities[id % 4], row["Severity"]);
                }
            }
        }

        /// <summary>
        /// Seeds three DTCs with a count limit of "5"; the ECU reports counts 5, 7 and 4 with
        /// severities 2, 3 and 3.
        /// </summary>
        [Fact]
        public void ReadsDtcsAgainstTheirLimitsClearsAndReadsAgain()
        {
            using (new TestDatabase())
            {
                using (var ctx = new DbEntities())
                {
                    foreach (var id in new[] { "DTC1", "DTC2", "DTC3" })
                        ctx.Dtc_svcu.Add(new Dtc_svcu { id = id, count_limit = "5", severity = "Warning" });
                    ctx.SaveChanges();
                }
                // A count that reaches the limit takes the ECU's severity, one below it shows NoError.
                using (var bench = new EcuBench("dtc 1 5 2", "dtc 2 7 3", "dtc 3 4 3"))
                {
                    UiDriver.ClickRibbonItem(bench.Window, "Read DTCs");   // before the screen was ever shown
                    GridControl grid = bench.Grid<DtcDiagnosticsControl_svcu>();
                    // DTC1 reaches 5 and takes severity 2, FaultLevel1; DTC2 at 7 takes
                    // FaultLevel2; DTC3 at 4 is below 5 and shows NoError. The count_limit column
                    // then shows the ECU counts.
                    Assert.Equal(new object[] { "FaultLevel1", "FaultLevel2", "NoError" }, EcuBench.Column(grid, "severity"));
                    Assert.Equal(new object[] { "5", "7", "4" }, EcuBench.Column(grid, "count_limit"));
                    // A second read still compares against the limits, not the counts shown.
                    UiDriver.ClickRibbonItem(bench.Window, "Read DTCs");
                    Assert.Equal(new object[] { "FaultLevel1", "FaultLevel2", "NoError" }, EcuBench.Column(grid, "severity"));

                    // The answer is queued before the click that raises the confirmation box.
                    UiDriver.AnswerNextMessageBox(DialogResult.OK);
                    UiDriver.ClickRibbonItem(bench.Window, "Clear DTCs");
                    Assert.Equal("Data cleared successfully", UiDriver.LastMessage);
                    UiDriver.ClickRibbonItem(bench.Window, "Read DTCs");
                    Assert.Equal(new object[] { "NoError", "NoError", "NoError" }, EcuBench.Column(grid, "severity"));
                    // After the clear, every count reads 0, which is below the limit of 5, so all
                    // three rows show NoError.
                    Assert.Equal(new object[] { "0", "0", "0" }, EcuBench.Column(grid, "count_limit"));
                }
            }
        }

        /// <summary>
        /// Each parameter gets id "ID&lt;i&gt;", resolution 0.5 and offset −40, so the shown value
        /// is raw × 0.5 − 40.
        /// </summary>
        static void AddParameters(params string[] addresses)
        {
            using (var ctx = new DbEntities())
            {
                for (int i = 0; i < addresses.Length; i++)
                    ctx.Parameters_svcu.Add(new Parameters_svcu { id = "ID" + i, address = addresses[i], default_val = "1", res = "0.5", offset_ = "-40" });
                ctx.SaveChanges();
            }
        }

        [Fact]
        public void ReadsScaledValuesAndSendsAChangedOneUnscaled()
        {
            using (new TestDatabase())
            {
                AddParameters("0x20001000", "0x20001004");
                using (var ctx = new DbEntities())   // added with a name alone: no resolution, no offset
                {
                    ctx.Parameters_svcu.Add(new Parameters_svcu { id = "ID2", address = "0x20001008" });
                    ctx.SaveChanges();
                }
                using (var bench = new EcuBench("mem 20001000 00000082", "mem 20001004 00000050", "mem 20001008 0000000A"))
                {
                    UiDriver.ClickRibbonItem(bench.Window, "Read Parameters");   // before the screen was ever shown
                    GridControl grid = bench.Grid<ParameterDiagnosticsControl>();
                    // 0x82 = 130 gives 130 × 0.5 − 40 = 25, and 0x50 = 80 gives 0. ID2 has no
                    // resolution or offset, so its raw 0x0A shows as 10.
                    Assert.Equal(new object[] { "25", "0", "10" }, EcuBench.Column(grid, "default_val"));   // raw x 0.5 - 40, raw

                    UiDriver.EditCell(grid, 0, "Current Value", "30");
                    UiDriver.AnswerNextMessageBox(DialogResult.Yes);
                    UiDriver.ClickButtonCell(grid, 0, "Action");
                    Assert.Equal("Send to ECU?", UiDriver.LastMessage);
                    // The 4-byte value is stored with its low byte last, so 140 lands at
                    // 0x20001003.
                    Assert.Equal((byte)140, bench.Memory(0x20001003));   // (30 + 40) / 0.5

                    // A value below the offset has no raw value: it is refused and nothing is sent.
                    UiDriver.EditCell(grid, 1, "Current Value", "-50");
                    UiDriver.AnswerNextMessageBox(DialogResult.Yes, 2);
                    UiDriver.ClickButtonCell(grid, 1, "Action");
                    // −50 unscales to (−50 + 40) / 0.5 = −20, which has no raw byte; the
                    // confirmation is answered Yes, then this error follows, and the byte at
                    // 0x20001007 keeps 0x50.
                    Assert.Equal("Error: -50 is out of the range of ID1", UiDriver.LastMessage);
                    Assert.Equal((byte)0x50, bench.Memory(0x20001007));

                    UiDriver.EditCell(grid, 2, "Current Value", "12");
                    UiDriver.AnswerNextMessageBox(DialogResult.Yes);
                    UiDriver.ClickButtonCell(grid, 2, "Action");
                    Assert.Equal((byte)12, bench.Memory(0x2000100B));

                    UiDriver.ClickRibbonItem(bench.Window, "Read Parameters");
                    // A fresh read shows the written raw values scaled back: 140 gives 30, and 12
                    // gives 12.
                    Assert.Equal(new object[] { "30", "0", "12" }, EcuBench.Column(grid, "default_val"));
                }
            }
        }

        /// <summary>
        /// The middle address 0x20009000 is in no mem line, so the ECU answers with negative
        /// response code 0x31, requestOutOfRange.
        /// </summary>
        [Fact]
        public void ANegativeAnswerStopsTheParameterRead()
        {
            using (new TestDatabase())
            {
                AddParameters("0x20001000", "0x20009000", "0x20001004");
                using (var bench = new EcuBench("mem 20001000 00000082", "mem 20001004 00000050"))
                {
                    UiDriver.ClickRibbonItem(bench.Window, "Read Parameters");   // before the screen was ever shown
                    GridControl grid = bench.Grid<ParameterDiagnosticsControl>();
                    // The read stops at the negative answer: the middle row stays null, and the
                    // third keeps its seeded "1" instead of 0x50 scaled to "0".
                    Assert.Equal(new object[] { "25", null, "1" }, EcuBench.Column(grid, "default_val"));
                    Assert.True(can.nrcShowError);
                    Assert.Equal("Reading 0x20009000: negative answer requestOutOfRange (0x31)", bench.Window.StatusText);
                }
            }
        }

        [Fact]
        public void ReadsDtcsAndMemoryOverAPseudoTerminalPair()
        {
            // The test refuses to run without the preload library, with the reason given as the
            // message.
            Assert.True((Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "").Contains("libptymodem.so"),
                "Mono's SerialPort opens a pty only with stubs/EcuSerial's libptymodem.so in LD_PRELOAD");
            string dir = Path.Combine(Path.GetTempPath(), "uart-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string state = Path.Combine(dir, "ecu.txt");
            File.WriteAllLines(state, new[] { "dtc 3 9 1", "mem 20001000 0000007B" });
            string ecuExe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../../stubs/EcuSerial/bin/Debug/net48/EcuSerial.exe"));
            // socat links the two ends of a pseudo-terminal pair as dir/ecu and dir/app; the ECU
            // process opens one end and the window the other.
            using (var socat = Process.Start("socat", "pty,raw,echo=0,link=" + dir + "/ecu pty,raw,echo=0,link=" + dir + "/app"))
            {
                Process ecu = null;
                var window = new MainForm();
                try
                {
                    // Waits up to 50 × 100 ms for socat to create the link before the ECU process
                    // is started.
                    for (int i = 0; i < 50 && !File.Exists(dir + "/app"); i++)
                        Thread.Sleep(100);
                    // The ECU process gets its port, baud rate and the state file holding one DTC
                    // and one memory word.
                    ecu = Process.Start(new ProcessStartInfo("mono", ecuExe + " " + dir + "/ecu 115200 " + state) { UseShellExecute = false });
                    Thread.Sleep(1500);
                    window.ConnectUart(dir + "/app", 115200);
                    Assert.True(can.UART);

                    DataRow dtc = can.ReadDiagnosticsInformation().Rows.Cast<DataRow>().Single();
                    // "dtc 3 9 1" reads back as id 3, count 9 and severity index 1, Warning.
                    Assert.Equal(new object[] { 3, 9, "Warning" }, dtc.ItemArray);
                    // The word 0000007B at 0x20001000 reads as 123.
                    Assert.Equal(123u, can.ReadMemmoryByAddress("0x20001000", false));
                }
                finally
                {
                    // The window lets go of its port before the ECU process and socat are killed
                    // and the directory is removed.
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
