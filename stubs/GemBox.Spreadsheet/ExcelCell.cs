// Part of the stand-in for GemBox.Spreadsheet (not the real library); the work is done by NPOI.
namespace GemBox.Spreadsheet
{
    public class ExcelCell
    {
        private readonly CellStyle style = new CellStyle();

        /// <summary>Whatever was set or inserted (string, number, bool; anything else is saved as text).</summary>
        public object Value { get; set; }

        public CellStyle Style
        {
            get { return style; }
        }
    }

    public class CellStyle
    {
        private readonly ExcelFont font = new ExcelFont();

        public ExcelFont Font
        {
            get { return font; }
        }
    }

    public class ExcelFont
    {
        /// <summary>400 = normal, 700 = bold; saved as bold when 700 or more.</summary>
        public int Weight { get; set; } = 400;
    }
}
