/*
 * Writes report matrices into one SpreadsheetGear workbook kept for the exporter's lifetime and
 * saves it as .xlsx or .xls. ExportSheet runs InitExport, which creates or reuses a sheet, gives
 * it a unique name, resets the per-sheet size arrays and paints alternating row colours. It then
 * dispatches on the matrix type to a writer, and finishes with CompleteExport, which sets
 * gridlines, freeze panes, print setup and tab colour. The data and contents writers fill cells
 * and styles while collecting style width and height limits, then SetWidthAndHeight calls
 * AdjustTable, which measures text with TextRenderer, wraps it, widens columns and grows rows
 * before applying them. _currentSheet and the size arrays are per-sheet state, so anything using
 * them must run after InitExport for the same sheet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Out.Editable;
using SpreadsheetGear;
using StringAlignment = System.Drawing.StringAlignment;
using StringFormat = System.Drawing.StringFormat;
using System.Runtime.InteropServices;

namespace Out.Exporter.SpreadsheetGear
{
    /// <summary>
    /// One instance adds every exported sheet to the same workbook, so Save writes all sheets
    /// exported so far and belongs after the last ExportSheet call.
    /// </summary>
    public class SpreadsheetGearExporter : IExporter
    {
        /// <summary>
        /// Factor from pixel widths to the value assigned to IRange.ColumnWidth, used only for
        /// column widths; a 72-pixel column becomes 72 × 0.13889 = 10.
        /// </summary>
        private const double PxToPt = 0.1388888888888889;
        /// <summary>
        /// Pixel-to-point factor (72/96) used for row heights and picture positions; 20 px becomes
        /// 15 pt.
        /// </summary>
        private const double PxToPt1 = 0.75;
        private const string ChartMetaExtention = ".meta";
        /// <summary>
        /// Scale applied to each measured word width before lines are filled, so wrapped text is
        /// laid out as if 5% narrower than TextRenderer reports.
        /// </summary>
        private const float TextFitTolerance = 0.95f;
        /// <summary>
        /// Style name marking a column as empty: when a spanned header cell overflows, columns
        /// whose row-1 cell has this style receive no extra width.
        /// </summary>
        private const string EmptyStyleName = "empty";
        /// <summary>
        /// Cells with this style name are still written and styled, but their MinWidth, MaxWidth
        /// and Height are not fed into the sheet's size arrays.
        /// </summary>
        protected const string LastrowStyleName = "lastrow";

        /// <summary>
        ///     Excel workbook
        /// </summary>
        private readonly IWorkbook _spread;
        /// <summary>
        /// Measured text sizes keyed by a combined hash of text and font; it lives as long as the
        /// exporter, so a word repeated across sheets is measured once.
        /// </summary>
        private readonly Dictionary<int, Size> _wordSizeCache = new Dictionary<int,Size>();

        /// <summary>
        ///     Excel worksheet
        /// </summary>
        private IWorksheet _currentSheet;

        /// <summary>
        ///     Current sheet height
        /// </summary>
        private double _curentSheetHeight;

        /// <summary>
        ///     Current sheet width
        /// </summary>
        private double _curentSheetWidth;

        /// <summary>
        /// Passed on unchanged to GraphsProducer when an editable chart is built.
        /// </summary>
        private ILocalizerV _localizeManager;
        /// <summary>
        /// Per-sheet column widths in pixels, allocated in InitExport; they start at the largest
        /// style MinWidth in the column and only grow in AdjustTable.
        /// </summary>
        protected float[] ColWidths;
        /// <summary>
        /// Per-column wrap limit in pixels: the largest style MaxWidth seen in the column, or zero
        /// when no styled cell in it has set one.
        /// </summary>
        protected float[] MaxColWidths;
        /// <summary>
        /// Per-row heights in pixels, raised to style heights while writing, then replaced in
        /// AdjustTable by the tallest cell height of each row.
        /// </summary>
        protected float[] RowHeights;
        /// <summary>
        /// Marks cells whose text wrapped onto more than one line, so the third pass of AdjustTable
        /// re-measures only those against the final column widths.
        /// </summary>
        private bool[,] _multyLineMap;

        /// <summary>
        ///     Work folder
        /// </summary>
        public string WorkFolder { get; set; }

        /// <summary>
        ///     Grapher
        /// </summary>
        public Type Grapher { get; set; }

        /// <summary>
        ///     Paper rules
        /// </summary>
        public string PaperSettings { get; set; }

        /// <summary>
        ///     Construct an SpreadsheetGear exporter
        /// </summary>
        public SpreadsheetGearExporter(ILocalizerV localizeManager)
        {
            // InitExport expects Worksheets[0] to exist in this workbook, because the table of
            // contents is written into it instead of a new sheet.
            _spread = global::SpreadsheetGear.Factory.GetWorkbook();
            // These defaults apply wherever no CellStyles is set, for example on hidden sheets,
            // whose cells are written without styles.
            _spread.WorkbookSet.DefaultFontName = "Times New Roman";
            _spread.WorkbookSet.DefaultFontSize = 10d;
            _localizeManager = localizeManager;
        }

        #region IExporter Members

        /// <summary>
        ///     Token to set Excel document mode to RTL
        /// </summary>
        public void SetRTL()
        {
        }

        /// <summary>
        ///     Export matrix to a worksheet
        /// </summary>
        /// <param name="m">Processed matrix</param>
        /// <param name="options">Options</param>
        public void ExportSheet(ExportMatrix m, ExportSheetOptions options)
        {
            // Any failure, whether from sizing, writing or the graph producer, surfaces as
            // ExporterException with the original exception as its inner exception.
            try
            {
                // The type is tested before InitExport, but InitExport may switch it to
                // EditableChart when Grapher has a matching method; such a matrix still gets a new
                // named sheet, is then routed to the chart branch, and skips CompleteExport
                // because the later check reads the changed type.
                if (m.Type != MatrixType.EditableChart)
                {
                    InitExport(m, options);
                }

                // Every type other than the four named here, including ordinary tables, is written
                // by ExportDataSheet.
                switch (m.Type)
                {
                    case MatrixType.EditableChart:
                        ExportEditableChart(m, options);
                        break;
                    case MatrixType.TableOfContents:
                        ExportContentSheet(m);
                        break;
                    case MatrixType.Image:
                        ExportImageSheet(m);
                        break;
                    case MatrixType.Hidden:
                        ExportHiddenSheet(m);
                        break;
                    default:
                        ExportDataSheet(m);
                        break;
                }

                if (m.Type != MatrixType.EditableChart)
                {
                    CompleteExport(m, options);
                }
            }
            catch (Exception e)
            {
                throw new ExporterException("Error in OutExcel module", e);
            }
        }

        /// <summary>
        /// Writes the title into A1 of the current sheet, linked to the TOC, then lets
        /// GraphsProducer build the chart into that same sheet.
        /// </summary>
        private void ExportEditableChart(ExportMatrix m, ExportSheetOptions options)
        {
            ExportTitleSheet(m);
            ILocalizerV localizerString = _localizeManager;
            GraphsProducer.ExportEditableChart(_currentSheet, options, Grapher, WorkFolder, PaperSettings, localizerString);
        }

        /// <summary>
        ///     Save as Excel document
        /// </summary>
        /// <param name="outputName">Output name</param>
        public void Save(string outputName)
        {
            // An existing file at outputName is deleted before the workbook is written.
            Prepare(outputName);

            // Makes the first sheet the active one in the saved file, when any sheet exists.
            if (_spread.Sheets.Count > 0) _spread.WindowInfo.ActiveSheet = _spread.Sheets[0];

            // '.xlsx' in any letter case gives OpenXMLWorkbook; any other extension or none gives
            // Excel8, e.g. 'report.XLS' or 'report'.
            FileFormat flags = GetProperFlags(outputName);

            for (var i = 0; i < _spread.Sheets.Count; i++)
            {
                IWorksheet sheet = _spread.Worksheets[i];
                // Only sheets with frozen columns get their horizontal scroll position set to 1.
                if (sheet.WindowInfo.SplitColumns > 0)
                {
                    sheet.WindowInfo.ScrollColumn = 1;
                }
            }

            _spread.SaveAs(outputName, flags);
        }

        #endregion

        /// <summary>
        ///     Set text in cell
        /// </summary>
        /// <param name="c">Matrix cell</param>
        /// <param name="commentStyle">Comment properties</param>
        /// <param name="i">Row index</param>
        /// <param name="j">Column index</param>
        protected void SetTextInCell(MatrixCell c, CellStyles commentStyle, int i, int j)
        {
            // Empty or null text clears the cell; other text is written through the worksheet's
            // IValues interface instead of IRange.Value.
            IRange currentCell = _currentSheet.Cells[i, j];

            currentCell.WrapText = c.IsWordWrap;

            if (String.IsNullOrEmpty(c.Value))
            {
                currentCell.Value = null;
            }
            else
            {
                var val = (global::SpreadsheetGear.Advanced.Cells.IValues) _currentSheet;
                val.SetText(i, j, c.Value);
            }

            // A comment is added whenever the cell has one; without commentStyle it keeps the
            // default shape, otherwise its box is sized to the wrapped comment text and its font
            // is styled.
            if (!String.IsNullOrEmpty(c.Comment))
            {
                IComment comment = currentCell.AddComment(c.Comment);
                if (commentStyle == null) return;

                int lines;
                // The comment wraps between the style's MinWidth and MaxWidth, so the box is at
                // least MinWidth wide and lines × the per-line height tall.
                Size rectabgle = GetTextSize(c.Comment, commentStyle.Font, commentStyle.MinWidth, commentStyle.MaxWidth,
                    out lines);

                comment.Shape.Width = rectabgle.Width;
                comment.Shape.Height = rectabgle.Height;
                comment.Shape.TextFrame.Characters.Font.Bold = commentStyle.IsBold;
                comment.Shape.TextFrame.Characters.Font.Italic = commentStyle.IsItalic;
                comment.Shape.TextFrame.Characters.Font.Color = commentStyle.Color;
                comment.Shape.TextFrame.Characters.Font.Size = commentStyle.FontSize;
                comment.Shape.TextFrame.Characters.Font.Name = commentStyle.FontFamily;
            }
        }

        /// <summary>
        ///     Set link in cell
        /// </summary>
        /// <param name="cell">Cell</param>
        /// <param name="i">Row index</param>
        /// <param name="j">Column index</param>
        protected void SetLinkInCell(MatrixCell cell, int i, int j)
        {
            IRange currentCell = _currentSheet.Cells[i, j];
            IHyperlinks spreadSheetHyperlinks = _currentSheet.Hyperlinks;
            currentCell.WrapText = true;

            // Links to A1 of the sheet named by cell.Variable inside this workbook; the quotes
            // keep names with spaces working, e.g. 'Table 1'!A1, and cell.Value is the displayed
            // text.
            spreadSheetHyperlinks.Add(currentCell, null, String.Format("'{0}'!A1", cell.Variable), cell.ScreenTip, cell.Value);
        }

        /// <summary>
        ///     Set row height
        /// </summary>
        /// <param name="i">Row index</param>
        /// <param name="height">Height</param>
        protected void SetRowHeight(int i, double height)
        {
            // One pixel of padding is added before converting to points: 20 px gives (20 + 1) ×
            // 0.75 = 15.75 pt.
            _currentSheet.Cells[i, 0].RowHeight = (height + 1) * PxToPt1;
        }

        /// <summary>
        ///     Merge cells
        /// </summary>
        /// <param name="i">Row index</param>
        /// <param name="j">Column index</param>
        /// <param name="columnSpan">Column span</param>
        protected void SetCellColumnSpan(int i, int j, int columnSpan)
        {
            // Merges columnSpan cells of row i starting at column j; i = 2, j = 1, span 3 merges
            // columns 1 to 3, and a span of 1 merges a single cell.
            _currentSheet.Cells[i, j, i, j + columnSpan - 1].Merge();
        }

        /// <summary>
        ///     Set double value and number format in cell
        /// </summary>
        /// <param name="i">Row index</param>
        /// <param name="j">Column index</param>
        /// <param name="cell">Matrix cell</param>
        protected void SetDataAndFormat(int i, int j, MatrixCell cell)
        {
            IRange currentCell = _currentSheet.Cells[i, j];
            // Stores the numeric Data as the cell value and applies the style's format string, so
            // cell.Style must be set for data cells.
            currentCell.Value = cell.Data;
            currentCell.NumberFormat = cell.Style.ValuesFormatString;
        }

        /// <summary>
        ///     Set cell style
        /// </summary>
        /// <param name="i">Row index</param>
        /// <param name="j">Column index</param>
        /// <param name="cellStyle">Cell style</param>
        protected void SetCellStyle(int i, int j, CellStyles cellStyle)
        {
            IRange currentCell = _currentSheet.Cells[i, j];

            // A null style leaves the cell with the workbook defaults and any alternating row
            // colour.
            if (cellStyle == null) return;

            IFont cellFont = currentCell.Font;
            cellFont.Name = cellStyle.FontFamily;
            cellFont.Size = cellStyle.FontSize;
            cellFont.Bold = cellStyle.IsBold;
            cellFont.Italic = cellStyle.IsItalic;
            cellFont.Color = cellStyle.ForeColor;
            // Far maps to Right, Center to Center, and Near or any other value to Left.
            switch (cellStyle.HorizontalAlignment)
            {
                case StringAlignment.Center:
                    currentCell.HorizontalAlignment = HAlign.Center;
                    break;
                case StringAlignment.Far:
                    currentCell.HorizontalAlignment = HAlign.Right;
                    break;
                default:
                    currentCell.HorizontalAlignment = HAlign.Left;
                    break;
            }
            // Every styled cell is centred vertically, whatever its style says.
            currentCell.VerticalAlignment = VAlign.Center;
            IBorder excelBorderTop = currentCell.Borders[BordersIndex.EdgeTop];
            IBorder excelBorderLeft = currentCell.Borders[BordersIndex.EdgeLeft];
            IBorder excelBorderRight = currentCell.Borders[BordersIndex.EdgeRight];
            IBorder excelBorderBottom = currentCell.Borders[BordersIndex.EdgeBottom];

            // Only sides defined in the style get a border; each uses a double line when that
            // side's style is Double and a continuous line otherwise.
            if (cellStyle.Border.Bottom != null)
            {
                excelBorderBottom.Weight = ExportHelper.GetBorderWeight(cellStyle.Border.Bottom.Thickness);
                excelBorderBottom.LineStyle =
                    cellStyle.Border.Bottom.Style == SideBorderStyle.Double
                        ? LineStyle.Double
                        : LineStyle.Continuous;
                excelBorderBottom.Color = cellStyle.Border.Bottom.Color;
            }

            if (cellStyle.Border.Top != null)
            {
                excelBorderTop.Weight = ExportHelper.GetBorderWeight(cellStyle.Border.Top.Thickness);
                excelBorderTop.LineStyle = cellStyle.Border.Top.Style == SideBorderStyle.Double
                                               ? LineStyle.Double
                                               : LineStyle.Continuous;
                excelBorderTop.Color = cellStyle.Border.Top.Color;
            }

            if (cellStyle.Border.Left != null)
            {
                excelBorderLeft.Weight = ExportHelper.GetBorderWeight(cellStyle.Border.Left.Thickness);
                excelBorderLeft.LineStyle = cellStyle.Border.Left.Style == SideBorderStyle.Double
                                                ? LineStyle.Double
                                                : LineStyle.Continuous;
                excelBorderLeft.Color = cellStyle.Border.Left.Color;
            }

            if (cellStyle.Border.Right != null)
            {
                excelBorderRight.Weight = ExportHelper.GetBorderWeight(cellStyle.Border.Right.Thickness);
                excelBorderRight.LineStyle = cellStyle.Border.Right.Style == SideBorderStyle.Double
                                                 ? LineStyle.Double
                                                 : LineStyle.Continuous;
                excelBorderRight.Color = cellStyle.Border.Right.Color;
            }

            // A transparent background leaves the interior untouched, so the alternating row
            // colour painted in InitExport shows through.
            if (cellStyle.BackColor != Colors.Transparent)
            {
                IInterior excelInterior = currentCell.Interior;
                excelInterior.Color = cellStyle.BackColor;
            }
        }

        /// <summary>
        ///     Init worksheet by matrix data
        /// </summary>
        /// <param name="m">Matrix</param>
        /// <param name="options">Options</param>
        private void InitExport(ExportMatrix m, ExportSheetOptions options)
        {
            // The TOC goes into the workbook's existing first sheet; every other type gets a new
            // sheet appended at the end.
            if (m.Type == MatrixType.TableOfContents)
            {
                _currentSheet = _spread.Worksheets[0];
            }
            else
            {
                // A matrix whose TableCode names a static non-public method on Grapher is turned
                // into an editable chart.
                if (Grapher != null)
                {
                    MethodInfo[] mi =
                        Grapher.GetMethods(BindingFlags.Static | BindingFlags.NonPublic);

                    foreach (MethodInfo info in mi)
                    {
                        if (info.Name == options.TableCode)
                        {
                            m.Type = MatrixType.EditableChart;
                            break;
                        }
                    }
                }

                _currentSheet = _spread.Worksheets.Add();
            }

            // The name is made unique before it is assigned and is written back into options, so
            // the caller sees the final sheet name.
            CheckAndFixName(options);
            ((ISheet) _currentSheet).Name = options.SheetName;

            // Sheet extents restart at zero for each sheet; only SetPrintRules adds to them, and
            // it adds only the margins.
            _curentSheetWidth = 0;
            _curentSheetHeight = 0;

            // The size arrays are reallocated for every matrix, so any writer indexing them must
            // run after this for the same sheet.
            ColWidths = new float[m.ColCount];
            MaxColWidths = new float[m.ColCount];
            RowHeights = new float[m.RowCount];

            // Background colours go on before any cell is written, so non-transparent back colours
            // applied later by SetCellStyle override them.
            AddAlternateColorsIfNecessary(m, options);
        }

        private void CheckAndFixName(ExportSheetOptions options)
        {
            if (!WorkbookContainsSheet(options.SheetName))
            {
                return;
            }

            // The suffix counts up from 1 to the first free name: with 'Data' and 'Data_1' taken,
            // the sheet becomes 'Data_2'.
            var copyNameId = 1;
            string name = options.SheetName;

            while (WorkbookContainsSheet(name + "_" + copyNameId) && copyNameId < int.MaxValue)
            {
                copyNameId++;
            }

            options.SheetName = name + "_" + copyNameId;
        }

        /// <summary>
        /// Linear scan using ordinal string equality, so names differing only in letter case count
        /// as different.
        /// </summary>
        private bool WorkbookContainsSheet(string name)
        {
            for (var i = 0; i < _spread.Worksheets.Count; i++)
            {
                if (((ISheet) _spread.Worksheets[i]).Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///     Complete creating worksheet
        /// </summary>
        /// <param name="m">Processed matrix</param>
        /// <param name="options">Options</param>
        private void CompleteExport(ExportMatrix m, ExportSheetOptions options)
        {
            // Gridlines are hidden on every sheet that reaches this point; freeze panes are
            // skipped for the TOC.
            _currentSheet.WindowInfo.DisplayGridlines = false;
            if (m.Type != MatrixType.TableOfContents)
            {
                AddFreezePanelesIfNecessary(m, options);
            }
            AddMarginsIfNecessary(options);
            AddTabColorIfNecessary(options);
        }

        private void AddFreezePanelesIfNecessary(ExportMatrix m, ExportSheetOptions options)
        {
            // Freezing starts only when the matrix exceeds the switch in that direction; with
            // FreezeColsSwitch 5 and 8 columns, FreezeColsCount columns are frozen.
            if (m.ColCount > options.FreezeColsSwitch)
            {
                _currentSheet.WindowInfo.SplitColumns = options.FreezeColsCount;
                _currentSheet.WindowInfo.FreezePanes = true;
            }
            if (m.RowCount > options.FreezeRowsSwitch)
            {
                _currentSheet.WindowInfo.SplitRows = options.FreezeRowsCount;
                _currentSheet.WindowInfo.FreezePanes = true;
            }
        }

        private void AddTabColorIfNecessary(ExportSheetOptions options)
        {
            if (options.TabColor != Colors.Transparent)
            {
                ((ISheet) _currentSheet).Tab.Color = options.TabColor;
            }
        }

        private void AddMarginsIfNecessary(ExportSheetOptions options)
        {
            // Print setup, including the orientation choice, happens only when margins are given.
            if (options.Margins != null)
            {
                SetPrintRules(_currentSheet, options);
            }
        }

        private void AddAlternateColorsIfNecessary(ExportMatrix m, ExportSheetOptions options)
        {
            // Colours cycle by row index: with three colours, rows 0, 3 and 6 get the first and
            // rows 1, 4 and 7 the second.
            if (options.AlternatingRowsColors == null || options.AlternatingRowsColors.Count == 0)
            {
                return;
            }

            int count = options.AlternatingRowsColors.Count;
            for (var i = 0; i < m.RowCount; i++)
            {
                for (var j = 0; j < m.ColCount; j++)
                {
                    IRange cell = _currentSheet.Cells[i, j];
                    IInterior interior = cell.Interior;
                    interior.Color = options.AlternatingRowsColors[i % count];
                }
            }
        }

        /// <summary>
        ///     Set print rules for sheet
        /// </summary>
        /// <param name="sheet">Osheet</param>
        /// <param name="options">Options</param>
        private void SetPrintRules(IWorksheet sheet, ExportSheetOptions options)
        {
            // Page numbering starts at 1 and the printed content is centred horizontally.
            IPageSetup sheetSetup = sheet.PageSetup;
            sheetSetup.FirstPageNumber = 1;
            sheetSetup.CenterHorizontally = true;
            PageOrientation orientation = options.Margins.PortraitOrientation
                                              ? PageOrientation.Portrait
                                              : PageOrientation.Landscape;

            sheetSetup.BottomMargin = options.Margins.Bottom;
            sheetSetup.LeftMargin = options.Margins.Left;
            sheetSetup.RightMargin = options.Margins.Right;
            sheetSetup.TopMargin = options.Margins.Top;
            // Because InitExport zeroed them, the extents here are just the sums of the opposite
            // margins.
            _curentSheetHeight += sheetSetup.TopMargin + sheetSetup.BottomMargin;
            _curentSheetWidth += sheetSetup.LeftMargin + sheetSetup.RightMargin;

            // Orientation starts from the margins' flag and is then re-chosen against the default
            // paper size: Landscape if paper width exceeds the extent height and paper height
            // exceeds the extent width; then Portrait if both paper dimensions exceed the matching
            // extents, else Landscape if paper width exceeds the extent height; otherwise the
            // earlier result stands.
            var s = ExportHelper.GetDefaultPaperSize();

            //try to do not stretch paper
            if (s.Width > _curentSheetHeight && s.Height > _curentSheetWidth)
                orientation = PageOrientation.Landscape;
            if (s.Width > _curentSheetWidth && s.Height > _curentSheetHeight)
                orientation = PageOrientation.Portrait;
            else if (s.Width > _curentSheetHeight)
                orientation = PageOrientation.Landscape;


            sheetSetup.Orientation = orientation;
            sheetSetup.PrintGridlines = false;
            // The paper is set to A4 regardless of the paper size used for the orientation choice
            // above.
            sheetSetup.PaperSize = global::SpreadsheetGear.PaperSize.A4;
        }

        /// <summary>
        ///     Check file name to get properl flag
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <returns>Flags for save</returns>
        private static FileFormat GetProperFlags(string fileName)
        {
            if (!FormatIsExcel2007(fileName))
            {
                return FileFormat.Excel8;
            }
            return FileFormat.OpenXMLWorkbook;
        }

        private static bool FormatIsExcel2007(string fileName)
        {
            // A null extension from Path.GetExtension counts as none, and the comparison ignores
            // letter case.
            string extF = (Path.GetExtension(fileName) ?? string.Empty).ToLower();
            return extF == ".xlsx";
        }

        /// <summary>
        ///     Prepare file to write
        /// </summary>
        /// <param name="outputName">Output name</param>
        private void Prepare(string outputName)
        {
            // When no file exists at outputName, nothing happens.
            if (!File.Exists(outputName))
            {
                return;
            }

            File.Delete(outputName);
        }

        /// <summary>
        ///     Get size of text
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="font">Text style</param>
        /// <param name="minCellWidth">Minimal cell wodth</param>
        /// <param name="maxCellWidth">Maximal cell width</param>
        /// <param name="lines">Number lines</param>
        /// <returns>Size of text</returns>
        protected Size GetTextSize(string text, Font font, float minCellWidth, float maxCellWidth, out int lines)
        {
            // lines starts at 1 and grows by one for each line break made while wrapping.
            lines = 1;
            /*
             * Special code to find height of text correctly on different OS and Excel
             * */
            int rowHeight = (int)font.Size - 2;
            // Per-line height comes from the font size with integer division: 10 pt gives 8, then
            // (8/3 + 1) × 5 + 8 % 3 = 17; 12 pt gives 10, then 4 × 5 + 1 = 21.
            rowHeight = (rowHeight / 3 + 1) * 5 + rowHeight % 3;

            // The whole text is measured first; if 95% of its width is under maxCellWidth it stays
            // on one line, widened up to minCellWidth and given one line of height.
            Size size = GetSize(text, font);

            size.Width = (int)(0.95 * size.Width);
            if (size.Width < maxCellWidth)
            {
                if (size.Width < minCellWidth)
                {
                    size.Width = (int)minCellWidth;
                }
                size.Height = rowHeight;
                return size;
            }

            var fixedText = text;
            // Otherwise the text is split on spaces, and when there are several words, each
            // hyphenated word is split after its first hyphen: 'long-term plan' becomes 'long-',
            // 'term', 'plan'; a further hyphen is split when the loop reaches the inserted
            // remainder.
            var words = new List<string>(fixedText.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries));
            if (words.Count > 1)
            {
                for (var i = 0; i < words.Count; i++)
                {
                    if (words[i].Contains("-") && words[i].Length > 1)
                    {
                        int j = words[i].IndexOf('-') + 1;
                        var secondWord = words[i].Substring(j);
                        words[i] = words[i].Substring(0, j);
                        words.Insert(i + 1, secondWord);
                    }
                }
            }

            // Each word's width is measured and scaled by TextFitTolerance, and the widest is
            // kept.
            var wordsWidth = new float[words.Count];
            float maxWordWidth = 0;
            for (var i = 0; i < words.Count; i++)
            {
                wordsWidth[i] = TextFitTolerance * (GetSize(words[i], font)).Width;
                if (wordsWidth[i] > maxWordWidth)
                {
                    maxWordWidth = wordsWidth[i];
                }
            }

            // If one word is wider than the limit, the limit grows to that word plus one pixel, so
            // every word fits on an empty line and the retry below cannot repeat forever.
            if (maxWordWidth >= maxCellWidth)
            {
                maxCellWidth = maxWordWidth + 1;
            }

            var reColText = new StringBuilder();
            float lenghtCur = 0;
            float maxLenght = 0;

            // Greedy filling: words join the current line while the summed widths, counted without
            // spaces, stay within the limit; on overflow a new line starts and i-- retries the
            // same word there. Limit 100 and widths 60, 50, 30 give lines [60] and [50, 30], so
            // lines = 2 and width 80.
            for (var i = 0; i < words.Count; i++)
            {
                if (lenghtCur + wordsWidth[i] <= maxCellWidth)
                {
                    reColText.Append(words[i]);
                    lenghtCur += wordsWidth[i];
                }
                else
                {
                    reColText.AppendLine();
                    if (lenghtCur > maxLenght)
                    {
                        maxLenght = lenghtCur;
                    }

                    lenghtCur = 0;
                    lines++;
                    i--;
                }
            }

            // The last line is checked here because the loop records a line's width only when it
            // breaks.
            if (lenghtCur > maxLenght)
            {
                maxLenght = lenghtCur;
            }

            // Width is the longest line, not the limit; height is lines × per-line height.
            return new Size((int)maxLenght, lines * rowHeight);
        }

        private Size GetSize(string p, Font font)
        {
            // The key mixes the text's and the font's hash codes; a hit returns the stored size,
            // otherwise TextRenderer measures the text and the result is cached.
            var hashCode = 571;
            hashCode += hashCode*353 + p.GetHashCode();
            hashCode += hashCode*353 + font.GetHashCode();
            if (_wordSizeCache.ContainsKey(hashCode))
            {
                return _wordSizeCache[hashCode];
            }
            Size textSize = TextRenderer.MeasureText(p, font);
            _wordSizeCache.Add(hashCode, textSize);
            return textSize;
        }

        /// <summary>
        ///     Modify column number of contet
        /// </summary>
        /// <param name="m">Matrix</param>
        protected void AdjustTable(ExportMatrix m)
        {
            // An empty matrix leaves the arrays as the style limits set them.
            if (m.ColCount == 0 || m.RowCount == 0) return;
            _multyLineMap = new bool[m.RowCount, m.ColCount];
           
            // Fill column widhts by data
            for (var i = m.RowCount - 1; i >= 0; i--)
                for (var j = 0; j < m.ColCount; j++)
                {
                    // Pass 1 goes from the bottom row up and sizes only single-column cells:
                    // wrapping cells wrap between the current column width and the larger of that
                    // width and the style maximum; non-wrapping cells are measured on one line and
                    // then capped at MaxColWidths[j].
                    MatrixCell cell = m.Table[i][j];
                    int colspan = cell.ColumnSpan;
                    if (colspan <= 1)
                    {
                        int lines = 1;
                        float maxSheetNewWidth = Math.Max(MaxColWidths[j], ColWidths[j]);
                        if (!cell.IsWordWrap)
                        {
                            maxSheetNewWidth = int.MaxValue;
                        }
                        // An empty cell takes the current column width and row height, so it never
                        // lowers either.
                        var size = !string.IsNullOrEmpty(cell.Value)
                                       ? GetTextSize(cell.Value, cell.Style.Font, ColWidths[j], maxSheetNewWidth,
                                                     out lines)
                                       : new Size((int) ColWidths[j], (int) RowHeights[i]);
                        if (lines > 1)
                        {
                            _multyLineMap[i, j] = true;
                        }
                        cell.Width = size.Width;
                        if (!cell.IsWordWrap)
                        {
                            cell.Width = (cell.Width > MaxColWidths[j]) ? (int) MaxColWidths[j] : cell.Width;
                        }

                        cell.Height = size.Height;

                        // In this pass column widths and row heights only ever grow.
                        if (cell.Width > ColWidths[j])
                        {
                            ColWidths[j] = cell.Width;
                        }

                        if (cell.Height > RowHeights[i])
                        {
                            RowHeights[i] = cell.Height;
                        }
                    }
                }

            // Process "Title" cells, widening only columns that are not "empty"
            for (var i = 0; i < m.RowCount; i++)
            {
                for (var j = 0; j < m.ColCount; j++)
                {
                    MatrixCell cell = m.Table[i][j];
                    int colspan = cell.ColumnSpan;
                    if ((cell.Type == MatrixCellType.Title) || (cell.Type == MatrixCellType.AddedRow) ||
                        (cell.Type == MatrixCellType.RowHeader) || (cell.Type == MatrixCellType.ColHeader) ||
                        (cell.Type == MatrixCellType.Note))
                    {
                        if (!string.IsNullOrEmpty(cell.Value))
                        {
                            cell.Height = 0;
                            float avalWidth;
                            // A spanned cell wraps to the summed width of its columns; if it still
                            // ends wider, the excess is shared among spanned columns not styled
                            // 'empty' in row 1. An excess of 60 over three columns with one empty
                            // adds 30 to each of the other two; if all are empty the divisor is 1
                            // but no column is widened.
                            if (colspan > 1)
                            {
                                avalWidth = 0;
                                int emptySellsCount = 0;
                                for (int k = j; k < Math.Min(j + colspan, m.ColCount); k++)
                                {
                                    avalWidth += ColWidths[k];
                                    // Row 1 decides whether a column is empty, so a spanned header
                                    // cell needs the matrix to have at least two rows.
                                    if ((m.Table[1][k].Style != null) && (m.Table[1][k].Style.Name == EmptyStyleName))
                                    {
                                        emptySellsCount++;
                                    }
                                }
                                int lines;
                                Size size = GetTextSize(cell.Value, cell.Style.Font, avalWidth, avalWidth, out lines);
                                if (lines > 1)
                                {
                                    _multyLineMap[i, j] = true;
                                }

                                cell.Width = size.Width;
                                cell.Height = size.Height;

                                if (cell.Width > avalWidth)
                                {
                                    float deltaValue = (cell.Width - avalWidth)/((colspan - emptySellsCount == 0)
                                                                                     ? 1
                                                                                     : colspan - emptySellsCount);
                                    for (int k = j; k < Math.Min(j + cell.ColumnSpan, m.ColCount); k++)
                                    {
                                        if ((m.Table[1][k].Style == null) || (m.Table[1][k].Style.Name != EmptyStyleName))
                                        {
                                            ColWidths[k] += deltaValue;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A single-column header follows the same rules as pass 1, but
                                // against the widths that pass 1 produced.
                                avalWidth = ColWidths[j];
                                int lines;
                                float maxSheetNewWidth = MaxColWidths[j];
                                if (!cell.IsWordWrap)
                                {
                                    maxSheetNewWidth = int.MaxValue;
                                }

                                Size size = GetTextSize(cell.Value, cell.Style.Font, avalWidth, maxSheetNewWidth, out lines);
                                if (lines > 1)
                                {
                                    _multyLineMap[i, j] = true;
                                }

                                cell.Width = size.Width;
                                if (!cell.IsWordWrap)
                                {
                                    cell.Width = (cell.Width > MaxColWidths[j]) ? (int)MaxColWidths[j] : cell.Width;
                                }

                                cell.Height = size.Height;

                                if (cell.Width > ColWidths[j])
                                {
                                    ColWidths[j] = cell.Width;
                                }
                            }

                            if (cell.Height > RowHeights[i])
                            {
                                RowHeights[i] = cell.Height;
                            }
                        }
                    }
                }
            }

            for (var j = 0; j < m.ColCount; j++)
            {
                for (var i = 0; i < m.RowCount; i++)
                {
                    // Pass 3 re-measures flagged cells against the final widths, summed over their
                    // span, so their heights match the columns actually set; the flag is refreshed
                    // from the new line count.
                    if (_multyLineMap[i, j])
                    {
                        MatrixCell cell = m.Table[i][j];
                        
                        int lines;
                        float width = ColWidths[j];
                        if (cell.ColumnSpan > 1)
                        {
                            width = 0;
                            for (int k = j; k < Math.Min(j + cell.ColumnSpan, m.ColCount); k++)
                            {
                                width += ColWidths[k];
                            }
                        }

                        Size size = GetTextSize(cell.Value, cell.Style.Font, width, width, out lines);

                        _multyLineMap[i, j] = lines > 1;
                        cell.Width = size.Width;
                        cell.Height = size.Height;
                    }
                }
            }

            //Fit cell height
            for (var i = 0; i < m.RowCount; i++)
            {
                // Pass 4 replaces, rather than raises, each row's height with its tallest cell's
                // Height, so a height raised earlier from a style minimum can drop.
                int maxHeight = 0;
                for (var j = 0; j < m.ColCount; j++)
                {
                    MatrixCell cell = m.Table[i][j];
                    if (maxHeight < cell.Height)
                    {
                        maxHeight = cell.Height;
                    }
                }

                RowHeights[i] = maxHeight;
            }
        }

        /// <summary>
        ///     Get name of toc
        /// </summary>
        /// <param name="m">Table of content</param>
        /// <returns>Name of toc</returns>
        private static string GetNameOfTOC(ExportMatrix m)
        {
            // Returns the Variable of the first link found in row-major order, or 'TOC' when the
            // matrix has no link.
            for (var i = 0; i < m.RowCount; i++)
            {
                for (var j = 0; j < m.ColCount; j++)
                {
                    MatrixCell cell = m.Table[i][j];
                    if (cell.IsLink)
                    {
                        return cell.Variable;
                    }
                }
            }
            return "TOC";
        }

        /// <summary>
        ///     Get link to toc
        /// </summary>
        /// <param name="sheet">Sheet</param>
        /// <param name="tocSheetName">Toc</param>
        private static void SetLinkToTOC(IWorksheet sheet, string tocSheetName)
        {
            IRange currentCell = sheet.Cells[0, 0];
            IHyperlinks spreadSheetHyperlinks = sheet.Hyperlinks;
            currentCell.WrapText = true;
            // The cell's current value becomes the link text, so A1 must already hold a value;
            // ExportTitleSheet writes it first.
            string name = sheet.Cells[0, 0].Value.ToString();

            spreadSheetHyperlinks.Add(currentCell, null, String.Format("'{0}'!A1", tocSheetName), "", name);
            // Removes the underline and sets the font colour index on the cell's style;
            // SetCellStyle called afterwards applies the title font.
            currentCell.Style.Font.Underline = UnderlineStyle.None;
            currentCell.Style.Font.ColorIndex = -1;
        }

        /// <summary>
        ///     Export values in of title sheet
        /// </summary>
        /// <param name="m">Matrix</param>
        protected void ExportTitleSheet(ExportMatrix m)
        {
            // Only the top-left cell is written; the rest of the matrix is scanned only to find
            // the TOC sheet name.
            MatrixCell cell = m.Table[0][0];
            /*
             *  Add value in cell
             * */

            SetTextInCell(cell, m.CommentStyle, 0, 0);

            /*
             * Add link to TOC if up cell is defined
             * */
            string tocName = GetNameOfTOC(m);
            // This must follow SetTextInCell because the link reuses A1's value, and the style is
            // applied last so its font wins.
            SetLinkToTOC(_currentSheet, tocName);
            SetCellStyle(0, 0, cell.Style);
        }

        /// <summary>
        ///     Export image sheet
        /// </summary>
        /// <param name="m">Matrix</param>
        protected void ExportImageSheet(ExportMatrix m)
        {
            MatrixCell cellTitle = m.Table[0][0];
            /*
             * Add headers
             * */
            SetCellColumnSpan(0, 0, cellTitle.ColumnSpan);
            // Row 0 holds the title, merged over its span, with its height from wrapping the title
            // to MaxSheetWidth.
            SetTextInCell(cellTitle, m.CommentStyle, 0, 0);
            SetCellStyle(0, 0, cellTitle.Style);
            int linesCount;
            Size textRect = GetTextSize(cellTitle.Value, cellTitle.Style.Font, m.MaxSheetWidth, m.MaxSheetWidth, out linesCount);
            SetRowHeight(0, textRect.Height);

            // Running top in pixels for the next row of pictures, starting one pixel below the
            // title row.
            var currentHeight = (double)(textRect.Height + 1);
            double maxHeight = 0;
            // Columns share MaxSheetWidth equally: 800 px over 4 columns gives 200 px each, which
            // is also the widest an image may be.
            double maxWidth = (double)m.MaxSheetWidth / m.ColCount;

            //set cell widths
            for (var j = 0; j < m.ColCount; j++)
            {
                _currentSheet.Cells[0, j].ColumnWidth = (maxWidth) * PxToPt;
            }

            for (var i = 0; i < m.RowCount; i++)
            {
                double imgStartX = 0;
                maxHeight = 0;
                for (var j = 0; j < m.ColCount; j++)
                {
                    MatrixCell cell = m.Table[i][j];
                    /*
                     * Add image
                     * */
                    if (cell.ContentType == MatrixCellContentType.Image)
                    {
                        System.Drawing.Imaging.ImageFormat imageFormat;
                        System.Drawing.Image image = ImageFast.FromFile(cell.Value, out imageFormat);

                        var imageScaleRatio = 1.0f;
                        // Images wider than a column are scaled down to its width keeping aspect,
                        // so 400×300 with 200-px columns becomes 200×150; smaller images keep
                        // their size.
                        if (image.Width > maxWidth)
                        {
                            imageScaleRatio = (float)maxWidth / image.Width;
                        }

                        double imageWidth = image.Width * imageScaleRatio;
                        double imageHeight = image.Height * imageScaleRatio;
                        cell.Width = (int)imageWidth;
                        cell.Height = (int)imageHeight;
                        // Pictures in a row are placed left to right from x = 0 at the row's
                        // running top, with positions and sizes converted to points.
                        _currentSheet.Shapes.AddPicture(cell.Value, imgStartX * PxToPt1, currentHeight * PxToPt1,
                                                        imageWidth * PxToPt1, imageHeight * PxToPt1);
                        imgStartX += imageWidth;
                        maxHeight = Math.Max(maxHeight, imageHeight);
                    }
                    else if (cell.IsLink)
                    {
                        if (cell.ColumnSpan > 1)
                        {
                            SetCellColumnSpan(i, j, cell.ColumnSpan);
                        }

                        SetLinkInCell(cell, i, j);
                    }
                }

                // Rows without an image keep their height and add nothing to the running top.
                if (Math.Abs(maxHeight - 0) > 0.0001)
                {
                    SetRowHeight(i, maxHeight);
                }

                currentHeight += maxHeight;
            }
        }
        
        /// <summary>
        ///     Export data sheet
        /// </summary>
        /// <param name="m">Matrix</param>
        protected void ExportDataSheet(ExportMatrix m)
        {
            // Fill sheet with data
            for (var i = 0; i < m.RowCount; i++)
            {
                for (var j = 0; j < m.ColCount; j++)
                {
                    MatrixCell cell = m.Table[i][j];
                    // Spanned cells are merged, except row headers, which stay unmerged and are
                    // set not to wrap.
                    if (cell.ColumnSpan > 1)
                    {
                        if (cell.Type != MatrixCellType.RowHeader)
                        {
                            SetCellColumnSpan(i, j, cell.ColumnSpan);
                        }
                        else
                        {
                            cell.IsWordWrap = false;
                        }
                    }
                    else
                    {
                        // Single-column titles get Near alignment on their style.
                        if (cell.Type == MatrixCellType.Title)
                        {
                            cell.Style.Alignment = StringAlignment.Near;
                        }
                    }

                    // Numeric cells take precedence over links; anything else is written as text
                    // with its comment.
                    if (cell.IsData)
                    {
                        SetDataAndFormat(i, j, cell);
                    }
                    else if (cell.IsLink)
                    {
                        SetLinkInCell(cell, i, j);
                    }
                    else
                    {
                        SetTextInCell(cell, m.CommentStyle, i, j);
                    }

                    // Styles other than 'lastrow' feed their minimum width, maximum width and
                    // height into the size arrays before AdjustTable runs.
                    if (cell.Style != null && cell.Style.Name != LastrowStyleName)
                    {
                        FillWidthAndHeights(cell.Style, i, j);
                    }
                    SetCellStyle(i, j, cell.Style);
                }
            }

            // Sizing runs once after all cells are written, because it depends on every cell's
            // text and style.
            SetWidthAndHeight(m);
        }

        /// <summary>
        ///     Export hidden sheet
        /// </summary>
        /// <param name="m">Matrix</param>
        protected void ExportHiddenSheet(ExportMatrix m)
        {
            for (var i = 0; i < m.RowCount; i++)
            {
                for (var j = 0; j < m.ColCount; j++)
                {
                    MatrixCell cell = m.Table[i][j];
                    // Cells are written as text without comment styling; VeryHidden hides the
                    // sheet so it cannot be unhidden from Excel's sheet menu.
                    SetTextInCell(cell, null, i, j);
                }
            }
            ((ISheet) _currentSheet).Visible = SheetVisibility.VeryHidden;
        }

        /// <summary>
        ///     Export content sheet
        /// </summary>
        /// <param name="m">Matrix</param>
        protected void ExportContentSheet(ExportMatrix m)
        {
            for (var i = 0; i < m.RowCount; i++)
            {
                for (var j = 0; j < m.ColCount; j++)
                {
                    MatrixCell cell = m.Table[i][j];
                    if (cell.ColumnSpan > 1)
                    {
                        if (cell.Type != MatrixCellType.RowHeader)
                        {
                            SetCellColumnSpan(i, j, cell.ColumnSpan);
                        }
                        else
                        {
                            cell.IsWordWrap = false;
                        }
                    }

                    // Unlike the data sheet writer, links are checked before data, so a cell that
                    // is both is written as a link.
                    if (cell.IsLink)
                    {
                        SetLinkInCell(cell, i, j);
                    }
                    else if (cell.IsData)
                    {
                        SetDataAndFormat(i, j, cell);
                    }
                    else
                    {
                        SetTextInCell(cell, m.CommentStyle, i, j);
                    }

                    if (cell.Style != null && cell.Style.Name != LastrowStyleName)
                    {
                        FillWidthAndHeights(cell.Style, i, j);
                    }
                    SetCellStyle(i, j, cell.Style);
                }
            }

            SetWidthAndHeight(m);
        }

        /// <summary>
        ///     Set width and height of worksheet
        /// </summary>
        /// <param name="m">Matrix</param>
        protected void SetWidthAndHeight(ExportMatrix m)
        {
            // AdjustTable must run before the arrays are applied; widths go through PxToPt, e.g.
            // 144 px gives 20, and heights go through SetRowHeight.
            AdjustTable(m);

            //set cell widths
            for (var i = 0; i < ColWidths.Length; i++)
            {
                double width = ColWidths[i] * PxToPt;
                _currentSheet.Cells[0, i].ColumnWidth = width;
            }

            for (var i = 0; i < RowHeights.Length; i++)
            {
                SetRowHeight(i, RowHeights[i]);
            }
        }

        /// <summary>
        ///     Find max sizes for worksheet
        /// </summary>
        /// <param name="style">Style</param>
        /// <param name="i">Row index</param>
        /// <param name="j">Column indnex</param>
        protected void FillWidthAndHeights(CellStyles style, int i, int j)
        {
            // Each value keeps the maximum so far, so a column's minimum width is the largest
            // MinWidth among its styled cells; MaxWidth and row Height work the same way.
            ColWidths[j] = Math.Max(ColWidths[j], style.MinWidth);
            MaxColWidths[j] = Math.Max(MaxColWidths[j], style.MaxWidth);
            RowHeights[i] = Math.Max(RowHeights[i], style.Height);
        }
    }
}
