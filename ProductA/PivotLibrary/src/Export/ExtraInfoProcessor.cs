/*
 * Turns a Unicode INI data file into a plain exported sheet. Each section becomes an ExtraInfoRow,
 * and the rows are laid into an ExportMatrix as wide as the widest row. The matrix is then handed
 * to the exporter as an ExtraInfo sheet. Unlike the graph, message and table processors, it adds
 * no ContentRow to the contents list, and it returns 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PivotLibrary.Communication;
using PivotLibrary.Managers;
using PivotLibrary.Matrix;
using PivotLibrary.Options;
using PivotLibrary.Settings;
using Out;
using Out.Exporter;
using PivotLibrary.Ini;

namespace PivotLibrary.Export
{
    public class ExtraInfoProcessor:IItemProcessorStrategy
    {
        public int Process(IExporter exporter, TableSettings tableSettings, ICommunicationProvider _communicationProvider, List<ContentRow> content)
        {
            _communicationProvider.WriteInfo(String.Format("Processing notifications: {0}", tableSettings.TableCode));
            try
            {
                CachedIniFile file = new CachedIniFile(new CIni(tableSettings.DataFile) { Unicode = true });
                ExportMatrix matrix = new ExportMatrix();
                var rows = new List<ExtraInfoRow>();
                // Width of the widest row. It is forced to at least 1 below, so an empty file or a
                // file of empty rows still yields a one-column matrix.
                int maxCols = 0;
                foreach (var code in file.ReadFile())
                {
                    var row = new ExtraInfoRow(code.Value);
                    rows.Add(row);
                    maxCols = Math.Max(maxCols, row.Count);
                }
                if (maxCols == 0) maxCols = 1;
                for (int r = 0; r < rows.Count; r++) 
                {
                    ExtraInfoRow row = rows[r];
                    // Matrix row r maps straight to section r, since this sheet has no header row.
                    // Slots where the row has no cell stay as GetTableRow made them.
                    matrix.Table.Add(matrix.GetTableRow(maxCols));
                    for (int c = 0; c < maxCols; c ++)
                    {
                        MessageCell cell = row[c];
                        if (cell != null)
                        {
                            MatrixCell matCell = new MatrixCell(string.Empty);
                            matCell.IsData = false;
                            matCell.Value = cell.Value;
                            matrix.Table[r][c] = matCell;
                        }
                    }
                }                                              
                matrix.Type = MatrixType.ExtraInfo;
                // No rows are frozen, since there is no heading row to keep in view.
                var opt = new ExportSheetOptions
                {
                    SheetName = tableSettings.TableName,
                    TableTitle = tableSettings.TableTitle,
                    TableCode = tableSettings.TableCode,
                    FreezeRowsCount = 0
                };
                exporter.ExportSheet(matrix, opt);
                // Pads to width 50 minus code length minus 1, e.g. code "T1" gives 45 dots then
                // "OK"; a code longer than 46 characters gets no dots.
                _communicationProvider.WriteInfo("OK".PadLeft(Math.Max(0, 50 - tableSettings.TableCode.Length - 1), '.'));

            }
            catch (Exception exc)
            {
                // The message is logged with a suffix and the original exception is rethrown, so
                // the caller still sees the failure.
                _communicationProvider.WriteError(exc.Message + " in ExtraInfo");                
                throw;
            }
            return 0;
            
        }
    }
}
