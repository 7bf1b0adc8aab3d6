// Stand-in for Aspose.Words.Saving (SaveOptions, ImageSaveOptions, PageSet).
// Saving a page as an image is handed on to PageRenderer (a plain page image per laid-out page).
namespace Aspose.Words.Saving
{
    /// <summary>
    /// Options for Document.Save.
    /// </summary>
    public abstract class SaveOptions
    {
        internal abstract void Save(Document document, string fileName);
    }

    /// <summary>
    /// Saves one page as an image.
    /// </summary>
    public class ImageSaveOptions : SaveOptions
    {
        public ImageSaveOptions(SaveFormat saveFormat)
        {
        }

        public PageSet PageSet { get; set; } = new PageSet(0);

        internal override void Save(Document document, string fileName)
        {
            PageRenderer.SaveJpeg(document, fileName, PageSet.Page);
        }
    }

    /// <summary>
    /// The page (0-based) to save.
    /// </summary>
    public class PageSet
    {
        public PageSet(int page)
        {
            Page = page;
        }

        internal int Page { get; }
    }
}
