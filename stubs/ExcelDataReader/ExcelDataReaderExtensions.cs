// Compile skeleton of ExcelDataReader.DataSet's AsDataSet; replaced by the import job.
using System.Data;

namespace ExcelDataReader
{
    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader reader) { return new DataSet(); }
    }
}
