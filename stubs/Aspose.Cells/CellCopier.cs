// Stand-in for Aspose.Cells (internal helper of the stand-in): copies NPOI cells between sheets,
// also between an .xls and an .xlsx workbook, for Range.Copy, Worksheet.Copy and Workbook.Save.
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Aspose.Cells
{
    internal static class CellCopier
    {
        /// <summary>Copies every cell, merged region, column width and row height.</summary>
        internal static void CopySheet(ISheet source, ISheet target)
        {
            int lastColumn = 0;
            for (int r = source.FirstRowNum; r <= source.LastRowNum; r++)
            {
                var row = source.GetRow(r);
                if (row == null)
                {
                    continue;
                }
                for (int c = 0; c < row.LastCellNum; c++)
                {
                    CopyCell(row.GetCell(c), target, r, c);
                }
                if (row.LastCellNum > lastColumn)
                {
                    lastColumn = row.LastCellNum;
                }
                CellUtil.GetRow(r, target).Height = row.Height;
            }
            for (int c = 0; c < lastColumn; c++)
            {
                target.SetColumnWidth(c, source.GetColumnWidth(c));
            }
            foreach (var region in source.MergedRegions)
            {
                target.AddMergedRegion(region.Copy());
            }
        }

        /// <summary>Copies one cell's value or formula and look (a null source empties the target).</summary>
        internal static void CopyCell(ICell from, ISheet target, int row, int column)
        {
            var targetRow = CellUtil.GetRow(row, target);
            var to = targetRow.GetCell(column);
            if (from == null)
            {
                if (to != null)
                {
                    targetRow.RemoveCell(to);
                }
                return;
            }
            to = to ?? targetRow.CreateCell(column);
            switch (from.CellType)
            {
                case CellType.Formula:
                    to.SetCellFormula(from.CellFormula);
                    break;
                case CellType.Numeric:
                    to.SetCellValue(from.NumericCellValue);
                    break;
                case CellType.String:
                    to.SetCellValue(from.StringCellValue);
                    break;
                case CellType.Boolean:
                    to.SetCellValue(from.BooleanCellValue);
                    break;
                case CellType.Error:
                    to.SetCellErrorValue(from.ErrorCellValue);
                    break;
                default:
                    to.SetBlank();
                    break;
            }
            if (from.CellStyle.Index != 0 || from.Sheet.Workbook != target.Workbook)
            {
                Style.Read(from.Sheet.Workbook, from).Apply(target.Workbook, to);
            }
        }
    }
}
