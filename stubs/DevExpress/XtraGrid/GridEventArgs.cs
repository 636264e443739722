// Stand-in for the event arguments and handlers of DevExpress's grid views
// (DevExpress.XtraGrid.Views.Base and DevExpress.XtraGrid.Views.Grid), with the members the
// project's handlers read and set.
using System;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// DevExpress's own arguments also carry the two cell values as Value1 and Value2. This stub
    /// gives only the list indexes, so a handler must read the values itself, for example through
    /// GetListSourceRowCellValue.
    /// </summary>
    public class CustomColumnSortEventArgs : EventArgs
    {
        internal CustomColumnSortEventArgs(GridColumn column, int listSourceRowIndex1, int listSourceRowIndex2)
        {
            Column = column;
            ListSourceRowIndex1 = listSourceRowIndex1;
            ListSourceRowIndex2 = listSourceRowIndex2;
        }

        public GridColumn Column { get; private set; }
        public int ListSourceRowIndex1 { get; private set; }
        public int ListSourceRowIndex2 { get; private set; }
        public bool Handled { get; set; }
        public int Result { get; set; }
    }

    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        internal CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>
    /// DevExpress's ValidateRowEventArgs also has ErrorText. This stub has none, so a handler can
    /// only set Valid.
    /// </summary>
    public class ValidateRowEventArgs : EventArgs
    {
        internal ValidateRowEventArgs(int rowHandle, object row)
        {
            RowHandle = rowHandle;
            Row = row;
            Valid = true;
        }

        public int RowHandle { get; private set; }
        public object Row { get; private set; }
        public bool Valid { get; set; }
    }

    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class InitNewRowEventArgs : EventArgs
    {
        internal InitNewRowEventArgs(int rowHandle)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; private set; }
    }

    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        private readonly AppearanceObject appearance = new AppearanceObject();

        internal RowStyleEventArgs(int rowHandle)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; private set; }
        public AppearanceObject Appearance { get { return appearance; } }
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    public class RowCellStyleEventArgs : RowStyleEventArgs
    {
        internal RowCellStyleEventArgs(int rowHandle, GridColumn column) : base(rowHandle)
        {
            Column = column;
        }

        public GridColumn Column { get; private set; }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
}
