/*
 * Renders a notifications INI file as a sheet with a title row on top. Each section becomes a
 * MessageRow, styled through an NStyleManager seeded from the default style file. The most severe
 * message type sets the sheet's tab colour, and every style used by a cell is registered into the
 * matrix's style set. The result is exported as a Notify sheet with the title row frozen, recorded
 * in the contents list, and counted as 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PivotLibrary.Settings;
using PivotLibrary.Communication;
using Out.Exporter;
using PivotLibrary.Ini;
using PivotLibrary.Managers;
using PivotLibrary.Matrix;
using Out;

namespace PivotLibrary.Export
{
    public class MessageFileProcessor:IItemProcessorStrategy
    {
        public int Process(IExporter exporter, TableSettings tableSettings, ICommunicationProvider _communicationProvider, List<ContentRow> content)
        {
            _communicationProvider.WriteInfo(String.Format("Processing notifications: {0}", tableSettings.TableCode));
            try
            {
                var baseFile = IniFileManager.Instance[IniFileType.DefaultStyle];
                NStyleManager styleManager = new NStyleManager(baseFile.ReadFile());
                var iniFile = new CIni(tableSettings.DataFile) { Unicode = true };
                CachedIniFile file = new CachedIniFile(iniFile);
                var iniFileData = file.ReadFile();
                var rows = new List<MessageRow>();
                ExportMatrix matrix = new ExportMatrix();
                // Transparent means no tab colour; it stays so unless an ERROR or WARNING section
                // turns up.
                SpreadsheetGear.Color tabColor = SpreadsheetGear.Colors.Transparent; 
                int maxCols = 0;
                foreach (var code in iniFileData)
                {
                    // Sections without a type key count as NOTE. Matching below is case-sensitive,
                    // so only the exact uppercase values change the colour.
                    string type = code.Value.ContainsKey("type") ?  code.Value["type"] : "NOTE";
                    
                    switch ( type )
                    {
                        case "ERROR":
                            tabColor = SpreadsheetGear.Colors.Red;
                            break;
                        case "WARNING":
                            // Red from an earlier ERROR is never downgraded, while a later ERROR
                            // overrides yellow, so any ERROR section gives a red tab regardless of
                            // order.
                            if ( tabColor == SpreadsheetGear.Colors.Transparent ) 
                                tabColor = SpreadsheetGear.Colors.Yellow;
                            break;
                        // No tab colour change for other types - notably Note, Good and Pass.
                    }

                    // Keys of this section that start with "!" are read as group.property style
                    // entries and parsed under a name such as WARNING_ROW, before the row that
                    // uses them is built.
                    styleManager.ParseTableStyles(code.Key, string.Format("{0}_ROW", type), file.ReadPropertySection(code.Key, "!"));
                    var row = new MessageRow(code.Key, code.Value, styleManager);
                    row.Type = type;
                    rows.Add(row);
                    maxCols = Math.Max(maxCols, row.Count);
                }

                // At least one column is kept so the title cell has a span to cover, even when no
                // section has cells.
                if (maxCols == 0) maxCols = 1;
                Dictionary<int, CellStyles> styles = new Dictionary<int, CellStyles>();
                matrix.Table.Add(matrix.GetTableRow(maxCols));
                MatrixCell heading = new MatrixCell(String.Empty)
                {
                    Type = MatrixCellType.Header, 
                    IsData = false,
                    ColumnSpan = maxCols,
                    Style = styleManager[tableSettings.TableCode, "title", "title"],
                    Value = tableSettings.TableTitle
                };
                styles.Add(heading.Style.GetHashCode(), heading.Style);
                matrix.Table[0][0] = heading;

                for (int r = 0; r < rows.Count; r++) 
                {
                    MessageRow row = rows[r];
                    matrix.Table.Add(matrix.GetTableRow(maxCols));
                    for (int c = 0; c < maxCols; c ++)
                    {
                        MessageCell cell = row[c];
                        if (cell != null)
                        {
                            // Each cell's style is registered before use, so the exported style
                            // set covers every style a cell refers to.
                            StyleManager.RegisterStyle(styles, cell.Style);

                            MatrixCell matCell = new MatrixCell(string.Empty);
                            matCell.IsData = false;
                            matCell.Style = cell.Style;
                            matCell.Value = cell.Value;
                            // Data rows sit one below their index because row 0 is the title, e.g.
                            // section 0 fills matrix row 1.
                            matrix.Table[r + 1][c] = matCell;
                        }
                    }
                }
                matrix.Styles = styles;
                matrix.Type = MatrixType.Notify; 
                var opt = new ExportSheetOptions
                {
                    SheetName = tableSettings.TableName,
                    TabColor = tabColor,
                    TableTitle = tableSettings.TableTitle,
                    TableCode = tableSettings.TableCode,
                    FreezeRowsCount = 1,
                    Margins = (IFormatOptions)GlobalOptionManager.Instance.PrintManager[tableSettings.TableCode, "notification"]
                };
                exporter.ExportSheet(matrix, opt);
                content.Add(new ContentRow(tableSettings.TableTitle, tableSettings.TableName,tableSettings.TableTime));
                _communicationProvider.WriteInfo("OK".PadLeft(Math.Max(0, 50 - tableSettings.TableCode.Length - 1), '.'));
            }
            catch (Exception exc)
            {
                _communicationProvider.WriteError(exc.Message + "in MessageFile");                
                throw;
            }
            return 3;
        }
    }
}
