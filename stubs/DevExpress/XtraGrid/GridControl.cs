// Stand-in for DevExpress's GridControl (DevExpress.XtraGrid): a control showing the rows of
// DataSource through its MainView (a GridView), drawn by a virtual-mode Windows Forms
// DataGridView. DataSource is either a Type (columns only, no rows) or a list of row objects.
// ProcessGridKey is raised for the keys pressed in the grid.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class EmbeddedNavigator
    {
        public Padding Margin { get; set; }
    }

    public class GridControl : Control, ISupportInitialize
    {
        private readonly EmbeddedNavigator embeddedNavigator = new EmbeddedNavigator();
        private readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        private readonly ItemCollection<BaseView> viewCollection = new ItemCollection<BaseView>();
        private readonly GridTable table;
        private object dataSource;
        private BaseView mainView;
        private bool initializing;

        public GridControl()
        {
            table = new GridTable(this) { Dock = DockStyle.Fill };
            Controls.Add(table);
            table.CellValueNeeded += (sender, e) => View?.OnCellValueNeeded(e);
            table.CellBeginEdit += (sender, e) => View?.OnCellBeginEdit(e);
            table.CellFormatting += (sender, e) => View?.OnCellFormatting(e);
            table.CellContentClick += (sender, e) => View?.OnCellContentClick(e);
            table.ColumnHeaderMouseClick += (sender, e) => View?.OnColumnHeaderClick(e.ColumnIndex);
            // A value the cell cannot show or parse (e.g. a severity that is not among the
            // drop-down's items) is shown as it is, without the table's error dialog.
            table.DataError += (sender, e) => e.ThrowException = false;
        }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; Bind(); }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set { mainView = value; Bind(); }
        }

        public object MenuManager { get; set; }
        public EmbeddedNavigator EmbeddedNavigator { get { return embeddedNavigator; } }
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
        public ItemCollection<BaseView> ViewCollection { get { return viewCollection; } }

        public event KeyEventHandler ProcessGridKey;

        /// <summary>The table that draws the rows and takes the user's input.</summary>
        internal DataGridView Table { get { return table; } }

        internal GridView View { get { return mainView as GridView; } }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            Bind();
        }

        internal void RaiseProcessGridKey(KeyEventArgs e)
        {
            ProcessGridKey?.Invoke(this, e);
        }

        private void Bind()
        {
            if (!initializing && View != null)
            {
                View.Bind(this, table, dataSource);
            }
        }

        /// <summary>The table, with the input handling that its events do not offer.</summary>
        private sealed class GridTable : DataGridView
        {
            private readonly GridControl grid;
            private string editorTextAtStart;

            public GridTable(GridControl grid)
            {
                this.grid = grid;
                VirtualMode = true;
                AllowUserToAddRows = false;
                AllowUserToDeleteRows = false;
                AllowUserToOrderColumns = false;
                MultiSelect = false;
                BackgroundColor = System.Drawing.SystemColors.Window;
            }

            protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
            {
                base.OnCellValuePushed(e);
                // Only a value the user changed is written: an editor left unchanged (or showing no
                // item for a value that is not among its items) writes nothing.
                if (EditingControl == null || EditingControl.Text != editorTextAtStart)
                {
                    grid.View?.OnCellValuePushed(e);
                }
            }

            protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
            {
                base.OnEditingControlShowing(e);
                editorTextAtStart = e.Control.Text;
            }

            protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
            {
                // Leaving a row validates it first (the table under Mono raises no RowValidating
                // for this); a cell being edited is posted before.
                if (CurrentCell != null && rowIndex != CurrentCell.RowIndex && grid.View != null)
                {
                    if (IsCurrentCellInEditMode && !EndEdit())
                    {
                        return false;
                    }
                    if (!grid.View.ValidateRowOnLeave(CurrentCell.RowIndex))
                    {
                        return false;
                    }
                }
                return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            }

            protected override void OnHandleCreated(System.EventArgs e)
            {
                // The form makes its BindingContext when first asked; asking now keeps that from
                // happening when a drop-down cell first starts its editor, which would then fail.
                _ = BindingContext;
                base.OnHandleCreated(e);
            }

            protected override void OnBindingContextChanged(System.EventArgs e)
            {
                // The table rebinds here under Mono, which moves the current cell to the first
                // one; it is put back.
                System.Drawing.Point at = CurrentCellAddress;
                base.OnBindingContextChanged(e);
                if (at.X >= 0 && at.Y >= 0 && at.X < ColumnCount && at.Y < RowCount && CurrentCellAddress != at)
                {
                    CurrentCell = this[at.X, at.Y];
                }
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                // A click on a cell or a row header takes the keyboard focus (which the table under
                // Mono leaves where it was after a dialog) and makes that row the focused and
                // selected one (a row header click there selects the row alone).
                Focus();
                base.OnMouseDown(e);
                HitTestInfo hit = HitTest(e.X, e.Y);
                if (hit.RowIndex >= 0 && hit.RowIndex != CurrentCellAddress.Y && ColumnCount > 0)
                {
                    SetCurrentCellAddressCore(System.Math.Max(hit.ColumnIndex, 0), hit.RowIndex, true, false, true);
                }
            }

            protected override void OnKeyDown(KeyEventArgs e)
            {
                grid.RaiseProcessGridKey(e);
                if (!e.Handled)
                {
                    base.OnKeyDown(e);
                }
            }

            protected override bool ProcessDialogKey(Keys keyData)
            {
                if (keyData == Keys.Escape && !IsCurrentCellInEditMode && grid.View != null && grid.View.CancelRowEdit())
                {
                    return true;
                }
                return base.ProcessDialogKey(keyData);
            }
        }
    }
}
