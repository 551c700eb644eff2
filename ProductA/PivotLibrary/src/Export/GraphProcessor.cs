/*
 * Builds an image sheet: a title row spanning GraphsPerRow columns, then the graph files laid out
 * left to right in a grid of that width, then a blank row and a link row back to the table of
 * contents. Cell styles are gathered in a dictionary that becomes the matrix's style set. Print
 * margins come from the "graphs" print settings. After export a ContentRow is recorded and 3 is
 * returned.
 */
using System;
using System.Collections.Generic;
using PivotLibrary.Managers;
using PivotLibrary.Communication;
using PivotLibrary.Matrix;
using System.IO;
using Out.Exporter;
using PivotLibrary.Settings;
using PivotLibrary.Options;
using Out;
	

namespace PivotLibrary.Export
{
    public class GraphProcessor:IItemProcessorStrategy
    {
        public int Process(IExporter exporter, TableSettings tableSettings, ICommunicationProvider _communicationProvider, List<ContentRow> content)
        {
            _communicationProvider.WriteInfo(String.Format("Processing  graphs sheet: {0}", tableSettings.TableCode));
            try
            {
                var matrix = new ExportMatrix() { Type = MatrixType.Image };
                // Dictionary of styles A better method to work with styles
                var styles = new Dictionary<int, CellStyles>();

                // Row 0 holds the title. GraphsPerRow must be nonzero, since the modulo and
                // divisions below would throw otherwise.
                matrix.Table.Add(matrix.GetTableRow(tableSettings.GraphsPerRow));
                MatrixCell heading = new MatrixCell(String.Empty)
                {
                    Type = MatrixCellType.Header,
                    IsData = false,
                    Style = GlobalOptionManager.Instance.StyleManager[tableSettings.TableCode, "title"],
                    Value = tableSettings.TableTitle,
                    ColumnSpan = tableSettings.GraphsPerRow
                };

                // Styles are keyed by their hash code, and Add throws if two entries produce the
                // same key.
                styles.Add(heading.Style.GetHashCode(),heading.Style);

                matrix.Table[0][0] = heading;
                var imageStyle = new CellStyles {Name = "image" };
                styles.Add(imageStyle.GetHashCode(), imageStyle);
                
                for (int index = 0; index < tableSettings.GraphicsCount; index++)
                {
                    // A new grid row is appended whenever a graph starts a row. With 3 per row,
                    // indexes 0, 3 and 6 each add one, and index 4 lands at row 1 + 4/3 = 2,
                    // column 1.
                    int col = index % tableSettings.GraphsPerRow;
                    if (col == 0)
                    {
                        matrix.Table.Add(matrix.GetTableRow(tableSettings.GraphsPerRow));
                    }
                    var Cell = new MatrixCell(string.Empty) { IsData = false, Style = imageStyle };
                    string fullpath = tableSettings.GraphicsList[index];
                    // A missing file still gets an image-styled cell, but with no path, so the
                    // grid keeps its shape; only an info message reports it.
                    if (File.Exists(fullpath))
                    {
                        Cell.ContentType = MatrixCellContentType.Path;
                        Cell.Value = fullpath;
                        // Each image is limited to an equal share of the sheet width, e.g. 900
                        // over 3 per row gives 300.
                        Cell.MaxWidth = tableSettings.MaxSheetWidth / tableSettings.GraphsPerRow;
                    }
                    else _communicationProvider.WriteInfo("File " + fullpath + " not found");
                    int row = 1 + index / tableSettings.GraphsPerRow;
                    matrix.Table[row][col] = Cell;
                }
                // Two rows are appended so that one stays empty as a gap. The last row, at
                // RowCount - 1, carries the link back to the contents sheet across the full width.
                matrix.Table.Add(matrix.GetTableRow(tableSettings.GraphsPerRow));
                matrix.Table.Add(matrix.GetTableRow(tableSettings.GraphsPerRow));
                MatrixCell backToTOC = matrix.Table[matrix.RowCount - 1][0];
                backToTOC.Value = GlobalOptionManager.Instance.LabelsManager.Decode("ZZZTOC_BACK");
                backToTOC.Variable = GlobalOptionManager.Instance.LabelsManager.Decode("ZZZTOC_SHEET");
                backToTOC.Style = StyleManager.GetTocRefStyle(tableSettings.TableCode);
                backToTOC.IsLink = true;
                backToTOC.ColumnSpan = tableSettings.GraphsPerRow;

                matrix.Styles = styles;
                matrix.MaxSheetWidth = tableSettings.MaxSheetWidth;
                var opt = new ExportSheetOptions
                {
                    SheetName = tableSettings.TableName,
                    TabColor = tableSettings.TableTabColor,
                    TableTitle = tableSettings.TableTitle,
                    TableCode = tableSettings.TableCode,
                    Margins = (IFormatOptions)GlobalOptionManager.Instance.PrintManager[tableSettings.TableCode, "graphs"]
                };
                exporter.ExportSheet(matrix, opt);
                content.Add(new ContentRow(tableSettings.TableTitle, tableSettings.TableName,tableSettings.TableTime));
                _communicationProvider.WriteInfo("OK".PadLeft(Math.Max(0, 50 - tableSettings.TableCode.Length - 1), '.'));
                return 3;
            }
            catch (Exception exc)
            {
                _communicationProvider.WriteError(exc.Message + "in Graph");
                throw;
            }
            
        }
    }
}
