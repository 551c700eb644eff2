/*
 * Exercises the workbook exporter. Each test builds ExportMatrix tables from MatrixCell rows,
 * styled by CellStyles that are parsed from KEY=VALUE pairs. It hands them to
 * SpreadsheetGearExporter one sheet at a time with ExportSheetOptions, saves the workbook into a
 * per-test temporary folder, and reopens it with EPPlus. It then checks values, merges, styles,
 * comments, hyperlinks, pictures, page setup, sheet order, hidden state and freeze panes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using OfficeOpenXml.Style;
using Out;
using Out.Editable;
using Out.Exporter;
using Out.Exporter.SpreadsheetGear;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// Workbook export (Out): matrices written through SpreadsheetGearExporter, read back with EPPlus.
    /// </summary>
    public class OutExportTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own GUID folder,
        /// which Dispose removes.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "out-" + Guid.NewGuid().ToString("N"));

        public OutExportTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Each pair is split on '=' and only its first two parts are used. A value is cut at a
        /// second '=', a pair with no '=' throws on p[1], and a repeated key makes ToDictionary
        /// throw.
        /// </summary>
        private static CellStyles Style(string name, params string[] pairs)
        {
            var style = new CellStyles { Name = name };
            style.ParseStyles(pairs.Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]));
            return style;
        }

        private static MatrixCell Cell(string value, CellStyles style, MatrixCellType type = MatrixCellType.DataCell)
        {
            // Text cell with no number. The type defaults to DataCell, and null values are used as
            // the filler cells of merged spans.
            return new MatrixCell(null) { Value = value, Style = style, Type = type };
        }

        private static MatrixCell Number(double value, CellStyles style)
        {
            // The cell carries its text and the double in Data with IsData set; the test reads B3
            // back as the number 12.5 formatted "0.00".
            return new MatrixCell("x") { Value = value.ToString(), Data = value, IsData = true, Style = style };
        }

        private static MatrixCell Link(string text, string sheet, CellStyles style, int span)
        {
            // The constructor argument is the target sheet: Link(..., "Contents", ...) is read
            // back as the hyperlink 'Contents'!A1.
            return new MatrixCell(sheet) { Value = text, IsLink = true, Style = style, ColumnSpan = span, ScreenTip = "Go" };
        }

        private ExcelPackage Open(string name)
        {
            return new ExcelPackage(new FileInfo(Path.Combine(_folder, name)));
        }

        [Fact]
        public void WritesTableSheetContentsSheetAndHiddenSheet()
        {
            // #DDEEFF has no alpha, and EPPlus reports it as FFDDEEFF with a full alpha byte.
            CellStyles title = Style("title", "BOLD=1", "FONT_SIZE=14", "ALIGN=Left");
            CellStyles header = Style("header", "BORDER_BOTTOM_STYLE=Double", "BORDER_BOTTOM_WIDTH=2", "BGCOLOR=#DDEEFF");
            CellStyles cell = Style("cell", "PRECISION=0.00");
            // The title spans three columns, and the two null cells after it fill the merged range
            // A1:C1; the comment style makes the title's comment italic.
            var table = new ExportMatrix(new List<List<MatrixCell>>
            {
                new List<MatrixCell> { new MatrixCell("t") { Value = "Table 1. Poverty", Style = title, Type = MatrixCellType.Title, ColumnSpan = 3, Comment = "Source: survey 2020" }, Cell(null, cell), Cell(null, cell) },
                new List<MatrixCell> { Cell("", header, MatrixCellType.ColHeader), Cell("Urban", header, MatrixCellType.ColHeader), Cell("Rural", header, MatrixCellType.ColHeader) },
                new List<MatrixCell> { Cell("Men", cell, MatrixCellType.RowHeader), Number(12.5, cell), Number(7.25, cell) },
                new List<MatrixCell> { Link("Back to contents", "Contents", cell, 3), Cell(null, cell), Cell(null, cell) },
            }, MatrixType.Pivot, null, Style("comment", "ITALIC=1"));
            var contents = new ExportMatrix(new List<List<MatrixCell>>
            {
                new List<MatrixCell> { Cell("Contents", title, MatrixCellType.Title), Cell(null, cell) },
                new List<MatrixCell> { Cell("Table1", cell), Link("Table 1. Poverty", "Table1", cell, 1) },
            }, MatrixType.ExportSheet, null, null);
            var hidden = new ExportMatrix(new List<List<MatrixCell>> { new List<MatrixCell> { Cell("meta", cell) } }, MatrixType.Hidden, null, null);

            var exporter = new SpreadsheetGearExporter(null);
            // Sheets are exported in the order Table1, Meta, Contents, yet the workbook is
            // expected as Contents, Table1, Meta, so the contents sheet ends up first.
            exporter.ExportSheet(table, new ExportSheetOptions
            {
                SheetName = "Table1", TableCode = "T1", TabColor = SpreadsheetGear.Color.FromArgb(255, 255, 0, 0),
                Margins = new FormatOptions("Size=A4;Orientation=Portrait;Left=36;Right=36;Top=54;Bottom=54")
            });
            exporter.ExportSheet(hidden, new ExportSheetOptions { SheetName = "Meta" });
            exporter.ExportSheet(contents, new ExportSheetOptions { SheetName = "Contents" });
            exporter.Save(Path.Combine(_folder, "report.xls"));

            using (ExcelPackage package = Open("report.xls"))
            {
                ExcelWorksheets sheets = package.Workbook.Worksheets;
                Assert.Equal(new[] { "Contents", "Table1", "Meta" }, sheets.Select(s => s.Name));

                ExcelWorksheet sheet = sheets["Table1"];
                Assert.Equal("Table 1. Poverty", sheet.Cells["A1"].Value);
                Assert.Contains("A1:C1", sheet.MergedCells);
                Assert.True(sheet.Cells["A1"].Style.Font.Bold);
                Assert.Equal(14, sheet.Cells["A1"].Style.Font.Size);
                Assert.Equal("Source: survey 2020", sheet.Cells["A1"].Comment.Text);
                Assert.True(sheet.Cells["A1"].Comment.Font.Italic);
                Assert.Equal(ExcelBorderStyle.Double, sheet.Cells["B2"].Style.Border.Bottom.Style);
                Assert.Equal("FFDDEEFF", sheet.Cells["B2"].Style.Fill.BackgroundColor.Rgb);
                Assert.Equal("Men", sheet.Cells["A3"].Value);
                Assert.Equal(12.5, sheet.Cells["B3"].Value);
                Assert.Equal("0.00", sheet.Cells["B3"].Style.Numberformat.Format);
                Assert.Equal("'Contents'!A1", ((ExcelHyperLink)sheet.Cells["A4"].Hyperlink).ReferenceAddress);
                Assert.Equal(Color.FromArgb(255, 255, 0, 0).ToArgb(), sheet.TabColor.ToArgb());
                Assert.Equal(0.5m, sheet.PrinterSettings.LeftMargin);
                Assert.Equal(ePaperSize.A4, sheet.PrinterSettings.PaperSize);
                Assert.False(sheet.View.ShowGridLines);

                ExcelWorksheet toc = sheets["Contents"];
                Assert.Equal("'Table1'!A1", ((ExcelHyperLink)toc.Cells["B2"].Hyperlink).ReferenceAddress);
                Assert.Equal("Table 1. Poverty", toc.Cells["B2"].Value);
                // The Hidden matrix type gives a very hidden sheet, which Excel's own unhide
                // command does not list, and its cell is still written.
                Assert.Equal(eWorkSheetHidden.VeryHidden, sheets["Meta"].Hidden);
                Assert.Equal("meta", sheets["Meta"].Cells["A1"].Value);
            }
        }

        [Fact]
        public void PlacesGraphFilesAsPicturesOnTheirSheet()
        {
            var paths = new List<string>();
            // Two blank 200x100 PNG files serve as the graph images.
            for (int i = 0; i < 2; i++)
            {
                string path = Path.Combine(_folder, "g" + i + ".png");
                using (var bitmap = new Bitmap(200, 100))
                {
                    bitmap.Save(path, ImageFormat.Png);
                }

                paths.Add(path);
            }

            CellStyles style = Style("title", "BOLD=1");
            // In an Image matrix, cells whose ContentType is Path hold picture files.
            // MaxSheetWidth bounds the width they are laid out in.
            var graphs = new ExportMatrix { Type = MatrixType.Image, MaxSheetWidth = 600 };
            graphs.Table.Add(new List<MatrixCell> { new MatrixCell("") { Value = "Graphs", Type = MatrixCellType.Header, ColumnSpan = 2, Style = style }, Cell(null, style) });
            graphs.Table.Add(paths.Select(p => new MatrixCell("") { Value = p, ContentType = MatrixCellContentType.Path, Style = style }).ToList());
            graphs.Table.Add(new List<MatrixCell> { Link("Back", "Contents", style, 2), Cell(null, style) });

            var exporter = new SpreadsheetGearExporter(null);
            exporter.ExportSheet(graphs, new ExportSheetOptions { SheetName = "Graphs" });
            exporter.Save(Path.Combine(_folder, "graphs.xlsx"));

            using (ExcelPackage package = Open("graphs.xlsx"))
            {
                ExcelWorksheet sheet = package.Workbook.Worksheets["Graphs"];
                List<ExcelPicture> pictures = sheet.Drawings.OfType<ExcelPicture>().ToList();
                Assert.Equal(2, pictures.Count);
                // EPPlus anchor rows are zero-based, so row 1 is the second sheet row, just under
                // the "Graphs" header.
                Assert.All(pictures, p => Assert.Equal(1, p.From.Row));
                // The second picture must lie to the right of the first, either in a later column
                // or further along within the same column.
                Assert.True(pictures[1].From.Column > pictures[0].From.Column || pictures[1].From.ColumnOff > pictures[0].From.ColumnOff);
                Assert.Equal("Graphs", sheet.Cells["A1"].Value);
            }
        }

        [Fact]
        public void RenamesRepeatedSheetNamesAndFreezesOnlyLargeTables()
        {
            CellStyles style = new CellStyles { Name = "cell" };
            // Builds a two-column DataTable with the given number of rows, each a label and a
            // number.
            Func<int, ExportMatrix> table = rows => new ExportMatrix(
                Enumerable.Range(0, rows).Select(i => new List<MatrixCell> { Cell("r" + i, style), Number(i, style) }).ToList(),
                MatrixType.DataTable, null, null);

            var exporter = new SpreadsheetGearExporter(null);
            // All three sheets ask for the name "T" and three frozen rows, but only the middle one
            // has 31 rows.
            foreach (int rows in new[] { 2, 31, 2 })
            {
                exporter.ExportSheet(table(rows), new ExportSheetOptions { SheetName = "T", FreezeRowsCount = 3 });
            }

            exporter.Save(Path.Combine(_folder, "names.xlsx"));

            using (ExcelPackage package = Open("names.xlsx"))
            {
                ExcelWorksheets sheets = package.Workbook.Worksheets;
                // The saved workbook has a leading Sheet1, and the repeated name becomes T, T_1
                // and T_2 in export order.
                Assert.Equal(new[] { "Sheet1", "T", "T_1", "T_2" }, sheets.Select(s => s.Name));
                // Returns the first pane element of the sheet XML as "state:ySplit", or null when
                // the sheet has no pane.
                Func<ExcelWorksheet, string> pane = s => s.WorksheetXml.GetElementsByTagName("pane").Cast<System.Xml.XmlElement>()
                    .Select(e => e.GetAttribute("state") + ":" + e.GetAttribute("ySplit")).FirstOrDefault();
                // The 2-row table gets no pane despite FreezeRowsCount 3, while the 31-row table
                // is frozen below its third row.
                Assert.Null(pane(sheets["T"]));
                Assert.Equal("frozen:3", pane(sheets["T_1"]));
            }
        }
    }
}
