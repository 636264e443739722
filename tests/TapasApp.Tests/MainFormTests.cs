/*
 * Drives the main window through UiDriver as a user would, each test on its own database copy from
 * TestDatabase. Screen finds a screen control anywhere in the form's tree. BoundGrid opens that
 * screen's tab and waits for its rows. Column reads one field in the order the grid currently
 * shows its rows, so sorting and renumbering can be checked. Tests show the form, then click, type
 * and answer dialogs, and finally reopen the database with DbEntities to check what Save wrote.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using TapasApp.DAL;
using TapasApp.UserForms;
using Xunit;

namespace TapasApp.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Searches depth first, each parent before its children, and returns the first control of
        /// type T; First throws if there is none.
        /// </summary>
        private static T Screen<T>(Control form) => UiDriver.All(form).OfType<T>().First();

        // The screen's tab is shown, as the user opens it, and its grid bound.
        private static GridControl BoundGrid(Control screen)
        {
            ((TabControl)screen.Parent.Parent).SelectedTab = (TabPage)screen.Parent;
            GridControl grid = UiDriver.Grid(screen);
            // The screen sits directly on a TabPage inside a TabControl. The wait ends once
            // loading has put an IBindingList behind the grid, or fails after UiDriver's default
            // ten seconds.
            UiDriver.WaitFor(() => grid.DataSource is IBindingList);
            return grid;
        }

        /// <summary>
        /// Rows are read by visible index from 0 to DataRowCount - 1, so the array follows the
        /// current sort. The column is picked by field name, not by caption.
        /// </summary>
        private static object[] Column(GridControl grid, string field) =>
            Enumerable.Range(0, grid.View.DataRowCount).Select(i => grid.View.GetRowCellValue(i, grid.View.Columns.First(c => c.FieldName == field))).ToArray();

        [Fact]
        public void StartOpensTheMainWindowWithItsScreensAndMergedRibbon()
        {
            using (new TestDatabase())
            using (var form = new MainForm())
            {
                form.Show();
                // Showing the form registers it with the CAN singleton, which the status text
                // check below relies on.
                Assert.Same(form, CanSingleton.Instance().mainForm);
                var tabs = Screen<TabControl>(form);
                Assert.Equal(6, tabs.TabPages.Count);
                // Ribbon pages are found by searching the ribbon's whole control tree for TabPages
                // and are compared by their captions.
                var pages = UiDriver.All(form.RibbonControl1).OfType<TabPage>().Select(p => p.Text).ToList();
                Assert.Contains("Diagnostics", pages);
                Assert.Contains("Memory configuration", pages);

                // The diagnostics screens load their rows the first time they are shown.
                tabs.SelectedIndex = 3;
                // Selecting index 3, the DTC diagnostics tab, must set this static flag. It stays
                // set for the rest of the process, so the next test clears it first.
                Assert.True(DtcDiagnosticsControl_svcu.kDtcDiagnosticInitialized);
                CanSingleton.Instance().SetStatusText("status from the CAN layer");
                // Text set through the CAN layer's singleton must come out as the main form's
                // status text.
                Assert.Equal("status from the CAN layer", form.StatusText);
            }
        }

        [Fact]
        public void AScreenWhoseRowsCannotBeLoadedSaysSo()
        {
            // The flag is static, so an earlier run of the first test would leave it true and hide
            // whether this test sets it.
            DtcDiagnosticsControl_svcu.kDtcDiagnosticInitialized = false;
            using (new TestDatabase())
            {
                using (var ctx = new DbEntities())
                    ctx.Database.ExecuteSqlCommand("DROP TABLE Dtc_svcu; DROP TABLE Parameters_svcu");
                using (var form = new MainForm())
                {
                    // Two boxes are expected on Show, one per failing screen. The wait below ends
                    // only once the last answered box names the Parameters table.
                    UiDriver.AnswerNextMessageBox(DialogResult.OK, 2);
                    form.Show();
                    UiDriver.WaitFor(() => (UiDriver.LastMessage ?? "").Contains("no such table: Parameters_svcu"));
                    // A failed load leaves both grids without bound rows.
                    Assert.False(UiDriver.Grid(Screen<DtcControl_svcu>(form)).DataSource is IBindingList);
                    Assert.False(UiDriver.Grid(Screen<ParameterConfigurationControl_svcu>(form)).DataSource is IBindingList);

                    // Opening the diagnostics tab tries its load now, and that load fails with a
                    // third box naming the DTC table.
                    UiDriver.AnswerNextMessageBox(DialogResult.OK);
                    Screen<TabControl>(form).SelectedIndex = 3;   // DTC diagnostics
                    UiDriver.WaitFor(() => UiDriver.LastMessage.Contains("no such table: Dtc_svcu"));
                    Assert.False(DtcDiagnosticsControl_svcu.kDtcDiagnosticInitialized);   // tried again when next shown
                }
            }
        }

        [Fact]
        public void DtcConfigurationAddsSortsDeletesAndSaves()
        {
            using (new TestDatabase())
            {
                using (var ctx = new DbEntities())
                {
                    // The ids are seeded out of numeric order so that the sort below is tested.
                    foreach (var id in new[] { "DTC0", "DTC10", "DTC9" })
                        ctx.Dtc_svcu.Add(new Dtc_svcu { id = id, name = "N" + id });
                    ctx.SaveChanges();
                }
                using (var form = new MainForm())
                {
                    form.Show();
                    GridControl grid = BoundGrid(Screen<DtcControl_svcu>(form));

                    UiDriver.ClickHeader(grid, "DTC ID");
                    // Sorting on the number after the prefix gives DTC0, DTC9, DTC10; plain string
                    // order would have put DTC10 before DTC9.
                    Assert.Equal(new object[] { "DTC0", "DTC9", "DTC10" }, Column(grid, "id"));

                    // After a ribbon command's dialog (Import, then Cancel) the focus is not in the grid. A
                    // click on a row header focuses the grid and that row alone: Delete asks, then removes
                    // it; the ids are renumbered in row order.
                    UiDriver.AnswerNextMessageBox(DialogResult.Cancel);
                    UiDriver.ClickRibbonItem(form, "Import");
                    UiDriver.ClickRowHeader(grid, 1);   // DTC9
                    UiDriver.AnswerNextMessageBox(DialogResult.Yes);
                    UiDriver.PressKey(form, Keys.Delete);
                    Assert.Equal("Delete row?", UiDriver.LastMessage);
                    // Row 1 (DTC9) is gone and DTC10 is renumbered to DTC1. Its name NDTC10 stays,
                    // as the final check on names shows.
                    Assert.Equal(new object[] { "DTC0", "DTC1" }, Column(grid, "id"));

                    // The next id follows the highest number, wherever the sort puts it.
                    UiDriver.ClickHeader(grid, "DTC ID");   // descending: DTC0 is the last row
                    UiDriver.AddRow(grid, ("Name", "Overheat"), ("Fault Severity", "FaultLevel2"));
                    // In descending order the grid shows DTC1, then DTC0. The added row is
                    // appended at index 2 and gets the highest number plus one, DTC2.
                    Assert.Equal("DTC2", Column(grid, "id")[2]);

                    // Nothing reaches the database until Save; the context below reads the file
                    // fresh.
                    UiDriver.ClickRibbonItem(form, "Save");
                }
                using (var ctx = new DbEntities())
                {
                    // Ordering by id here is plain string order, which matches the numeric order
                    // for DTC0 to DTC2.
                    var rows = ctx.Dtc_svcu.OrderBy(d => d.id).ToList();
                    Assert.Equal(new[] { "DTC0", "DTC1", "DTC2" }, rows.Select(d => d.id));
                    Assert.Equal(new[] { "NDTC0", "NDTC10", "Overheat" }, rows.Select(d => d.name));
                    Assert.Equal("FaultLevel2", rows[2].severity);
                }
            }
        }

        [Fact]
        public void ParameterConfigurationCleansNamesRefusesDuplicatesAndRenumbers()
        {
            using (new TestDatabase())
            {
                using (var form = new MainForm())
                {
                    form.Show();
                    var screen = Screen<ParameterConfigurationControl_svcu>(form);
                    GridControl grid = BoundGrid(screen);

                    UiDriver.AddRow(grid, ("Name", "max temp-1"), ("Resolution", "0.5"));
                    UiDriver.AddRow(grid, ("Name", "speed"));
                    // Names are cleaned to upper case with the space and hyphen dropped, so "max
                    // temp-1" becomes "MAXTEMP1".
                    Assert.Equal(new object[] { "MAXTEMP1", "SPEED" }, Column(grid, "name"));
                    Assert.Equal(new object[] { "ID0", "ID1" }, Column(grid, "id"));
                    // Ids count up from ID0, and each address is 4 above the one before, starting
                    // at 0xF0204008.
                    Assert.Equal(new object[] { "0xF0204008", "0xF020400C" }, Column(grid, "address"));

                    // A cleaned name that already exists keeps the row from being committed.
                    UiDriver.AddRow(grid, ("Name", "Speed"));
                    // "Speed" cleans to SPEED, which already exists, so the count stays at 2.
                    // Escape then discards the pending row so it cannot be committed later.
                    Assert.Equal(2, grid.View.DataRowCount);
                    UiDriver.PressKey(form, Keys.Escape);

                    // Names sorted descending put ID0 last; the new row follows the highest id and address.
                    UiDriver.ClickHeader(grid, "Name");
                    // Two clicks sort ascending, then descending, so SPEED (ID1) comes first and
                    // MAXTEMP1 (ID0) second.
                    UiDriver.ClickHeader(grid, "Name");
                    UiDriver.AddRow(grid, ("Name", "rpm"));
                    Assert.Equal(new object[] { "ID1", "ID0", "ID2" }, Column(grid, "id"));
                    // The highest address so far is 0xF020400C, so the new row gets the next step
                    // of 4.
                    Assert.Equal("0xF0204010", Column(grid, "address")[2]);

                    // Clicking a cell of row 0 focuses the grid on SPEED, so Delete removes that
                    // row once the Yes answer is given.
                    UiDriver.ClickButtonCell(grid, 0, "Name");   // SPEED
                    UiDriver.AnswerNextMessageBox(DialogResult.Yes);
                    UiDriver.PressKey(form, Keys.Delete);
                    UiDriver.ClickRibbonItem(form, "Save");
                }
                using (var ctx = new DbEntities())
                {
                    var rows = ctx.Parameters_svcu.OrderBy(p => p.id).ToList();
                    // After SPEED is deleted, RPM is renumbered from ID2 at 0xF0204010 to ID1 at
                    // 0xF020400C, so ids and addresses stay consecutive.
                    Assert.Equal(new[] { "ID0", "0xF0204008", "MAXTEMP1", "ID1", "0xF020400C", "RPM" }, rows.SelectMany(r => new[] { r.id, r.address, r.name }));
                }
            }
        }
    }
}
