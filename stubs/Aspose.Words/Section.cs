// Stand-in for Aspose.Words.Section and SectionCollection.
// WordprocessingML (DocumentFormat.OpenXml) has no section element: a section is the run of body elements that
// ends with a paragraph holding w:sectPr (or, for the last section, with the body's own w:sectPr). A Section
// wraps that closing element; cloning, emptying and appending sections edit the body of the .docx.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>
    /// A section of a document.
    /// </summary>
    public class Section : Node
    {
        internal Section(DocumentBase doc, OpenXmlElement end) : base(doc, end)
        {
        }

        /// <summary>
        /// The body elements of the section before its closing element.
        /// </summary>
        internal List<OpenXmlElement> Content
        {
            get
            {
                var content = new List<OpenXmlElement>();
                for (var element = Element.PreviousSibling(); element != null && !IsSectionEnd(element); element = element.PreviousSibling())
                {
                    content.Insert(0, element);
                }
                return content;
            }
        }

        /// <summary>
        /// A detached copy: its own body holding the content and, last, the section properties.
        /// </summary>
        public Section Clone()
        {
            var body = new W.Body();
            foreach (var element in Content)
            {
                body.AppendChild(element.CloneNode(true));
            }
            var end = Element.CloneNode(true);
            if (end is W.Paragraph paragraph)
            {
                end = paragraph.ParagraphProperties.SectionProperties;
                end.Remove();
                body.AppendChild(paragraph);
            }
            body.AppendChild(end);
            return new Section(Doc, end);
        }

        public override Node Clone(bool isCloneChildren)
        {
            return Clone();
        }

        /// <summary>
        /// Empties the section; its properties (page setup, break) stay, held by an empty paragraph.
        /// </summary>
        internal override void DeleteContent()
        {
            foreach (var element in Content)
            {
                element.Remove();
            }
            if (Element is W.Paragraph paragraph)
            {
                foreach (var child in paragraph.ChildElements.Where(x => !(x is W.ParagraphProperties)).ToList())
                {
                    child.Remove();
                }
            }
            else
            {
                Element.InsertBeforeSelf(new W.Paragraph());
            }
        }

        internal static bool IsSectionEnd(OpenXmlElement element)
        {
            return element is W.Paragraph paragraph && paragraph.ParagraphProperties?.SectionProperties != null;
        }
    }

    /// <summary>
    /// The sections of a document in order; an index out of range gives null.
    /// </summary>
    public class SectionCollection : IEnumerable<Section>
    {
        private readonly Document document;

        internal SectionCollection(Document document)
        {
            this.document = document;
        }

        private List<Section> Items
        {
            get
            {
                return document.Body.ChildElements
                    .Where(x => Section.IsSectionEnd(x) || x is W.SectionProperties)
                    .Select(x => new Section(document, x))
                    .ToList();
            }
        }

        public Section this[int index]
        {
            get
            {
                var items = Items;
                return index >= 0 && index < items.Count ? items[index] : null;
            }
        }

        /// <summary>
        /// Appends a section made by Section.Clone() as the new last section of the document.
        /// </summary>
        public void Add(Node node)
        {
            var section = (Section)node;
            var body = document.Body;
            var end = body.Elements<W.SectionProperties>().LastOrDefault();
            if (end != null)
            {
                // The current last section now ends with a paragraph holding its properties.
                var host = end.PreviousSibling() as W.Paragraph;
                if (host == null || Section.IsSectionEnd(host))
                {
                    host = end.InsertBeforeSelf(new W.Paragraph());
                }
                end.Remove();
                host.ParagraphProperties ??= new W.ParagraphProperties();
                host.ParagraphProperties.SectionProperties = (W.SectionProperties)end;
            }
            foreach (var element in section.Content.Append(section.Element).ToList())
            {
                element.Remove();
                if (section.Doc != document)
                {
                    document.Import(element, (Document)section.Doc);
                }
                body.AppendChild(element);
            }
            section.Doc = document;
        }

        public IEnumerator<Section> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
