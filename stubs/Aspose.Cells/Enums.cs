// Stand-in for Aspose.Cells (enumerations the callers name or cast to), handing the work to NPOI:
// the numbers of BackgroundType, CellBorderType, PaperSizeType and VisibilityType are NPOI's own.
namespace Aspose.Cells
{
    /// <summary>Memory use when loading (kept, no effect: NPOI loads the whole file).</summary>
    public enum MemorySetting
    {
        Normal = 0,
        MemoryPreference = 1
    }

    /// <summary>Side of a cell's border.</summary>
    public enum BorderType
    {
        LeftBorder = 0,
        RightBorder = 1,
        TopBorder = 2,
        BottomBorder = 3
    }

    /// <summary>Line style of a border (values of NPOI's BorderStyle).</summary>
    public enum CellBorderType
    {
        None = 0,
        Thin = 1,
        Medium = 2,
        Dashed = 3,
        Dotted = 4,
        Thick = 5,
        Double = 6,
        Hair = 7,
        MediumDashed = 8,
        DashDot = 9,
        MediumDashDot = 10,
        DashDotDot = 11,
        MediumDashDotDot = 12,
        SlantedDashDot = 13
    }

    /// <summary>Fill pattern of a cell (values of NPOI's FillPattern; callers cast from int).</summary>
    public enum BackgroundType
    {
        None = 0,
        Solid = 1
    }

    /// <summary>Text alignment, horizontal or vertical (callers cast from int).</summary>
    public enum TextAlignmentType
    {
        General = 0,
        Left = 1,
        Center = 2,
        Right = 3,
        Top = 4,
        Bottom = 5,
        Justify = 6
    }

    /// <summary>Whether a worksheet is shown (values of NPOI's SheetState).</summary>
    public enum VisibilityType
    {
        Visible = 0,
        Hidden = 1
    }

    /// <summary>Paper size: the paper code stored in the file (e.g. 1 Letter, 9 A4).</summary>
    public enum PaperSizeType
    {
        PaperLetter = 1,
        PaperA3 = 8,
        PaperA4 = 9
    }

    /// <summary>Print orientation.</summary>
    public enum PageOrientationType
    {
        Portrait = 0,
        Landscape = 1
    }
}
