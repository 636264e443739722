/*
 * Imports a generated configuration workbook through ExcelHelper, exports it and imports the
 * export again, comparing the stored rows of eight tables each time. xUnit builds a new instance
 * per test, so each test gets its own TestDatabase and temp directory. Import also writes the
 * static CAN and XCP ids, which Dispose puts back to 0x7E0/0x7E8 and 0x2A0/0x1A0/0x2A1/0x1A1 so
 * later tests start from those values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using TapasApp.DAL;
using TapasApp.Helpers;
using Xunit;

namespace TapasApp.Tests
{
    // Import and export of the configuration workbook through ExcelHelper, as the main window calls it.
    public class ExcelTests : IDisposable
    {
        readonly TestDatabase db = new TestDatabase();
        readonly string dir = Path.Combine(Path.GetTempPath(), "excel-" + Guid.NewGuid().ToString("N"));

        public ExcelTests() { Directory.CreateDirectory(dir); }

        public void Dispose()
        {
            CanSingleton.u32TransmitID_DIAG_APP = 0x7E0; CanSingleton.u32ReceiveID_DIAG_APP = 0x7E8;
            TxcpReader.kTxIdRequest = 0x2A0; TxcpReader.kRxIdResponse = 0x1A0;
            TxcpReader.kTxIdHeartBeat = 0x2A1; TxcpReader.kRxIdHeartBeat = 0x1A1;
            db.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Header row shared by the Dout, Din, Pin and Ain sheets; Pout adds its PWM columns.
        /// </summary>
        static readonly string[] Io = { "Pin Number", "ID", "Level", "Application Name" };

        // A workbook with the eight sheets: several rows a sheet, pin 1 given twice, DTC rows from row 6 on,
        // hex ids on the CAN sheet.
        string FullWorkbook() => Workbook("in.xlsx", wb =>
        {
            // Pin 1 appears twice, and only the later row, DO1b, is expected to be kept.
            Sheet(wb, "Dout", Io, new[] { "1", "DO1", "High", "AppA" }, new[] { "2", "DO2", "Low", "AppA" },
                new[] { "1", "DO1b", "Low", "AppB" });
            Sheet(wb, "Din", Io, new[] { "3", "DI3", "High", "AppA" }, new[] { "4", "DI4", "Low", "AppB" });
            Sheet(wb, "Pout", Io.Concat(new[] { "PWM Frequency", "PWM Duty Cycle" }).ToArray(),
                new[] { "5", "PO5", "High", "AppA", "1000", "50" }, new[] { "6", "PO6", "Low", "AppB", "200", "25" });
            Sheet(wb, "Pin", Io, new[] { "7", "PI7", "High", "AppA" }, new[] { "8", "PI8", "Low", "AppB" });
            Sheet(wb, "Ain", Io, new[] { "9", "AI9", "High", "AppA" }, new[] { "10", "AI10", "Low", "AppB" });
            // The workbook's Rx columns become the program's transmit ids and its Tx columns the
            // receive ids: 18DA10F1 under Diag Rx ID ends up in u32TransmitID_DIAG_APP, and 3A0
            // under XCP Rx ID in kTxIdRequest. The Body row fills only three cells, so its other
            // fields stay empty or 0.
            Sheet(wb, "CAN", new[] { "Name", "Rx ID", "Tx ID", "Diag Rx ID", "Diag Tx ID", "XCP CAN Channel",
                    "XCP Rx ID", "XCP Tx ID", "XCP Heartbeat Rx ID", "XCP Heartbeat Tx ID", "Row Nr" },
                new[] { "Diag", "100", "101", "18DA10F1", "18DAF110", "0", "3A0", "3B0", "3A1", "3B1", "1" },
                new[] { "Body", "200", "201" });
            Sheet(wb, "Parameters", new[] { "Memory Address", "Parameter ID", "Name", "Default Value", "Resolution", "Offset" },
                new[] { "0x1000", "ID1", "Speed", "10", "1", "0" }, new[] { "0x1004", "ID2", "Torque", "5", "2", "-1" });
            // A title in row 1 and four empty rows put the DTC header in row 6, with data from row
            // 7.
            Sheet(wb, "DTCs", new[] { "DTCs" }, new string[0], new string[0], new string[0], new string[0],
                new[] { "DTC ID", "Name", "Fault Severity", "Reset Time", "Error Count Limit" },
                new[] { "DTC1", "OverTemp", "Warning", "10", "3" }, new[] { "DTC2", "UnderVolt", "FaultLevel1", "20", "5" });
        });

        string Workbook(string name, Action<XLWorkbook> fill)
        {
            var path = Path.Combine(dir, name);
            using (var wb = new XLWorkbook())
            {
                fill(wb);
                wb.SaveAs(path);
            }
            return path;
        }

        /// <summary>
        /// Cells are 1-based, so rows[0] lands in row 1; every value is written as a string.
        /// </summary>
        static void Sheet(XLWorkbook wb, string name, params string[][] rows)
        {
            var ws = wb.AddWorksheet(name);
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    ws.Cell(r + 1, c + 1).SetValue(rows[r][c]);
        }

        // Every stored row of the eight imported tables as "Type:field|field|...", keys left out.
        static List<string> Stored()
        {
            // Properties ending in "ID", such as CanID, are left out so rows with new keys still
            // compare equal; the comparison is case-sensitive, so lowercase "id" fields stay in.
            // Sorting removes any dependence on store order.
            using (var ctx = new DbEntities())
                return new IEnumerable<object>[] { ctx.Dout_svcu, ctx.Din_svcu, ctx.Pout_svcu, ctx.Pin_svcu,
                        ctx.Ain_svcu, ctx.Can_svcu, ctx.Parameters_svcu, ctx.Dtc_svcu }
                    .SelectMany(set => set.ToList().Select(r => r.GetType().Name + ":" + string.Join("|",
                        r.GetType().GetProperties().Where(p => !p.Name.EndsWith("ID")).Select(p => p.GetValue(r)))))
                    .OrderBy(s => s).ToList();
        }

        [Fact]
        public void ExportedWorkbookImportsToTheSameRows()
        {
            new ExcelHelper().ParseExcel(FullWorkbook());
            var imported = Stored();
            // 16 is two rows for each of the eight sheets, with Dout's repeated pin 1 counted
            // once.
            Assert.Equal(16, imported.Count);

            var exported = Path.Combine(dir, "out.xlsx");
            new ExcelHelper().ExportConfiguration_svcu(exported);
            using (var wb = new XLWorkbook(exported))
            {
                Assert.Equal("Pin Number", wb.Worksheet("Dout").Cell(1, 1).GetString());
                var dtcs = wb.Worksheet("DTCs");
                Assert.Equal("DTC ID", dtcs.Cell(6, 1).GetString());
                Assert.Equal(new[] { "DTC1", "DTC2" }, new[] { dtcs.Cell(7, 1).GetString(), dtcs.Cell(8, 1).GetString() }.OrderBy(s => s));
                // The export keeps the same layout: header in row 6, the two DTCs in rows 7–8, and
                // row 9 empty.
                Assert.True(dtcs.Cell(9, 1).IsEmpty());
            }

            new ExcelHelper().ParseExcel(exported);
            // Equal rows after a second import show that the import replaced each table instead of
            // adding to it, which would have doubled the counts.
            Assert.Equal(imported, Stored());
        }

        [Fact]
        public void ImportSkipsHeaderRowsKeepsTheLastOfARepeatedPinAndReadsCanIdsAsHex()
        {
            new ExcelHelper().ParseExcel(FullWorkbook());

            using (var ctx = new DbEntities())
            {
                Assert.Equal(new[] { "1:DO1b:Low:AppB", "2:DO2:Low:AppA" },
                    ctx.Dout_svcu.ToList().Select(d => d.num + ":" + d.id + ":" + d.level + ":" + d.app_name).OrderBy(s => s));
                Assert.Equal(new[] { "DTC1", "DTC2" }, ctx.Dtc_svcu.Select(d => d.id).OrderBy(s => s));
                var can = ctx.Can_svcu.OrderBy(c => c.CanID).ToList();
                Assert.Equal(new[] { "Diag", "Body" }, can.Select(c => c.name));
                // The Body row had no Row Nr cell and is stored with 0.
                Assert.Equal(new long?[] { 1, 0 }, can.Select(c => c.Row_NR));
                Assert.Equal(new[] { "18DA10F1", "" }, can.Select(c => c.diag_rx_id));
            }
            Assert.Equal(0x18DA10F1u, CanSingleton.u32TransmitID_DIAG_APP);
            Assert.Equal(0x18DAF110u, CanSingleton.u32ReceiveID_DIAG_APP);
            Assert.Equal(new uint[] { 0x3A0, 0x3B0, 0x3A1, 0x3B1 }, new[] { TxcpReader.kTxIdRequest,
                TxcpReader.kRxIdResponse, TxcpReader.kTxIdHeartBeat, TxcpReader.kRxIdHeartBeat });
        }

        [Fact]
        public void WorkbookLackingSheetsLeavesThoseTablesAlone()
        {
            new ExcelHelper().ParseExcel(FullWorkbook());
            var before = Stored();

            // The second workbook has only a Din sheet, so only Din_svcu is replaced; the other
            // tables and the CAN ids must keep what the full import stored.
            new ExcelHelper().ParseExcel(Workbook("din.xlsx", wb =>
                Sheet(wb, "Din", Io, new[] { "11", "DI11", "Low", "AppC" })));

            var after = Stored();
            Assert.Equal(before.Where(s => !s.StartsWith("Din_svcu:")), after.Where(s => !s.StartsWith("Din_svcu:")));
            Assert.Equal(new[] { "Din_svcu:11|DI11|Low|AppC" }, after.Where(s => s.StartsWith("Din_svcu:")));
            Assert.Equal(0x18DA10F1u, CanSingleton.u32TransmitID_DIAG_APP);
        }
    }
}
