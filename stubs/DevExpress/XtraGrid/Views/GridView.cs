// Stand-in for DevExpress's GridView (DevExpress.XtraGrid.Views.Grid): the rows and columns
// of a GridControl. A row handle is the row's place in the shown order (the list's order until
// the user sorts by clicking a column header); the list itself is never reordered. With
// OptionsView.NewItemRowPosition and OptionsBehavior.AllowAddRows, an empty row at the bottom
// lets the user add a row: starting it raises InitNewRow, leaving it raises ValidateRow and,
// when valid, adds the new object to the list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum NewItemRowPosition { None, Top, Bottom }

    public class GridOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
    }

    public class GridOptionsFilter
    {
        public DefaultBoolean AllowAutoFilterConditionChange { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool ShowAutoFilterRowItem { get; set; }
    }

    public class GridOptionsView
    {
        public NewItemRowPosition NewItemRowPosition { get; set; }
        /// <summary>
        /// ShowAutoFilterRow and ShowGroupPanel are only stored here: this stub shows no auto
        /// filter row or group panel. DevExpress draws them when these are true.
        /// </summary>
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowGroupPanel { get; set; }
    }

    public class GridView : BaseView
    {
        /// <summary>Handle of the new-item row (the row being added).</summary>
        internal const int NewItemRowHandle = -2;
        /// <summary>
        /// NewItemRowHandle above is -2 in this stub, whereas DevExpress's
        /// GridControl.NewItemRowHandle is int.MinValue + 1. InvalidRowHandle has the same value as
        /// DevExpress's GridControl.InvalidRowHandle.
        /// </summary>
        internal const int InvalidRowHandle = int.MinValue;

        private readonly GridColumnCollection columns = new GridColumnCollection();
        private readonly GridOptionsBehavior optionsBehavior = new GridOptionsBehavior();
        private readonly GridOptionsFilter optionsFilter = new GridOptionsFilter();
        private readonly GridOptionsMenu optionsMenu = new GridOptionsMenu();
        private readonly GridOptionsView optionsView = new GridOptionsView();
        private readonly List<DataGridViewCell> errorCells = new List<DataGridViewCell>();
        private List<object> rows = new List<object>();
        private DataGridView table;
        private IList list;
        private Type itemType;
        private object pending;            // the object of the new-item row, once started
        private object editedRow;          // a committed row the user has changed, until it is left
        private Dictionary<PropertyDescriptor, object> editedRowBefore;
        private GridColumn sortColumn;
        private bool sortDescending;

        public GridView()
        {
            columns.Changed += BuildColumns;
        }

        public GridColumnCollection Columns { get { return columns; } }
        public GridOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
        public GridOptionsFilter OptionsFilter { get { return optionsFilter; } }
        public GridOptionsMenu OptionsMenu { get { return optionsMenu; } }
        public GridOptionsView OptionsView { get { return optionsView; } }
        public int DetailHeight { get; set; }

        public event InitNewRowEventHandler InitNewRow;
        public event ValidateRowEventHandler ValidateRow;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event RowStyleEventHandler RowStyle;
        public event RowCellStyleEventHandler RowCellStyle;
        public event CellValueChangedEventHandler CellValueChanged;

        /// <summary>The number of committed rows (not counting the new-item row).</summary>
        public int DataRowCount { get { return rows.Count; } }

        /// <summary>
        /// This property is get-only in this stub. In DevExpress, setting FocusedRowHandle moves
        /// the focus to that row.
        /// </summary>
        public int FocusedRowHandle
        {
            get
            {
                if (table == null || table.CurrentCell == null)
                {
                    return InvalidRowHandle;
                }
                return HandleAt(table.CurrentCell.RowIndex);
            }
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return ReadValue(RowObject(rowHandle), column);
        }

        public object GetFocusedRowCellValue(GridColumn column)
        {
            return GetRowCellValue(FocusedRowHandle, column);
        }

        public object GetListSourceRowCellValue(int listSourceRowIndex, GridColumn column)
        {
            if (list == null || listSourceRowIndex < 0 || listSourceRowIndex >= list.Count)
            {
                return null;
            }
            return ReadValue(list[listSourceRowIndex], column);
        }

        /// <summary>
        /// Writes the value, converted to the type of the column's property, and raises
        /// CellValueChanged.
        /// </summary>
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            object row = RowObject(rowHandle);
            PropertyDescriptor property = Property(column);
            if (row == null || property == null)
            {
                return;
            }
            object converted = ConvertTo(value, property.PropertyType);
            property.SetValue(row, converted);
            RefreshRow(rowHandle);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, converted));
        }

        /// <summary>Removes the focused (selected) committed rows from the list.</summary>
        public void DeleteSelectedRows()
        {
            if (table == null || list == null)
            {
                return;
            }
            HashSet<int> indexes = new HashSet<int>(table.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex));
            if (table.CurrentCell != null)
            {
                indexes.Add(table.CurrentCell.RowIndex);
            }
            List<object> doomed = indexes.Where(i => i >= 0 && i < rows.Count).Select(i => rows[i]).ToList();
            foreach (object row in doomed)
            {
                list.Remove(row);
            }
            Resync();
        }

        public void RefreshRow(int rowHandle)
        {
            int index = rowHandle == NewItemRowHandle ? rows.Count : rowHandle;
            if (table != null && index >= 0 && index < table.RowCount)
            {
                table.InvalidateRow(index);
            }
        }

        /// <summary>
        /// Shows an error on the column's cell of the focused row (on the row's header when the
        /// column is not shown) until the row is valid, left or dropped.
        /// </summary>
        public void SetColumnError(GridColumn column, string errorText)
        {
            if (table == null || table.CurrentCell == null)
            {
                return;
            }
            DataGridViewRow row = table.Rows[table.CurrentCell.RowIndex];
            DataGridViewColumn shown = table.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == column);
            DataGridViewCell cell = shown == null ? row.HeaderCell : row.Cells[shown.Index];
            cell.ErrorText = errorText;
            errorCells.Add(cell);
        }

        internal void Bind(GridControl grid, DataGridView table, object dataSource)
        {
            if (GridControl == null)
            {
                GridControl = grid;
            }
            this.table = table;
            IBindingList oldBindingList = list as IBindingList;
            if (oldBindingList != null)
            {
                oldBindingList.ListChanged -= ListChanged;
            }
            list = dataSource as IList;
            itemType = dataSource as Type ?? (list == null ? null : ListBindingHelper.GetListItemType(list));
            IBindingList bindingList = list as IBindingList;
            if (bindingList != null)
            {
                bindingList.ListChanged += ListChanged;
            }
            rows = new List<object>();
            pending = null;
            editedRow = null;
            BuildColumns();
            Resync();
            if (sortColumn != null)
            {
                Sort();
            }
        }

        internal void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (column != null && !(table.Columns[e.ColumnIndex] is DataGridViewButtonColumn))
            {
                e.Value = ReadValue(RowAt(e.RowIndex), column);
            }
        }

        internal void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            GridColumn column = ColumnAt(e.ColumnIndex);
            object row = RowAt(e.RowIndex);
            if (column == null || row == null || Property(column) == null)
            {
                return;
            }
            if (row != pending && row != editedRow)
            {
                editedRow = row;
                editedRowBefore = TypeDescriptor.GetProperties(itemType).Cast<PropertyDescriptor>()
                    .Where(p => !p.IsReadOnly).ToDictionary(p => p, p => p.GetValue(row));
            }
            try
            {
                SetRowCellValue(HandleAt(e.RowIndex), column, e.Value);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                // A value that does not convert to the property's type is not written.
            }
        }

        /// <summary>Starting to edit the new-item row creates its object and raises InitNewRow.</summary>
        internal void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex < rows.Count || pending != null || !ShowsNewItemRow)
            {
                return;
            }
            pending = Activator.CreateInstance(itemType);
            UpdateRowCount();
            InitNewRow?.Invoke(this, new InitNewRowEventArgs(NewItemRowHandle));
            table.InvalidateRow(e.RowIndex);
        }

        /// <summary>Leaving a changed row validates it; the new-item row is then added to the list.</summary>
        internal bool ValidateRowOnLeave(int index)
        {
            object row = RowAt(index);
            if (row == null || (row != pending && row != editedRow))
            {
                return true;
            }
            ValidateRowEventArgs args = new ValidateRowEventArgs(HandleAt(index), row);
            ValidateRow?.Invoke(this, args);
            // An invalid row only keeps the focus here, with no message. DevExpress by default
            // shows a dialog asking the user to correct the values.
            if (!args.Valid)
            {
                return false;
            }
            ClearErrors();
            editedRow = null;
            if (row == pending)
            {
                pending = null;
                list.Add(row);
                Resync();
            }
            return true;
        }

        /// <summary>Esc outside a cell editor drops the new row, or undoes a changed row that is not yet left.</summary>
        internal bool CancelRowEdit()
        {
            int index = table.CurrentCell == null ? -1 : table.CurrentCell.RowIndex;
            object row = RowAt(index);
            if (row == null || (row != pending && row != editedRow))
            {
                return false;
            }
            if (row == pending)
            {
                pending = null;
                UpdateRowCount();
            }
            else
            {
                foreach (KeyValuePair<PropertyDescriptor, object> value in editedRowBefore)
                {
                    value.Key.SetValue(row, value.Value);
                }
                editedRow = null;
            }
            ClearErrors();
            table.Invalidate();
            return true;
        }

        internal void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            int handle = HandleAt(e.RowIndex);
            RowStyleEventArgs rowStyle = new RowStyleEventArgs(handle);
            RowStyle?.Invoke(this, rowStyle);
            RowCellStyleEventArgs cellStyle = new RowCellStyleEventArgs(handle, ColumnAt(e.ColumnIndex));
            cellStyle.Appearance.BackColor = rowStyle.Appearance.BackColor;
            RowCellStyle?.Invoke(this, cellStyle);
            // Only the BackColor set in RowStyle and RowCellStyle reaches the cell in this stub.
            // DevExpress also applies the appearance's fore color, font and other settings.
            if (cellStyle.Appearance.BackColor != Color.Empty)
            {
                e.CellStyle.BackColor = cellStyle.Appearance.BackColor;
            }
        }

        /// <summary>A click on a button cell focuses its row and raises the editor's ButtonClick.</summary>
        internal void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            GridColumn column = ColumnAt(e.ColumnIndex);
            RepositoryItemButtonEdit edit = column == null ? null : column.ColumnEdit as RepositoryItemButtonEdit;
            if (edit == null || !(table.Columns[e.ColumnIndex] is DataGridViewButtonColumn) || e.RowIndex < 0 || e.RowIndex >= rows.Count)
            {
                return;
            }
            table.CurrentCell = table[e.ColumnIndex, e.RowIndex];
            // The sender here is the repository item itself, and the button passed is always the
            // first one. In DevExpress, the sender of ButtonClick is the active ButtonEdit editor,
            // and the button is the one that was clicked.
            edit.RaiseButtonClick(edit, edit.Buttons.FirstOrDefault());
        }

        /// <summary>A header click sorts by that column; a second click reverses the order.</summary>
        internal void OnColumnHeaderClick(int columnIndex)
        {
            GridColumn column = ColumnAt(columnIndex);
            if (column == null)
            {
                return;
            }
            sortDescending = column == sortColumn && !sortDescending;
            sortColumn = column;
            Sort();
        }

        private void ClearErrors()
        {
            foreach (DataGridViewCell cell in errorCells)
            {
                cell.ErrorText = "";
            }
            errorCells.Clear();
        }

        private bool ShowsNewItemRow
        {
            get
            {
                // NewItemRowPosition.Top is handled like Bottom in this stub: the new-item row
                // always follows the committed rows. DevExpress shows it above them for Top.
                return list != null && itemType != null && optionsView.NewItemRowPosition != NewItemRowPosition.None
                    && optionsBehavior.AllowAddRows != DefaultBoolean.False;
            }
        }

        private void Sort()
        {
            Dictionary<object, int> listIndex = new Dictionary<object, int>(ReferenceComparer.Instance);
            for (int i = 0; list != null && i < list.Count; i++)
            {
                listIndex[list[i]] = i;
            }
            Comparer<object> comparer = Comparer<object>.Create((a, b) => CompareRows(a, b, listIndex));
            object focused = RowAt(table.CurrentCell == null ? -1 : table.CurrentCell.RowIndex);
            rows = (sortDescending ? rows.OrderByDescending(r => r, comparer) : rows.OrderBy(r => r, comparer)).ToList();
            foreach (DataGridViewColumn shown in table.Columns)
            {
                shown.HeaderCell.SortGlyphDirection = shown.Tag != sortColumn ? SortOrder.None
                    : sortDescending ? SortOrder.Descending : SortOrder.Ascending;
            }
            int focusedIndex = rows.IndexOf(focused);
            if (focusedIndex >= 0 && table.CurrentCell != null)
            {
                table.CurrentCell = table[table.CurrentCell.ColumnIndex, focusedIndex];
            }
            table.Invalidate();
        }

        private int CompareRows(object a, object b, Dictionary<object, int> listIndex)
        {
            if (sortColumn.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
            {
                CustomColumnSortEventArgs args = new CustomColumnSortEventArgs(sortColumn, listIndex[a], listIndex[b]);
                CustomColumnSort(this, args);
                if (args.Handled)
                {
                    return args.Result;
                }
            }
            object valueA = ReadValue(a, sortColumn);
            object valueB = ReadValue(b, sortColumn);
            if (valueA != null && valueB != null && valueA.GetType() != valueB.GetType())
            {
                return string.Compare(valueA.ToString(), valueB.ToString(), StringComparison.CurrentCulture);
            }
            return Comparer.Default.Compare(valueA, valueB);
        }

        private void ListChanged(object sender, ListChangedEventArgs e)
        {
            Resync();
        }

        /// <summary>
        /// Keeps the shown order of the rows still in the list and adds the list's new rows at
        /// the end.
        /// </summary>
        private void Resync()
        {
            if (table == null)
            {
                return;
            }
            List<object> current = list == null ? new List<object>() : list.Cast<object>().ToList();
            HashSet<object> inList = new HashSet<object>(current, ReferenceComparer.Instance);
            HashSet<object> shown = new HashSet<object>(rows, ReferenceComparer.Instance);
            rows = rows.Where(inList.Contains).Concat(current.Where(r => !shown.Contains(r))).ToList();
            if (editedRow != null && !inList.Contains(editedRow))
            {
                editedRow = null;
            }
            UpdateRowCount();
            table.Invalidate();
        }

        private void UpdateRowCount()
        {
            int count = table.Columns.Count == 0 ? 0 : rows.Count + (ShowsNewItemRow ? 1 : 0) + (pending != null ? 1 : 0);
            if (table.RowCount != count)
            {
                table.RowCount = count;
            }
        }

        private void BuildColumns()
        {
            if (table == null)
            {
                return;
            }
            table.Rows.Clear();
            table.Columns.Clear();
            foreach (GridColumn column in columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                table.Columns.Add(CreateColumn(column));
            }
            UpdateRowCount();
        }

        private static DataGridViewColumn CreateColumn(GridColumn column)
        {
            DataGridViewColumn shown;
            // A RepositoryItemLookUpEdit matches neither test below, so it gets a plain text cell
            // with no lookup list. DevExpress shows a drop-down lookup for it.
            RepositoryItemComboBox combo = column.ColumnEdit as RepositoryItemComboBox;
            if (combo != null)
            {
                DataGridViewComboBoxColumn comboColumn = new DataGridViewComboBoxColumn();
                // The combo's Items are copied only when the columns are built. Later changes to
                // them show only after the columns are rebuilt, whereas DevExpress's editor uses
                // the current items when it opens.
                comboColumn.Items.AddRange(combo.Items.ToArray());
                shown = comboColumn;
            }
            else if (column.ColumnEdit != null && column.ColumnEdit.GetType() == typeof(RepositoryItemButtonEdit))
            {
                RepositoryItemButtonEdit edit = (RepositoryItemButtonEdit)column.ColumnEdit;
                EditorButton first = edit.Buttons.FirstOrDefault();
                shown = new DataGridViewButtonColumn
                {
                    Text = first == null || string.IsNullOrEmpty(first.Caption) ? "..." : first.Caption,
                    UseColumnTextForButtonValue = true,
                };
            }
            else
            {
                shown = new DataGridViewTextBoxColumn();
            }
            shown.Tag = column;
            shown.Name = column.Name;
            shown.HeaderText = column.Caption;
            shown.MinimumWidth = Math.Max(2, column.MinWidth);
            shown.Width = Math.Max(shown.MinimumWidth, column.Width);
            shown.ReadOnly = !column.Editable;
            shown.SortMode = DataGridViewColumnSortMode.Programmatic;
            if (column.AppearanceHeader.Options.UseTextOptions)
            {
                shown.HeaderCell.Style.Alignment = column.AppearanceHeader.TextOptions.HAlignment == HorzAlignment.Center
                    ? DataGridViewContentAlignment.MiddleCenter
                    : column.AppearanceHeader.TextOptions.HAlignment == HorzAlignment.Far
                        ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
            }
            return shown;
        }

        private GridColumn ColumnAt(int columnIndex)
        {
            return columnIndex < 0 || columnIndex >= table.Columns.Count ? null : table.Columns[columnIndex].Tag as GridColumn;
        }

        private object RowAt(int index)
        {
            return index >= 0 && index < rows.Count ? rows[index] : index == rows.Count ? pending : null;
        }

        private int HandleAt(int index)
        {
            return index < 0 ? InvalidRowHandle : index < rows.Count ? index : NewItemRowHandle;
        }

        private object RowObject(int rowHandle)
        {
            return rowHandle == NewItemRowHandle ? pending : RowAt(rowHandle < 0 ? -1 : rowHandle);
        }

        private PropertyDescriptor Property(GridColumn column)
        {
            return itemType == null || column == null ? null : TypeDescriptor.GetProperties(itemType).Find(column.FieldName, false);
        }

        private object ReadValue(object row, GridColumn column)
        {
            PropertyDescriptor property = Property(column);
            return row == null || property == null ? null : property.GetValue(row);
        }

        private static object ConvertTo(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull || (value as string == "" && target != typeof(string)))
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            if (target == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
