// Stand-in for Aspose.Words.Paragraph, ParagraphFormat, ParagraphAlignment, Run, Font and ControlChar.
// Text and formatting are written into the paragraph and run elements of DocumentFormat.OpenXml
// (w:p/w:pPr/w:jc, w:r/w:t, w:rPr with w:rFonts, w:b, w:color and w:sz).
using System;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>
    /// Special characters in node text.
    /// </summary>
    public static class ControlChar
    {
        /// <summary>
        /// A line break inside a paragraph (w:br).
        /// </summary>
        public const string LineBreak = "\v";
    }

    public enum ParagraphAlignment
    {
        Left,
        Center,
        Right,
    }

    /// <summary>
    /// A paragraph (w:p).
    /// </summary>
    public class Paragraph : CompositeNode
    {
        public Paragraph(DocumentBase doc) : this(doc, new W.Paragraph())
        {
        }

        internal Paragraph(DocumentBase doc, W.Paragraph paragraph) : base(doc, paragraph)
        {
        }

        public ParagraphFormat ParagraphFormat
        {
            get { return new ParagraphFormat((W.Paragraph)Element); }
        }
    }

    /// <summary>
    /// Paragraph formatting (w:pPr).
    /// </summary>
    public class ParagraphFormat
    {
        private readonly W.Paragraph paragraph;

        internal ParagraphFormat(W.Paragraph paragraph)
        {
            this.paragraph = paragraph;
        }

        public ParagraphAlignment Alignment
        {
            set
            {
                paragraph.ParagraphProperties ??= new W.ParagraphProperties();
                paragraph.ParagraphProperties.Justification = new W.Justification
                {
                    Val = value == ParagraphAlignment.Center ? W.JustificationValues.Center : value == ParagraphAlignment.Right ? W.JustificationValues.Right : W.JustificationValues.Left,
                };
            }
        }
    }

    /// <summary>
    /// A run of text (w:r).
    /// </summary>
    public class Run : Node
    {
        public Run(DocumentBase doc, string text) : this(doc, new W.Run())
        {
            Text = text;
        }

        internal Run(DocumentBase doc, W.Run run) : base(doc, run)
        {
        }

        public Font Font
        {
            get { return new Font((W.Run)Element); }
        }

        public Paragraph ParentParagraph
        {
            get
            {
                var paragraph = Element.Ancestors<W.Paragraph>().FirstOrDefault();
                return paragraph == null ? null : new Paragraph(Doc, paragraph);
            }
        }

        /// <summary>
        /// The text; line breaks (w:br) read and write as ControlChar.LineBreak.
        /// </summary>
        public string Text
        {
            get
            {
                return string.Concat(Element.ChildElements.Select(x => x is W.Text text ? text.Text : x is W.Break ? ControlChar.LineBreak : x is W.TabChar ? "\t" : string.Empty));
            }
            set
            {
                foreach (var child in Element.ChildElements.Where(x => x is W.Text || x is W.Break || x is W.TabChar).ToList())
                {
                    child.Remove();
                }
                var lines = (value ?? string.Empty).Split(ControlChar.LineBreak);
                for (int i = 0; i < lines.Length; i++)
                {
                    if (i > 0)
                    {
                        Element.AppendChild(new W.Break());
                    }
                    Element.AppendChild(new W.Text(lines[i]) { Space = SpaceProcessingModeValues.Preserve });
                }
            }
        }
    }

    /// <summary>
    /// Character formatting of a run (w:rPr).
    /// </summary>
    public class Font
    {
        private readonly W.Run run;

        internal Font(W.Run run)
        {
            this.run = run;
        }

        private W.RunProperties Properties
        {
            get { return run.RunProperties ??= new W.RunProperties(); }
        }

        public string Name
        {
            set { Properties.RunFonts = new W.RunFonts { Ascii = value, HighAnsi = value, ComplexScript = value, EastAsia = value }; }
        }

        /// <summary>
        /// Size in points (w:sz holds half-points).
        /// </summary>
        public double Size
        {
            set
            {
                var halfPoints = ((int)Math.Round(value * 2)).ToString(CultureInfo.InvariantCulture);
                Properties.FontSize = new W.FontSize { Val = halfPoints };
                Properties.FontSizeComplexScript = new W.FontSizeComplexScript { Val = halfPoints };
            }
        }

        public System.Drawing.Color Color
        {
            set { Properties.Color = new W.Color { Val = value.R.ToString("X2") + value.G.ToString("X2") + value.B.ToString("X2") }; }
        }

        public bool Bold
        {
            set
            {
                Properties.Bold = new W.Bold { Val = value };
                Properties.BoldComplexScript = new W.BoldComplexScript { Val = value };
            }
        }
    }
}
