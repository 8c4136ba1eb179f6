using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Common
{
    /// <summary>
    /// 把 DataSet 写成 Excel 文件（.xls）：每个表一页，首行为列名
    /// </summary>
    public class Excel
    {
        private string _excelPath;

        public Excel(string excelPath)
        {
            this._excelPath = excelPath;
        }

        /// <summary>
        /// 输出 Excel，写成文件返回 true，失败返回 false
        /// </summary>
        public bool Export(DataSet ds)
        {
            try
            {
                HSSFWorkbook book = new HSSFWorkbook();
                foreach (DataTable table in ds.Tables)
                {
                    // Each sheet is named after its table.
                    ISheet sheet = book.CreateSheet(table.TableName);
                    IRow head = sheet.CreateRow(0);
                    for (int j = 0; j < table.Columns.Count; j++)
                    {
                        head.CreateCell(j).SetCellValue(table.Columns[j].ColumnName);
                    }
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        // Row 0 is the header, so data starts at i + 1.
                        IRow row = sheet.CreateRow(i + 1);
                        for (int j = 0; j < table.Columns.Count; j++)
                        {
                            // Every value is written as text. DBNull becomes an empty cell.
                            row.CreateCell(j).SetCellValue(table.Rows[i][j].ToString());
                        }
                    }
                }
                using (FileStream fs = new FileStream(_excelPath, FileMode.Create))
                {
                    book.Write(fs);
                }
                return File.Exists(_excelPath);
            }
            catch
            {
                // Any exception, write failures included, gives false. Callers turn that into an
                // exception.
                return false;
            }
        }
    }
}
