// Stand-in for Aspose.Cells (LoadOptions, WorkbookSettings, SaveOptions), handing the work to NPOI.
namespace Aspose.Cells
{
    /// <summary>Options for opening a workbook.</summary>
    public class LoadOptions
    {
        /// <summary>Kept only: NPOI always loads the whole file.</summary>
        public MemorySetting MemorySetting { get; set; }
    }

    /// <summary>Settings of an open workbook.</summary>
    public class WorkbookSettings
    {
        /// <summary>Kept only: NPOI's evaluator needs no calculation chain.</summary>
        public bool CreateCalcChain { get; set; }
    }

    /// <summary>Options for saving: the type names the file format.</summary>
    public abstract class SaveOptions
    {
        internal abstract bool IsXls { get; }
    }

    /// <summary>Save as Excel 97-2003 (.xls, NPOI's HSSF).</summary>
    public class XlsSaveOptions : SaveOptions
    {
        internal override bool IsXls { get { return true; } }
    }

    /// <summary>Save as Office Open XML (.xlsx, NPOI's XSSF).</summary>
    public class OoxmlSaveOptions : SaveOptions
    {
        internal override bool IsXls { get { return false; } }
    }
}
