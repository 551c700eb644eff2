/*
 * Exports every configured table to one workbook and adds a table-of-contents sheet. ProcessBatch
 * drives the run. It stops with error messages if the settings are invalid, makes duplicate table
 * names unique, creates the SpreadsheetGear exporter and picks the output file name, then hands
 * each table to a processor chosen by its type. Each processor writes through the shared exporter
 * and receives the shared _content list, and the largest column count any processor returns is
 * kept in _contentCols. Only after every table is handled does BuildContentPage lay out the
 * contents sheet from that shared state, and then the workbook is saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Out;
using Out.Editable;
using Out.Exporter;
using Out.Exporter.SpreadsheetGear;
using PivotLibrary.Communication;
using PivotLibrary.Matrix;
using PivotLibrary.Managers;
using PivotLibrary.Options;
using PivotLibrary.Settings;
using PivotLibrary.Util;
using SpreadsheetGear;

namespace PivotLibrary.Export
{
    /// <summary>
    /// Provider which exports table contents.
    /// </summary>
    public class MatrixExportProvider : IExportProvider
    {
        /// <summary>
        /// List of possible output files. 
        /// </summary>
        public static readonly string[] Extentions = { "xls", "xlsx", "xml", "html", "htm" };

        /// <summary>
        /// Content of tables.
        /// </summary>
        private readonly List<ContentRow> _content;

        /// <summary>
        /// Pivot settings.
        /// </summary>
        private readonly PivotSettings _settings;
        
        /// <summary>
        /// Provider of communication with caller (server).
        /// </summary>
        private readonly ICommunicationProvider _communicationProvider;

        /// <summary>
        /// Count of columns of content.
        /// </summary>
        private int _contentCols;

        /// <summary>
        /// Exporter to external format.
        /// </summary>
        private IExporter _exporter;

        /// <summary>
        /// Name of output file.
        /// </summary>
        public string OutputName { get; private set; }

        /// <summary>
        /// Get full path to module's assembly
        /// </summary>
        /// <returns></returns>
        private string GetModuleAssemblyName()
        {
            // WorkFolder lies three folders below the root that holds the ADAM folders, and each
            // GetDirectoryName drops one trailing segment, so C:\a\b\c\d becomes C:\a. A trailing
            // backslash uses up one step, because the first call only removes it.
            string user = _settings.WorkFolder;
            user = Path.GetDirectoryName(user);
            user = Path.GetDirectoryName(user);
            user = Path.GetDirectoryName(user);
            string module = _settings.ModuleName;
            // Module "M" resolves to "<root>\ADAM\M\VelnoTro.Modules.M.dll".
            string result = string.Format("{0}\\ADAM\\{1}\\VelnoTro.Modules.{1}.dll", user, module);
            return result;
        }

        /// <summary>
        /// Loads grapher from assembly.
        /// </summary>
        /// <param name="assemblyName">Assembly name.</param>
        /// <returns>Grapher.</returns>
        private Type GetGrapherFromAssembly(string assemblyName)
        {
            // Loads the module assembly from the computed path and searches it for a type that
            // declares a non-public static method named GetGrapherInfo. The type itself, not an
            // instance, is what the exporter receives.
            Assembly assembly = Assembly.LoadFrom(assemblyName);
            Type[] typesArray = assembly.GetTypes();
            Type stoper = null;
            foreach (Type type in typesArray)
            {
                MethodInfo[] methodsArray = type.GetMethods(
                    BindingFlags.Static | BindingFlags.NonPublic);
                foreach (MethodInfo method in methodsArray)
                {
                    if (method.Name == "GetGrapherInfo")
                    {
                        stoper = type;
                        // The break leaves only the method loop, so scanning goes on through the
                        // remaining types. The last matching type in GetTypes order is returned,
                        // or null when none matches.
                        break;
                    }
                }
            }

            return stoper;
        }

        /// <summary>
        /// Initializes work with exporter, using stopper.
        /// </summary>
        private void InitExporter()
        {
            _exporter = new SpreadsheetGearExporter(new ChartLocalizeManager());
            if (_exporter == null)
            {
                _communicationProvider.WriteError("Output engine not found. Exiting...");
                throw new Exception("Output engine not found. Exiting...");
            }

            // The exporter gets WorkFolder with a trailing backslash appended, the paper settings
            // and the grapher type, which stays null if the module assembly has no matching type.
            string moduleAssemblyName = GetModuleAssemblyName();
            _exporter.WorkFolder = _settings.WorkFolder + "\\";
            _exporter.PaperSettings = _settings.PaperSettings;
            _exporter.Grapher = GetGrapherFromAssembly(moduleAssemblyName);
            // PivotUtils picks the output file from the settings and the allowed extensions;
            // ProcessBatch later saves to this name and reports it.
            OutputName = PivotUtils.GetNewOutputFile(Extentions, _settings);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MatrixExportProvider"/> class.
        /// </summary>
        /// <param name="settings">Settings</param>
        /// <param name="communicationProvider">Connection with user exe.</param>
        public MatrixExportProvider(PivotSettings settings, ICommunicationProvider communicationProvider)
        {
            // The content list starts empty and the column count starts at zero; both are filled
            // only while HandleTableByCode processes tables.
            _communicationProvider = communicationProvider;
            _settings = settings;
            _content = new List<ContentRow>();
            _contentCols = 0;
        }

        /// <summary>
        /// Processes this instance.
        /// </summary>
        public void ProcessBatch()
        {
            // Invalid settings end the batch before the exporter is created, so no file is written
            // and only the two error lines reach the caller.
            if (_settings.HasErrors)
            {
                _communicationProvider.WriteError("Settings are invalid.");
                _communicationProvider.WriteError(_settings.ErrorMessage);
                return;
            }
            
            // Names are made unique before any table is processed, so every processor reads the
            // already renamed TableName values.
            CheckAndFixTableNames();

            InitExporter();
            
            // Tables are handled in the dictionary's enumeration order, and each one shares the
            // same exporter and content list.
            foreach (var item in _settings.TableSettings)
            {
                HandleTableByCode(item.Key);
            }

            // The contents page needs every table's entries and the widest column count, so it is
            // built after the loop and saved together with the table sheets.
            BuildContentPage();

            _exporter.Save(OutputName);
            _communicationProvider.WriteInfo("Output exported file: " + OutputName);
        }

        /// <summary>
        /// Checks that no duplicated names and fixes it.
        /// </summary>
        private void CheckAndFixTableNames()
        {
            // Example: the names A, A, A become A, A_1, A_2, because the third one finds A_1
            // already taken and counts up to 2. Renamed names are also added to usedNames, so a
            // later table that was originally called A_1 becomes A_1_1.
            List<string> usedNames = new List<string>();
            foreach (var item in _settings.TableSettings)
            {
                if (!usedNames.Contains(item.Value.TableName))
                {   // simply add
                    usedNames.Add(item.Value.TableName);
                    continue;
                }
                
                // see if we have to add with index
                int i = 1;
                while (usedNames.Contains(String.Format("{0}_{1}", item.Value.TableName, i))
                    && i < int.MaxValue)
                { // search free name
                    i++;
                }

                item.Value.TableName = String.Format("{0}_{1}", item.Value.TableName, i);
                usedNames.Add(item.Value.TableName);
            }
        }

        /// <summary>
        /// Gets table processor.
        /// </summary>
        /// <param name="tableSettings">Table settings.</param>
        /// <param name="tableCode">Table code.</param>
        /// <returns>Table processor.</returns>
        private IItemProcessorStrategy GetProcessor(TableSettings tableSettings, string tableCode)
        {
            // Graph tables are chosen before the data file check, so they need neither a data file
            // nor a template. Message and extra-info tables need a data file only, and every other
            // type needs both and gets a TableProcessor.
            if (tableSettings.TableType == TableType.Graph)
            {
                return new GraphProcessor();
            }

            if (string.IsNullOrEmpty(tableSettings.DataFile))
            {
                _communicationProvider.WriteError(string.Format("No data file. Check {0} file.", tableSettings.DataFile));
                // HandleTableByCode reports a null return a second time and then skips that table.
                return null;
            }

            if (tableSettings.TableType == TableType.Message)
            {
                return new MessageFileProcessor();
            }

            if (tableSettings.TableType == TableType.ExtraInfo)
            {
                return new ExtraInfoProcessor();
            }

            if (string.IsNullOrEmpty(tableSettings.TableTemplate))
            {
                _communicationProvider.WriteError(
                    string.Format("Template line is empty. Check [{0}] section in template's file.", tableCode));
                return null;
            }

            return new TableProcessor(_settings);
        }

        /// <summary>
        /// Handles pivot table.
        /// </summary>
        /// <param name="tableCode">The table code.</param>
        private void HandleTableByCode(string tableCode)
        {
            _communicationProvider.WriteInfo(tableCode);
            TableSettings tableSettings = _settings.TableSettings[tableCode];
            // The template is checked for balanced parentheses before the processor is chosen, and
            // this includes graph tables.
            StringUtils.CheckParenthesisBalanced(tableSettings.TableTemplate);
            IItemProcessorStrategy processor = GetProcessor(tableSettings, tableCode);
            if (processor == null)
            {
                _communicationProvider.WriteError("Processor for table was not found! TableCode" + tableCode);
                return;
            }

            // The column count returned by the processor can only widen _contentCols, never narrow
            // it.
            int contentCols = processor.Process(_exporter, tableSettings, _communicationProvider, _content);
            _contentCols = Math.Max(_contentCols, contentCols);
        }

        /// <summary>
        /// Builds the content page.
        /// </summary>
        private void BuildContentPage()
        {
            // Layout: row 0 holds the title spanning all columns and row 1 is empty. Row 2 is the
            // header, with the CPU time label in its last column. Then comes one row per
            // ContentRow, and finally a total time row when the total is not zero.
            ExportMatrix matrix = new ExportMatrix();
            matrix.Type = MatrixType.ExportSheet;

            // title
            string bookTitle = Label("VVVTOC_TITLE");
            MatrixCell title = new MatrixCell(string.Empty)
            {
                IsData = false,
                Style = Style("CONTENTS", "title"),
                Value = bookTitle,
                ColumnSpan = _contentCols
            };

            // The title cell replaces the first cell of a fresh row of _contentCols cells.
            List<MatrixCell> listToc = matrix.GetTableRow(_contentCols);
            listToc[0] = title;
            matrix.Table.Add(listToc);
            // The comment key depends on the module; for example, module m looks up ZZZCMT_TOC_M.
            string codeTocComment = "ZZZCMT_TOC_" + _settings.ModuleName.ToUpper();
            string tocComment = Label(codeTocComment);
            // An unknown code decodes to its key wrapped in the translation markers: no comment is defined.
            if (VelnoTro.Local.TEXT.IsValidTranslation(tocComment))
            {
                title.Comment = tocComment;
                matrix.CommentStyle = Style("CONTENTS", "comment");
            }

            // styles
            var dictStyles = new Dictionary<int, CellStyles>();

            // Styles are keyed by their hash code. The title style is added directly and the
            // others go through StyleManager.RegisterStyle.
            dictStyles.Add(title.Style.GetHashCode(), title.Style);
            var listContentStyles = StyleManager.GetTocStyles(_contentCols);

            foreach (var contentStyle in listContentStyles)
            {
                StyleManager.RegisterStyle(dictStyles, contentStyle);
            }

            var styleTimeSheet = StyleManager.GetTocTimeStyle();
            StyleManager.RegisterStyle(dictStyles, styleTimeSheet);
            CellStyles styleEmptyRow = Style("CONTENTS", "empty");
            StyleManager.RegisterStyle(dictStyles, styleEmptyRow);
            CellStyles styleHeaderRow = Style("CONTENTS", "header");
            StyleManager.RegisterStyle(dictStyles, styleHeaderRow);

            // content
            matrix.Table.Add(matrix.GetTableRowWithStyle(_contentCols, styleEmptyRow));
            matrix.Table.Add(matrix.GetTableRowWithStyle(_contentCols, styleHeaderRow));
            // The header row was just added, so RowCount - 1 is its index. This index and every
            // other [_contentCols - 1] index require at least one table to have reported a
            // positive column count.
            matrix.Table[matrix.RowCount - 1][_contentCols - 1].Value = Label("ZZZTOC_CPUTIME");

            // Three rows come before the contents, so the first ContentRow goes to row index 3.
            int rowIndex = matrix.RowCount;
            double totalTime = 0;

            foreach (ContentRow row in _content)
            {
                totalTime = totalTime + row.TableTime;
                matrix.Table.Add(matrix.GetTableRow(_contentCols));
                MatrixCell cell = matrix.Table[rowIndex][0];
                cell.Value = row.SheetName;
                // Column 0 shows the sheet name and column 1 shows the table title linked to that
                // sheet. listContentStyles is indexed by column, so it must have an entry for
                // every column used.
                cell.Style = listContentStyles[0];
                cell = matrix.Table[rowIndex][1];
                cell.Value = row.TableTitle;
                cell.Variable = row.SheetName;
                cell.IsLink = true;
                cell.Style = listContentStyles[1];
                cell.ScreenTip = Label("ZZZTOC_TIP");
                int cellIndex = 2;
                foreach (TripletOptions triplet in row.Triplets)
                {
                    cell = matrix.Table[rowIndex][cellIndex];
                    // Each triplet gets a link cell, starting at column 2. Its SheetName is a
                    // format string with the row's sheet name as {0}, so "{0}_x" with sheet S1
                    // links to S1_x.
                    cell.Value = string.Format("TABLE_{0}", triplet.Switch);
                    cell.Variable = string.Format(triplet.SheetName, row.SheetName);
                    cell.Style = listContentStyles[cellIndex];
                    cell.IsLink = true;
                    cell.ScreenTip = Label("ZZZTOC_TIP");
                    cellIndex++;
                }

                // Times within 1e-7 of zero count as no time, and the last cell then stays blank;
                // the same test decides whether the total row is added.
                if (Math.Abs(row.TableTime) > 1e-7)
                {
                    cell = matrix.Table[rowIndex][_contentCols - 1];
                    cell.Data = row.TableTime;
                    cell.IsData = true;
                    cell.Variable = row.SheetName;
                    cell.Style = styleTimeSheet;
                }

                rowIndex++;
            }

            if (Math.Abs(totalTime) > 1e-7)
            {
                List<MatrixCell> toc = matrix.GetTableRowWithStyle(_contentCols, styleEmptyRow);
                toc[0].Value = Label("ZZZTOC_TIME");
                toc[0].Style = Style("CONTENTS", "content_totaltime");
                // The label spans every column but the last, which holds the summed time; with 4
                // columns the span is 3 and the total sits in column 3.
                toc[0].ColumnSpan = _contentCols - 1;
                // The total time style is registered only here, because it is used only when this
                // row exists.
                StyleManager.RegisterStyle(dictStyles, toc[0].Style);
                toc[_contentCols - 1].Data = totalTime;
                toc[_contentCols - 1].IsData = true;
                toc[_contentCols - 1].Style = styleTimeSheet;
                matrix.Table.Add(toc);
            }

            // The style dictionary is attached after all rows are built, so every style registered
            // above, including the total row's, goes to the exporter.
            matrix.Styles = dictStyles;
            ExportSheetOptions optionsMatrix = new ExportSheetOptions
                {
                SheetName = Label("ZZZTOC_SHEET"),
                TabColor = Colors.Transparent,
                TableTitle = bookTitle
            };
            _exporter.ExportSheet(matrix, optionsMatrix);
        }

        /// <summary>
        /// Builds the list of styles for exporter.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="contentCols">The content cols.</param>
        /// <returns>list of styles.</returns>
        private Dictionary<int, CellStyles> BuildStyleList(CellStyles style, int contentCols)
        {
            // Collects the same contents-page styles as BuildContentPage, except the total-time
            // style, into a new dictionary keyed by hash code in the same way.
            Dictionary<int, CellStyles> styles = new Dictionary<int, CellStyles>();
            styles.Add(style.GetHashCode(), style);
            var listContentStyles = StyleManager.GetTocStyles(contentCols);
            foreach (var contentStyle in listContentStyles)
            {
                StyleManager.RegisterStyle(styles, contentStyle);
            }

            CellStyles styleTimeSheet = StyleManager.GetTocTimeStyle();
            StyleManager.RegisterStyle(styles, styleTimeSheet);
            CellStyles styleEmptyRow = Style("CONTENTS", "empty");
            StyleManager.RegisterStyle(styles, styleEmptyRow);
            CellStyles styleHeaderRow = Style("CONTENTS", "header");
            StyleManager.RegisterStyle(styles, styleHeaderRow);
            return styles;
        }

        /// <summary>
        /// Gets label from manager.
        /// </summary>
        /// <param name="variable">The variable.</param>
        /// <returns>Label from manager.</returns>
        private string Label(string variable)
        {
            // Labels and styles both come from the GlobalOptionManager singleton, so it must be
            // set up before ProcessBatch runs.
            return GlobalOptionManager.Instance.LabelsManager.Decode(variable);
        }

        /// <summary>
        /// Gets style from manager.
        /// </summary>
        /// <param name="code">Code of the section.</param>
        /// <param name="name">Style name.</param>
        /// <returns>Style from manager.</returns>
        private CellStyles Style(string code, string name)
        {
            // Looks up a style by section code and name; for example, section CONTENTS with name
            // title gives the contents heading style.
            return GlobalOptionManager.Instance.StyleManager[code, name];
        }
    }
}
