// Stand-in for Aspose.Words.Drawing (Shape, ImageData).
// A Shape wraps a DrawingML object (w:drawing) of DocumentFormat.OpenXml: its name is wp:docPr/@name, its size wp:extent,
// a text box's text lies in its w:txbxContent and a picture's image in an image part that a:blip points to.
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words.Drawing
{
    /// <summary>
    /// A picture or text box (w:drawing).
    /// </summary>
    public class Shape : CompositeNode
    {
        private const double EmuPerPoint = 12700;

        internal Shape(DocumentBase doc, W.Drawing drawing) : base(doc, drawing)
        {
        }

        public string Name
        {
            get { return Element.Descendants<DW.DocProperties>().First().Name?.Value; }
        }

        /// <summary>
        /// Width in points.
        /// </summary>
        public double Width
        {
            get { return Extent.Cx.Value / EmuPerPoint; }
            set { SetSize(value, Height); }
        }

        /// <summary>
        /// Height in points.
        /// </summary>
        public double Height
        {
            get { return Extent.Cy.Value / EmuPerPoint; }
            set { SetSize(Width, value); }
        }

        public ImageData ImageData
        {
            get { return new ImageData(this); }
        }

        private DW.Extent Extent
        {
            get { return Element.Descendants<DW.Extent>().First(); }
        }

        private void SetSize(double width, double height)
        {
            var cx = (long)System.Math.Round(width * EmuPerPoint);
            var cy = (long)System.Math.Round(height * EmuPerPoint);
            Extent.Cx = cx;
            Extent.Cy = cy;
            var extents = Element.Descendants<A.Extents>().FirstOrDefault();
            if (extents != null)
            {
                extents.Cx = cx;
                extents.Cy = cy;
            }
        }
    }

    /// <summary>
    /// The image of a picture shape.
    /// </summary>
    public class ImageData
    {
        private readonly Shape shape;

        internal ImageData(Shape shape)
        {
            this.shape = shape;
        }

        /// <summary>
        /// Stores the image (PNG, JPEG, GIF or BMP, told by its first bytes) in a new image part and shows it in the picture.
        /// </summary>
        public void SetImage(Stream stream)
        {
            var content = new MemoryStream();
            stream.CopyTo(content);
            var bytes = content.ToArray();
            var type = bytes.Length > 1 && bytes[0] == 0xFF && bytes[1] == 0xD8 ? ImagePartType.Jpeg
                : bytes.Length > 2 && bytes[0] == 'G' && bytes[1] == 'I' && bytes[2] == 'F' ? ImagePartType.Gif
                : bytes.Length > 1 && bytes[0] == 'B' && bytes[1] == 'M' ? ImagePartType.Bmp
                : ImagePartType.Png;
            var mainPart = ((Document)shape.Doc).MainPart;
            var imagePart = mainPart.AddImagePart(type);
            content.Position = 0;
            imagePart.FeedData(content);
            shape.Element.Descendants<A.Blip>().First().Embed = mainPart.GetIdOfPart(imagePart);
        }
    }
}
