// Stand-in for Aspose.Cells (Workbook), handing the work to NPOI: opens .xls/.xlsx, evaluates the
// formulas with NPOI's evaluator and saves in the format that the save options name.
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Aspose.Cells
{
    /// <summary>An open workbook.</summary>
    public class Workbook
    {
        private IWorkbook book;

        /// <summary>Opens the file (format found from its content); the file is not held open.</summary>
        public Workbook(string file, LoadOptions loadOptions)
        {
            using (var stream = new MemoryStream(File.ReadAllBytes(file)))
            {
                book = WorkbookFactory.Create(stream);
            }
            Settings = new WorkbookSettings();
        }

        /// <summary>Settings of the workbook.</summary>
        public WorkbookSettings Settings { get; private set; }

        /// <summary>The worksheets.</summary>
        public WorksheetCollection Worksheets
        {
            get { return new WorksheetCollection(book); }
        }

        /// <summary>Evaluates every formula of every sheet and stores the results in the cells.</summary>
        public void CalculateFormula()
        {
            var evaluator = book.GetCreationHelper().CreateFormulaEvaluator();
            evaluator.ClearAllCachedResultValues();
            evaluator.EvaluateAll();
        }

        /// <summary>Saves as .xls (XlsSaveOptions) or .xlsx (OoxmlSaveOptions), converting when the open format differs.</summary>
        public void Save(string fileName, SaveOptions saveOptions)
        {
            IWorkbook target = book;
            if (saveOptions.IsXls != (book is HSSFWorkbook))
            {
                target = saveOptions.IsXls ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
                for (int i = 0; i < book.NumberOfSheets; i++)
                {
                    var source = book.GetSheetAt(i);
                    var sheet = target.CreateSheet(source.SheetName);
                    CellCopier.CopySheet(source, sheet);
                    target.SetSheetHidden(i, book.IsSheetHidden(i) ? SheetState.Hidden : SheetState.Visible);
                }
                target.GetCreationHelper().CreateFormulaEvaluator().EvaluateAll();
            }
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                target.Write(stream, true);
            }
        }
    }
}
