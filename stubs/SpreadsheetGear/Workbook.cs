// Stand-in for SpreadsheetGear (a commercial library that is not served here): the workbook, built
// on an EPPlus 4.5.3.3 package. It always saves .xlsx content, whatever the name or format asked for.
using System.Collections.Generic;
using System.IO;
using OfficeOpenXml;

namespace SpreadsheetGear
{
    public static class Factory
    {
        /// <summary>
        /// A new workbook with one empty sheet, Sheet1.
        /// </summary>
        public static IWorkbook GetWorkbook()
        {
            return new Workbook();
        }
    }

    internal class Workbook : IWorkbook, IWorkbookSet, IWorksheets, ISheets, IWorkbookWindowInfo
    {
        private readonly ExcelPackage _package = new ExcelPackage();
        private readonly List<Worksheet> _sheets = new List<Worksheet>();

        public Workbook()
        {
            Add();
        }

        internal ExcelWorkbook Book
        {
            get { return _package.Workbook; }
        }

        public IWorkbookSet WorkbookSet
        {
            get { return this; }
        }

        public IWorksheets Worksheets
        {
            get { return this; }
        }

        public ISheets Sheets
        {
            get { return this; }
        }

        public IWorkbookWindowInfo WindowInfo
        {
            get { return this; }
        }

        // The default font is the workbook's first font, which every unstyled cell uses.
        public string DefaultFontName
        {
            get { return Book.Styles.Fonts[0].Name; }
            set { Book.Styles.Fonts[0].Name = value; }
        }

        public double DefaultFontSize
        {
            get { return Book.Styles.Fonts[0].Size; }
            set { Book.Styles.Fonts[0].Size = (float)value; }
        }

        public int Count
        {
            get { return _sheets.Count; }
        }

        IWorksheet IWorksheets.this[int index]
        {
            get { return _sheets[index]; }
        }

        ISheet ISheets.this[int index]
        {
            get { return _sheets[index]; }
        }

        /// <summary>
        /// Adds a sheet at the end, named SheetN with the first free N.
        /// </summary>
        public IWorksheet Add()
        {
            int n = _sheets.Count + 1;
            while (Book.Worksheets[string.Format("Sheet{0}", n)] != null)
            {
                n++;
            }

            var sheet = new Worksheet(this, Book.Worksheets.Add(string.Format("Sheet{0}", n)));
            _sheets.Add(sheet);
            return sheet;
        }

        public ISheet ActiveSheet
        {
            get { return _sheets[Book.View.ActiveTab]; }
            set
            {
                Book.View.ActiveTab = _sheets.IndexOf((Worksheet)value);
                ((Worksheet)value).Select();
            }
        }

        public void SaveAs(string filename, FileFormat fileFormat)
        {
            foreach (Worksheet sheet in _sheets)
            {
                sheet.Complete();
            }

            _package.SaveAs(new FileInfo(filename));
        }
    }
}
