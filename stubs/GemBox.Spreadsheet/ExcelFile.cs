// Part of the stand-in for GemBox.Spreadsheet (not the real library); the work is done by NPOI.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace GemBox.Spreadsheet
{
    public class ExcelFile
    {
        private readonly ExcelWorksheetCollection worksheets = new ExcelWorksheetCollection();

        public ExcelFile()
        {
            SpreadsheetInfo.CheckLicense();
        }

        public ExcelWorksheetCollection Worksheets
        {
            get { return worksheets; }
        }

        /// <summary>Writes the workbook as Excel 97-2003 (.xls) through NPOI's HSSFWorkbook.</summary>
        public void SaveXls(Stream stream)
        {
            SpreadsheetInfo.CheckLicense();
            var workbook = new HSSFWorkbook();
            IFont boldFont = workbook.CreateFont();
            boldFont.IsBold = true;
            ICellStyle boldStyle = workbook.CreateCellStyle();
            boldStyle.SetFont(boldFont);
            foreach (ExcelWorksheet worksheet in worksheets)
            {
                // Only cell values, a single bold style and column widths reach the workbook,
                // whereas the real GemBox also writes the cells' other formatting.
                worksheet.WriteTo(workbook.CreateSheet(worksheet.Name), boldStyle);
            }
            // Write to a buffer first: NPOI closes the stream it writes to.
            using (var buffer = new MemoryStream())
            {
                workbook.Write(buffer);
                buffer.WriteTo(stream);
            }
            stream.Flush();
        }
    }

    public class ExcelWorksheetCollection : IEnumerable<ExcelWorksheet>
    {
        private readonly List<ExcelWorksheet> items = new List<ExcelWorksheet>();

        public ExcelWorksheet Add(string name)
        {
            var worksheet = new ExcelWorksheet(name);
            items.Add(worksheet);
            return worksheet;
        }

        public IEnumerator<ExcelWorksheet> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
