// Stand-in for Aspose.Words.Tables (Table, Row, Cell, RowCollection, CellCollection, RowFormat, CellFormat) and Aspose.Words.Shading.
// The nodes wrap w:tbl, w:tr and w:tc of DocumentFormat.OpenXml; row height goes to w:trHeight and cell shading to w:shd.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words.Tables
{
    /// <summary>
    /// A table (w:tbl).
    /// </summary>
    public class Table : CompositeNode
    {
        internal Table(DocumentBase doc, W.Table table) : base(doc, table)
        {
        }

        public RowCollection Rows
        {
            get { return new RowCollection(this); }
        }

        public Row FirstRow
        {
            get { return Rows[0]; }
        }

        public Row LastRow
        {
            get { return Rows[Rows.Count - 1]; }
        }
    }

    /// <summary>
    /// The rows of a table; an index out of range gives null.
    /// </summary>
    public class RowCollection
    {
        private readonly Table table;

        internal RowCollection(Table table)
        {
            this.table = table;
        }

        private List<Row> Items
        {
            get { return table.Element.Elements<W.TableRow>().Select(x => new Row(table.Doc, x)).ToList(); }
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public Row this[int index]
        {
            get
            {
                var items = Items;
                return index >= 0 && index < items.Count ? items[index] : null;
            }
        }
    }

    /// <summary>
    /// A table row (w:tr).
    /// </summary>
    public class Row : CompositeNode
    {
        internal Row(DocumentBase doc, W.TableRow row) : base(doc, row)
        {
        }

        public CellCollection Cells
        {
            get { return new CellCollection(this); }
        }

        public RowFormat RowFormat
        {
            get { return new RowFormat((W.TableRow)Element); }
        }
    }

    /// <summary>
    /// The cells of a row; an index out of range gives null.
    /// </summary>
    public class CellCollection : IEnumerable<Cell>
    {
        private readonly Row row;

        internal CellCollection(Row row)
        {
            this.row = row;
        }

        private List<Cell> Items
        {
            get { return row.Element.Elements<W.TableCell>().Select(x => new Cell(row.Doc, x)).ToList(); }
        }

        public Cell this[int index]
        {
            get
            {
                var items = Items;
                return index >= 0 && index < items.Count ? items[index] : null;
            }
        }

        public IEnumerator<Cell> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A table cell (w:tc).
    /// </summary>
    public class Cell : CompositeNode
    {
        internal Cell(DocumentBase doc, W.TableCell cell) : base(doc, cell)
        {
        }

        public Paragraph FirstParagraph
        {
            get
            {
                var paragraph = Element.Elements<W.Paragraph>().FirstOrDefault();
                return paragraph == null ? null : new Paragraph(Doc, paragraph);
            }
        }

        public CellFormat CellFormat
        {
            get { return new CellFormat((W.TableCell)Element); }
        }
    }

    /// <summary>
    /// Row formatting (w:trPr).
    /// </summary>
    public class RowFormat
    {
        private readonly W.TableRow row;

        internal RowFormat(W.TableRow row)
        {
            this.row = row;
        }

        /// <summary>
        /// Least height in points (w:trHeight holds twentieths of a point).
        /// </summary>
        public double Height
        {
            set
            {
                row.TableRowProperties ??= new W.TableRowProperties();
                row.TableRowProperties.GetFirstChild<W.TableRowHeight>()?.Remove();
                row.TableRowProperties.AppendChild(new W.TableRowHeight { Val = (uint)System.Math.Round(value * 20), HeightType = W.HeightRuleValues.AtLeast });
            }
        }
    }

    /// <summary>
    /// Cell formatting (w:tcPr).
    /// </summary>
    public class CellFormat
    {
        private readonly W.TableCell cell;

        internal CellFormat(W.TableCell cell)
        {
            this.cell = cell;
        }

        public Shading Shading
        {
            get { return new Shading(cell); }
        }
    }
}

namespace Aspose.Words
{
    /// <summary>
    /// Cell shading (w:tcPr/w:shd).
    /// </summary>
    public class Shading
    {
        private readonly W.TableCell cell;

        internal Shading(W.TableCell cell)
        {
            this.cell = cell;
        }

        public System.Drawing.Color BackgroundPatternColor
        {
            set
            {
                cell.TableCellProperties ??= new W.TableCellProperties();
                cell.TableCellProperties.Shading = new W.Shading { Val = W.ShadingPatternValues.Clear, Color = "auto", Fill = value.R.ToString("X2") + value.G.ToString("X2") + value.B.ToString("X2") };
            }
        }
    }
}
