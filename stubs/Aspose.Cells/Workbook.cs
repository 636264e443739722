// Compile skeleton of the Aspose.Cells stand-in; replaced by the export job.
namespace Aspose.Cells
{
    public enum CountryCode { Germany }
    public enum FileFormatType { Xlsx }
    public class Cell { public void PutValue(object value) { } }
    public class Cells { public Cell this[int row, int column] { get { return new Cell(); } } }
    public class Worksheet { public Cells Cells { get; } = new Cells(); }
    public class WorksheetCollection { public Worksheet this[string name] { get { return new Worksheet(); } } }
    public class Workbook
    {
        public CountryCode Region { get; set; }
        public CountryCode Language { get; set; }
        public WorksheetCollection Worksheets { get; } = new WorksheetCollection();
        public void Open(string path, FileFormatType format) { }
        public void Save(string path, FileFormatType format) { }
    }
}
