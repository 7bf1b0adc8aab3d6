// Stand-in for Aspose.Cells (Worksheet, PageSetup), handing the work to an NPOI sheet.
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    /// <summary>A worksheet.</summary>
    public class Worksheet
    {
        private readonly ISheet sheet;

        internal Worksheet(ISheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>Sheet name.</summary>
        public string Name
        {
            get { return sheet.SheetName; }
            set { sheet.Workbook.SetSheetName(Index, value); }
        }

        /// <summary>0-based position in the workbook.</summary>
        public int Index
        {
            get { return sheet.Workbook.GetSheetIndex(sheet); }
        }

        /// <summary>The cells.</summary>
        public Cells Cells
        {
            get { return new Cells(sheet); }
        }

        /// <summary>Print settings.</summary>
        public PageSetup PageSetup
        {
            get { return new PageSetup(sheet); }
        }

        /// <summary>Shown or hidden.</summary>
        public VisibilityType VisibilityType
        {
            get { return sheet.Workbook.IsSheetHidden(Index) ? VisibilityType.Hidden : VisibilityType.Visible; }
            set { sheet.Workbook.SetSheetHidden(Index, value == VisibilityType.Hidden ? SheetState.Hidden : SheetState.Visible); }
        }

        /// <summary>Copies the content of another sheet (values, formulas as written, styles, merges, sizes) into this one.</summary>
        public void Copy(Worksheet source)
        {
            CellCopier.CopySheet(source.sheet, sheet);
        }
    }

    /// <summary>Print settings of a worksheet.</summary>
    public class PageSetup
    {
        private readonly ISheet sheet;

        internal PageSetup(ISheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>Left margin, in the unit the file stores (inches).</summary>
        public double LeftMargin
        {
            get { return sheet.GetMargin(MarginType.LeftMargin); }
            set { sheet.SetMargin(MarginType.LeftMargin, value); }
        }

        /// <summary>Top margin (inches).</summary>
        public double TopMargin
        {
            get { return sheet.GetMargin(MarginType.TopMargin); }
            set { sheet.SetMargin(MarginType.TopMargin, value); }
        }

        /// <summary>Right margin (inches).</summary>
        public double RightMargin
        {
            get { return sheet.GetMargin(MarginType.RightMargin); }
            set { sheet.SetMargin(MarginType.RightMargin, value); }
        }

        /// <summary>Bottom margin (inches).</summary>
        public double BottomMargin
        {
            get { return sheet.GetMargin(MarginType.BottomMargin); }
            set { sheet.SetMargin(MarginType.BottomMargin, value); }
        }

        /// <summary>Pages wide when fitting to pages.</summary>
        public int FitToPagesWide
        {
            get { return sheet.PrintSetup.FitWidth; }
            set { sheet.PrintSetup.FitWidth = (short)value; }
        }

        /// <summary>Pages tall when fitting to pages.</summary>
        public int FitToPagesTall
        {
            get { return sheet.PrintSetup.FitHeight; }
            set { sheet.PrintSetup.FitHeight = (short)value; }
        }

        /// <summary>Paper size code.</summary>
        public PaperSizeType PaperSize
        {
            get { return (PaperSizeType)sheet.PrintSetup.PaperSize; }
            set { sheet.PrintSetup.PaperSize = (short)value; }
        }

        /// <summary>Print orientation.</summary>
        public PageOrientationType Orientation
        {
            get { return sheet.PrintSetup.Landscape ? PageOrientationType.Landscape : PageOrientationType.Portrait; }
            set { sheet.PrintSetup.Landscape = value == PageOrientationType.Landscape; }
        }
    }
}
