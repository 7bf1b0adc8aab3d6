/*
 * Wraps an Aspose.Cells workbook so callers can read and write cells, style ranges and manage
 * sheets using zero-based row and column numbers. After a workbook is loaded, the first sheet
 * becomes the "current sheet". Every cell, style and visibility method acts on that current sheet.
 * The sheet-changing methods (ChangeWorkSheet, Add, SheetCopy) move it. Zero-based coordinates
 * become A1-style range text through GetExcelColumnName, GetExcelCellName and GetExcelRangeName.
 * The style setters share GetCells, which yields every cell of an A1 range in turn. A separately
 * held base sheet, chosen by GetBaseSheet, is the source that BaseSheetCopy duplicates into new
 * sheets.
 */
using Aspose.Cells;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace ValriNex.Drivers.Controller
{
    public class ExcelController : IDisposable
    {
        #region フィールド

        /// <summary>
        /// ワークブック
        /// </summary>
        private Workbook _workBook;

        /// <summary>
        /// 対象ワークシート
        /// </summary>
        private Worksheet _workSheet;

        /// <summary>
        /// コピー元シート
        /// </summary>
        private Worksheet _baseSheet;
        #endregion

        #region プロパティ

        /// <summary>
        /// ワークシートコレクション
        /// </summary>
        private WorksheetCollection Sheets
        {
            get { return _workBook.Worksheets; }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExcelController()
        {
            // ライセンスを設定
            var license = new Aspose.Cells.License();
            // The license is applied before any workbook is created. With this constructor no
            // workbook exists yet, so Load must be called before any other member, because they
            // all reach _workBook.
            license.SetLicense("Aspose.Total.lic");
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileName"></param>
        public ExcelController(string fileName)
        {
            // ライセンスを設定
            var license = new Aspose.Cells.License();
            // The license is set before Load so that the workbook is opened under it.
            license.SetLicense("Aspose.Total.lic");
            // ファイルを読み込んでワークブックを作成
            Load(fileName);
        }
        #endregion

        #region Public メソッド

        /// <summary>
        /// ファイルを読み込んでワークブックを作成
        /// </summary>
        /// <param name="fileName"></param>
        public void Load(string fileName)
        {
            LoadOptions options = new LoadOptions();
            // MemoryPreference asks Aspose.Cells to favour lower memory use while loading and
            // holding cell data.
            options.MemorySetting = MemorySetting.MemoryPreference;

            _workBook = new Workbook(fileName, options);
            // A calculation chain is built so that Calculate can recalculate formulas in
            // dependency order.
            _workBook.Settings.CreateCalcChain = true;

            // 初期値はindex0のワークシートを参照する
            _workSheet = _workBook.Worksheets[0];
        }


        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="fileName"></param>
        public void Save(string fileName)
        {
            // Path.GetExtension keeps the leading dot, for example "out.xlsx" gives ".xlsx", which
            // is the form GetSaveOptions compares against.
            string extension = Path.GetExtension(fileName);

            // An unsupported extension throws inside GetSaveOptions before anything is written to
            // disk.
            _workBook.Save(fileName, this.GetSaveOptions(extension));
        }

        /// <summary>
        /// 計算
        /// </summary>
        public void Calculate()
        {
            // This recalculates formulas on every sheet of the workbook, not only the current
            // sheet.
            _workBook.CalculateFormula();
        }

        /// <summary>
        /// シート数取得
        /// </summary>
        /// <returns></returns>
        public int GetSheetCount()
        {
            return Sheets.Count;
        }

        /// <summary>
        /// 指定のIndexのシートに移動
        /// </summary>
        /// <param name="sheetIndex"></param>
        public void ChangeWorkSheet(int sheetIndex)
        {
            // 指定のIndexのSheetがいなければ終了
            if (Sheets.Count < sheetIndex + 1)
            {
                // Indexes at or past the sheet count leave the current sheet unchanged without
                // reporting anything. For example, with 3 sheets, index 3 gives 3 < 4 and returns.
                return;
            }

            // 指定のIndexのSheetに移動
            _workSheet = Sheets[sheetIndex];
        }

        /// <summary>
        /// 指定の名前のシートに移動
        /// </summary>
        /// <param name="sheetName"></param>
        public void ChangeWorkSheet(string sheetName)
        {
            // 指定のNameのSheetがなければ終了
            if (Sheets[sheetName] == null)
            {
                // An unknown name leaves the current sheet as it was and signals nothing, so the
                // caller cannot tell the call had no effect.
                return;
            }

            // 指定のシートに移動
            _workSheet = Sheets[sheetName];
        }

        /// <summary>
        /// コピー元を指定する
        /// </summary>
        /// <param name="sheetName"></param>
        public void GetBaseSheet(string sheetName)
        {
            // シートが存在しない場合は作成
            if (Sheets[sheetName] == null)
            {
                // Get-or-create: a missing name adds an empty sheet under that name and makes it
                // the base sheet. The current sheet is not changed.
                _baseSheet = Sheets.Add(sheetName);
            }
            else
            {
                _baseSheet = Sheets[sheetName];
            }
        }

        /// <summary>
        /// シート追加
        /// </summary>
        /// <param name="name"></param>
        public void Add(string name)
        {
            // Sheetの追加
            int index = _workBook.Worksheets.Add();
            // シートの名称を変更
            _workBook.Worksheets[index].Name = name;
            // 追加したシートに移動
            _workSheet = _workBook.Worksheets[index];
        }

        /// <summary>
        /// シートを追加し、コピー元のシートの内容をコピーする
        /// </summary>
        /// <param name="sheetName"></param>
        public void BaseSheetCopy(string sheetName)
        {
            // Add makes the new sheet current, and SheetCopy then fills it from the base sheet.
            // GetBaseSheet must have run first, because _baseSheet is read here.
            Add(sheetName);
            SheetCopy(_baseSheet.Name, sheetName);
        }

        /// <summary>
        /// シート全体をコピーする
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        public void SheetCopy(string source, string target)
        {
            Worksheet sheet = Sheets[source];
            // The target sheet must already exist. Its whole content is replaced by a copy of the
            // source sheet.
            Sheets[target].Copy(sheet);

            // コピー先のシートにカレントシートを変更
            _workSheet = Sheets[target];
        }

        /// <summary>
        /// Copy
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <param name="startRow"></param>
        /// <param name="startColumn"></param>
        /// <param name="finalRow"></param>
        /// <param name="finalColumn"></param>
        public void Copy(string source, string destination,
                        int startRow, int startColumn, int finalRow, int finalColumn)
        {
            // The same A1 address is used on both sheets, so the block lands at the identical
            // position. For example, (0,0,2,1) gives "A1:B3".
            var name = GetExcelRangeName(startRow, startColumn,
                                        finalRow, finalColumn);

            var se = _workBook.Worksheets[source];
            // COPY元のセル範囲を生成
            var sr = se.Cells.CreateRange(name);

            var de = _workBook.Worksheets[destination];
            var dr = de.Cells.CreateRange(name);

            // 範囲を指定
            dr.Copy(sr);

            // ページ設定

            // 余白
            de.PageSetup.LeftMargin = se.PageSetup.LeftMargin;
            // Besides the cell block, the margins, fit-to-page counts, paper size and orientation
            // are copied from the source sheet's page setup. The current sheet stays unchanged.
            de.PageSetup.TopMargin = se.PageSetup.TopMargin;
            de.PageSetup.RightMargin = se.PageSetup.RightMargin;
            de.PageSetup.BottomMargin = se.PageSetup.BottomMargin;

            // 拡大/縮小印刷
            de.PageSetup.FitToPagesWide = se.PageSetup.FitToPagesWide;
            de.PageSetup.FitToPagesTall = se.PageSetup.FitToPagesTall;

            // 用紙サイズ
            de.PageSetup.PaperSize = se.PageSetup.PaperSize;

            // 印刷の向き
            de.PageSetup.Orientation = se.PageSetup.Orientation;
        }

        /// <summary>
        /// 削除
        /// </summary>
        public void Remove()
        {
            // ワークシート数が1より多い場合のみカレントシートを削除する
            if (_workBook.Worksheets.Count > 1)
            {
                // The current sheet is removed by its index only while at least two sheets remain,
                // so the workbook is never left empty. The current-sheet field is not reassigned
                // here.
                _workBook.Worksheets.RemoveAt(_workSheet.Index);
            }
        }

        /// <summary>
        /// シートを削除する
        /// </summary>
        /// <param name="sheetName"></param>
        public void Remove(string sheetName)
        {
            // シートを削除する
            _workBook.Worksheets.RemoveAt(sheetName);
        }

        /// <summary>
        /// ワークシートが存在するか
        /// </summary>
        /// <param name="sheetName"></param>
        public bool Exists(string sheetName)
        {
            for (int i = 0; i < _workBook.Worksheets.Count; i++)
            {
                // The comparison uses C# string equality, so it is exact and case-sensitive.
                if (_workBook.Worksheets[i].Name == sheetName)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// 指定のセルに値を取得する
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        /// <returns></returns>
        public object GetValue(int rowIndex, int columnIndex)
        {
            // Reads from the current sheet. Row and column are zero-based, so (0,0) is cell A1.
            return _workSheet.Cells[rowIndex, columnIndex].Value;
        }


        /// <summary>
        /// 指定の行や列に値を取得する
        /// </summary>
        /// <param name="startRow"></param>
        /// <param name="column"></param>
        /// <param name="rowCount"></param>
        /// <returns></returns>
        public object[] GetValues(int startRow, int column, int rowCount)
        {
            object[] values = new object[rowCount];

            for (int i = 0; i < rowCount; i++)
            {
                values[i] = GetValue((startRow + i), column);

                // A cell whose value text is "#DIV/0!" becomes 0.0. Null values stay null because
                // of the null-conditional operator.
                if (values[i]?.ToString() == "#DIV/0!")
                {
                    values[i] = 0.0;
                }
            }

            return values;
        }

        /// <summary>
        /// 指定の範囲に値を取得する
        /// </summary>
        /// <param name="startRow"></param>
        /// <param name="rowCount"></param>
        /// <param name="startColumn"></param>
        /// <param name="columnCount"></param>
        /// <returns></returns>
        public object[,] GetValues(int startRow, int rowCount, int startColumn, int columnCount)
        {
            // The array is indexed [row, column] relative to the start cell. A rowCount or
            // columnCount of 0 yields an empty array.
            object[,] values = new object[rowCount, columnCount];

            for (int i = 0; i < columnCount; i++)
            {
                for (int j = 0; j < rowCount; j++)
                {
                    values[j, i] = GetValue(startRow + j, startColumn + i);
                }
            }

            return values;
        }

        /// <summary>
        /// 指定のセルに値を入力する
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        /// <param name="value"></param>
        public void SetValue(int rowIndex, int columnIndex, object value)
        {
            _workSheet.Cells[rowIndex, columnIndex].Value = value;
        }


        /// <summary>
        /// 指定の行や列に値を設定する
        /// </summary>
        /// <param name="startRow"></param>
        /// <param name="column"></param>
        /// <param name="value"></param>
        public void SetValues(int startRow, int column, object[] value)
        {
            // Writes one column downward from startRow, one cell per element. An empty array
            // writes nothing.
            for (int i = 0; i <= value.Length - 1; i++)
            {
                SetValue(i + startRow, column, value[i]);
            }
        }

        /// <summary>
        /// シートの表示非表示を設定する
        /// </summary>
        /// <param name="visible"></param>
        public void SetSheetVisible(bool visible)
        {
            // This affects the current sheet only.
            _workSheet.VisibilityType = visible
                ? VisibilityType.Visible
                : VisibilityType.Hidden;
        }

        /// <summary>
        /// 列幅を設定する
        /// </summary>
        /// <param name="firstIndex"></param>
        /// <param name="lastIndex"></param>
        /// <param name="width"></param>
        public void SetColumnWidth(int firstIndex, int lastIndex, float width)
        {
            // The range covers only the first row. Only its column span matters, so firstIndex 1
            // and lastIndex 3 give "B1:D1" and set the width of columns B to D.
            _workSheet.Cells
                .CreateRange(GetExcelRangeName(0, firstIndex, 0, lastIndex))
                .ColumnWidth = width;
        }


        /// <summary>
        /// 行幅を設定する
        /// </summary>
        /// <param name="firstIndex"></param>
        /// <param name="lastIndex"></param>
        /// <param name="height"></param>
        public void SetRowHeight(int firstIndex, int lastIndex, float height)
        {
            // The range covers only column A. Only its row span matters, so 0 and 2 give "A1:A3",
            // which sizes rows 1 to 3.
            _workSheet.Cells
                .CreateRange(GetExcelRangeName(firstIndex, 0, lastIndex, 0))
                .RowHeight = height;
        }

        /// <summary>
        /// 指定の罫線にスタイルを設定する
        /// </summary>
        /// <param name="range"></param>
        /// <param name="index"></param>
        /// <param name="style"></param>
        /// <param name="color"></param>
        public void SetBoderStyle(string range, BorderType index, CellBorderType style, Color color)
        {
            // The caller's changes to each yielded border are written back by GetTargetBorders
            // when enumeration resumes.
            foreach (Border border in GetTargetBorders(range, index))
            {
                border.LineStyle = style;
                border.Color = color;
            }
        }


        /// <summary>
        /// 指定の罫線を返す
        /// </summary>
        /// <param name="range"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private IEnumerable<Border> GetTargetBorders(string range, BorderType index)
        {
            // This is lazy: each cell's style is read, one border is handed out, and SetStyle runs
            // only after the consumer's loop body returns. The foreach in the caller resumes the
            // iterator after the last item, so the last cell is stored too.
            foreach (Cell cell in GetCells(range))
            {
                Style style = cell.GetStyle();
                yield return style.Borders[index];
                cell.SetStyle(style);
            }
        }


        /// <summary>
        /// 対象のセルに背景色を設定
        /// </summary>
        /// <param name="range"></param>
        /// <param name="pattern"></param>
        /// <param name="color"></param>
        public void SetBackColor(string range, int pattern, Color color)
        {
            foreach (Cell cell in GetCells(range))
            {
                Style style = cell.GetStyle();
                style.BackgroundColor = color;
                style.Pattern = (BackgroundType)pattern;
                // The pattern number is cast straight to BackgroundType. The same colour is used
                // for both pattern colours, so the fill looks solid whatever pattern is chosen.
                style.SetPatternColor((BackgroundType)pattern, color, color);

                cell.SetStyle(style);
            }
        }


        /// <summary>
        /// 指定のセルにフォントのスタイルを設定
        /// </summary>
        /// <param name="range"></param>
        /// <param name="family"></param>
        /// <param name="bold"></param>
        /// <param name="size"></param>
        /// <param name="color"></param>
        public void SetFontStyle(string range, string family, bool bold, float size, Color color)
        {
            // Each cell's style is read, changed and written back with SetStyle one cell at a
            // time.
            foreach (Cell cell in GetCells(range))
            {
                Style style = cell.GetStyle();
                style.Font.Name = family;
                // The size is truncated to an int, so 10.5 becomes 10.
                style.Font.Size = (int)size;
                style.Font.IsBold = bold;
                style.Font.Color = color;

                cell.SetStyle(style);
            }
        }

        /// <summary>
        /// 指定のセルに文字配置のスタイルを設定する
        /// </summary>
        /// <param name="range"></param>
        /// <param name="horizontal"></param>
        /// <param name="vertical"></param>
        public void SetAlignment(string range, int horizontal, int vertical)
        {
            foreach (Cell cell in GetCells(range))
            {
                Style style = cell.GetStyle();
                // The two integers are cast directly to TextAlignmentType, so they must match that
                // enum's values.
                style.HorizontalAlignment = (TextAlignmentType)horizontal;
                style.VerticalAlignment = (TextAlignmentType)vertical;
                cell.SetStyle(style);
            }
        }


        /// <summary>
        /// 指定のセルに折り返し設定を行う
        /// </summary>
        /// <param name="range"></param>
        /// <param name="wrapText"></param>
        public void SetWrapText(string range, bool wrapText)
        {
            foreach (Cell cell in GetCells(range))
            {
                Style style = cell.GetStyle();
                // Same read-modify-write pattern as the other style setters, applied to every cell
                // in the range.
                style.IsTextWrapped = wrapText;
                cell.SetStyle(style);
            }
        }

        /// <summary>
        /// 指定のセルを縮小表示する
        /// </summary>
        /// <param name="range"></param>
        /// <param name="shrinkToFit"></param>
        public void SetShrinkToFit(string range, bool shrinkToFit)
        {
            foreach (var cell in GetCells(range))
            {
                var style = cell.GetStyle();
                style.ShrinkToFit = shrinkToFit;
                cell.SetStyle(style);
            }
        }


        /// <summary>
        /// 指定のセルに表示形式を設定する
        /// </summary>
        /// <param name="range"></param>
        /// <param name="formatString"></param>
        public void SetFormatString(string range, string formatString)
        {
            foreach (Cell cell in GetCells(range))
            {
                Style style = cell.GetStyle();
                // Custom takes an Excel number format string, for example "#,##0.00".
                style.Custom = formatString;
                cell.SetStyle(style);
            }
        }

        /// <summary>
        /// 指定のセルを結合する
        /// </summary>
        /// <param name="range"></param>
        public void MergeRange(string range)
        {
            var cellRange = _workSheet.Cells.CreateRange(range);

            // Any exception from Merge is discarded, so the caller gets no signal that the range
            // stayed unmerged.
            try
            {
                cellRange.Merge();
            }
            catch (Exception)
            {
                //無視
            }
        }
        #endregion

        #region Private メソッド
        /// <summary>
        /// 指定の拡張子にあったSaveOptionを返す
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        private SaveOptions GetSaveOptions(string extension)
        {
            // The match ignores case, so ".xls" and ".XLS" select the same options. Only the two
            // Excel formats are accepted.
            switch (extension.ToUpperInvariant())
            {
                case ".XLS":
                    return new XlsSaveOptions();

                case ".XLSX":
                    return new OoxmlSaveOptions();

                default:
                    throw new ArgumentException("対応していない拡張子です。", "extension");
            }
        }

        /// <summary>
        /// 指定の列番号のExcelカラム名を返す
        /// </summary>
        /// <param name="columnNumber"></param>
        /// <returns></returns>
        private string GetExcelColumnName(int columnNumber)
        {
            // 計算用に 1 加算。
            int dividend = columnNumber + 1;
            // The input is zero-based, so adding 1 gives bijective base-26, where A through Z mean
            // 1 through 26 and there is no zero digit.
            string result = string.Empty;

            // Excelの列は26で1サイクルの繰り返しを行う
            while (dividend > 0)
            {
                // Worked example: column 27 gives dividend 28. Then mod 1 gives "B" and dividend
                // (28-1)/26 = 1. Then mod 0 gives "A" and dividend 0, so the result is "AB".
                // Column 0 gives "A".
                int mod = (dividend - 1) % 26;

                // 26 で割った余りを文字列に変換
                result = Convert.ToChar(65 + mod) + result;

                // 割る
                dividend = (dividend - mod) / 26;
            }

            return result;
        }

        /// <summary>
        /// 指定の行番号と列番号のセル名を返す
        /// </summary>
        /// <param name="rowNumber"></param>
        /// <param name="columnNumber"></param>
        /// <returns></returns>
        private string GetExcelCellName(int rowNumber, int columnNumber)
        {
            // The row is shifted to Excel's 1-based numbering, so (0,0) gives "A1" and (9,2) gives
            // "C10".
            return string.Format("{0}{1}",
                                 GetExcelColumnName(columnNumber),
                                 rowNumber + 1);
        }

        /// <summary>
        /// 指定の範囲の文字列を返す
        /// </summary>
        /// <param name="startRow"></param>
        /// <param name="startColumn"></param>
        /// <param name="finalRow"></param>
        /// <param name="finalColumn"></param>
        /// <returns></returns>
        private string GetExcelRangeName(int startRow, int startColumn,
                                         int finalRow, int finalColumn)
        {
            string start = GetExcelCellName(startRow, startColumn);
            string final = GetExcelCellName(finalRow, finalColumn);

            // The result is a two-corner address such as "B2:D5", which is the form
            // Cells.CreateRange accepts.
            return start + ":" + final;
        }

        /// <summary>
        /// 指定セルを返す
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        private IEnumerable<Cell> GetCells(string range)
        {
            // The range is built on the current sheet when enumeration starts, not when GetCells
            // is called.
            Aspose.Cells.Range cr = _workSheet.Cells.CreateRange(range);
            for (int row = 0; row < cr.RowCount; row++)
            {
                for (int col = 0; col < cr.ColumnCount; col++)
                {
                    // Cells are yielded row by row, left to right. The range indexer is relative
                    // to the range's top-left cell.
                    yield return cr[row, col];
                }
            }
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// IDisposableの実装
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only references are dropped here. The flag makes repeated Dispose calls do nothing,
            // and any later member call fails because _workBook is null.
            if (!disposedValue)
            {
                // ワークシートを開放
                _workSheet = null;
                _baseSheet = null;

                // ワークブックを開放
                _workBook = null;
            }
            disposedValue = true;
        }

        /// <summary>
        /// IDisposableの実装
        /// </summary>
        bool disposedValue = false;

        /// <summary>
        /// IDisposableの解放呼出
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize is called even though the class declares no finalizer. The standard
            // pattern keeps it for derived types that add one.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
