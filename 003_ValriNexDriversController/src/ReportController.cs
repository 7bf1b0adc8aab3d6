/*
 * Fills a Word report template through Aspose.Words, then exports it as a Word file, a PDF merged
 * with other PDFs, or JPEG page previews. Load must run first, because every fill method writes
 * into `document`, finding tables by their position among all tables and shapes by name.
 * DeleteSection copies the filled template into `outputDocument` with unselected sections emptied.
 * Save and PDFMerge export only that copy, so DeleteSection must come before them. Image and
 * WordMerge work on `document` directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Saving;
using Aspose.Words.Tables;
using ValriNex.Common.Utils;
using ValriNex.Extensions;

namespace ValriNex.Drivers.Controller
{
    /// <summary>
    /// Each instance holds one template and one filtered copy. Calling Load again replaces the
    /// template but keeps any earlier copy in `outputDocument`.
    /// </summary>
    public class ReportController : IDisposable
    {
        /// <summary>
        /// Font name given to every run these methods add or reformat.
        /// </summary>
        private const string FontType = "Segoe UI";
        /// <summary>
        /// Template read by Load. All fill methods change it in place.
        /// </summary>
        private Document document;
        /// <summary>
        /// Copy built by DeleteSection. It is null until then, so Save and PDFMerge depend on that
        /// call.
        /// </summary>
        private Document outputDocument;


        #region Constructor
        /// <summary>
        /// Applies the same license file name to both the Words and the Pdf library, before this
        /// instance opens any document.
        /// </summary>
        public ReportController()
        {
            var license = new License();
            license.SetLicense("Aspose.Total.lic");

            var pdfLicense = new Aspose.Pdf.License();
            pdfLicense.SetLicense("Aspose.Total.lic");
        }
        #endregion

        #region Method
        /// <summary>
        /// Renders one section of the template as up to ten JPEG files named "0_Preview.jpeg",
        /// "1_Preview.jpeg" and so on in `path`. Works on a clone, so the template itself is
        /// unchanged.
        /// </summary>
        public void Image(int index, string path)
        {
            var doc = document.Clone();
            // The chosen section is cloned before the contents are cleared, so its text survives
            // the clearing below.
            var backToLeaf = doc.Sections[index].Clone();

            // Clears the content of every section in the copy. The cloned section is then
            // appended, so it is the only one with content to render.
            doc.Sections.Iterate(x=> x.Range.Delete());

            doc.Sections.Add(backToLeaf);

            // Fixed limit on the number of preview pages attempted.
            const int PageCount = 10;
            for (int page = 0; page < PageCount; page++)
            {

                var resultPath = Path.Combine(path, page + "_Preview.jpeg");
                try
                {
                    ImageSaveOptions options = new ImageSaveOptions(SaveFormat.Jpeg);
                    options.PageSet = new PageSet(page);
                    doc.Save(resultPath, options);
                }
                catch
                {
                    // When a page fails to save, its partly written file is deleted and the loop
                    // stops, so fewer than ten previews can result.
                    File.Delete(resultPath);
                    break;
                }
            }
        }

        public void Load(string executePath)
        {
            // Builds the template path by putting `executePath` into the {0} slot of the
            // "ReportTemplate" app setting.
            document = new Document(string.Format(AppUtils.GetAppSettingPath("ReportTemplate"), executePath));
        }

        public void Save(string Path)
        {
            // Refreshes fields in the filtered copy before saving. Aspose picks the output format
            // from the extension of `Path`.
            outputDocument.UpdateFields();
            outputDocument.Save(Path);
        }

        /// <summary>
        /// Writes the rate row into table index 3, then removes table index 4. Removing a table
        /// moves every later table's index down by one, which changes what later fixed-index calls
        /// reach. SetBlockChargeTable removes table 3 in the same way, so a report keeps only one
        /// of the two charge tables.
        /// </summary>
        public void SetRateChargeTable(List<string> Data, AccountTypes type, string rateWord)
        {
            var rateTableTemp = (Table)document.GetChild(NodeType.Table, 3, true);
            if (type == AccountTypes.Special)
            {
                var tempRow = rateTableTemp.FirstRow;
                // Drops the last paragraph of header cell 1 and adds an empty one. The first
                // paragraph then receives `rateWord`.
                tempRow.Cells[1].LastChild.Remove();
                tempRow.Cells[1].AppendChild(new Paragraph(document));

                tempRow.Cells[1].FirstParagraph.AppendChild(new Run(document, rateWord));
                // Every run in the cell is restyled, including text already in the template, not
                // just the new word.
                var runes = tempRow.Cells[1].GetChildNodes(NodeType.Run, true);
                foreach (var run in runes.Cast<Run>())
                {
                    var font = run.Font;
                    font.Name = FontType;
                    font.Size = 12;
                    font.Color = System.Drawing.Color.Black;
                    run.ParentParagraph.ParagraphFormat.Alignment = ParagraphAlignment.Center;
                }
            }

            // Data[i] goes into cell i of the second row. Data must not have more items than that
            // row has cells.
            var rateRow = rateTableTemp.Rows[1];
            for (int i = 0; i < Data.Count; i++)
            {
                // Appended to the existing first paragraph, so any template text in that paragraph
                // stays in front of the value.
                rateRow.Cells[i].FirstParagraph.AppendChild(new Run(document, Data[i]));
                var runes = rateRow.Cells[i].GetChildNodes(NodeType.Run, true);
                foreach (Run run in runes)
                {
                    var font = run.Font;
                    font.Name = FontType;
                    font.Size = 14;
                    font.Color = System.Drawing.Color.Black;
                }
            }
            ((Table)document.GetChild(NodeType.Table, 4, true)).Remove();
        }


        /// <summary>
        /// Fills table index 4 with one new row per inner list, then removes table index 3. After
        /// that removal the block table itself has index 3. Any type except Single removes header
        /// cell 4. Special removes the next cell that moves into slot 4 as well, then puts
        /// `rateWord` in cell 3. For example, a header with cells 0–5 keeps 0–4, or 0–3 for
        /// Special.
        /// </summary>
        public void SetBlockChargeTable(List<List<string>> Data, AccountTypes type, string rateWord)
        {

            var blockTable = (Table)document.GetChild(NodeType.Table, 4, true);
            if (type != AccountTypes.Single)
            {
                var tempRow = blockTable.FirstRow;
                tempRow.Cells[4].Remove();
                if (type == AccountTypes.Special)
                {
                    tempRow.Cells[4].Remove();
                    tempRow.Cells[3].LastChild.Remove();
                    tempRow.Cells[3].AppendChild(new Paragraph(document));
                    tempRow.Cells[3].FirstParagraph.AppendChild(new Run(document, rateWord));
                    var runes = tempRow.Cells[3].GetChildNodes(NodeType.Run, true);
                    foreach (var run in runes.Cast<Run>())
                    {
                        var font = run.Font;
                        font.Name = FontType;
                        font.Size = 11;
                        font.Color = System.Drawing.Color.Black;
                        run.ParentParagraph.ParagraphFormat.Alignment = ParagraphAlignment.Center;
                    }
                }
            }
            var columnCount = 0;
            foreach (var subList in Data)
            {
                // Each new row is a deep clone of whatever row is last at the time. After the
                // first append, that is the row added just before, so formatting carries forward
                // and only the contents are replaced.
                var currentRow = (Row)blockTable.LastRow.Clone(true);
                currentRow.RowFormat.Height = 18;
                var tempCount = 0;
                foreach (Cell c in currentRow.Cells)
                {
                    // Clears the cloned cell and adds a fresh paragraph. The number of cells in
                    // the cloned row sets how many items of `subList` are read, so `subList` must
                    // be at least that long.
                    currentRow.Cells[tempCount].RemoveAllChildren();
                    currentRow.Cells[tempCount].AppendChild(new Paragraph(document));
                    currentRow.Cells[tempCount].FirstParagraph.AppendChild(new Run(document, subList[tempCount]));
                    // The first column gets a grey background and the rest are white.
                    currentRow.Cells[tempCount].CellFormat.Shading.BackgroundPatternColor = tempCount == 0 ? System.Drawing.Color.FromArgb(191, 191, 191) : System.Drawing.Color.White;
                    // `c` is the same cell as `currentRow.Cells[tempCount]`, because foreach walks
                    // the cells in the same order as the counter.
                    var runes = c.GetChildNodes(NodeType.Run, true);
                    foreach (Run run in runes)
                    {
                        var font = run.Font;
                        font.Size = 12;
                        font.Color = System.Drawing.Color.Black;
                        font.Name = FontType;
                        run.ParentParagraph.ParagraphFormat.Alignment = ParagraphAlignment.Center;
                    }
                    tempCount++;
                }
                blockTable.AppendChild(currentRow);
                columnCount++;
            }
            ((Table)document.GetChild(NodeType.Table, 3, true)).Remove();
        }
        /// <summary>
        /// The enum value is used as the table index. Data[i] goes into cell 1 of row i. When the
        /// table has more rows than Data has items, only its last row is removed. For example, 5
        /// rows and 3 items leave 4 rows, and row 3 keeps its template text.
        /// </summary>
        public void SetTable(List<string> Data, ReportTable reportTable)
        {
            var tableIndex = (int)reportTable;


            var reportTableTemp = (Table)document.GetChild(NodeType.Table, tableIndex, true);
            if (reportTableTemp.Rows.Count > Data.Count)
            {
                reportTableTemp.Rows[reportTableTemp.Rows.Count - 1].Remove();
            }
            for (int dataIndex = 0; dataIndex < Data.Count; dataIndex++)
            {
                var currentRow = reportTableTemp.Rows[dataIndex];
                currentRow.Cells[1].FirstParagraph.AppendChild(new Run(document, Data[dataIndex]));
                var runes = currentRow.Cells[1].GetChildNodes(NodeType.Run, true);
                foreach (Run run in runes)
                {
                    // The shared style is set first, and the branches below then override size,
                    // weight, alignment or color for particular tables.
                    var font = run.Font;
                    font.Name = FontType;
                    font.Size = 12;
                    font.Color = System.Drawing.Color.Black;
                    run.ParentParagraph.ParagraphFormat.Alignment = ParagraphAlignment.Center;
                    if (reportTable == ReportTable.UnitPriceChangeRate)
                    {
                        font.Size = 16;
                    }
                    else if (reportTable == ReportTable.ReceiveTable)
                    {
                        font.Bold = true;
                    }
                    else if (reportTable == ReportTable.ProductName)
                    {
                        font.Size = 14;
                    }
                    else if (reportTable == ReportTable.ProductNameFirst)
                    {
                        font.Size = 14;
                        font.Bold = true;
                        run.ParentParagraph.ParagraphFormat.Alignment = ParagraphAlignment.Left;
                    }
                    else
                    {
                        // For tables without a branch of their own, text in the first row is white
                        // and text in later rows is black.
                        font.Color = dataIndex == 0 ? System.Drawing.Color.White : System.Drawing.Color.Black;
                    }
                }
            }
        }

        /// <summary>
        /// Appends one cloned row per inner list below the template's last row, which stays in
        /// place above the new rows. The cloned row's cell count sets how many items of each inner
        /// list are read.
        /// </summary>
        public void SetTable(List<List<string>> Data, ReportTable reportTable)
        {
            var tableIndex = (int)reportTable;

            var reportTempTable = (Table)document.GetChild(NodeType.Table, tableIndex, true);

            var rowIndex = 0;
            foreach (var subList in Data)
            {
                var currentRow = (Row)reportTempTable.LastRow.Clone(true);
                var columnCount = 0;
                foreach (Cell c in currentRow.Cells)
                {
                    currentRow.Cells[columnCount].RemoveAllChildren();
                    // Alternates the shading by row using alpha 180 (255 − 75). Rows 0, 2, 4… get
                    // RGB 255,189,129 and rows 1, 3, 5… get 255,237,220.
                    currentRow.Cells[columnCount].CellFormat.Shading.BackgroundPatternColor = rowIndex % 2 == 0 ? System.Drawing.Color.FromArgb(255 - 75, 255, 189, 129) : System.Drawing.Color.FromArgb(255 - 75, 255, 237, 220);
                    currentRow.Cells[columnCount].AppendChild(new Paragraph(document));
                    currentRow.Cells[columnCount].FirstParagraph.AppendChild(new Run(document, subList[columnCount]));

                    var run = c.GetChildNodes(NodeType.Run, true);
                    foreach (Run r in run)
                    {
                        var font = r.Font;
                        font.Size = 12;
                        font.Color = System.Drawing.Color.Black;
                        font.Name = FontType;
                        // SelectCondition and Spec center column 1 and left-align the rest. Other
                        // tables center column 2, right-align column 1 and left-align the rest.
                        if (reportTable == ReportTable.SelectCondition || reportTable == ReportTable.Spec)
                        {
                            r.ParentParagraph.ParagraphFormat.Alignment =
                                (columnCount == 1 ? ParagraphAlignment.Center : ParagraphAlignment.Left);
                        }
                        else
                        {
                            r.ParentParagraph.ParagraphFormat.Alignment =
                                (columnCount == 2 ? ParagraphAlignment.Center : columnCount == 1 ? ParagraphAlignment.Right : ParagraphAlignment.Left);
                        }
                    }
                    columnCount++;
                }
                reportTempTable.AppendChild(currentRow);
                rowIndex++;
            }
        }


        /// <summary>
        /// Fills table index 12, which is assumed to have ten rows. The length of Data[1] decides
        /// how many value columns remain: fewer than 3 items remove cell 1 from every row, and
        /// exactly 1 item removes a second cell. For example, 2 items leave one fewer column. Data
        /// needs at least ten lists, because rows 1–9 read Data[1]–Data[9].
        /// </summary>
        public void SetSelectedIncentiveTable(List<List<string>> Data)
        {
            const int tableIndex = 12;
            const int rowCount = 10;


            var reportTableTemp = (Table)document.GetChild(NodeType.Table, tableIndex, true);

            if (Data[1].Count < 3)
            {
                for (int index = 0; index < rowCount; index++)
                {
                    reportTableTemp.Rows[index].Cells[1].Remove();
                    if (Data[1].Count == 1)
                    {
                        reportTableTemp.Rows[index].Cells[1].Remove();
                    }
                }
            }

            var currentRow = reportTableTemp.FirstRow;
            var lastRow = reportTableTemp.LastRow;
            // Data[0][0] goes into the first row and Data[3][0] into the last row. Data[3] is also
            // written into row 3 by the loop below.
            currentRow.Cells[1].FirstParagraph.AppendChild(new Run(document, Data[0][0]));
            lastRow.Cells[1].FirstParagraph.AppendChild(new Run(document, Data[3][0]));

            for (int rowIndex = 1; rowIndex < rowCount; rowIndex++)
            {
                currentRow = reportTableTemp.Rows[rowIndex];
                // Values go into cells 1 onward, because cell 0 of each row holds the template's
                // label.
                for (int columnIndex = 0; columnIndex < Data[rowIndex].Count; columnIndex++)
                {
                    currentRow.Cells[columnIndex + 1].FirstParagraph.AppendChild(new Run(document, Data[rowIndex][columnIndex]));
                    var runes = currentRow.Cells[columnIndex + 1].GetChildNodes(NodeType.Run, true);
                    foreach (Run run in runes)
                    {
                        var font = run.Font;
                        font.Name = FontType;
                        font.Size = 11;
                        font.Color = System.Drawing.Color.Black;
                    }
                }
            }
        }

        /// <summary>
        /// Uses table index 14. First it adds a line break and `currencyUnit` to cells 4–7 of the
        /// current last row. Then it appends one row per inner list, cloned from the last row.
        /// </summary>
        public void SetCostTable(List<List<string>> Data, string currencyUnit)
        {
            const int tableIndex = 14;

            var reportTableTemp = (Table)document.GetChild(NodeType.Table, tableIndex, true);
            var HeadTableTemp = reportTableTemp.LastRow;
            for (var index = 4; index < 8; index++)
            {
                HeadTableTemp.Cells[index].FirstParagraph.AppendChild(new Run(document, ControlChar.LineBreak + currencyUnit));
                var runes = HeadTableTemp.Cells[index].GetChildNodes(NodeType.Run, true);
                foreach (Run run in runes)
                {
                    var font = run.Font;
                    font.Size = 10;
                    font.Color = System.Drawing.Color.Black;
                    font.Name = FontType;
                    run.ParentParagraph.ParagraphFormat.Alignment = ParagraphAlignment.Center;
                }
            }

            var rowIndex = 0;
            foreach (var subList in Data)
            {
                // The first clone copies the header row with its currency text, but
                // RemoveAllChildren below clears that text before the new value is written.
                var currentRow = (Row)reportTableTemp.LastRow.Clone(true);
                currentRow.RowFormat.Height = 12;
                var columnCount = 0;
                foreach (Cell c in currentRow.Cells)
                {
                    currentRow.Cells[columnCount].RemoveAllChildren();
                    // A row whose first item is empty gets the orange shade 255,198,147 in every
                    // cell. Other rows are orange only in column 0 and white elsewhere.
                    currentRow.Cells[columnCount].CellFormat.Shading.BackgroundPatternColor = subList[0] != "" && columnCount != 0 ? System.Drawing.Color.White : System.Drawing.Color.FromArgb(255, 198, 147);
                    currentRow.Cells[columnCount].AppendChild(new Paragraph(document));
                    currentRow.Cells[columnCount].FirstParagraph.AppendChild(new Run(document, subList[columnCount]));


                    var run = c.GetChildNodes(NodeType.Run, true);
                    foreach (Run r in run)
                    {
                        var font = r.Font;
                        font.Size = 10;
                        font.Color = System.Drawing.Color.Black;
                        font.Name = FontType;

                        // Columns 0 and 3 are centered, columns 1 and 2 are left-aligned, and
                        // columns 4 onward are right-aligned.
                        r.ParentParagraph.ParagraphFormat.Alignment =
                            (columnCount == 0 || columnCount == 3 ? ParagraphAlignment.Center :
                            columnCount == 1 || columnCount == 2 ? ParagraphAlignment.Left : ParagraphAlignment.Right);
                    }
                    columnCount++;
                }
                reportTableTemp.AppendChild(currentRow);
                rowIndex++;
            }
        }

        /// <summary>
        /// Appends one cloned row per inner list to table index 11. Every cell is pale green, 9 pt
        /// and centered. The template's last row stays above the new rows.
        /// </summary>
        public void SetCapitalCostComparisonTable(List<List<string>> Data)
        {
            const int tableIndex = 11;

            var reportTableTemp = (Table)document.GetChild(NodeType.Table, tableIndex, true);

            var rowIndex = 0;
            foreach (var subList in Data)
            {
                var currentRow = (Row)reportTableTemp.LastRow.Clone(true);
                var columnCount = 0;
                foreach (Cell c in currentRow.Cells)
                {
                    currentRow.Cells[columnCount].RemoveAllChildren();
                    currentRow.Cells[columnCount].CellFormat.Shading.BackgroundPatternColor = System.Drawing.Color.FromArgb(202, 254, 216);
                    currentRow.Cells[columnCount].AppendChild(new Paragraph(document));
                    // Sets the row height to 4.4 points. It is set again for each cell with the
                    // same value.
                    currentRow.RowFormat.Height = 4.4;
                    currentRow.Cells[columnCount].FirstParagraph.AppendChild(new Run(document, subList[columnCount]));

                    var run = c.GetChildNodes(NodeType.Run, true);
                    foreach (Run r in run)
                    {
                        var font = r.Font;
                        font.Size = 9;
                        font.Color = System.Drawing.Color.Black;
                        font.Name = FontType;
                        r.ParentParagraph.ParagraphFormat.Alignment = ParagraphAlignment.Center;
                    }
                    columnCount++;
                }
                reportTableTemp.AppendChild(currentRow);
                rowIndex++;
            }
        }

        /// <summary>
        /// Writes Data[i] into cell 1 of row i of the first table in bold 14 pt. Data must not have
        /// more items than the table has rows.
        /// </summary>
        public void SetCoverTable(List<string> Data)
        {
            const int tableIndex = 0;

            var reportTableTemp = (Table)document.GetChild(NodeType.Table, tableIndex, true);
            for (int index = 0; index < Data.Count; index++)
            {
                var currentRow = reportTableTemp.Rows[index];
                currentRow.Cells[1].FirstParagraph.AppendChild(new Run(document, Data[index]));
                var runes = currentRow.Cells[1].GetChildNodes(NodeType.Run, true);
                foreach (Run run in runes)
                {
                    var font = run.Font;
                    font.Size = 14;
                    font.Bold = true;
                    font.Color = System.Drawing.Color.Black;
                    font.Name = FontType;
                }
                // Items 2, 4 and 5 are also copied into the shapes named "Project", "Date" and
                // "Version". With fewer items, the shapes not reached keep their template text.
                switch (index)
                {
                    case 4:
                        SetText("Date", Data[index]);
                        break;
                    case 2:
                        SetText("Project", Data[index]);
                        break;
                    case 5:
                        SetText("Version", Data[index]);
                        break;

                }
            }
        }

        /// <summary>
        /// Puts the stream's image into every shape with this name. If no shape matches, nothing
        /// changes.
        /// </summary>
        public void SetImage(string name, System.IO.Stream steam)
        {
            document.GetChildNodes(NodeType.Shape, true)
                .Select(x => (Shape)x)
                .Where(x => x.Name == name)
                .Iterate(x =>
                {
                    x.ImageData.SetImage(steam);
                });
        }


        /// <summary>
        /// After loading the image, resizes each matching shape to fit inside its old box with the
        /// width:height ratio of the given size. For example, a 200×100 shape and a 400×100 size
        /// give ratios 0.5 and 1. The smaller ratio, 0.5, yields 200×50, and the int casts drop any
        /// fraction.
        /// </summary>
        public void SetImage(string name, System.IO.Stream steam, double width, double height)
        {
            document.GetChildNodes(NodeType.Shape, true)
                .Select(x => (Shape)x)
                .Where(x => x.Name == name)
                .Iterate(x =>
                {
                    x.ImageData.SetImage(steam);
                    var ratio = Math.Min((float)x.Width / (float)width, (float)x.Height / (float)height);
                    x.Width = (int)(width * ratio);
                    x.Height = (int)(height * ratio);
                });
        }

        /// <summary>
        /// Removes every shape with this name, along with its content.
        /// </summary>
        public void DeleteImage(string name)
        {
            document.GetChildNodes(NodeType.Shape, true)
                .Select(x => (Shape)x)
                .Where(x => x.Name == name)
                .Iterate(x =>
                {
                    x.Remove();
                });
        }

        /// <summary>
        /// Replaces the text of only the first run inside each matching shape, so other runs in it
        /// keep their text. First() throws for a matching shape that has no run.
        /// </summary>
        public void SetText(string name, string text)
        {
            document.GetChildNodes(NodeType.Shape, true)
                 .Select(x => (Shape)x)
                 .Where(x => x.Name == name)
                 .Iterate(x =>
                 {
                     x.GetChildNodes(NodeType.Run, true).Select(y => (Run)y).First().Text = text;
                 });
        }

        /// <summary>
        /// Appends to the first run of each matching shape instead of replacing it.
        /// </summary>
        public void SetPlusText(string name, string text)
        {
            document.GetChildNodes(NodeType.Shape, true)
                 .Select(x => (Shape)x)
                 .Where(x => x.Name == name)
                 .Iterate(x =>
                 {
                     x.GetChildNodes(NodeType.Run, true).Select(y => (Run)y).First().Text += text;
                 });
        }

        /// <summary>
        /// Removes every shape with this name in the same way as DeleteImage.
        /// </summary>
        public void DeleteText(string name)
        {
            document.GetChildNodes(NodeType.Shape, true)
                .Select(x => (Shape)x)
                .Where(x => x.Name == name)
                .Iterate(x =>
                {
                    x.Remove();
                });
        }

        /// <summary>
        /// Appends the file's sections to the end of the template and keeps that file's formatting.
        /// Later fill calls then see its tables in the document-wide count, after the template's
        /// own tables.
        /// </summary>
        public void WordMerge(string mergePath)
        {
            try
            {
                var mergeDocument = new Document(mergePath);
                document.AppendDocument(mergeDocument, ImportFormatMode.KeepSourceFormatting);
            }
            catch (Exception ex)
            {
                throw ex;
                
            }
        }

        /// <summary>
        /// Clones the template into `outputDocument`. Then, for each bit from 15 down to 1, it
        /// empties section (bit − 1) when `types` lacks that bit. For example, a value of only 2
        /// (bit 1) keeps section 0 and empties sections 1–14. Sections from 15 onward are never
        /// touched.
        /// </summary>
        public void DeleteSection(ReportOutputType types)
        {
            this.outputDocument = document.Clone();
            for (int index = 15; index > 0; index--)
            {
                int flg = (1 << index);
                // A section that comes back null is skipped, so a template with fewer than fifteen
                // sections still goes through the loop.
                if (!types.HasFlag((ReportOutputType)flg) && outputDocument.Sections[index - 1] != null)
                {
                    outputDocument.Sections[index - 1].Range.Delete();
                }
            }
        }

        /// <summary>
        /// Saves the filtered copy as a PDF in a temporary file, then appends every page of each
        /// listed PDF in list order, and writes the result to `savePath`. DeleteSection must have
        /// run first.
        /// </summary>
        public void PDFMerge(List<string> mergePath, string savePath)
        {
            var tempPath = string.Empty;
            try
            {
                // The .pdf extension on the temporary name makes the Words library save in PDF
                // format.
                tempPath = Path.ChangeExtension(Path.GetTempFileName(), "pdf");
                this.outputDocument.UpdateFields();
                this.outputDocument.Save(tempPath);

                using var mergeBasePdf = new Aspose.Pdf.Document(tempPath);
                foreach (var path in mergePath)
                {
                    using var pdf = new Aspose.Pdf.Document(path);
                    foreach (var page in pdf.Pages)
                    {
                        mergeBasePdf.Pages.Add(page);
                    }
                    // Writes the combined pages back to the temporary file after each source PDF
                    // is added.
                    mergeBasePdf.Save(tempPath);
                }
                mergeBasePdf.Save(savePath);
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // `tempPath` is still empty if creating the temporary name failed, and File.Exists
                // is false for an empty path, so the delete is skipped.
                if (File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }
            }
            

        }
        #endregion

        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        /// <summary>
        /// Only sets the flag. Neither document is released here, and `disposing` is not read.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
            }
            disposedValue = true;
        }

        /// <summary>
        /// Calls Dispose(true), then removes this object from finalization. The class declares no
        /// finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
