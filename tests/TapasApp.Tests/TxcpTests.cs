/*
 * Checks the three input file parsers and TxcpReader against an ECU whose memory is a text file
 * named by TAPAS_ECU_STATE. WriteFile puts each input into a temp folder created per test
 * instance, and Rte, Map and Log write the same small fixtures. WithEcu points the variable at a
 * state file, opens a CAN connection, runs the test body and always closes the connection again.
 * Read queues a read for each signal before collecting all the values in one call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Peak.Can.Basic;
using TapasApp.UserForms;
using Xunit;

namespace TapasApp.Tests
{
    public class TxcpTests
    {
        // Four signals in two applications (App_Lights inside App_Body); Early stands before the
        // count line, Ghost is no RTE signal. Signal i lives at 0x20001000 + 4 + 16 * i.
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        string WriteFile(string name, params string[] lines)
        {
            string path = Path.Combine(dir, name);
            // WriteAllLines overwrites an existing file, so Rte, Map and Log can be called again
            // within one test and keep one path per name.
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// Early has id 7 but stands before the RTE_DATA_NUM line, so it must not be taken as a
        /// signal.
        /// </summary>
        string Rte() => WriteFile("Rte_Cfg.h", "#define RTE_DATA_ID_Early (7)", "#define RTE_DATA_NUM (4)",
            "#define RTE_DATA_ID_EngineSpeed (0)", "#define RTE_DATA_ID_CoolantTemp (1)", "#define RTE_DATA_ID_DoorOpen (2)", "#define RTE_DATA_ID_Lamp (3)");
        /// <summary>
        /// The first line names the section, and the second carries the Rte_Data symbol whose
        /// address becomes the RTE start.
        /// </summary>
        string Map() => WriteFile("app.map", " .bss.rte      0x20001000      0x44 rte.o", "               0x20001000                Rte_Data");
        /// <summary>
        /// Each line after the first lists an application followed by its signals or nested
        /// applications.
        /// </summary>
        string Log() => WriteFile("app.log", "Build log", "App_Engine: EngineSpeed, CoolantTemp", "App_Body: DoorOpen, App_Lights, Ghost", "App_Lights: Lamp");

        [Fact]
        public void FilesAreParsedByTheirRules()
        {
            var names = new List<string>();
            new RteFileHandler().Initialize(Rte(), ref names);
            // Names come back in alphabetical order, not in id order, and without Early.
            Assert.Equal(new[] { "CoolantTemp", "DoorOpen", "EngineSpeed", "Lamp" }, names);

            var map = new MapFileHandler();
            map.Initialize(Map());
            Assert.Equal(0x20001000u, map.GetRteStartAddress());
            // A map that has the section line but no Rte_Data symbol line must be rejected.
            Assert.Throws<InvalidDataException>(() => new MapFileHandler().Initialize(WriteFile("bad.map", " .bss.rte 0x20001000 0x44 rte.o")));

            var log = new LogFileHandler();
            log.Initialize(Log(), ref names);
            Assert.Equal("App_Engine", log.GetSignalParentApp("EngineSpeed"));
            Assert.Equal("App_Lights", log.GetSignalParentApp("Lamp"));
            // App_Lights is itself listed under App_Body, so it has a parent. App_Body is listed
            // under no application, so it has none.
            Assert.Equal("App_Body", log.GetSignalParentApp("App_Lights"));
            Assert.Null(log.GetSignalParentApp("App_Body"));
            // Ghost is left out because it is no RTE signal.
            Assert.Equal(new[] { "DoorOpen", "App_Lights" }, log.GetChildrenSignalsOfApp("App_Body"));
        }

        static float[] Read(TxcpReader txcp, List<string> signals)
        {
            foreach (string s in signals)
                txcp.QuerySignalValue(s, false);
            float[] values = new float[signals.Count];
            txcp.ReadSignalValuesList(ref signals, ref values);
            return values;
        }

        // Runs body connected at 500 kBit/s to an ECU whose state file holds the given lines.
        void WithEcu(Action body, params string[] stateLines)
        {
            // The ECU's memory lives in this file and writes change it, so the test can check the
            // stored words after writing.
            Environment.SetEnvironmentVariable("TAPAS_ECU_STATE", WriteFile("ecu.txt", stateLines));
            var can = CanSingleton.Instance();
            can.CAN_Connection = new CAN(PCANBasic.PCAN_CHANNEL1, TPCANBaudrate.PCAN_BAUD_500K);
            try
            {
                body();
            }
            finally
            {
                can.CAN_Connection.vdDelete();
                // A fresh, unconnected CAN replaces the deleted one, so later tests in the process
                // do not inherit the connection.
                can.CAN_Connection = new CAN();
            }
        }

        [Fact]
        public void SignalsAreReadAndWrittenOverTxcp()
        {
            // Memory holds value * 100 as a signed big-endian word: 3000, -12.34, 0, 1.
            WithEcu(() =>
            {
                string state = Path.Combine(dir, "ecu.txt");
                var txcp = new TxcpReader();
                txcp.Initialize(Rte(), Map(), Log());
                var signals = new List<string> { "EngineSpeed", "CoolantTemp", "DoorOpen", "Lamp" };
                // Addresses follow from the ids: EngineSpeed (0) at 0x20001004, CoolantTemp (1) at
                // 0x20001014, DoorOpen (2) at 0x20001024 and Lamp (3) at 0x20001034. The word
                // 0x000493E0 is 300000, that is 3000 * 100.
                Assert.Equal(new[] { 3000f, -12.34f, 0f, 1f }, Read(txcp, signals));

                txcp.QuerySignalValue("DoorOpen", true, -7.5);
                txcp.QuerySignalValue("Lamp", true, 1.15);   // 114.99999... hundredths
                Assert.Equal(new[] { 3000f, -12.34f, -7.5f, 1.15f }, Read(txcp, signals));
                // -7.5 * 100 is -750, which is stored as the two's complement word FFFFFD12.
                Assert.Contains("mem 20001024 FFFFFD12", File.ReadAllText(state));
                // 0x73 is 115, so the written value is rounded to the nearest hundredth, not cut
                // down to 114.
                Assert.Contains("mem 20001034 00000073", File.ReadAllText(state));
            }, "baud 500", "mem 20001004 000493E0", "mem 20001014 FFFFFB2E", "mem 20001024 00000000", "mem 20001034 00000064");
        }

        [Fact]
        public void TheSignalsScreenReadsAfterTwoWritesTheValueTheEcuHolds()
        {
            WithEcu(() =>
            {
                using (var screen = new SignalsControl())
                {
                    TextBox Box(string name) => (TextBox)screen.Controls.Find(name, true)[0];
                    Box("txtRteFile").Text = Rte();
                    Box("txtMapFile").Text = Map();
                    Box("txtLogFile").Text = Log();
                    // The load handler is called directly once the three file boxes hold their
                    // paths.
                    screen.btnLoad_Click(null, null);
                    TreeView tree = UiDriver.All(screen).OfType<TreeView>().First();
                    TreeNode node = tree.Nodes.Find("CoolantTemp", true)[0];
                    node.Checked = true;
                    // The node is checked and selected before writing, as a user would do it.
                    tree.SelectedNode = node;
                    foreach (string value in new[] { "3.5", "4.25" })
                    {
                        Box("txtValue").Text = value;
                        screen.btnWrite_Click(null, null);
                    }
                    screen.btnRead_Click(null, null);
                    // The state file starts at FFFFFF06, which is -250 or -2.5. The read must
                    // therefore return the second written value, not the first one or the initial
                    // one.
                    Assert.Equal("CoolantTemp = 4.25", node.Text);
                }
            }, "baud 500", "mem 20001014 FFFFFF06");
        }
    }
}
