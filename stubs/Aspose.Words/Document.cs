// Stand-in for Aspose.Words.Document, DocumentBase, ImportFormatMode and SaveFormat.
// Loading, cloning, appending and saving a .docx are handed on to DocumentFormat.OpenXml
// (a WordprocessingDocument kept in memory); saving as .pdf or as a page image goes to PageRenderer.
using System;
using System.IO;
using System.Linq;
using Aspose.Words.Saving;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>
    /// How formatting is treated when a document is appended.
    /// </summary>
    public enum ImportFormatMode
    {
        KeepSourceFormatting,
    }

    /// <summary>
    /// Formats a document can be saved to with save options.
    /// </summary>
    public enum SaveFormat
    {
        Jpeg,
    }

    /// <summary>
    /// Base of documents; new nodes are made for one.
    /// </summary>
    public abstract class DocumentBase : CompositeNode
    {
        internal DocumentBase(OpenXmlElement element) : base(null, element)
        {
            Doc = this;
        }
    }

    /// <summary>
    /// A Word document held in memory.
    /// </summary>
    public class Document : DocumentBase
    {
        private readonly WordprocessingDocument package;

        public Document(string fileName) : this(Open(File.ReadAllBytes(fileName)))
        {
        }

        private Document(WordprocessingDocument package) : base(package.MainDocumentPart.Document)
        {
            this.package = package;
        }

        internal MainDocumentPart MainPart
        {
            get { return package.MainDocumentPart; }
        }

        internal W.Body Body
        {
            get { return MainPart.Document.Body; }
        }

        public SectionCollection Sections
        {
            get { return new SectionCollection(this); }
        }

        public Document Clone()
        {
            return new Document((WordprocessingDocument)package.Clone(new MemoryStream(), true));
        }

        /// <summary>
        /// Saves by extension: .pdf through PageRenderer, anything else as .docx.
        /// </summary>
        public void Save(string fileName)
        {
            if (string.Equals(Path.GetExtension(fileName), ".pdf", StringComparison.OrdinalIgnoreCase))
            {
                PageRenderer.SavePdf(this, fileName);
                return;
            }
            using (var file = File.Create(fileName))
            using (package.Clone(file))
            {
            }
        }

        public void Save(string fileName, SaveOptions saveOptions)
        {
            saveOptions.Save(this, fileName);
        }

        /// <summary>
        /// Fields are computed by Word: the document asks Word to update them when it is opened.
        /// </summary>
        public void UpdateFields()
        {
            var settingsPart = MainPart.DocumentSettingsPart ?? MainPart.AddNewPart<DocumentSettingsPart>();
            settingsPart.Settings ??= new W.Settings();
            if (settingsPart.Settings.GetFirstChild<W.UpdateFieldsOnOpen>() == null)
            {
                settingsPart.Settings.AddChild(new W.UpdateFieldsOnOpen { Val = true });
            }
        }

        /// <summary>
        /// Appends every section of srcDoc; its pictures and links come along and styles missing here are copied.
        /// </summary>
        public void AppendDocument(Document srcDoc, ImportFormatMode importFormatMode)
        {
            var styles = MainPart.StyleDefinitionsPart?.Styles;
            var sourceStyles = srcDoc.MainPart.StyleDefinitionsPart?.Styles;
            if (styles != null && sourceStyles != null)
            {
                foreach (var style in sourceStyles.Elements<W.Style>().Where(x => !styles.Elements<W.Style>().Any(y => y.StyleId == x.StyleId)).ToList())
                {
                    styles.AppendChild(style.CloneNode(true));
                }
            }
            foreach (var section in srcDoc.Sections.ToList())
            {
                Sections.Add(section.Clone());
            }
        }

        /// <summary>
        /// Copies the parts and links that an element from another document refers to and points the element at the copies;
        /// its drawings get ids not yet used here.
        /// </summary>
        internal void Import(OpenXmlElement element, Document from)
        {
            const string RelationshipNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            var drawingId = Body.Descendants<DW.DocProperties>().Select(x => x.Id.Value).DefaultIfEmpty(0u).Max();
            foreach (var drawing in element.Descendants<DW.DocProperties>())
            {
                drawing.Id = ++drawingId;
            }
            foreach (var x in element.Descendants().Prepend(element).ToList())
            {
                foreach (var attribute in x.GetAttributes().Where(a => a.NamespaceUri == RelationshipNamespace))
                {
                    string id;
                    if (from.MainPart.Parts.Any(p => p.RelationshipId == attribute.Value))
                    {
                        id = MainPart.GetIdOfPart(MainPart.AddPart(from.MainPart.GetPartById(attribute.Value)));
                    }
                    else
                    {
                        var link = from.MainPart.HyperlinkRelationships.FirstOrDefault(r => r.Id == attribute.Value);
                        if (link == null)
                        {
                            continue;
                        }
                        id = MainPart.AddHyperlinkRelationship(link.Uri, link.IsExternal).Id;
                    }
                    x.SetAttribute(new OpenXmlAttribute(attribute.Prefix, attribute.LocalName, attribute.NamespaceUri, id));
                }
            }
        }

        private static WordprocessingDocument Open(byte[] content)
        {
            var stream = new MemoryStream();
            stream.Write(content, 0, content.Length);
            return WordprocessingDocument.Open(stream, true);
        }
    }
}
