// Stand-in for Aspose.Cells (Cells, Cell, Range), handing the work to NPOI rows and cells.
using System;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Aspose.Cells
{
    /// <summary>The cells of a worksheet.</summary>
    public class Cells
    {
        private readonly ISheet sheet;

        internal Cells(ISheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>The cell at 0-based row and column.</summary>
        public Cell this[int row, int column]
        {
            get { return new Cell(sheet, row, column); }
        }

        /// <summary>A range from an address such as "A1:C4" (or one cell, "B2").</summary>
        public Range CreateRange(string address)
        {
            return new Range(sheet, CellRangeAddress.ValueOf(address));
        }
    }

    /// <summary>One cell.</summary>
    public class Cell
    {
        private readonly ISheet sheet;
        private readonly int row;
        private readonly int column;

        internal Cell(ISheet sheet, int row, int column)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
        }

        /// <summary>
        /// The value: null when empty; a number stored as a value as Int32 when whole, else Double;
        /// a formula's number as Double; a date-formatted number as DateTime; text as string;
        /// a bool; an error as its text (e.g. "#DIV/0!"). Formulas give their last calculated result.
        /// Setting a value replaces a formula; null empties the cell.
        /// </summary>
        public object Value
        {
            get
            {
                var cell = Find();
                if (cell == null)
                {
                    return null;
                }
                var formula = cell.CellType == CellType.Formula;
                var type = formula ? cell.CachedFormulaResultType : cell.CellType;
                switch (type)
                {
                    case CellType.Numeric:
                        if (DateUtil.IsCellDateFormatted(cell))
                        {
                            return cell.DateCellValue;
                        }
                        var number = cell.NumericCellValue;
                        if (!formula && number == Math.Floor(number) && number >= int.MinValue && number <= int.MaxValue)
                        {
                            return (int)number;
                        }
                        return number;
                    case CellType.String:
                        var text = cell.StringCellValue;
                        return formula || text.Length > 0 ? text : null;
                    case CellType.Boolean:
                        return cell.BooleanCellValue;
                    case CellType.Error:
                        return FormulaError.ForInt(cell.ErrorCellValue).String;
                    default:
                        return null;
                }
            }
            set
            {
                var cell = FindOrCreate();
                if (cell.CellType == CellType.Formula)
                {
                    cell.RemoveFormula();
                }
                switch (value)
                {
                    case null:
                        cell.SetBlank();
                        break;
                    case string text:
                        cell.SetCellValue(text);
                        break;
                    case bool flag:
                        cell.SetCellValue(flag);
                        break;
                    case DateTime date:
                        cell.SetCellValue(date);
                        if (!DateUtil.IsCellDateFormatted(cell))
                        {
                            var style = GetStyle();
                            style.Custom = "yyyy/mm/dd";
                            SetStyle(style);
                        }
                        break;
                    default:
                        cell.SetCellValue(Convert.ToDouble(value));
                        break;
                }
            }
        }

        /// <summary>A detached copy of the cell's look.</summary>
        public Style GetStyle()
        {
            return Style.Read(sheet.Workbook, Find());
        }

        /// <summary>Gives the cell this look.</summary>
        public void SetStyle(Style style)
        {
            style.Apply(sheet.Workbook, FindOrCreate());
        }

        private ICell Find()
        {
            var r = sheet.GetRow(row);
            return r == null ? null : r.GetCell(column);
        }

        private ICell FindOrCreate()
        {
            return CellUtil.GetCell(CellUtil.GetRow(row, sheet), column);
        }
    }

    /// <summary>A rectangular range of cells.</summary>
    public class Range
    {
        private readonly ISheet sheet;
        private readonly CellRangeAddress address;

        internal Range(ISheet sheet, CellRangeAddress address)
        {
            this.sheet = sheet;
            this.address = address;
        }

        /// <summary>Number of rows.</summary>
        public int RowCount
        {
            get { return address.LastRow - address.FirstRow + 1; }
        }

        /// <summary>Number of columns.</summary>
        public int ColumnCount
        {
            get { return address.LastColumn - address.FirstColumn + 1; }
        }

        /// <summary>The cell at a row and column relative to the range's top left.</summary>
        public Cell this[int rowOffset, int columnOffset]
        {
            get { return new Cell(sheet, address.FirstRow + rowOffset, address.FirstColumn + columnOffset); }
        }

        /// <summary>Width of the range's columns, in characters.</summary>
        public double ColumnWidth
        {
            set
            {
                for (int c = address.FirstColumn; c <= address.LastColumn; c++)
                {
                    sheet.SetColumnWidth(c, (int)(value * 256));
                }
            }
        }

        /// <summary>Height of the range's rows, in points.</summary>
        public double RowHeight
        {
            set
            {
                for (int r = address.FirstRow; r <= address.LastRow; r++)
                {
                    CellUtil.GetRow(r, sheet).HeightInPoints = (float)value;
                }
            }
        }

        /// <summary>Merges the range into one cell (throws when it overlaps a merged range).</summary>
        public void Merge()
        {
            sheet.AddMergedRegion(new CellRangeAddress(address.FirstRow, address.LastRow, address.FirstColumn, address.LastColumn));
        }

        /// <summary>
        /// Copies values, formulas (as written, not shifted) and styles of the source range into
        /// this range, starting at its top left.
        /// </summary>
        public void Copy(Range range)
        {
            for (int r = 0; r < range.RowCount; r++)
            {
                for (int c = 0; c < range.ColumnCount; c++)
                {
                    var from = range.sheet.GetRow(range.address.FirstRow + r)?.GetCell(range.address.FirstColumn + c);
                    CellCopier.CopyCell(from, sheet, address.FirstRow + r, address.FirstColumn + c);
                }
            }
        }
    }
}
