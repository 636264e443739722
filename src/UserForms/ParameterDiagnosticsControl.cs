/*
 * Shows the Parameters_svcu rows in an editable grid, writes a row's displayed value into ECU
 * memory at its hardware address, and reads every row's value back from memory. LoadData binds the
 * grid to the context's local cache. User edits mark the focused row, which is painted light coral
 * until a send unmarks it. The send and read paths both need a CAN connection or UART, and both
 * switch the shared CanSingleton to an extended session first. Display and raw values convert as
 * raw = (display - offset) / res and display = raw * res + offset.
 */
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TapasApp.DAL;


namespace TapasApp.UserForms
{
    public partial class ParameterDiagnosticsControl : UserControl
    {
        /// <summary>
        /// Static, so it is shared by every instance. It is set to true as soon as the load starts,
        /// and the load continuation sets it back to false on failure.
        /// </summary>
        public static bool kParameterDiagnosticInitialized = false;
        private DbEntities dbContext;
        private CanSingleton can = CanSingleton.Instance();
        /// <summary>
        /// True while LoadMemmoryData fills cells, so CellValueChanged does not mark rows the ECU
        /// read changed.
        /// </summary>
        private Boolean _readDataFromECU = false;
        /// <summary>
        /// Row handles of edited, unsent rows. Each edit adds one entry, so a handle can appear
        /// more than once.
        /// </summary>
        private List<int> _markedRows = new List<int>();

        public ParameterDiagnosticsControl()
        {
            InitializeComponent();
        }

        public void LoadData()
        {
            // Each call builds a new context, which the send and read paths then query.
            dbContext = new DbEntities();
            // The continuation runs on the captured UI synchronization context, so LoadData must
            // be called from the UI thread.
            dbContext.Parameters_svcu.LoadAsync().ContinueWith(loadTask =>
            {
                // A failed load is shown, and the screen loads again the next time it is shown.
                if (loadTask.IsFaulted)
                {
                    kParameterDiagnosticInitialized = false;
                    MessageBox.Show("Error: " + loadTask.Exception.InnerException.GetBaseException().Message);
                    return;
                }
                // The grid edits the context's tracked entities directly through this binding
                // list.
                grdcParameterDiagnostics.DataSource = dbContext.Parameters_svcu.Local.ToBindingList();
            }, TaskScheduler.FromCurrentSynchronizationContext());

            kParameterDiagnosticInitialized = true;
        }

        private void btnSendToECU_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // A CAN connection or UART mode is enough to proceed.
            if (can.CAN_Connection.vdIsEmpty() && !can.UART)
            {
                MessageBox.Show("Error: Connection is not established");
                return;
            }
            if (MessageBox.Show("Send to ECU?", "Confirmation", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            // The extended session is entered and then given 300 ms before memory is touched. The
            // sleep blocks the UI thread.
            can.SetPeriodicTesterCheckbox(true);
            if (can.sessionStatus != CanSingleton.SessionStatusEnum.ExtendedSession)
            {
                can.ExtendedSession();
                Thread.Sleep(300);
            }

            object colHwAdress = grdParameterDiagnostics.GetFocusedRowCellValue(gridColumnHwAddress);
            // An empty cell converts to 0.
            float val_disp = Convert.ToSingle(grdParameterDiagnostics.GetFocusedRowCellValue(gridColumnCurrentValue));
            String ParameterID = grdParameterDiagnostics.GetFocusedRowCellValue(gridColumnId).ToString();

            if (colHwAdress != null)
            {
                // Resolution and offset are read from the database, not from the grid, so unsaved
                // grid edits to them do not affect the conversion.
                var param = dbContext.Parameters_svcu.Where(x => x.id == ParameterID).AsNoTracking().FirstOrDefault();

                // An empty or zero resolution becomes 1 so the division below stays finite, and an
                // empty offset is 0. The row is loaded with AsNoTracking, so these changes are never
                // saved back to the database.
                if (string.IsNullOrEmpty(param.res) || float.Parse(param.res) == 0)
                {
                    param.res = "1";
                }
                if (string.IsNullOrEmpty(param.offset_))
                {
                    param.offset_ = "0";
                }

                uint rawValue;
                try
                {
                    // Example: display 25, offset -40, resolution 0.5 gives (25 + 40) / 0.5 = 130.
                    // Convert.ToUInt32 rounds a fractional result to the nearest integer.
                    rawValue = Convert.ToUInt32((val_disp - float.Parse(param.offset_)) / float.Parse(param.res));
                }
                catch (OverflowException)
                {
                    // Below the offset the raw value would be negative: nothing is sent and the
                    // row stays marked.
                    MessageBox.Show("Error: " + val_disp + " is out of the range of " + ParameterID);
                    return;
                }
                // The address cell text is passed unchanged to the memory write.
                can.WriteMemmoryByAddress(colHwAdress.ToString(), rawValue);
            }
            // The row is unmarked after a send, even when it has no address, however often it was edited.
            _markedRows.RemoveAll(handle => handle == grdParameterDiagnostics.FocusedRowHandle);
            grdParameterDiagnostics.RefreshRow(grdParameterDiagnostics.FocusedRowHandle);
        }

        private void grdParameterDiagnostics_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Runs for every cell, so a marked row is coloured across all its columns.
            if (_markedRows.Contains(e.RowHandle)) {
                e.Appearance.BackColor = Color.LightCoral;
            }
        }

        private void grdParameterDiagnostics_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (!_readDataFromECU)
            {
                // Marks the focused row, which is the row being edited.
                _markedRows.Add(grdParameterDiagnostics.FocusedRowHandle);
                grdParameterDiagnostics.RefreshRow(grdParameterDiagnostics.FocusedRowHandle);
            }
        }

        public void LoadMemmoryData()
        {
            if (can.CAN_Connection.vdIsEmpty() && !can.UART)
            {
                MessageBox.Show("Error: Connection is not established");
                can.SetStatusText("");
                return;
            }

            can.SetPeriodicTesterCheckbox(true);
            if (can.sessionStatus != CanSingleton.SessionStatusEnum.ExtendedSession)
            {
                can.ExtendedSession();
                Thread.Sleep(300);
            }

            _readDataFromECU = true;
            // The flag is cleared before the loop. Once it turns true during reading, the
            // remaining rows are skipped but still iterated.
            can.nrcShowError = false;
            for (int i = 0; i < grdParameterDiagnostics.DataRowCount; i++)
            {
                object colHexAdress = grdParameterDiagnostics.GetRowCellValue(i, gridColumnHwAddress);
                String ParameterID = grdParameterDiagnostics.GetRowCellValue(i, gridColumnId).ToString();
                // This is a tracked query, unlike the AsNoTracking lookup in the send path.
                var param = dbContext.Parameters_svcu.Where(x => x.id == ParameterID).FirstOrDefault();

                if ((colHexAdress != null) && !can.nrcShowError)
                {
                    uint? rawValue = can.ReadMemmoryByAddress(colHexAdress.ToString(), false);
                    // This is the inverse of the write path: 130 * 0.5 + (-40) = 25, an empty resolution
                    // counting as 1 and an empty offset as 0. A null read makes the whole expression
                    // null, so the cell is cleared.
                    grdParameterDiagnostics.SetRowCellValue(i, gridColumnCurrentValue, rawValue * float.Parse(string.IsNullOrEmpty(param.res) ? "1" : param.res) + float.Parse(string.IsNullOrEmpty(param.offset_) ? "0" : param.offset_));
                }
            }
            _readDataFromECU = false;
        }

        private void grdParameterDiagnostics_CustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null)
                return;
            try
            {
                if (e.Column == gridColumnId)
                {
                    object val1 = view.GetListSourceRowCellValue(e.ListSourceRowIndex1, gridColumnId);
                    object val2 = view.GetListSourceRowCellValue(e.ListSourceRowIndex2, gridColumnId);

                    // Ids compare by their first run of digits, so "P3" sorts before "P12", unlike
                    // a string compare. An id with no digits makes Int32.Parse throw.
                    int num1 = Int32.Parse(Regex.Match(val1.ToString(), @"\d+").Value);
                    int num2 = Int32.Parse(Regex.Match(val2.ToString(), @"\d+").Value);

                    e.Handled = true;
                    e.Result = Comparer.Default.Compare(num1, num2);
                    return;
                }
            }
            catch (Exception)
            {
                // Returning without setting Handled leaves the pair to the grid's default
                // comparison.
                return;
            }
        }

        private void grdcParameterDiagnostics_Click(object sender, EventArgs e)
        {

        }

        private void groupControl1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
