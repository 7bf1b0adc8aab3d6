/*
 * Tests ReportController against the English report template. It covers filling tables, filling
 * and deleting named shapes, merging a Word appendix, dropping sections, saving as docx or pdf,
 * merging PDFs and writing page previews. Report() builds each controller without its constructor
 * and loads the template. Save() deletes sections with AllSections, writes a fresh file under temp
 * and reopens it, so callers must dispose the returned document. Assertions read the saved Open
 * XML through Rows, Cells, Text and Shape, and read PDF pages as raw content-stream text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using ValriNex.Drivers.Controller;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace ValriNex.Tests
{
    /// <summary>
    /// Part 003, report side: ReportController on the shipped template Report/en/ReportTemplate.docx.
    /// </summary>
    public class Part003ReportTests : TempFolderTests
    {
        /// <summary>
        /// Passed to DeleteSection before each docx save in the table tests; the saved documents
        /// still hold all 15 tables and the headings the assertions look up.
        /// </summary>
        private const ReportOutputType AllSections = (ReportOutputType)0xFFFE;

        // A 1x1 PNG, different from the template's placeholder pictures.
        private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");

        #region Jobs

        [Fact]
        public void BuildReport_SavedDocxHoldsWhatWasWritten()
        {
            var appendix = Path.Combine(temp, "appendix.docx");
            // The using block writes and closes the appendix before WordMerge opens it.
            using (var doc = WordprocessingDocument.Create(appendix, WordprocessingDocumentType.Document))
            {
                doc.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Paragraph(new W.Run(new W.Text("Appendix text"))), new W.SectionProperties()));
            }
            var report = Report();

            // Cover values go in a fixed order. The third lands in row 2 of the cover table and in
            // the Project shape; the fifth and sixth land in the Date and Version shapes.
            report.SetCoverTable(new List<string> { "Smith", "1 High St", "Smith house", "A. Author", "2025-01-31", "1.2" });
            report.SetTable(new List<string> { "HWT-801" }, ReportTable.ProductNameFirst);
            report.SetTable(new List<string> { "Hydro 1", "Outdoor 2" }, ReportTable.ProductName);
            // A Uniform block tariff gives five columns. Setting the block table removes the rate
            // table, so no table mentions Tariff and the count stays at 15.
            report.SetBlockChargeTable(new List<List<string>> { new List<string> { "0", "100", "0.30", "0.35", "0.20" } }, AccountTypes.Uniform, "Tiered");
            report.SetTable(new List<List<string>> { new List<string> { "Flow temperature", "45", "C" } }, ReportTable.SelectCondition);
            report.SetSelectedIncentiveTable(Enumerable.Range(0, 10).Select(i => new List<string> { "v" + i, "w" + i }).ToList());
            report.SetCostTable(new List<List<string>> { new List<string> { "Jan", "100", "0", "250", "30.0", "50.0", "20.0", "30.0" } }, "EUR");
            report.SetCapitalCostComparisonTable(new List<List<string>> { new List<string> { "Unit", "8000", "3000" } });
            report.SetImage("CoverImage", new MemoryStream(Png));
            report.SetImage("ProductImage", new MemoryStream(Png), 200, 100);
            report.SetText("Note", "Heat pump");
            // Appends to the shape's existing text instead of replacing it, giving "Heat pump
            // recommended".
            report.SetPlusText("Note", " recommended");
            // Deleting removes the drawing itself, so Shape returns null for these names.
            report.DeleteImage("SystemImage");
            report.DeleteText("Remark");
            report.WordMerge(appendix);
            report.DeleteSection(AllSections);
            var saved = Path.Combine(temp, "report.docx");
            report.Save(saved);

            using (var doc = WordprocessingDocument.Open(saved, false))
            {
                var tables = doc.MainDocumentPart.Document.Body.Descendants<W.Table>().ToList();
                Assert.Equal(15, tables.Count);
                var coverRow = Rows(tables[0])[2];
                Assert.Equal(new[] { "Project", "Smith house" }, Cells(coverRow));
                // FontSize is stored in half-points, so "28" is a 14 pt run.
                Assert.Equal("28", coverRow.Descendants<W.Run>().Last().RunProperties.FontSize.Val.Value);
                Assert.Equal("Smith house", ShapeText(doc, "Project"));
                Assert.Equal("2025-01-31", ShapeText(doc, "Date"));
                Assert.Equal("1.2", ShapeText(doc, "Version"));
                Assert.Equal(new[] { "Product", "HWT-801" }, Cells(Rows(tables[1])[0]));
                // The labels come from the template's first column; only the value cells were
                // written.
                Assert.Equal(new[] { "Hydro unit|Hydro 1", "Outdoor unit|Outdoor 2" }, Rows(tables[2]).Select(x => string.Join("|", Cells(x))));
                Assert.Equal(new[] { "Start|End|Rate|High|Low", "0|100|0.30|0.35|0.20" }, Rows(tables[3]).Select(x => string.Join("|", Cells(x))));
                Assert.Equal("BFBFBF", Rows(tables[3])[1].Descendants<W.Shading>().First().Fill.Value);
                Assert.DoesNotContain(tables, x => Text(x).Contains("Tariff"));
                Assert.Equal(new[] { "Flow temperature", "45", "C" }, Cells(Rows(tables[6]).Last()));
                Assert.Equal(new[] { "Unit", "8000", "3000" }, Cells(Rows(tables[11]).Last()));
                Assert.Equal(new[] { "Incentive", "v0", "" }, Cells(Rows(tables[12])[0]));
                Assert.Equal(new[] { "Country", "v1", "w1" }, Cells(Rows(tables[12])[1]));
                Assert.Equal(new[] { "Total benefit", "v3" }, Cells(Rows(tables[12]).Last()));
                // Text turns a Break into a newline, so this header cell reads as label, break,
                // then the currency passed to SetCostTable.
                Assert.Equal("Heat pump\nEUR", Cells(Rows(tables[14])[0])[4]);
                Assert.Equal(new[] { "Jan", "100", "0", "250", "30.0", "50.0", "20.0", "30.0" }, Cells(Rows(tables[14]).Last()));

                var cover = Shape(doc, "CoverImage");
                // The blip's embed id leads to the image part, whose bytes must equal the PNG that
                // was written.
                var imagePart = doc.MainDocumentPart.GetPartById(cover.Descendants<A.Blip>().First().Embed.Value);
                using (var image = new MemoryStream())
                {
                    imagePart.GetStream().CopyTo(image);
                    Assert.Equal(Png, image.ToArray());
                }
                var extent = Shape(doc, "ProductImage").Descendants<DW.Extent>().First();
                // Extents are in EMU, 12700 per point, so the picture measures 141 by 70 points,
                // close to the 2:1 shape of the 200 by 100 passed in.
                Assert.Equal(new long[] { 141 * 12700, 70 * 12700 }, new[] { extent.Cx.Value, extent.Cy.Value });
                Assert.Equal("Heat pump recommended", ShapeText(doc, "Note"));
                Assert.Null(Shape(doc, "SystemImage"));
                Assert.Null(Shape(doc, "Remark"));
                var text = Text(doc.MainDocumentPart.Document.Body);
                // The appendix is appended after the last section, so its text follows the "15
                // Remarks" heading.
                Assert.True(text.IndexOf("Appendix text") > text.IndexOf("15 Remarks"));
            }
        }

        [Fact]
        public void DeleteSection_KeepsChosenSectionsInDocxAndPdf()
        {
            var report = Report();

            // The flags name the sections to keep. Sections 1 and 3 survive, while all 15 section
            // breaks stay in the body.
            report.DeleteSection(ReportOutputType.Section1 | ReportOutputType.Section3);
            var docx = Path.Combine(temp, "report.docx");
            var pdf = Path.Combine(temp, "report.pdf");
            report.Save(docx);
            // Each PDF page holds its heading as a literal string that PdfPages can find; the two
            // kept sections give two pages.
            report.Save(pdf);

            using (var doc = WordprocessingDocument.Open(docx, false))
            {
                var body = doc.MainDocumentPart.Document.Body;
                Assert.Equal(15, body.Descendants<W.SectionProperties>().Count());
                var headings = body.Descendants<W.Paragraph>().Where(x => x.ParagraphProperties?.ParagraphStyleId?.Val?.Value == "Heading1").Select(Text);
                Assert.Equal(new[] { "1 Report", "3 Electricity rate" }, headings);
            }
            var pages = PdfPages(pdf);
            Assert.Equal(2, pages.Count);
            Assert.Contains("(1 Report)", pages[0]);
            Assert.Contains("(3 Electricity rate)", pages[1]);
        }

        [Fact]
        public void PdfMerge_AppendsEveryPageOfEachPdf()
        {
            var first = Path.Combine(temp, "first.pdf");
            var second = Path.Combine(temp, "second.pdf");
            MakePdf(first, 1);
            MakePdf(second, 2);
            var report = Report();
            // Keeping only section 1 gives one report page. The merge appends 1 + 2 pages from the
            // two PDFs, for 4 in all, with the report first.
            report.DeleteSection(ReportOutputType.Section1);
            var merged = Path.Combine(temp, "merged.pdf");
            // Snapshot of existing temp files, so only files created during the merge can be
            // removed.
            var tempFiles = Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp");

            try
            {
                report.PDFMerge(new List<string> { first, second }, merged);
            }
            finally
            {
                // PDFMerge leaves the empty file that Path.GetTempFileName made; remove it.
                foreach (var file in Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp").Except(tempFiles).Where(x => new FileInfo(x).Length == 0))
                {
                    File.Delete(file);
                }
            }
            var pages = PdfPages(merged);
            Assert.Equal(4, pages.Count);
            Assert.Contains("(1 Report)", pages[0]);
        }

        [Fact]
        public void Image_WritesOnePreviewPerPageOfTheSection()
        {
            var report = Report();

            // Previews are numbered from 0. This run yields only 0 and 1, and FF D8 is the JPEG
            // start-of-image marker.
            report.Image(1, temp);

            Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(Path.Combine(temp, "0_Preview.jpeg")).Take(2));
            Assert.True(File.Exists(Path.Combine(temp, "1_Preview.jpeg")));
            Assert.False(File.Exists(Path.Combine(temp, "2_Preview.jpeg")));
        }

        [Fact]
        public void Constructor_WithoutLicence_Throws()
        {
            Assert.Throws<InvalidOperationException>(() => new ReportController());
        }

        #endregion

        #region Rules the jobs rest on

        [Theory]
        [InlineData(ReportTable.ProductNameFirst, "Product", 14, true, "left")]
        [InlineData(ReportTable.ProductName, "Hydro unit", 14, false, "center")]
        [InlineData(ReportTable.UnitPriceChangeRate, "Electricity", 16, false, "center")]
        [InlineData(ReportTable.ReceiveTable, "Annual running cost", 12, true, "center")]
        public void SetTable_Values_FormatByTable(ReportTable table, string label, int size, bool bold, string alignment)
        {
            var report = Report();
            // Setting a rate table first removes the block table, leaving the 15 tables that the
            // indexes below count from.
            report.SetRateChargeTable(new List<string> { "Flat", "0.30", "0.20" }, AccountTypes.Uniform, "");

            report.SetTable(new List<string> { "value" }, table);

            using (var doc = Save(report))
            {
                // (int)table is used as the index among the body's tables, so the enum order must
                // follow the template's table order.
                var row = Rows(doc.MainDocumentPart.Document.Body.Descendants<W.Table>().ElementAt((int)table))[0];
                Assert.Equal(new[] { label, "value" }, Cells(row));
                var run = row.Elements<W.TableCell>().ElementAt(1).Descendants<W.Run>().Single();
                // Font sizes are compared in half-points, hence the doubling.
                Assert.Equal((size * 2).ToString(), run.RunProperties.FontSize.Val.Value);
                // Bold counts only when the element is present and its value is true.
                Assert.Equal(bold, run.RunProperties.Bold != null && run.RunProperties.Bold.Val.Value);
                Assert.Equal(alignment, ((W.Paragraph)run.Parent).ParagraphProperties.Justification.Val.InnerText);
            }
        }

        [Theory]
        [InlineData(ReportTable.SelectCondition, "Condition")]
        [InlineData(ReportTable.Spec, "Item")]
        public void SetTable_Rows_AppendedAfterHeaderWithCentredValue(ReportTable table, string header)
        {
            var report = Report();
            report.SetRateChargeTable(new List<string> { "Flat", "0.30", "0.20" }, AccountTypes.Uniform, "");

            report.SetTable(new List<List<string>> { new List<string> { "a", "1", "x" }, new List<string> { "b", "2", "y" } }, table);

            using (var doc = Save(report))
            {
                var rows = Rows(doc.MainDocumentPart.Document.Body.Descendants<W.Table>().ElementAt((int)table));
                // Rows are appended after the header in input order, and only the first column's
                // text is compared.
                Assert.Equal(new[] { header, "a", "b" }, rows.Select(x => Cells(x)[0]));
                var alignments = rows[1].Elements<W.TableCell>().Select(x => x.Descendants<W.Justification>().Single().Val.InnerText);
                // Only the middle value cell is centred; the label and the third value stay
                // left-aligned.
                Assert.Equal(new[] { "left", "center", "left" }, alignments);
            }
        }

        [Theory]
        [InlineData(AccountTypes.Single, "Start|End|Rate|High|Middle|Low")]
        [InlineData(AccountTypes.Uniform, "Start|End|Rate|High|Low")]
        [InlineData(AccountTypes.Special, "Start|End|Rate|Tiered")]
        public void SetBlockChargeTable_HeaderByAccountType_RateTableRemoved(AccountTypes type, string header)
        {
            var report = Report();
            // The column count comes from the expected header, so each input row fits the header
            // of its account type.
            var columns = header.Split('|').Length;

            report.SetBlockChargeTable(new List<List<string>> { Enumerable.Range(0, columns).Select(x => "c" + x).ToList() }, type, "Tiered");

            using (var doc = Save(report))
            {
                var tables = doc.MainDocumentPart.Document.Body.Descendants<W.Table>().ToList();
                // Whichever account type is used, the block table replaces the rate table and the
                // count stays at 15; table 3 is the tariff slot.
                Assert.Equal(15, tables.Count);
                var rows = Rows(tables[3]);
                Assert.Equal(header, string.Join("|", Cells(rows[0])));
                Assert.Equal(columns, Cells(rows[1]).Count);
            }
        }

        [Fact]
        public void SetRateChargeTable_Special_ReplacesHeaderAndRemovesBlockTable()
        {
            var report = Report();

            // The Special type puts the given text into the second header cell, and the block
            // table with its Middle column is removed.
            report.SetRateChargeTable(new List<string> { "Special", "0.30", "0.20" }, AccountTypes.Special, "Peak rate");

            using (var doc = Save(report))
            {
                var tables = doc.MainDocumentPart.Document.Body.Descendants<W.Table>().ToList();
                Assert.Equal(15, tables.Count);
                Assert.Equal(new[] { "Tariff|Peak rate|Night rate", "Special|0.30|0.20" }, Rows(tables[3]).Select(x => string.Join("|", Cells(x))));
                Assert.DoesNotContain(tables, x => Text(x).Contains("Middle"));
            }
        }

        [Theory]
        [InlineData(1, 2)]
        [InlineData(2, 3)]
        [InlineData(3, 4)]
        public void SetSelectedIncentiveTable_KeepsOneColumnPerIncentive(int incentives, int cells)
        {
            var report = Report();
            report.SetRateChargeTable(new List<string> { "Flat", "0.30", "0.20" }, AccountTypes.Uniform, "");

            // Ten rows, each with one value per incentive, labelled row.incentive, such as 7.1.
            report.SetSelectedIncentiveTable(Enumerable.Range(0, 10).Select(i => Enumerable.Range(0, incentives).Select(j => i + "." + j).ToList()).ToList());

            using (var doc = Save(report))
            {
                var rows = Rows(doc.MainDocumentPart.Document.Body.Descendants<W.Table>().ElementAt(12));
                // Each of the first ten rows keeps a label cell plus one cell per incentive, so
                // unused incentive columns are removed: 1 incentive gives 2 cells and 3 incentives
                // give 4.
                Assert.All(rows.Take(10), x => Assert.Equal(cells, x.Elements<W.TableCell>().Count()));
                // Row 7 carries the Benefit label followed by the values of input row 7.
                Assert.Equal(new[] { "Benefit" }.Concat(Enumerable.Range(0, incentives).Select(j => "7." + j)), Cells(rows[7]));
            }
        }

        [Fact]
        public void SetCostTable_ShadesLabelColumnAndSubtotalRows()
        {
            var report = Report();
            report.SetRateChargeTable(new List<string> { "Flat", "0.30", "0.20" }, AccountTypes.Uniform, "");

            report.SetCostTable(new List<List<string>>
            {
                new List<string> { "Jan", "1", "2", "3", "4", "5", "6", "7" },
                new List<string> { "", "Total", "2", "3", "4", "5", "6", "7" },
            }, "EUR");

            using (var doc = Save(report))
            {
                var rows = Rows(doc.MainDocumentPart.Document.Body.Descendants<W.Table>().ElementAt(14));
                // A data row shades only its label cell; the other seven cells stay white.
                Assert.Equal("FFC693,FFFFFF,FFFFFF,FFFFFF,FFFFFF,FFFFFF,FFFFFF,FFFFFF", string.Join(",", rows[1].Descendants<W.Shading>().Select(x => x.Fill.Value)));
                // The row with an empty first cell is shaded across every cell.
                Assert.All(rows[2].Descendants<W.Shading>(), x => Assert.Equal("FFC693", x.Fill.Value));
            }
        }

        #endregion

        #region Helpers

        private static ReportController Report()
        {
            // Begins behind the licence check: the constructor only applies the licences.
            var report = (ReportController)RuntimeHelpers.GetUninitializedObject(typeof(ReportController));
            // Load is the only setup the instance gets, and every test calls it immediately after
            // construction.
            report.Load("en");
            return report;
        }

        private WordprocessingDocument Save(ReportController report)
        {
            // A random file name per call keeps several saves in one test from clashing.
            var path = Path.Combine(temp, Guid.NewGuid().ToString("N") + ".docx");
            report.DeleteSection(AllSections);
            report.Save(path);
            return WordprocessingDocument.Open(path, false);
        }

        private static List<W.TableRow> Rows(W.Table table)
        {
            return table.Elements<W.TableRow>().ToList();
        }

        private static List<string> Cells(W.TableRow row)
        {
            return row.Elements<W.TableCell>().Select(Text).ToList();
        }

        private static string Text(OpenXmlElement element)
        {
            // Walks descendants in document order: Text adds its content, a Break adds a newline,
            // and every other element adds nothing.
            return string.Concat(element.Descendants().Select(x => x is W.Text text ? text.Text : x is W.Break ? "\n" : string.Empty));
        }

        private static W.Drawing Shape(WordprocessingDocument doc, string name)
        {
            // Matches drawings by their DocProperties name. It returns null when no drawing has
            // that name and throws when two do; First throws if a drawing has no DocProperties.
            return doc.MainDocumentPart.Document.Body.Descendants<W.Drawing>().SingleOrDefault(x => x.Descendants<DW.DocProperties>().First().Name.Value == name);
        }

        private static string ShapeText(WordprocessingDocument doc, string name)
        {
            return Text(Shape(doc, name));
        }

        private static void MakePdf(string path, int pageCount)
        {
            // The pages are blank; only their count matters to the merge test.
            using (var pdf = new PdfDocument())
            {
                for (int i = 0; i < pageCount; i++)
                {
                    pdf.AddPage();
                }
                pdf.Save(path);
            }
        }

        private static List<string> PdfPages(string path)
        {
            using (var pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
            {
                // Every content stream of a page is read unfiltered and decoded as Latin-1 byte
                // for byte, so literal text such as (1 Report) can be found as a substring.
                return pdf.Pages.Cast<PdfPage>()
                    .Select(page => string.Concat(Enumerable.Range(0, page.Contents.Elements.Count).Select(i => Encoding.Latin1.GetString(page.Contents.Elements.GetDictionary(i).Stream.UnfilteredValue))))
                    .ToList();
            }
        }

        #endregion
    }
}
