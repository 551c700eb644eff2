/*
 * Exports one pivot sheet per applicable triplet of a table. For data and regression tables it
 * first checks that the template's cell variables overlap the data file's variables. For each
 * triplet it then builds a TripletMatrix over the table plan and data access, wraps it in a Matrix
 * and an ExportMatrix, and exports it with freeze panes sized to the headers. Optional triplets
 * are recorded on a single ContentRow, which is added only once all sheets succeed. The return
 * value is 3 plus the number of sheets exported.
 */
using Out.Exporter;
using Out;
using PivotLibrary.MatrixEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using PivotLibrary.Managers;
using PivotLibrary.Matrix;
using PivotLibrary.Options;
using PivotLibrary.Communication;
using PivotLibrary.Settings;


namespace PivotLibrary.Export
{
    public class TableProcessor: IItemProcessorStrategy
    {
        private readonly PivotSettings _settings;
        
        public TableProcessor(PivotSettings settings)
        {
            _settings = settings;
        }

        public int Process(IExporter exporter, TableSettings tableSettings, ICommunicationProvider _communicationProvider, List<ContentRow> content)
        {
            int count = 0;
            TableOptions options = new TableOptions(tableSettings);
            CheckVarsInDatdAccess(tableSettings,options);
            ContentRow contentRow = new ContentRow(tableSettings.TableTitle, tableSettings.TableName, tableSettings.TableTime);
            
            // Sheet names are built from the table name, falling back to the code when the name is
            // empty.
            var pattern = String.IsNullOrEmpty(tableSettings.TableName) ? tableSettings.TableCode : tableSettings.TableName;
            // Triplets set on the table replace the global list entirely rather than adding to it.
            var triplets = tableSettings.TransformTriplet ?? _settings.TripletOptions;
            foreach (var triplet in triplets)
            {
                try
                {
                    if (!triplet.IsRegular)
                    {
                        // An optional triplet runs only when its switch is on in both the table's
                        // and the global switch lists. Regular triplets always run and are not
                        // listed on the content row.
                        bool tableSwitch = tableSettings.TableSwitchers.Contains(triplet.Switch);
                        bool baseSwitch = _settings.Switchers.Contains(triplet.Switch);
                        if (!tableSwitch || !baseSwitch) 
                            continue;
                        contentRow.Triplets.Add(triplet);
                    }
                    // SheetName is a format pattern, e.g. "{0}_pct" with pattern "T1" gives
                    // "T1_pct".
                    string code_sheet_name = String.Format(triplet.SheetName, pattern);
                    _communicationProvider.WriteInfo(String.Format("Processing pivot - table: {0}", code_sheet_name));
                    var matrixEngine = new TripletMatrix(MatrixConstructBuilder.GetInternalMatrix(
                        options.TablePlan,
                        tableSettings,
                        options.DataAccess),
                        triplet, options.DataAccess);

                    if (GlobalOptionManager.Instance.IsFlushData)
                    {
                        matrixEngine.FlushData(String.Format("{0}\\Debug\\{1}.txt", _settings.WorkFolder, code_sheet_name));
                    }
                    Matrix.Matrix matrix = new Matrix.Matrix(matrixEngine, tableSettings);
                    ExportMatrix matrixToExport = new ExportMatrix(matrix.Table,MatrixType.Pivot,matrix.Styles,GlobalOptionManager.Instance.StyleManager[tableSettings.TableCode,"comment"]);
                    var TabColor = triplet.TabColor==SpreadsheetGear.Colors.Transparent ? tableSettings.TableTabColor : triplet.TabColor;
                    // Freezing covers the row header columns and one row more than the column
                    // header height, e.g. 2 header rows freeze 3. The tab colour falls back to the
                    // table's when the triplet's is transparent.
                    var opt = new ExportSheetOptions
                    {
                        SheetName = code_sheet_name,
                        TabColor = TabColor,
                        TableTitle = tableSettings.TableTitle,
                        TableCode = tableSettings.TableCode,
                        FreezeColsCount = matrix.RowHeadersWidth,
                        FreezeRowsCount = matrix.ColumnHeadersHeight + 1,
                        AlternatingRowsColors = tableSettings.AltColors,
                        Margins = (IFormatOptions)GlobalOptionManager.Instance.PrintManager[tableSettings.TableCode, tableSettings.Margin],
                        FreezeRowsSwitch = 30,
                        FreezeColsSwitch = 20
                    };
                    
                    exporter.ExportSheet(matrixToExport, opt);
                    count++;
                    _communicationProvider.WriteInfo("OK".PadLeft(Math.Max(0, 50 - code_sheet_name.Length - 1), '.'));
                }
                catch (Exception exc)
                {
                    // A failure is logged with the table's name and rethrown. This stops the
                    // remaining triplets and skips adding the content row.
                    _communicationProvider.WriteError(exc.Message + "in Table"+ pattern);                    
                    throw;
                }
            }


            content.Add(contentRow);
            return 3 + count;
        }

        /// <summary>
        /// Passes as soon as one data file variable appears among the template's cell variables, so
        /// a data file with no variables always fails. Table types other than data and regression
        /// are not checked.
        /// </summary>
        private static void CheckVarsInDatdAccess(TableSettings tableSettings, TableOptions options)
        {
            if (tableSettings.TableType == TableType.DataTable || tableSettings.TableType == TableType.Regression)
            {
                bool isMatch = false;
                foreach (string name in options.DataAccess.GetVariableNames())
                {
                    if (options.CellVars.Contains(name))
                    {
                        isMatch = true;
                        break;
                    }
                }
                if (!isMatch) throw new Exception("Template cell variables doesn't match datafile's variables");
            }
        }
    }
}
