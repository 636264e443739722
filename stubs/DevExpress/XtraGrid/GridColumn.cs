// Stand-in for DevExpress's GridColumn (DevExpress.XtraGrid.Columns) and ColumnSortMode
// (DevExpress.XtraGrid): a grid column bound by FieldName to a property of the row objects.
// A column that is not Visible is not shown but is still read and written through the view.
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public OptionsColumn()
        {
            AllowEdit = true;
            AllowFocus = true;
        }

        public bool AllowEdit { get; set; }
        public bool AllowFocus { get; set; }
        public bool ReadOnly { get; set; }
    }

    public class GridColumn : System.ComponentModel.Component
    {
        private readonly OptionsColumn optionsColumn = new OptionsColumn();
        private readonly AppearanceObject appearanceHeader = new AppearanceObject();

        public GridColumn()
        {
            Caption = "";
            FieldName = "";
            VisibleIndex = -1;
            Width = 75;
        }

        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public OptionsColumn OptionsColumn { get { return optionsColumn; } }
        public AppearanceObject AppearanceHeader { get { return appearanceHeader; } }

        /// <summary>True when the user may change the column's cells.</summary>
        internal bool Editable
        {
            get { return optionsColumn.AllowEdit && !optionsColumn.ReadOnly; }
        }
    }

    public class GridColumnCollection : ItemCollection<GridColumn>
    {
    }
}
