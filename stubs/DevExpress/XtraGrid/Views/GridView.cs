// Stand-in for DevExpress's GridView (DevExpress.XtraGrid.Views.Grid): the rows and columns
// of a GridControl.
using DevExpress.Utils;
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
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowGroupPanel { get; set; }
    }

    public class GridView : BaseView
    {
        private readonly GridColumnCollection columns = new GridColumnCollection();
        private readonly GridOptionsBehavior optionsBehavior = new GridOptionsBehavior();
        private readonly GridOptionsFilter optionsFilter = new GridOptionsFilter();
        private readonly GridOptionsMenu optionsMenu = new GridOptionsMenu();
        private readonly GridOptionsView optionsView = new GridOptionsView();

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

        public int DataRowCount { get { return 0; } }
        public int FocusedRowHandle { get { return -1; } }

        public object GetRowCellValue(int rowHandle, GridColumn column) { return null; }
        public void SetRowCellValue(int rowHandle, GridColumn column, object value) { }
        public object GetFocusedRowCellValue(GridColumn column) { return null; }
        public object GetListSourceRowCellValue(int listSourceRowIndex, GridColumn column) { return null; }
        public void DeleteSelectedRows() { }
        public void RefreshRow(int rowHandle) { }
        public void SetColumnError(GridColumn column, string errorText) { }
    }
}
