/*
 * Loads a configuration workbook into the *_svcu tables of DbEntities and writes those tables back
 * out to a workbook. ParseExcel turns every worksheet into a DataTable with ExcelDataReader and
 * passes the whole DataSet to one reader per sheet in a fixed order. Each reader that finds its
 * sheet empties its table, then inserts or updates one entity per data row, using its own
 * short-lived context. The CAN reader also copies identifiers from its first data row into static
 * fields of CanSingleton and TxcpReader. ExportConfiguration_svcu reverses the flow with
 * Aspose.Cells, filling a template workbook and saving it under a new name.
 */
using Aspose.Cells;
using ExcelDataReader;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using TapasApp.DAL;

namespace TapasApp.Helpers
{
    /// <summary>
    /// Has no fields; each method opens and disposes its own DbEntities, so the readers can be
    /// called singly as well as through ParseExcel.
    /// </summary>
    public class ExcelHelper
    {
        /// <summary>
        /// Uses filePath only when stream is null, so passing null for both makes File.Open throw.
        /// Whichever stream is used is closed in the finally block, including one passed in by the
        /// caller, so that stream cannot be reused afterwards.
        /// </summary>
        public void ParseExcel(string filePath = null, FileStream stream = null)
        {
            if(stream is null)
                stream = File.Open(filePath, FileMode.Open, FileAccess.Read);
            try
            {
                // The OpenXml reader reads the .xlsx format. AsDataSet without a configuration
                // names each table after its worksheet and keeps the sheet's first row as data row
                // 0, which is why most readers below start at index 1.
                var excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream);
                var resultDataSet = excelReader.AsDataSet();
                // Each reader commits as it goes, so if one throws, the tables handled before it
                // are already replaced and the ones after it keep their previous contents.
                ReadDoutConfiguration_svcu(resultDataSet);
                ReadDinConfiguration_svcu(resultDataSet);
                ReadPoutConfiguration_svcu(resultDataSet);
                ReadPinConfiguration_svcu(resultDataSet);
                ReadAinConfiguration_svcu(resultDataSet);
                ReadCanConfiguration_svcu(resultDataSet);
                ReadParametersConfiguration_svcu(resultDataSet);
                ReadDTCsConfiguration_svcu(resultDataSet);
            }
            finally
            {
                // Closed when a reader throws, too.
                stream.Close();
            }
        }

        /// <summary>
        /// Replaces Dout_svcu with the rows of the Dout sheet, mapping columns 0 to 3 to num, id,
        /// level and app_name; a sheet with fewer than four columns throws on the first data row.
        /// Because the table is emptied first, the lookup by num only finds rows added earlier in
        /// this same loop: two rows with num "3" yield one entity holding the second row's values.
        /// </summary>
        public void ReadDoutConfiguration_svcu(DataSet data)
        {
            using (var ctx = new DbEntities())
            {
                var tableName = "Dout";

                // Returning before the cleanup keeps the existing rows, so a workbook without this
                // sheet leaves the table as it was.
                if (!data.Tables.Contains(tableName))
                    return;

                //Cleanup data
                foreach (var item in ctx.Dout_svcu)
                    ctx.Dout_svcu.Remove(item);
                // The deletion is committed before any new row is read, so a failure further down
                // leaves the table empty or only partly refilled.
                ctx.SaveChanges();

                // Starts at 1 to skip the header row; a sheet with only a header ends with an
                // empty table.
                for (int i = 1; i < data.Tables[tableName].Rows.Count; i++)
                {
                    // An empty cell arrives as DBNull, whose ToString gives an empty string, so
                    // blanks are stored as empty text rather than null.
                    var pin_number = data.Tables[tableName].Rows[i].ItemArray[0].ToString();
                    var id = data.Tables[tableName].Rows[i].ItemArray[1].ToString();
                    var level = data.Tables[tableName].Rows[i].ItemArray[2].ToString();
                    var Appname = data.Tables[tableName].Rows[i].ItemArray[3].ToString();

                    // This query runs against the database and does not see entities that have
                    // only been added to the context, which is why each row is saved before the
                    // next lookup.
                    var io = ctx.Dout_svcu.Where(t => t.num == pin_number).FirstOrDefault();
                    if (io == null)
                    {
                        io = new Dout_svcu { num = pin_number };
                        ctx.Dout_svcu.Add(io);
                    }

                    io.id = id;
                    io.level = level;
                    io.app_name = Appname;

                    // Saving per row makes the duplicate check above work, and it means every row
                    // before a failing one stays committed.
                    ctx.SaveChanges();

                }
            }
        }

        /// <summary>
        /// Same procedure as the Dout reader, applied to the Din sheet and Din_svcu: the table is
        /// emptied, then rows from index 1 are upserted by num from columns 0 to 3, with the last
        /// duplicate winning.
        /// </summary>
        public void ReadDinConfiguration_svcu(DataSet data)
        {
            using (var ctx = new DbEntities())
            {
                var tableName = "Din";

                if (!data.Tables.Contains(tableName))
                    return;

                //Cleanup data
                foreach (var item in ctx.Din_svcu)
                    ctx.Din_svcu.Remove(item);
                ctx.SaveChanges();

                for (int i = 1; i < data.Tables[tableName].Rows.Count; i++)
                {
                    var pin_number = data.Tables[tableName].Rows[i].ItemArray[0].ToString();
                    var id = data.Tables[tableName].Rows[i].ItemArray[1].ToString();
                    var level = data.Tables[tableName].Rows[i].ItemArray[2].ToString();
                    var Appname = data.Tables[tableName].Rows[i].ItemArray[3].ToString();


                    var io = ctx.Din_svcu.Where(t => t.num == pin_number).FirstOrDefault();
                    if (io == null)
                    {
                        io = new Din_svcu { num = pin_number };
                        ctx.Din_svcu.Add(io);
                    }

                    io.id = id;
                    io.level = level;
                    io.app_name = Appname;

                    ctx.SaveChanges();

                }
            }
        }

        /// <summary>
        /// Same procedure as the Dout reader for the Pout sheet, with pwm_freq and pwm_dc taken
        /// from columns 4 and 5, so the sheet needs at least six columns. Values are kept as the
        /// cell's ToString text; a numeric cell arrives as a double, whose text follows the current
        /// culture's number format.
        /// </summary>
        public void ReadPoutConfiguration_svcu(DataSet data)
        {
            using (var ctx = new DbEntities())
            {
                var tableName = "Pout";

                if (!data.Tables.Contains(tableName))
                    return;

                //Cleanup data
                foreach (var item in ctx.Pout_svcu)
                    ctx.Pout_svcu.Remove(item);
                ctx.SaveChanges();

                for (int i = 1; i < data.Tables[tableName].Rows.Count; i++)
                {
                    var pin_number = data.Tables[tableName].Rows[i].ItemArray[0].ToString();
                    var id = data.Tables[tableName].Rows[i].ItemArray[1].ToString();
                    var level = data.Tables[tableName].Rows[i].ItemArray[2].ToString();
                    var Appname = data.Tables[tableName].Rows[i].ItemArray[3].ToString();
                    var pwm_freq = data.Tables[tableName].Rows[i].ItemArray[4].ToString();
                    var pwm_dc = data.Tables[tableName].Rows[i].ItemArray[5].ToString();

                    var io = ctx.Pout_svcu.Where(t => t.num == pin_number).FirstOrDefault();
                    if (io == null)
                    {
                        io = new Pout_svcu { num = pin_number };
                        ctx.Pout_svcu.Add(io);
                    }

                    io.id = id;
                    io.level = level;
                    io.app_name = Appname;
                    io.pwm_freq = pwm_freq;
                    io.pwm_dc = pwm_dc;

                    ctx.SaveChanges();

                }
            }
        }

        /// <summary>
        /// Same procedure as the Dout reader for the Pin sheet and Pin_svcu, keyed by num from
        /// column 0.
        /// </summary>
        public void ReadPinConfiguration_svcu(DataSet data)
        {
            using (var ctx = new DbEntities())
            {
                var tableName = "Pin";

                if (!data.Tables.Contains(tableName))
                    return;

                //Cleanup data
                foreach (var item in ctx.Pin_svcu)
                    ctx.Pin_svcu.Remove(item);
                ctx.SaveChanges();

                for (int i = 1; i < data.Tables[tableName].Rows.Count; i++)
                {
                    var pin_number = data.Tables[tableName].Rows[i].ItemArray[0].ToString();
                    var id = data.Tables[tableName].Rows[i].ItemArray[1].ToString();
                    var level = data.Tables[tableName].Rows[i].ItemArray[2].ToString();
                    var Appname = data.Tables[tableName].Rows[i].ItemArray[3].ToString();

                    var io = ctx.Pin_svcu.Where(t => t.num == pin_number).FirstOrDefault();
                    if (io == null)
                    {
                        io = new Pin_svcu { num = pin_number };
                        ctx.Pin_svcu.Add(io);
                    }

                    io.id = id;
                    io.level = level;
                    io.app_name = Appname;

                    ctx.SaveChanges();

                }
            }
        }

        /// <summary>
        /// Same procedure as the Dout reader for the Ain sheet and Ain_svcu, keyed by num from
        /// column 0.
        /// </summary>
        public void ReadAinConfiguration_svcu(DataSet data)
        {
            using (var ctx = new DbEntities())
            {
                var tableName = "Ain";

                if (!data.Tables.Contains(tableName))
                    return;

                //Cleanup data
                foreach (var item in ctx.Ain_svcu)
                    ctx.Ain_svcu.Remove(item);
                ctx.SaveChanges();

                for (int i = 1; i < data.Tables[tableName].Rows.Count; i++)
                {
                    var pin_number = data.Tables[tableName].Rows[i].ItemArray[0].ToString();
                    var id = data.Tables[tableName].Rows[i].ItemArray[1].ToString();
                    var level = data.Tables[tableName].Rows[i].ItemArray[2].ToString();
                    var Appname = data.Tables[tableName].Rows[i].ItemArray[3].ToString();

                    var io = ctx.Ain_svcu.Where(t => t.num == pin_number).FirstOrDefault();
                    if (io == null)
                    {
                        io = new Ain_svcu { num = pin_number };
                        ctx.Ain_svcu.Add(io);
                    }

                    io.id = id;
                    io.level = level;
                    io.app_name = Appname;

                    ctx.SaveChanges();

                }
            }
        }

        /// <summary>
        /// Replaces Can_svcu with the rows of the CAN sheet. Unlike the other readers, it never
        /// looks up an existing entity, so every data row becomes a new one even when names repeat.
        /// Columns 0 to 2 are read for every row; columns 3 to 10 are read only from the first data
        /// row, which also sets the static CAN identifiers.
        /// </summary>
        public void ReadCanConfiguration_svcu(DataSet data)
        {
            using (var ctx = new DbEntities())
            {
                var tableName = "CAN";

                if (!data.Tables.Contains(tableName))
                    return;

                //Cleanup data
                foreach (var item in ctx.Can_svcu)
                    ctx.Can_svcu.Remove(item);
                ctx.SaveChanges();

                for (int i = 1; i < data.Tables[tableName].Rows.Count; i++)
                {
                    var name = data.Tables[tableName].Rows[i].ItemArray[0].ToString();
                    var rx_id = data.Tables[tableName].Rows[i].ItemArray[1].ToString();
                    var tx_id = data.Tables[tableName].Rows[i].ItemArray[2].ToString();
                    // Defaults kept by every row after the first: these fields are stored as empty
                    // strings and Row_NR as 0.
                    var diag_rx_id = "";
                    var diag_tx_id = "";
                    var xcp_can_channel = "";
                    var xcp_rx_id = "";
                    var xcp_tx_id = "";
                    var xcp_hb_rx_id = "";
                    var xcp_hb_tx_id = "";
                    long data_Row_Nr = 0;


                    // Only index 1, the first row under the header, carries the diag and xcp
                    // values, so that row needs at least eleven columns while later rows need only
                    // three.
                    if( i==1)
                    {
                        // The sheet's diag_rx_id feeds the transmit identifier and diag_tx_id the
                        // receive identifier; the xcp pairs below follow the same pattern, with rx
                        // going to a Tx field and tx to an Rx field.
                        diag_rx_id = data.Tables[tableName].Rows[i].ItemArray[3].ToString();
                        // Parses the cell as base-16 text, with an optional 0x prefix: "7E0" gives
                        // 2016. An empty or non-hex cell throws, and because the statics are
                        // assigned one by one, those set before the failing cell keep their new
                        // values.
                        CanSingleton.u32TransmitID_DIAG_APP = Convert.ToUInt32(diag_rx_id, 16);
                        diag_tx_id = data.Tables[tableName].Rows[i].ItemArray[4].ToString();
                        CanSingleton.u32ReceiveID_DIAG_APP = Convert.ToUInt32(diag_tx_id, 16);
                        // The channel is stored as text only and feeds no static field.
                        xcp_can_channel = data.Tables[tableName].Rows[i].ItemArray[5].ToString();
                        xcp_rx_id = data.Tables[tableName].Rows[i].ItemArray[6].ToString();
                        TxcpReader.kTxIdRequest = Convert.ToUInt32(xcp_rx_id, 16);
                        xcp_tx_id = data.Tables[tableName].Rows[i].ItemArray[7].ToString();
                        TxcpReader.kRxIdResponse = Convert.ToUInt32(xcp_tx_id, 16);
                        xcp_hb_rx_id = data.Tables[tableName].Rows[i].ItemArray[8].ToString();
                        TxcpReader.kTxIdHeartBeat = Convert.ToUInt32(xcp_hb_rx_id, 16);
                        xcp_hb_tx_id = data.Tables[tableName].Rows[i].ItemArray[9].ToString();
                        TxcpReader.kRxIdHeartBeat = Convert.ToUInt32(xcp_hb_tx_id, 16);
                        // Convert.ToInt32 on the raw cell object: a numeric cell arrives as a
                        // double and is rounded to the nearest whole number, with ties going to
                        // the even one (2.5 gives 2), while an empty cell (DBNull) throws. The int
                        // is then widened into the long field.
                        data_Row_Nr = Convert.ToInt32(data.Tables[tableName].Rows[i].ItemArray[10]);

                    }
                    // Always a new entity, so duplicate names produce separate rows.
                    var io = new Can_svcu { name = name };
                    ctx.Can_svcu.Add(io);


                    io.rx_id = rx_id;
                    io.tx_id = tx_id;
                    io.diag_rx_id = diag_rx_id;
                    io.diag_tx_id = diag_tx_id;
                    io.xcp_can_channel = xcp_can_channel;
                    io.xcp_rx_id = xcp_rx_id;
                    io.xcp_tx_id = xcp_tx_id;
                    io.xcp_hb_rx_id = xcp_hb_rx_id;
                    io.xcp_hb_tx_id = xcp_hb_tx_id;
                    io.Row_NR = data_Row_Nr;



                    ctx.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Replaces Parameters_svcu with the Parameters sheet, keyed by the address in column 0;
        /// columns 1 to 5 give id, name, default_val, res and offset_. All values stay text, so no
        /// numeric check happens here, and a repeated address keeps only its last row's values.
        /// </summary>
        public void ReadParametersConfiguration_svcu(DataSet data)
        {
            using (var ctx = new DbEntities())
            {
                var tableName = "Parameters";

                if (!data.Tables.Contains(tableName))
                    return;

                //Cleanup data
                foreach (var item in ctx.Parameters_svcu)
                    ctx.Parameters_svcu.Remove(item);
                ctx.SaveChanges();

                for (int i = 1; i < data.Tables[tableName].Rows.Count; i++)
                {
                    var address = data.Tables[tableName].Rows[i].ItemArray[0].ToString();
                    var id = data.Tables[tableName].Rows[i].ItemArray[1].ToString();
                    var name = data.Tables[tableName].Rows[i].ItemArray[2].ToString();
                    var default_val = data.Tables[tableName].Rows[i].ItemArray[3].ToString();
                    var res = data.Tables[tableName].Rows[i].ItemArray[4].ToString();
                    var offset_ = data.Tables[tableName].Rows[i].ItemArray[5].ToString();

                    var io = ctx.Parameters_svcu.Where(t => t.address == address).FirstOrDefault();
                    if (io == null)
                    {
                        io = new Parameters_svcu { address = address };
                        ctx.Parameters_svcu.Add(io);
                    }

                    io.id = id;
                    io.name = name;
                    io.default_val = default_val;
                    io.res = res;
                    io.offset_ = offset_;

                    ctx.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Replaces Dtc_svcu with the DTCs sheet, keyed by id in column 0, with name, severity,
        /// reset_time and count_limit taken from columns 1 to 4.
        /// </summary>
        public void ReadDTCsConfiguration_svcu(DataSet data)
        {
            using (var ctx = new DbEntities())
            {
                var tableName = "DTCs";

                if (!data.Tables.Contains(tableName))
                    return;

                //Cleanup data
                foreach (var item in ctx.Dtc_svcu)
                    ctx.Dtc_svcu.Remove(item);
                ctx.SaveChanges();

                // Data starts at index 6, so the first six rows of this sheet are skipped; the
                // export writes DTCs back from the same row so a round trip lines up. A sheet with
                // six or fewer rows leaves the table empty.
                for (int i = 6; i < data.Tables[tableName].Rows.Count; i++)
                {
                    var id = data.Tables[tableName].Rows[i].ItemArray[0].ToString();
                    var name = data.Tables[tableName].Rows[i].ItemArray[1].ToString();
                    var severity = data.Tables[tableName].Rows[i].ItemArray[2].ToString();
                    var reset_time = data.Tables[tableName].Rows[i].ItemArray[3].ToString();
                    var count_limit = data.Tables[tableName].Rows[i].ItemArray[4].ToString();

                    var io = ctx.Dtc_svcu.Where(t => t.id == id).FirstOrDefault();
                    if (io == null)
                    {
                        io = new Dtc_svcu { id = id };
                        ctx.Dtc_svcu.Add(io);
                    }

                    io.name = name;
                    io.severity = severity;
                    io.reset_time = reset_time;
                    io.count_limit = count_limit;

                    ctx.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Writes every *_svcu table into the template workbook and saves the result as fileName in
        /// Xlsx format. Each sheet is filled from row index 1 (row 6 for DTCs), matching where the
        /// readers start, so the template's header rows stay untouched. Cells are overwritten in
        /// place, one row per entity.
        /// </summary>
        public void ExportConfiguration_svcu(string fileName )
        {
            using (var ctx = new DbEntities())
            {
                // Exporting Configuration from DB to Excel
                var workbook = new Aspose.Cells.Workbook();
                workbook.Region = CountryCode.Germany;
                workbook.Language = CountryCode.Germany;
                // The template path is relative, so it resolves against the process's current
                // directory; every sheet name used below must exist in this template.
                workbook.Open("Content/Result_svcu.xlsx", Aspose.Cells.FileFormatType.Xlsx);


                var i = 1;
                // ToList loads the whole table before writing; with no OrderBy, the database
                // decides the row order, so the exported order need not match the imported sheet.
                foreach (var item in ctx.Dout_svcu.ToList())
                {
                    workbook.Worksheets["Dout"].Cells[i, 0].PutValue(item.num);
                    workbook.Worksheets["Dout"].Cells[i, 1].PutValue(item.id);
                    workbook.Worksheets["Dout"].Cells[i, 2].PutValue(item.level);
                    workbook.Worksheets["Dout"].Cells[i, 3].PutValue(item.app_name);
                    i++;
                }

                i = 1;
                foreach (var item in ctx.Din_svcu.ToList())
                {
                    workbook.Worksheets["Din"].Cells[i, 0].PutValue(item.num);
                    workbook.Worksheets["Din"].Cells[i, 1].PutValue(item.id);
                    workbook.Worksheets["Din"].Cells[i, 2].PutValue(item.level);
                    workbook.Worksheets["Din"].Cells[i, 3].PutValue(item.app_name);
                    i++;
                }

                i = 1;
                foreach (var item in ctx.Pout_svcu.ToList())
                {
                    workbook.Worksheets["Pout"].Cells[i, 0].PutValue(item.num);
                    workbook.Worksheets["Pout"].Cells[i, 1].PutValue(item.id);
                    workbook.Worksheets["Pout"].Cells[i, 2].PutValue(item.level);
                    workbook.Worksheets["Pout"].Cells[i, 3].PutValue(item.app_name);
                    workbook.Worksheets["Pout"].Cells[i, 4].PutValue(item.pwm_freq);
                    workbook.Worksheets["Pout"].Cells[i, 5].PutValue(item.pwm_dc);
                    i++;
                }

                i = 1;
                foreach (var item in ctx.Pin_svcu.ToList())
                {
                    workbook.Worksheets["Pin"].Cells[i, 0].PutValue(item.num);
                    workbook.Worksheets["Pin"].Cells[i, 1].PutValue(item.id);
                    workbook.Worksheets["Pin"].Cells[i, 2].PutValue(item.level);
                    workbook.Worksheets["Pin"].Cells[i, 3].PutValue(item.app_name);
                    i++;
                }

                i = 1;
                foreach (var item in ctx.Ain_svcu.ToList())
                {
                    workbook.Worksheets["Ain"].Cells[i, 0].PutValue(item.num);
                    workbook.Worksheets["Ain"].Cells[i, 1].PutValue(item.id);
                    workbook.Worksheets["Ain"].Cells[i, 2].PutValue(item.level);
                    workbook.Worksheets["Ain"].Cells[i, 3].PutValue(item.app_name);
                    i++;
                }

                i = 1;
                // Columns 3 to 10 are written for every row even though the reader fills them only
                // on the first data row; the other rows export empty strings and 0.
                foreach (var item in ctx.Can_svcu.ToList())
                {
                    workbook.Worksheets["CAN"].Cells[i, 0].PutValue(item.name);
                    workbook.Worksheets["CAN"].Cells[i, 1].PutValue(item.rx_id);
                    workbook.Worksheets["CAN"].Cells[i, 2].PutValue(item.tx_id);
                    workbook.Worksheets["CAN"].Cells[i, 3].PutValue(item.diag_rx_id);
                    workbook.Worksheets["CAN"].Cells[i, 4].PutValue(item.diag_tx_id);
                    workbook.Worksheets["CAN"].Cells[i, 5].PutValue(item.xcp_can_channel);
                    workbook.Worksheets["CAN"].Cells[i, 6].PutValue(item.xcp_rx_id);
                    workbook.Worksheets["CAN"].Cells[i, 7].PutValue(item.xcp_tx_id);
                    workbook.Worksheets["CAN"].Cells[i, 8].PutValue(item.xcp_hb_rx_id);
                    workbook.Worksheets["CAN"].Cells[i, 9].PutValue(item.xcp_hb_tx_id);
                    workbook.Worksheets["CAN"].Cells[i, 10].PutValue(item.Row_NR);
                    i++;
                }


                i = 1;
                foreach (var item in ctx.Parameters_svcu.ToList())
                {
                    workbook.Worksheets["Parameters"].Cells[i, 0].PutValue(item.address);
                    workbook.Worksheets["Parameters"].Cells[i, 1].PutValue(item.id);
                    workbook.Worksheets["Parameters"].Cells[i, 2].PutValue(item.name);
                    workbook.Worksheets["Parameters"].Cells[i, 3].PutValue(item.default_val);
                    workbook.Worksheets["Parameters"].Cells[i, 4].PutValue(item.res);
                    workbook.Worksheets["Parameters"].Cells[i, 5].PutValue(item.offset_);
                    i++;
                }

                // Starts at 6 to match the DTC reader's first data row.
                i = 6;
                foreach (var item in ctx.Dtc_svcu.ToList())
                {
                    workbook.Worksheets["DTCs"].Cells[i, 0].PutValue(item.id);
                    workbook.Worksheets["DTCs"].Cells[i, 1].PutValue(item.name);
                    workbook.Worksheets["DTCs"].Cells[i, 2].PutValue(item.severity);
                    workbook.Worksheets["DTCs"].Cells[i, 3].PutValue(item.reset_time);
                    workbook.Worksheets["DTCs"].Cells[i, 4].PutValue(item.count_limit);
                    i++;
                }

                // save

                workbook.Save(fileName, Aspose.Cells.FileFormatType.Xlsx);

            }
        }
    }

}
