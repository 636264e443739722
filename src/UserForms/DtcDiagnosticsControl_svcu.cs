/*
 * A user control that lists DTC records from the database in a grid and, on request, writes the
 * counts and severities read from the connected unit into that grid. LoadData creates the database
 * context and binds its local collection once loading finishes. LoadMemmoryData and
 * ClearDiagnosticsInformation each check the CAN or UART connection and enter an extended session
 * if needed before reading or clearing. The row style handler colours each row from the severity
 * cell that LoadMemmoryData writes. LoadMemmoryData uses the context and rows that LoadData sets
 * up, so LoadData must run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Nodes;
using TapasApp.DAL;
using TapasApp.Helpers;

namespace TapasApp.UserForms
{
    public partial class DtcDiagnosticsControl_svcu : UserControl
    {
        /// <summary>
        /// Static, so shared by every instance; it is set when a load starts and reset only when
        /// that load fails.
        /// </summary>
        public static Boolean kDtcDiagnosticInitialized = false;
        private CanSingleton can = CanSingleton.Instance();
        private DbEntities dbContext = null;
        private List<int> _markedRows = new List<int>();

        public DtcDiagnosticsControl_svcu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the context on every call, so earlier bindings and tracked edits are dropped.
        /// The continuation is scheduled on the calling thread's synchronization context, which
        /// lets it touch the grid; calling this from a thread without one makes
        /// FromCurrentSynchronizationContext throw.
        /// </summary>
        public void LoadData()
        {
            this.dbContext = new DbEntities();

            // Load data async
            this.dbContext.Dtc_svcu.LoadAsync().ContinueWith(loadTask =>
            {
                // A failed load is shown, and the screen loads again the next time it is shown.
                if (loadTask.IsFaulted)
                {
                    DtcDiagnosticsControl_svcu.kDtcDiagnosticInitialized = false;
                    MessageBox.Show("Error: " + loadTask.Exception.InnerException.GetBaseException().Message);
                    return;
                }
                // Bind data to control when loading complete
               
                this.grdcDtcConfiguration_svcu.DataSource = this.dbContext.Dtc_svcu.Local.ToBindingList();

            }, TaskScheduler.FromCurrentSynchronizationContext());

            // Runs as soon as the load is started, so the flag is already true while the query is
            // still running.
            DtcDiagnosticsControl_svcu.kDtcDiagnosticInitialized = true;
        }

        /// <summary>
        /// Only a column bound to the field "Address" gets this ordering. For that column, the
        /// first run of digits in each row's ID cell is compared as a number, so "P3" sorts before
        /// "P12". A null cell or an ID without digits throws, the catch swallows it, and the
        /// default order is kept for that pair.
        /// </summary>
        private void grdDtcConfiguration_svcu_CustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view == null) return;

            try
            {
                if (e.Column.FieldName == "Address")
                {
                    object value1 = view.GetListSourceRowCellValue(e.ListSourceRowIndex1, gridColumnID);
                    object value2 = view.GetListSourceRowCellValue(e.ListSourceRowIndex2, gridColumnID);
                    int intValue1 = int.Parse(Regex.Match(value1.ToString(), @"\d+").Value);
                    int intValue2 = int.Parse(Regex.Match(value2.ToString(), @"\d+").Value);
                    e.Result = System.Collections.Comparer.Default.Compare(intValue1, intValue2);
                    e.Handled = true;
                }
            }
            catch (Exception)
            {

            }
        }

        public void LoadMemmoryData()
        {
            // Without a CAN connection or UART mode, nothing is read and the status text is
            // cleared.
            if (can.CAN_Connection.vdIsEmpty() && !can.UART)
            {
                MessageBox.Show("Error: Connection is not established");
                can.SetStatusText("");
                return;
            }

            can.SetPeriodicTesterCheckbox(true);

            // The unit is switched to an extended session first, with a 300 ms pause before the
            // read; this blocks the calling thread.
            if (can.sessionStatus != CanSingleton.SessionStatusEnum.ExtendedSession)
            {
                can.ExtendedSession();
                Thread.Sleep(300);
            }

            // A null table leaves the grid unchanged.
            DataTable DtcDiagnosticsData = can.ReadDiagnosticsInformation();

            if (DtcDiagnosticsData != null)
            {
                for (int i = 0; i < this.grdDtcConfiguration_svcu.DataRowCount; i++)
                {
                    object DtcID= this.grdDtcConfiguration_svcu.GetRowCellValue(i, gridColumnID);
                    // The stored limit: the cell shows the unit's count once a read has written it.
                    string DtcIDText = Convert.ToString(DtcID);
                    object DtcErrorCountLimit = dbContext.Dtc_svcu.Where(x => x.id == DtcIDText).AsNoTracking().Select(x => x.count_limit).FirstOrDefault();

                    Int32 index = -1;
                    // Every non-digit is removed, so "A1B2" gives 12. When no digits remain or the
                    // number overflows, TryParse sets index to 0, so the check below passes and
                    // the row is looked up as ID 0.
                    Int32.TryParse(Regex.Replace(DtcID.ToString(), @"[^0-9]+", string.Empty), out index);

                    if (index >= 0)
                    {

                        // The DataTable filter becomes, for example, "ID = 12"; only the first
                        // matching row is used.
                        DataRow DtcRow = DtcDiagnosticsData.Select(string.Format("{0} = {1}", "ID", index)).FirstOrDefault();

                        if (DtcRow != null)
                        {
                            // From here on the cell shows the count read from the unit.
                            this.grdDtcConfiguration_svcu.SetRowCellValue(i, this.gridColumnErrorCountLimit, DtcRow["ErrorCount"].ToString());

                            // When no limit is stored, the severity is left as it was.
                            if (DtcErrorCountLimit != null)
                            {
                                int? DtcErrorCountLimitInt = Helpers.Helpers.ToNullableInt(DtcErrorCountLimit.ToString());
                                int? DtcErrorCountEcuInt = Helpers.Helpers.ToNullableInt(DtcRow["ErrorCount"].ToString());

                                if (DtcErrorCountEcuInt != null && DtcErrorCountLimitInt != null)
                                {
                                    // With a stored limit of 5, a count of 7 takes the unit's
                                    // severity, while a count of 3 gives NoError.
                                    if (DtcErrorCountEcuInt >= DtcErrorCountLimitInt)
                                    {
                                        this.grdDtcConfiguration_svcu.SetRowCellValue(i, this.gridColumnFaultSeverity, DtcRow["Severity"].ToString());
                                    }
                                    else
                                    {
                                        this.grdDtcConfiguration_svcu.SetRowCellValue(i, this.gridColumnFaultSeverity, "NoError");
                                    }

                                }
                                else
                                {
                                    // A limit or count that does not parse as an integer counts as
                                    // no error.
                                    this.grdDtcConfiguration_svcu.SetRowCellValue(i, this.gridColumnFaultSeverity, "NoError");
                                }
                            }


                        }
                        else
                        {
                            // An ID the unit did not report is shown as NoError.
                            this.grdDtcConfiguration_svcu.SetRowCellValue(i, this.gridColumnFaultSeverity, "NoError");
                        }

                        // Redraws the row so the row style handler recolours it from the new
                        // severity.
                        this.grdDtcConfiguration_svcu.RefreshRow(i);
                    }
                }

            }

        }

        /// <summary>
        /// Uses the same connection check and session switch as LoadMemmoryData, then clears the
        /// codes on the unit. The grid is not reloaded, and the success message appears as soon as
        /// the call returns.
        /// </summary>
        public void ClearDiagnosticsInformation()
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
            can.ClearDiagnosticsInformation();

            MessageBox.Show("Data cleared successfully", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        private void grdDtcConfiguration_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
        }

        /// <summary>
        /// Colours a row from its severity cell. A value that is not one of the four listed, or
        /// null, leaves the default appearance.
        /// </summary>
        private void grdDtcConfiguration_svcu_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            // Negative handles, such as the auto-filter row, have no data row and are skipped.
            if (e.RowHandle >= 0)
            {
                String _severity = (string)(view.GetRowCellValue(e.RowHandle, gridColumnFaultSeverity));

                switch (_severity)
                {
                    case "NoError":
                        e.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml("#ffffff");
                        break;
                    case "Warning":
                        e.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml("#F6C342");
                        break;
                    case "FaultLevel1":
                        e.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml("#F79232");
                        break;
                    case "FaultLevel2":
                        e.Appearance.BackColor = System.Drawing.ColorTranslator.FromHtml("#D04437");
                        break;
                }
            }
        }
    }
}
