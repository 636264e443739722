/*
 * Shows the rows of the Parameters_svcu table in an editable grid and gives each row an "ID<n>"
 * identifier and a hex memory address. Rows are 4 bytes apart, counted from _initialHwAddress.
 * LoadData binds the grid to the context's Local list, so grid edits stay in dbContext until
 * SaveData writes them. The grid's event handlers number new rows, normalize names and reject
 * duplicate names, sort IDs by number, and renumber every row after a delete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Data.Entity.Core.Objects;
using TapasApp.DAL;
using TapasApp.Helpers;

namespace TapasApp.UserForms
{
	public class ParameterConfigurationControl_svcu : UserControl
	{
		/// <summary>
		/// A new context is made on each LoadData, and the grid is bound to its Local list, so
		/// SaveData must use this same instance.
		/// </summary>
		private DbEntities dbContext;
		private IContainer components;
		private RibbonControl ribbonControl1;
		private RibbonPage rpMemmoryConfiguration;
		private RibbonPageGroup ribbonPageGroup1;
		private DevExpress.XtraGrid.GridControl grdcParameterConfiguration;
		private GridView grdParameterConfiguration;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private GridColumn gridColumnParameterID;
		private GridColumn gridColumnName;
		private GridColumn gridColumnDefaultValue;
		private GridColumn gridColumnResolution;
		private GridColumn gridColumnOffset;
		private GridColumn gridColumnHwAddress;

		/// <summary>
		/// Row n gets this base plus 4*n: row 2 gives 0xF0204010.
		/// </summary>
		private uint _initialHwAddress = 0xF0204008;

		public ParameterConfigurationControl_svcu()
		{
			this.InitializeComponent();
			this.LoadData();
		}

		public void LoadData()
		{
			// Disposing the old context means a reload drops any edits that were not saved.
			this.dbContext?.Dispose();
			this.dbContext = new DbEntities();
			// The grid is bound on the UI thread once loading ends; a failed load is shown. The
			// Local binding list keeps grid edits tracked for SaveChanges.
			dbContext.Parameters_svcu.LoadAsync().ContinueWith(loadTask => {
				if (loadTask.IsFaulted)
				{
					MessageBox.Show("Error: " + loadTask.Exception.InnerException.GetBaseException().Message);
					return;
				}
				grdcParameterConfiguration.DataSource = dbContext.Parameters_svcu.Local.ToBindingList();
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		public void SaveData()
		{
			// Writes the inserts, edits and deletes tracked since the last load; any failure goes
			// to the caller.
			this.dbContext.SaveChanges();
		}

		/// <summary>
		/// Expects GetParentControl to return a MainForm; this control's own ribbon stays hidden
		/// and shows only through that merge.
		/// </summary>
		public void RenderRibbon()
		{
			((MainForm)this.GetParentControl()).RibbonControl1.MergeRibbon(this.ribbonControl1);
		}

		private void grdParameterConfiguration_ProcessGridKey(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Delete)
			{
				if (MessageBox.Show("Delete row?", "Confirmation", MessageBoxButtons.YesNo) != DialogResult.Yes)
					return;
				this.grdParameterConfiguration.DeleteSelectedRows();
				e.Handled = true;
				// Renumbering after a delete closes the gap that the removed row leaves in IDs and
				// addresses.
				this.ResetCounters();
			}
		}

		public void ResetCounters()
		{
			// Numbers follow the view's current row order, so sorting or filtering changes which
			// row gets ID0.
			for (int index = 0; index < this.grdParameterConfiguration.DataRowCount; ++index)
			{
				uint newHwAddress = _initialHwAddress + (uint)(4 * index);
				this.grdParameterConfiguration.SetRowCellValue(index, this.gridColumnParameterID, "ID" + index.ToString());
				this.grdParameterConfiguration.SetRowCellValue(index, this.gridColumnHwAddress, "0x" + newHwAddress.ToString("X"));
			}
		}

		private void grdParameterConfiguration_InitNewRow(object sender, InitNewRowEventArgs e)
		{
			// The highest ID and the count of all rows, whatever the filter hides or the sort puts last.
			object lastParameterId = this.dbContext.Parameters_svcu.Local.Where(p => p.id != null && Regex.IsMatch(p.id, "[0-9]"))
				.OrderBy(p => int.Parse(Regex.Replace(p.id, "[^0-9]+", string.Empty))).Select(p => p.id).LastOrDefault();
			uint newHwAdress = _initialHwAddress;
			// With 3 rows in Local, the address is 0xF0204008 + 12 = 0xF0204014.
			newHwAdress += (uint)(4 * this.dbContext.Parameters_svcu.Local.Count);// COUNTER_ADDRESS_STEP
			// Used when no existing ID contains a digit.
			string newParameterId = "ID0";
			if (lastParameterId != null)
			{
				// The next ID comes from the digits of the highest ID plus one, not from the row
				// count: "ID7" gives "ID8".
				int lastParameterIndex = int.Parse(Regex.Replace(lastParameterId.ToString(), "[^0-9]+", string.Empty));
				newParameterId = "ID" + (lastParameterIndex + 1).ToString();
			}
			(sender as GridView).SetRowCellValue(e.RowHandle, this.gridColumnParameterID, newParameterId);
			(sender as GridView).SetRowCellValue(e.RowHandle, this.gridColumnHwAddress, "0x" + newHwAdress.ToString("X"));
		}

		private void grdParameterConfiguration_ValidateRow(object sender, ValidateRowEventArgs e)
		{
			GridView gridView = sender as GridView;

			// Normalizes the name before checking it: "my temp-1" becomes "MYTEMP1", and longer
			// names are cut to 30 characters.
			string newName = Convert.ToString(gridView.GetRowCellValue(e.RowHandle, this.gridColumnName));
			newName = newName.ToUpper().Replace(" ", "");
			newName = Regex.Replace(newName, @"[^a-zA-Z0-9_]", ""); // allow only letter, number and underscore.
			if(newName.Length > 30)
			{
				newName = newName.Substring(0, 30);
			}
			// The normalized name is compared with the stored names of the other rows; on a match
			// the row is rejected and the name is left as typed.
			for (int index = 0; index < this.grdParameterConfiguration.DataRowCount; ++index)
			{
				string name = Convert.ToString(this.grdParameterConfiguration.GetRowCellValue(index, this.gridColumnName));
				if (newName == name && index != e.RowHandle)
				{
					e.Valid = false;
					gridView.SetColumnError(this.gridColumnName, "Name already exists");
					return;
				}
			}
			// The normalized name is written back only once it is known to be unique.
			gridView.SetRowCellValue(e.RowHandle, this.gridColumnName, newName);
			e.Valid = true;
		}

		private void grdParameterConfiguration_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
		{
			GridView gridView = sender as GridView;

			if (gridView == null) return;
			try
			{
				// Compares the digits of each ID, so ID10 sorts after ID9; if an ID has no digits,
				// the exception is swallowed and the grid's default sort applies.
				if (e.Column == this.gridColumnParameterID)
				{
					object valueA = gridView.GetListSourceRowCellValue(e.ListSourceRowIndex1, this.gridColumnParameterID);
					object valueB = gridView.GetListSourceRowCellValue(e.ListSourceRowIndex2, this.gridColumnParameterID);

					int numValueA = Int32.Parse(Regex.Match(valueA.ToString(), @"\d+").Value);
					int numValueB = Int32.Parse(Regex.Match(valueB.ToString(), @"\d+").Value);

					e.Handled = true;
					e.Result = Comparer.Default.Compare(numValueA, numValueB);
				}
			} catch (Exception)
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();
			if (disposing)
				this.dbContext?.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the ID and address columns are read-only and can't take focus, so only
		/// the handlers above set them.
		/// </summary>
		private void InitializeComponent()
		{
			this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.rpMemmoryConfiguration = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.grdcParameterConfiguration = new DevExpress.XtraGrid.GridControl();
			this.grdParameterConfiguration = new GridView();
			this.gridColumnHwAddress = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnParameterID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnDefaultValue = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnResolution = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnOffset = new DevExpress.XtraGrid.Columns.GridColumn();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdcParameterConfiguration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdParameterConfiguration)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ribbonControl1
			// 
			this.ribbonControl1.ExpandCollapseItem.Id = 0;
			this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem});
			this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
			this.ribbonControl1.Margin = new System.Windows.Forms.Padding(4);
			this.ribbonControl1.MaxItemId = 1;
			this.ribbonControl1.Name = "ribbonControl1";
			this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.rpMemmoryConfiguration});
			this.ribbonControl1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
			this.ribbonControl1.Size = new System.Drawing.Size(1159, 176);
			this.ribbonControl1.Visible = false;
			// 
			// rpMemmoryConfiguration
			// 
			this.rpMemmoryConfiguration.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
			this.rpMemmoryConfiguration.Name = "rpMemmoryConfiguration";
			this.rpMemmoryConfiguration.Text = "Memory configuration";
			// 
			// ribbonPageGroup1
			// 
			this.ribbonPageGroup1.Name = "ribbonPageGroup1";
			this.ribbonPageGroup1.Text = "ribbonPageGroup1";
			// 
			// grdcParameterConfiguration
			// 
			this.grdcParameterConfiguration.DataSource = typeof(TapasApp.DAL.Parameters_svcu);
			this.grdcParameterConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdcParameterConfiguration.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
			this.grdcParameterConfiguration.Location = new System.Drawing.Point(2, 25);
			this.grdcParameterConfiguration.MainView = this.grdParameterConfiguration;
			this.grdcParameterConfiguration.Margin = new System.Windows.Forms.Padding(4);
			this.grdcParameterConfiguration.MenuManager = this.ribbonControl1;
			this.grdcParameterConfiguration.Name = "grdcParameterConfiguration";
			this.grdcParameterConfiguration.Size = new System.Drawing.Size(1155, 426);
			this.grdcParameterConfiguration.TabIndex = 3;
			this.grdcParameterConfiguration.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdParameterConfiguration});
			this.grdcParameterConfiguration.ProcessGridKey += new KeyEventHandler(this.grdParameterConfiguration_ProcessGridKey);
			// 
			// grdParameterConfiguration
			// 
			this.grdParameterConfiguration.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnHwAddress,
            this.gridColumnParameterID,
            this.gridColumnName,
            this.gridColumnDefaultValue,
            this.gridColumnResolution,
            this.gridColumnOffset});
			this.grdParameterConfiguration.DetailHeight = 431;
			this.grdParameterConfiguration.GridControl = this.grdcParameterConfiguration;
			this.grdParameterConfiguration.Name = "grdParameterConfiguration";
			this.grdParameterConfiguration.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
			this.grdParameterConfiguration.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
			this.grdParameterConfiguration.OptionsFilter.AllowAutoFilterConditionChange = DevExpress.Utils.DefaultBoolean.False;
			this.grdParameterConfiguration.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
			this.grdParameterConfiguration.OptionsView.ShowAutoFilterRow = true;
			this.grdParameterConfiguration.OptionsView.ShowGroupPanel = false;
			this.grdParameterConfiguration.InitNewRow += new InitNewRowEventHandler(this.grdParameterConfiguration_InitNewRow);
			this.grdParameterConfiguration.ValidateRow += new ValidateRowEventHandler(this.grdParameterConfiguration_ValidateRow);
			this.grdParameterConfiguration.CustomColumnSort += new CustomColumnSortEventHandler(this.grdParameterConfiguration_CustomColumnSort);
			this.gridColumnHwAddress.Caption = "Memory Address";
			this.gridColumnHwAddress.MinWidth = 27;
			this.gridColumnHwAddress.Name = "gridColumnHwAddress";
			this.gridColumnHwAddress.FieldName = "address";
			this.gridColumnHwAddress.OptionsColumn.AllowEdit = false;
			this.gridColumnHwAddress.OptionsColumn.AllowFocus = false;
			this.gridColumnHwAddress.OptionsColumn.ReadOnly = true;
			this.gridColumnHwAddress.Width = 100;
			this.gridColumnParameterID.Caption = "Parameter ID";
			this.gridColumnParameterID.MinWidth = 27;
			this.gridColumnParameterID.Name = "gridColumnParameterID";
			this.gridColumnParameterID.FieldName = "id";
			this.gridColumnParameterID.OptionsColumn.AllowEdit = false;
			this.gridColumnParameterID.OptionsColumn.AllowFocus = false;
			this.gridColumnParameterID.OptionsColumn.ReadOnly = true;
			this.gridColumnParameterID.Width = 100;
			this.gridColumnParameterID.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
			this.gridColumnName.Caption = "Name";
			this.gridColumnName.MinWidth = 27;
			this.gridColumnName.Name = "gridColumnName";
			this.gridColumnName.FieldName = "name";
			this.gridColumnName.Visible = true;
			this.gridColumnName.VisibleIndex = 0;
			this.gridColumnName.Width = 100;
			this.gridColumnDefaultValue.Caption = "Default Value";
			this.gridColumnDefaultValue.MinWidth = 27;
			this.gridColumnDefaultValue.Name = "gridColumnDefaultValue";
			this.gridColumnDefaultValue.FieldName = "default_val";
			this.gridColumnDefaultValue.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
			this.gridColumnDefaultValue.Visible = true;
			this.gridColumnDefaultValue.VisibleIndex = 1;
			this.gridColumnDefaultValue.Width = 100;
			this.gridColumnResolution.Caption = "Resolution";
			this.gridColumnResolution.MinWidth = 27;
			this.gridColumnResolution.Name = "gridColumnResolution";
			this.gridColumnResolution.FieldName = "res";
			this.gridColumnResolution.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
			this.gridColumnResolution.Visible = true;
			this.gridColumnResolution.VisibleIndex = 2;
			this.gridColumnResolution.Width = 100;
			this.gridColumnOffset.Caption = "Offset";
			this.gridColumnOffset.MinWidth = 27;
			this.gridColumnOffset.Name = "gridColumnOffset";
			this.gridColumnOffset.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
			this.gridColumnOffset.FieldName = "offset_";
			this.gridColumnOffset.Visible = true;
			this.gridColumnOffset.VisibleIndex = 3;
			this.gridColumnOffset.Width = 100;
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.grdcParameterConfiguration);
			this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupControl1.Location = new System.Drawing.Point(0, 176);
			this.groupControl1.Margin = new System.Windows.Forms.Padding(4);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(1159, 453);
			this.groupControl1.TabIndex = 5;
			this.groupControl1.Text = "Parameter configuration";
			// 
			// ParameterConfigurationControl_svcu
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupControl1);
			this.Controls.Add(this.ribbonControl1);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "ParameterConfigurationControl_svcu";
			this.Size = new System.Drawing.Size(1159, 629);
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdcParameterConfiguration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdParameterConfiguration)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
