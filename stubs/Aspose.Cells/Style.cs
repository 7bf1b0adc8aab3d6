// Stand-in for Aspose.Cells (Style, Font, Border, BorderCollection), handing the work to NPOI cell
// styles: GetStyle reads a detached copy, SetStyle writes it back as an NPOI style shared between
// cells of equal look.
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Aspose.Cells
{
    /// <summary>Look of a cell (a detached copy; write it back with Cell.SetStyle).</summary>
    public class Style
    {
        private Color foregroundColor;

        /// <summary>Creates an empty style.</summary>
        internal Style()
        {
            Borders = new BorderCollection();
            Font = new Font();
        }

        /// <summary>The four borders.</summary>
        public BorderCollection Borders { get; private set; }

        /// <summary>Pattern background colour.</summary>
        public Color BackgroundColor { get; set; }

        /// <summary>Fill pattern.</summary>
        public BackgroundType Pattern { get; set; }

        /// <summary>Font.</summary>
        public Font Font { get; private set; }

        /// <summary>Horizontal alignment.</summary>
        public TextAlignmentType HorizontalAlignment { get; set; }

        /// <summary>Vertical alignment.</summary>
        public TextAlignmentType VerticalAlignment { get; set; }

        /// <summary>Wrap text.</summary>
        public bool IsTextWrapped { get; set; }

        /// <summary>Shrink text to fit.</summary>
        public bool ShrinkToFit { get; set; }

        /// <summary>Number format string (null: General).</summary>
        public string Custom { get; set; }

        /// <summary>Sets the pattern and its fore- and background colours.</summary>
        public void SetPatternColor(BackgroundType pattern, Color color1, Color color2)
        {
            Pattern = pattern;
            foregroundColor = color1;
            BackgroundColor = color2;
        }

        #region NPOI hand-over

        private static readonly ConditionalWeakTable<IWorkbook, Dictionary<string, ICellStyle>> Cache =
            new ConditionalWeakTable<IWorkbook, Dictionary<string, ICellStyle>>();

        /// <summary>Reads the look of an NPOI cell (null: an empty cell).</summary>
        internal static Style Read(IWorkbook book, ICell cell)
        {
            var result = new Style();
            var s = cell == null ? book.GetCellStyleAt(0) : cell.CellStyle;
            var font = s.GetFont(book);
            result.Font.Name = font.FontName;
            result.Font.Size = (int)font.FontHeightInPoints;
            result.Font.IsBold = font.IsBold;
            result.Pattern = (BackgroundType)(int)s.FillPattern;
            result.HorizontalAlignment = ToAlignment(s.Alignment.ToString());
            result.VerticalAlignment = ToAlignment(s.VerticalAlignment.ToString());
            result.IsTextWrapped = s.WrapText;
            result.ShrinkToFit = s.ShrinkToFit;
            result.Custom = s.GetDataFormatString();
            result.Borders[BorderType.LeftBorder].LineStyle = (CellBorderType)(int)s.BorderLeft;
            result.Borders[BorderType.RightBorder].LineStyle = (CellBorderType)(int)s.BorderRight;
            result.Borders[BorderType.TopBorder].LineStyle = (CellBorderType)(int)s.BorderTop;
            result.Borders[BorderType.BottomBorder].LineStyle = (CellBorderType)(int)s.BorderBottom;
            if (s is XSSFCellStyle x)
            {
                result.foregroundColor = ToColor(x.FillForegroundXSSFColor);
                result.BackgroundColor = ToColor(x.FillBackgroundXSSFColor);
                result.Font.Color = ToColor(((XSSFFont)font).GetXSSFColor());
                result.Borders[BorderType.LeftBorder].Color = ToColor(x.LeftBorderXSSFColor);
                result.Borders[BorderType.RightBorder].Color = ToColor(x.RightBorderXSSFColor);
                result.Borders[BorderType.TopBorder].Color = ToColor(x.TopBorderXSSFColor);
                result.Borders[BorderType.BottomBorder].Color = ToColor(x.BottomBorderXSSFColor);
            }
            else
            {
                var palette = ((HSSFWorkbook)book).GetCustomPalette();
                result.foregroundColor = ToColor(palette, s.FillForegroundColor);
                result.BackgroundColor = ToColor(palette, s.FillBackgroundColor);
                result.Font.Color = ToColor(palette, font.Color);
                result.Borders[BorderType.LeftBorder].Color = ToColor(palette, s.LeftBorderColor);
                result.Borders[BorderType.RightBorder].Color = ToColor(palette, s.RightBorderColor);
                result.Borders[BorderType.TopBorder].Color = ToColor(palette, s.TopBorderColor);
                result.Borders[BorderType.BottomBorder].Color = ToColor(palette, s.BottomBorderColor);
            }
            return result;
        }

        /// <summary>Gives the NPOI cell this look, reusing an equal NPOI style of the workbook.</summary>
        internal void Apply(IWorkbook book, ICell cell)
        {
            var key = string.Join("|", Font.Name, Font.Size, Font.IsBold, Font.Color.ToArgb(), (int)Pattern,
                foregroundColor.ToArgb(), BackgroundColor.ToArgb(), HorizontalAlignment, VerticalAlignment,
                IsTextWrapped, ShrinkToFit, Custom, Borders.Key());
            var styles = Cache.GetOrCreateValue(book);
            if (!styles.TryGetValue(key, out var s))
            {
                s = book.CreateCellStyle();
                // The new font gets only name, size, bold and colour, and the new style only the
                // properties this class holds. So italic, underline, indent, rotation, protection
                // and the like that the cell had before are dropped by SetStyle, even right after
                // GetStyle. Aspose.Cells keeps them through a GetStyle and SetStyle round trip.
                var font = book.CreateFont();
                font.FontName = Font.Name;
                font.FontHeightInPoints = Font.Size;
                font.IsBold = Font.IsBold;
                s.FillPattern = (FillPattern)(int)Pattern;
                s.Alignment = HorizontalAlignment == TextAlignmentType.Top || HorizontalAlignment == TextAlignmentType.Bottom
                    ? NPOI.SS.UserModel.HorizontalAlignment.General
                    : (NPOI.SS.UserModel.HorizontalAlignment)System.Enum.Parse(typeof(NPOI.SS.UserModel.HorizontalAlignment), HorizontalAlignment.ToString());
                s.VerticalAlignment = VerticalAlignment == TextAlignmentType.Top || VerticalAlignment == TextAlignmentType.Center
                    || VerticalAlignment == TextAlignmentType.Justify
                    ? (NPOI.SS.UserModel.VerticalAlignment)System.Enum.Parse(typeof(NPOI.SS.UserModel.VerticalAlignment), VerticalAlignment.ToString())
                    : NPOI.SS.UserModel.VerticalAlignment.Bottom;
                s.WrapText = IsTextWrapped;
                s.ShrinkToFit = ShrinkToFit;
                s.DataFormat = book.CreateDataFormat().GetFormat(string.IsNullOrEmpty(Custom) ? "General" : Custom);
                s.BorderLeft = (BorderStyle)(int)Borders[BorderType.LeftBorder].LineStyle;
                s.BorderRight = (BorderStyle)(int)Borders[BorderType.RightBorder].LineStyle;
                s.BorderTop = (BorderStyle)(int)Borders[BorderType.TopBorder].LineStyle;
                s.BorderBottom = (BorderStyle)(int)Borders[BorderType.BottomBorder].LineStyle;
                if (s is XSSFCellStyle x)
                {
                    if (!foregroundColor.IsEmpty) x.SetFillForegroundColor(ToXssf(foregroundColor));
                    if (!BackgroundColor.IsEmpty) x.SetFillBackgroundColor(ToXssf(BackgroundColor));
                    if (!Font.Color.IsEmpty) ((XSSFFont)font).SetColor(ToXssf(Font.Color));
                    if (!Borders[BorderType.LeftBorder].Color.IsEmpty) x.SetLeftBorderColor(ToXssf(Borders[BorderType.LeftBorder].Color));
                    if (!Borders[BorderType.RightBorder].Color.IsEmpty) x.SetRightBorderColor(ToXssf(Borders[BorderType.RightBorder].Color));
                    if (!Borders[BorderType.TopBorder].Color.IsEmpty) x.SetTopBorderColor(ToXssf(Borders[BorderType.TopBorder].Color));
                    if (!Borders[BorderType.BottomBorder].Color.IsEmpty) x.SetBottomBorderColor(ToXssf(Borders[BorderType.BottomBorder].Color));
                }
                else
                {
                    var palette = ((HSSFWorkbook)book).GetCustomPalette();
                    if (!foregroundColor.IsEmpty) s.FillForegroundColor = ToHssf(palette, foregroundColor);
                    if (!BackgroundColor.IsEmpty) s.FillBackgroundColor = ToHssf(palette, BackgroundColor);
                    if (!Font.Color.IsEmpty) font.Color = ToHssf(palette, Font.Color);
                    if (!Borders[BorderType.LeftBorder].Color.IsEmpty) s.LeftBorderColor = ToHssf(palette, Borders[BorderType.LeftBorder].Color);
                    if (!Borders[BorderType.RightBorder].Color.IsEmpty) s.RightBorderColor = ToHssf(palette, Borders[BorderType.RightBorder].Color);
                    if (!Borders[BorderType.TopBorder].Color.IsEmpty) s.TopBorderColor = ToHssf(palette, Borders[BorderType.TopBorder].Color);
                    if (!Borders[BorderType.BottomBorder].Color.IsEmpty) s.BottomBorderColor = ToHssf(palette, Borders[BorderType.BottomBorder].Color);
                }
                s.SetFont(font);
                styles.Add(key, s);
            }
            cell.CellStyle = s;
        }

        private static TextAlignmentType ToAlignment(string npoiName)
        {
            return System.Enum.TryParse(npoiName, out TextAlignmentType value) ? value : TextAlignmentType.General;
        }

        private static Color ToColor(XSSFColor color)
        {
            var rgb = color == null ? null : color.RGB;
            return rgb == null ? Color.Empty : Color.FromArgb(rgb[0], rgb[1], rgb[2]);
        }

        private static Color ToColor(HSSFPalette palette, short index)
        {
            var color = palette.GetColor(index);
            if (color == null)
            {
                return Color.Empty;
            }
            var rgb = color.GetTriplet();
            return Color.FromArgb(rgb[0], rgb[1], rgb[2]);
        }

        private static XSSFColor ToXssf(Color color)
        {
            return new XSSFColor(new byte[] { color.R, color.G, color.B });
        }

        private static short ToHssf(HSSFPalette palette, Color color)
        {
            return palette.FindSimilarColor(color.R, color.G, color.B).Indexed;
        }

        #endregion
    }

    /// <summary>Font of a style.</summary>
    public class Font
    {
        /// <summary>Font family.</summary>
        public string Name { get; set; }

        /// <summary>Size in points.</summary>
        public int Size { get; set; }

        /// <summary>Bold.</summary>
        public bool IsBold { get; set; }

        /// <summary>Colour (Empty: automatic).</summary>
        public Color Color { get; set; }
    }

    /// <summary>One border of a style.</summary>
    public class Border
    {
        /// <summary>Line style.</summary>
        public CellBorderType LineStyle { get; set; }

        /// <summary>Colour (Empty: automatic).</summary>
        public Color Color { get; set; }
    }

    /// <summary>The borders of a style.</summary>
    public class BorderCollection
    {
        private readonly Border[] borders = { new Border(), new Border(), new Border(), new Border() };

        /// <summary>The border of one side.</summary>
        public Border this[BorderType borderType]
        {
            get { return borders[(int)borderType]; }
        }

        internal string Key()
        {
            var parts = new List<string>();
            foreach (var b in borders)
            {
                parts.Add((int)b.LineStyle + ":" + b.Color.ToArgb());
            }
            return string.Join(",", parts);
        }
    }
}
