/*
 * Plain double-valued shapes for a point, a size and a rectangle, each property tagged with a
 * lowercase client name. When DescriptionSerializer writes a Point, Size or Rect property through
 * System.Text.Json with camel-case naming, an instance of these classes gets the same lowercase
 * keys; for example, a PointDescription with X 3 and Y 4 becomes {"x":3,"y":4}.
 */
namespace Infragistics.Controls.Description
{
    public class SizeDescription
    {
        [System.Runtime.CompilerServices.ClientName("width")]
        [System.Runtime.CompilerServices.NativeProperty]
        public double Width { get; set; }

        [System.Runtime.CompilerServices.ClientName("height")]
        [System.Runtime.CompilerServices.NativeProperty]
        public double Height { get; set; }
    }

    public class RectDescription
    {
        [System.Runtime.CompilerServices.ClientName("left")]
        [System.Runtime.CompilerServices.NativeProperty]
        public double Left { get; set; }

        [System.Runtime.CompilerServices.ClientName("top")]
        [System.Runtime.CompilerServices.NativeProperty]
        public double Top { get; set; }

        [System.Runtime.CompilerServices.ClientName("width")]
        [System.Runtime.CompilerServices.NativeProperty]
        public double Width { get; set; }

        [System.Runtime.CompilerServices.ClientName("height")]
        [System.Runtime.CompilerServices.NativeProperty]
        public double Height { get; set; }
    }

    public class PointDescription
    {
        [System.Runtime.CompilerServices.ClientName("x")]
        [System.Runtime.CompilerServices.NativeProperty]
        public double X { get; set; }

        [System.Runtime.CompilerServices.ClientName("y")]
        [System.Runtime.CompilerServices.NativeProperty]
        public double Y { get; set; }
    }
}
