// Stand-in for Aspose.Pdf.Document, PageCollection and Page.
// Opening, page import and saving are handed on to PDFsharp: the file is read into memory, its pages are listed from a copy
// opened for import and added pages are imported into a copy opened for editing, which Save writes out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Aspose.Pdf
{
    /// <summary>
    /// A PDF file held in memory.
    /// </summary>
    public class Document : IDisposable
    {
        private byte[] content;
        private PdfDocument target;
        private PdfDocument source;

        public Document(string filename)
        {
            content = File.ReadAllBytes(filename);
        }

        public PageCollection Pages
        {
            get { return new PageCollection(this); }
        }

        /// <summary>
        /// The copy that pages are added to.
        /// </summary>
        internal PdfDocument Target
        {
            get { return target ??= PdfReader.Open(new MemoryStream(content), PdfDocumentOpenMode.Modify); }
        }

        /// <summary>
        /// The copy that pages are read from (PDFsharp imports only pages of a document opened for import).
        /// </summary>
        internal PdfDocument Source
        {
            get { return source ??= PdfReader.Open(new MemoryStream(content), PdfDocumentOpenMode.Import); }
        }

        public void Save(string outputFileName)
        {
            var saved = new MemoryStream();
            Target.Save(saved, false);
            content = saved.ToArray();
            File.WriteAllBytes(outputFileName, content);
            // PDFsharp saves a document once; go on from the saved file.
            target = null;
            source = null;
        }

        /// <summary>
        /// Lets go of the copies.
        /// </summary>
        public void Dispose()
        {
            target?.Dispose();
            source?.Dispose();
            target = null;
            source = null;
        }
    }

    /// <summary>
    /// The pages of a document.
    /// </summary>
    public class PageCollection : IEnumerable<Page>
    {
        private readonly Document document;

        internal PageCollection(Document document)
        {
            this.document = document;
        }

        /// <summary>
        /// Adds a copy of a page of another document at the end.
        /// </summary>
        public Page Add(Page page)
        {
            return new Page(document.Target.AddPage(page.PdfPage));
        }

        public IEnumerator<Page> GetEnumerator()
        {
            return document.Source.Pages.Cast<PdfPage>().Select(x => new Page(x)).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A page of a document.
    /// </summary>
    public class Page
    {
        internal Page(PdfPage page)
        {
            PdfPage = page;
        }

        internal PdfPage PdfPage { get; }
    }
}
