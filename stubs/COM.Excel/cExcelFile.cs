// Stand-in for COM.Excel.cExcelFile, an outside .xls (BIFF) writer that can't be had. Only the
// members that User/Excel.cs calls; the file is written by NPOI. Rows and columns count from 1.
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace COM.Excel
{
    public class cExcelFile
    {
        public enum ValueTypes { String }
        public enum CellFont { Normal }
        public enum CellAlignment { Left }
        public enum CellHiddenLocked { Normal }
        // same values as NPOI's MarginType
        public enum MarginTypes { Left = 0, Right = 1, Top = 2, Bottom = 3 }
        public enum FontFormatting { NoFormat }

        private string fileName;
        private HSSFWorkbook book;
        private ISheet sheet;
        private ICellStyle leftStyle;

        public bool PrintGridLines
        {
            set { sheet.IsPrintGridlines = value; }
        }

        public void CreateFile(string fileName)
        {
            this.fileName = fileName;
            book = new HSSFWorkbook();
            sheet = book.CreateSheet();
            leftStyle = book.CreateCellStyle();
            leftStyle.Alignment = HorizontalAlignment.Left;
        }

        public void SetMargin(ref MarginTypes margin, ref double inches)
        {
            sheet.SetMargin((MarginType)(int)margin, inches);
        }

        // the font of every cell (font 0 of the book)
        public void SetFont(ref string fontName, ref short points, ref FontFormatting format)
        {
            IFont font = book.GetFontAt(0);
            font.FontName = fontName;
            font.FontHeightInPoints = points;
        }

        public void SetColumnWidth(ref byte firstColumn, ref byte lastColumn, ref short characters)
        {
            for (int c = firstColumn; c <= lastColumn; c++)
                sheet.SetColumnWidth(c - 1, characters * 256);
        }

        public void SetHeader(ref string text)
        {
            sheet.Header.Center = text;
        }

        public void SetFooter(ref string text)
        {
            sheet.Footer.Center = text;
        }

        public void WriteValue(ref ValueTypes type, ref CellFont font, ref CellAlignment alignment, ref CellHiddenLocked hiddenLocked,
            ref int row, ref int column, ref object value, ref int cellFormat)
        {
            IRow r = sheet.GetRow(row - 1) ?? sheet.CreateRow(row - 1);
            ICell cell = r.CreateCell(column - 1);
            cell.SetCellValue(System.Convert.ToString(value));
            cell.CellStyle = leftStyle;
        }

        // 0 when the file is written
        public int CloseFile()
        {
            try
            {
                using (FileStream fs = File.Create(fileName))
                {
                    book.Write(fs);
                }
            }
            catch (IOException)
            {
                return 1;
            }
            return 0;
        }
    }
}
