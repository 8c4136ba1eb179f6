using System.Data;
using System.IO;
using DataAccess;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests
{
    public class ExcelExportTests
    {
        // User/manageSignUpTable exports a sign-up table through User/Excel (COM.Excel's cExcelFile)
        [Fact]
        public void ExportWritesTheHeaderAndEveryRecord()
        {
            // The table name is fixed, so the finally block must drop the table and its field
            // rows, or the next run collides with leftovers.
            string table = "SignUp_990001";
            // The columns have no names, so only the order and runtime types of these fourteen
            // values carry the field definition.
            object[] definition = { 0, table, "name", "varchar", 50, "姓名", "单行文本框", "", "", 1, 0, 0, 0, "" };
            DataTable field = new DataTable();
            foreach (object v in definition)
                field.Columns.Add(null, v.GetType());
            field.Rows.Add(definition);
            new ModifyData().SignUpBuildField(field.Rows[0]);
            // the statement User/SignUpBuild makes for this field
            new ModifyDataBase().RunProcForText("CREATE TABLE [" + table + "]([PkId] [int] IDENTITY(1,1) NOT NULL,[name] [varchar](50) NULL,"
                + "CONSTRAINT [PK_" + table + "] PRIMARY KEY  CLUSTERED ([PkId]) ON [PRIMARY]) ON [PRIMARY]", null);
            // A random file name keeps concurrent runs from writing the same workbook.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");
            try
            {
                DataTable record = new DataTable();
                record.Columns.Add("PkId", typeof(int));
                record.Columns.Add("name");
                record.Rows.Add(0, "张三");
                new ModifyData().SignUpTable(record.Rows[0], table);

                Assert.True(new web.User.Excel(path, table).Export());

                ISheet sheet;
                using (FileStream fs = File.OpenRead(path))
                {
                    sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                }
                Assert.Equal("PkId", sheet.GetRow(0).GetCell(0).StringCellValue);
                // The header shows the field's caption from the definition, not the column name
                // "name".
                Assert.Equal("姓名", sheet.GetRow(0).GetCell(1).StringCellValue);
                // The key is expected to be 1, from IDENTITY(1,1) on the fresh table, not the 0
                // supplied in the record; numbers are read back as text cells.
                Assert.Equal("1", sheet.GetRow(1).GetCell(0).StringCellValue);
                Assert.Equal("张三", sheet.GetRow(1).GetCell(1).StringCellValue);
                // Exactly one data row: nothing is written past the last record.
                Assert.Null(sheet.GetRow(2));
            }
            finally
            {
                new ModifyDataBase().RunProcForText("DROP TABLE [" + table + "]", null);
                new DeleteData().SignUpBuildFieldByTableName(table);
                File.Delete(path);
            }
        }
    }
}
