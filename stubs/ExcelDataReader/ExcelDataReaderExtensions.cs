// Stand-in for the AsDataSet() extension of the ExcelDataReader.DataSet package (not served here).
// Every sheet of the workbook becomes one DataTable named after the sheet, holding every row of the
// sheet (header rows included: the callers skip them) with the cell values as the reader gives them;
// empty cells are DBNull. Columns are named Column0, Column1, ... and hold any type.
using System;
using System.Data;

namespace ExcelDataReader
{
    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader reader)
        {
            var result = new DataSet();
            reader.Reset();
            do
            {
                var table = new DataTable(reader.Name);
                while (reader.Read())
                {
                    while (table.Columns.Count < reader.FieldCount)
                        table.Columns.Add("Column" + table.Columns.Count, typeof(object));

                    var row = table.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[i] = reader.GetValue(i) ?? DBNull.Value;
                    table.Rows.Add(row);
                }
                result.Tables.Add(table);
            } while (reader.NextResult());
            return result;
        }
    }
}
