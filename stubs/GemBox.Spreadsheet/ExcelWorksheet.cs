// Part of the stand-in for GemBox.Spreadsheet (not the real library); the work is done by NPOI.
using System;
using System.Collections.Generic;
using System.Data;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace GemBox.Spreadsheet
{
    public class ExcelWorksheet
    {
        private readonly ExcelCellCollection cells = new ExcelCellCollection();
        private readonly ExcelColumnCollection columns = new ExcelColumnCollection();

        internal ExcelWorksheet(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public ExcelCellCollection Cells
        {
            get { return cells; }
        }

        public ExcelColumnCollection Columns
        {
            get { return columns; }
        }

        /// <summary>Writes the table from startCell (e.g. "A1"), the column names first when columnHeaders is true.</summary>
        public void InsertDataTable(DataTable dataTable, string startCell, bool columnHeaders)
        {
            var start = new CellReference(startCell);
            int row = start.Row;
            if (columnHeaders)
            {
                for (int c = 0; c < dataTable.Columns.Count; c++)
                {
                    cells[row, start.Col + c].Value = dataTable.Columns[c].ColumnName;
                }
                row++;
            }
            foreach (DataRow dataRow in dataTable.Rows)
            {
                for (int c = 0; c < dataTable.Columns.Count; c++)
                {
                    object value = dataRow[c];
                    cells[row, start.Col + c].Value = value is DBNull ? null : value;
                }
                row++;
            }
        }

        internal void WriteTo(ISheet sheet, ICellStyle boldStyle)
        {
            foreach (KeyValuePair<int, ExcelColumn> column in columns.Items)
            {
                sheet.SetColumnWidth(column.Key, column.Value.Width);
            }
            foreach (KeyValuePair<long, ExcelCell> entry in cells.Items)
            {
                ExcelCell source = entry.Value;
                if (source.Value == null && source.Style.Font.Weight < 700)
                {
                    continue;
                }
                int rowIndex = (int)(entry.Key >> 16);
                IRow row = sheet.GetRow(rowIndex) ?? sheet.CreateRow(rowIndex);
                ICell cell = row.CreateCell((int)(entry.Key & 0xFFFF));
                SetValue(cell, source.Value);
                // Any weight of 700 or more becomes the one shared bold style, and every other
                // part of the cell style is dropped, whereas the real GemBox writes the full cell
                // style.
                if (source.Style.Font.Weight >= 700)
                {
                    cell.CellStyle = boldStyle;
                }
            }
        }

        private static void SetValue(ICell cell, object value)
        {
            if (value == null)
            {
                return;
            }
            if (value is bool)
            {
                cell.SetCellValue((bool)value);
            }
            else if (value is byte || value is sbyte || value is short || value is ushort || value is int
                || value is uint || value is long || value is ulong || value is float || value is double
                || value is decimal)
            {
                cell.SetCellValue(Convert.ToDouble(value));
            }
            else
            {
                // A DateTime ends up here and is written as text in the current culture, whereas
                // the real GemBox stores dates as Excel date numbers.
                cell.SetCellValue(Convert.ToString(value));
            }
        }
    }

    public class ExcelCellCollection
    {
        internal readonly SortedDictionary<long, ExcelCell> Items = new SortedDictionary<long, ExcelCell>();

        public ExcelCell this[int row, int column]
        {
            get
            {
                if (row < 0 || row > 65535 || column < 0 || column > 255)
                {
                    throw new ArgumentOutOfRangeException("row", "Outside the .xls grid (65536 rows, 256 columns).");
                }
                long key = ((long)row << 16) | (long)column;
                ExcelCell cell;
                if (!Items.TryGetValue(key, out cell))
                {
                    cell = new ExcelCell();
                    Items.Add(key, cell);
                }
                return cell;
            }
        }
    }

    public class ExcelColumnCollection
    {
        internal readonly SortedDictionary<int, ExcelColumn> Items = new SortedDictionary<int, ExcelColumn>();

        public ExcelColumn this[int index]
        {
            get
            {
                ExcelColumn column;
                if (!Items.TryGetValue(index, out column))
                {
                    column = new ExcelColumn();
                    Items.Add(index, column);
                }
                return column;
            }
        }
    }

    public class ExcelColumn
    {
        /// <summary>Width in 1/256 of a character, as NPOI's SetColumnWidth takes it.</summary>
        public int Width { get; set; }
    }
}
