/*
 * A user control that edits DTC configuration rows in a grid bound to an Entity Framework context.
 * The constructor fills the severity choices and calls LoadData, which replaces the context, loads
 * the table asynchronously and binds its local collection on the UI thread. SaveData commits
 * through that same context, so edits made in the grid are tracked there. Grid handlers give new
 * rows the next ID, renumber IDs after a delete, and sort the ID column by its numeric part.
 */
using System;
using System.Data.Entity;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TapasApp.DAL;
using TapasApp.Helpers;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace TapasApp.UserForms
{
    public partial class DtcControl_svcu : UserControl
    {
        /// <summary>
        /// Replaced on each LoadData and disposed in Dispose; the grid binds to its Local
        /// collection.
        /// </summary>
        private DbEntities dbContext;
        public DtcControl_svcu()
        {
            InitializeComponent();
            // These four strings are the values offered in the Fault Severity column's editor.
            this.repositoryItemComboBoxFaultSeverity.Items.Add("NoError");
            this.repositoryItemComboBoxFaultSeverity.Items.Add("Warning");
            this.repositoryItemComboBoxFaultSeverity.Items.Add("FaultLevel1");
            this.repositoryItemComboBoxFaultSeverity.Items.Add("FaultLevel2");
            LoadData();
        }

        public void LoadData()
        {
            // The old context is disposed right away, but the grid keeps the old binding list
            // until the continuation rebinds it.
            dbContext?.Dispose();
            dbContext = new DbEntities();
            // The continuation runs on the synchronization context captured here, so LoadData must
            // be called from the UI thread. On failure, only the base exception's message is shown
            // and the grid is not rebound.
            dbContext.Dtc_svcu.LoadAsync().ContinueWith(loadTask =>
            {
                if (loadTask.IsFaulted)
                {
                    MessageBox.Show("Error: " + loadTask.Exception.InnerException.GetBaseException().Message);
                    return;
                }
                grdcDtcConfiguration_svcu.DataSource = dbContext.Dtc_svcu.Local.ToBindingList();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void SaveData()
        {
            dbContext.SaveChanges();
        }

        public void RenderRibbon()
        {
            // The top parent must be a MainForm; this control's own ribbon is hidden and appears
            // only through this merge.
            var parent = (MainForm)Helpers.Helpers.GetParentControl(this);
            parent.RibbonControl1.MergeRibbon(this.ribbonControl1);
        }

        private void grdcDtcConfiguration_svcu_ProcessGridKey(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                DialogResult dialog = MessageBox.Show("Delete row?", "Confirmation", MessageBoxButtons.YesNo);
                if(dialog == DialogResult.Yes)
                {
                    // Rows are removed and the key is marked handled only when the user answers
                    // Yes.
                    grdDtcConfiguration_svcu.DeleteSelectedRows();
                    e.Handled = true;
                    ResetCounters();
                }                    
            }
        }

        // Iterate the rows and renumber the DTC ID column in the correct order.
        public void ResetCounters()
        {
            // Works by row handle, so it follows the grid's current sort and filter. Deleting DTC1
            // from DTC0, DTC1, DTC2 leaves DTC0, DTC1.
            for (int i = 0; i < grdDtcConfiguration_svcu.DataRowCount; i++)
            {
                grdDtcConfiguration_svcu.SetRowCellValue(i, gridColumnDTCID, "DTC" + i);
            }
        }

        /// <summary>
        /// Only IDs that contain a digit count. All digits are joined, so "D1X2" reads as 12.
        /// </summary>
        private void grdDtcConfiguration_svcu_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            // The highest DTC ID of all rows, whatever the grid's sort or filter puts last.
            object addr = dbContext.Dtc_svcu.Local.Where(d => d.id != null && Regex.IsMatch(d.id, "[0-9]"))
                .OrderBy(d => int.Parse(Regex.Replace(d.id, "[^0-9]+", string.Empty))).Select(d => d.id).LastOrDefault();

            // Used when no existing ID contains a digit.
            string newAddr = "DTC0";

            // Store the Sequence Number of the newly added row in the DTC ID column.
            if (addr != null)
            {
                // Number of current row
                int addrVal = int.Parse(Regex.Replace(addr.ToString(), "[^0-9]+", string.Empty));
                // The highest row "DTC7" gives "DTC8". An empty grid starts at "DTC0".
                newAddr = "DTC" + (addrVal + 1);
            }

            (sender as GridView).SetRowCellValue(e.RowHandle, gridColumnDTCID, newAddr);
        }

        private void grdDtcConfiguration_svcu_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null)
            {
                return;
            }

            try
            {
                // Handle CustomColumnSort event to sort DTC IDs by their numeric part
                if (e.Column == gridColumnDTCID)
                {
                    object val1 = view.GetListSourceRowCellValue(e.ListSourceRowIndex1, gridColumnDTCID);
                    object val2 = view.GetListSourceRowCellValue(e.ListSourceRowIndex2, gridColumnDTCID);
                    // This takes the first run of digits, so DTC2 sorts before DTC12, unlike plain
                    // text order. A null or digitless ID throws before e.Handled is set, and the
                    // empty catch leaves that pair to the default comparison.
                    int addr1 = int.Parse(Regex.Match(val1.ToString(), @"\d+").Value);
                    int addr2 = int.Parse(Regex.Match(val2.ToString(), @"\d+").Value);
                    e.Handled = true;
                    e.Result = Comparer.Default.Compare(addr1, addr2);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
