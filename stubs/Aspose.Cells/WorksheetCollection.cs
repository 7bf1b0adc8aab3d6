// Stand-in for Aspose.Cells (WorksheetCollection), handing the work to NPOI's sheets of the workbook.
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    /// <summary>The worksheets of a workbook.</summary>
    public class WorksheetCollection
    {
        private readonly IWorkbook book;

        internal WorksheetCollection(IWorkbook book)
        {
            this.book = book;
        }

        /// <summary>Number of sheets.</summary>
        public int Count
        {
            get { return book.NumberOfSheets; }
        }

        /// <summary>The sheet at a 0-based index.</summary>
        public Worksheet this[int index]
        {
            get { return new Worksheet(book.GetSheetAt(index)); }
        }

        /// <summary>The sheet of that name, or null when there is none.</summary>
        public Worksheet this[string sheetName]
        {
            get
            {
                var sheet = book.GetSheet(sheetName);
                return sheet == null ? null : new Worksheet(sheet);
            }
        }

        /// <summary>Adds a sheet with a free name "SheetN" and returns its index.</summary>
        public int Add()
        {
            int n = book.NumberOfSheets + 1;
            while (book.GetSheet("Sheet" + n) != null)
            {
                n++;
            }
            return book.GetSheetIndex(book.CreateSheet("Sheet" + n));
        }

        /// <summary>Adds a sheet of that name.</summary>
        public Worksheet Add(string sheetName)
        {
            return new Worksheet(book.CreateSheet(sheetName));
        }

        /// <summary>Removes the sheet at a 0-based index.</summary>
        public void RemoveAt(int index)
        {
            book.RemoveSheetAt(index);
        }

        /// <summary>Removes the sheet of that name.</summary>
        public void RemoveAt(string name)
        {
            book.RemoveSheetAt(book.GetSheetIndex(name));
        }
    }
}
