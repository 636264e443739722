// Stand-in for Aspose.Cells (a paid library with a licence key, not used here): only the members that
// ExcelHelper's export calls, handing the work on to ClosedXML. Rows and columns are counted from 0 as
// in Aspose.Cells; a string is stored as text as given (ClosedXML's Value setter would read "7E0" as
// the number 7), anything else as ClosedXML's Value.
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum CountryCode { Default, Germany }

    public enum FileFormatType { Xlsx }

    public class Workbook
    {
        private XLWorkbook book = new XLWorkbook();

        public CountryCode Region { get; set; }
        public CountryCode Language { get; set; }

        public WorksheetCollection Worksheets => new WorksheetCollection(book);

        public void Open(string fileName, FileFormatType format)
        {
            book.Dispose();
            book = new XLWorkbook(fileName);
        }

        public void Save(string fileName, FileFormatType format)
        {
            book.SaveAs(fileName);
        }
    }

    public class WorksheetCollection
    {
        private readonly XLWorkbook book;

        internal WorksheetCollection(XLWorkbook book) { this.book = book; }

        public Worksheet this[string name] => new Worksheet(book.Worksheet(name));
    }

    public class Worksheet
    {
        internal Worksheet(IXLWorksheet sheet) { Cells = new Cells(sheet); }

        public Cells Cells { get; }
    }

    public class Cells
    {
        private readonly IXLWorksheet sheet;

        internal Cells(IXLWorksheet sheet) { this.sheet = sheet; }

        public Cell this[int row, int column] => new Cell(sheet.Cell(row + 1, column + 1));
    }

    public class Cell
    {
        private readonly IXLCell cell;

        internal Cell(IXLCell cell) { this.cell = cell; }

        public void PutValue(object value)
        {
            if (value is string text)
                cell.SetValue(text);
            else
                cell.Value = value;
        }
    }
}
