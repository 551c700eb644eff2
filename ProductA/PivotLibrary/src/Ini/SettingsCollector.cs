/*
 * Builds the PivotSettings for one run from a job INI file and the INI files it leads to.
 * GetSettings checks the file and derives the work, INI and module folders from where the job file
 * sits. It then reads global options, re-initialises IniFileManager with the run's file set, and
 * installs the labels, print and style managers in GlobalOptionManager. Only after that does it
 * call ColectIniData for each ordered table code. ColectIniData reads its sections through
 * IniFileManager and decodes text through GlobalOptionManager, so it depends on this setup having
 * been done first.
 */
namespace PivotLibrary.Ini
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Matrix;

    using Out;

    using Export;

    using VelnoTro.Local;

    using PivotLibrary.Managers;
    using PivotLibrary.Options;
    using PivotLibrary.Util;
    using PivotLibrary.Library;

    using SpreadsheetGear;

    using Color = System.Drawing.Color;

    using Message = PivotLibrary.Library.Message;
    using PivotLibrary.Settings;

    public static class SettingsCollector
    {
        #region Collection of the information

        /// <summary>
        /// Fills one TableSettings from the table's section in the options, template and table list
        /// files; which fields get set depends on the table list "type" key, parsed with 1 as the
        /// fallback.
        /// </summary>
        public static TableSettings ColectIniData(string tableCode, PivotSettings pivotSettings)
        {
            TableSettings result = new TableSettings();
            CachedIniFile optionsIni = IniFileManager.Instance[IniFileType.Velnotro];
            CachedIniFile templateIni = IniFileManager.Instance[IniFileType.Template];
            CachedIniFile tableListIni = IniFileManager.Instance[IniFileType.TableList];

            Dictionary<string, string> templateData = templateIni.ReadSection(tableCode);
            Dictionary<string, Dictionary<string, string>> templatePropertyData =
                templateIni.ReadPropertySection(tableCode, string.Empty);
            Dictionary<string, string> tableListData = tableListIni.ReadSection(tableCode);
            Dictionary<string, string> tableOptionsData = optionsIni.ReadSection(tableCode);
            result.TableCode = tableCode;
            result.TableType = (TableType)Utils.ParseInt(tableListIni[tableCode, "type", "1"], 1);
            result.TableTime = Utils.ParseDouble(tableListIni[tableCode, "TableTime", "0.0"], 0d);
            result.TableTabColor = CellStyles.GetColor(templateIni[tableCode, "TabColor", string.Empty], Colors.Transparent);
            switch (result.TableType)
            {
                // Message tables take their name and title from label codes, and their data file
                // defaults to errormessages.txt in the work folder.
                case TableType.Message:
                    {
                        result.TableName = GlobalOptionManager.Instance.LabelsManager.Decode("ZZZERRORS_SHEET");
                        result.TableTitle = GlobalOptionManager.Instance.LabelsManager.Decode("ZZZERRORS_TITLE");
                        result.DataFile =
                            Path.Combine(pivotSettings.WorkFolder, tableListIni[tableCode, "file1", "errormessages.txt"]);
                        break;
                    }
                case TableType.ExtraInfo:
                    result.TableName = "ExtraInfo";
                    result.TableTitle = "ExtraInfo";
                    result.DataFile = Path.Combine(pivotSettings.WorkFolder, tableListIni[tableCode, "file1", "extrainfo.ini"]);
                    break;
                // Graph tables list files file1..fileN, with N taken from files_n. Each name is
                // joined to the work folder with the directory separator, so a missing fileK entry
                // gives the work folder path plus a trailing separator.
                case TableType.Graph:
                    var graphName = optionsIni[tableCode, "sheet", tableCode];
                    result.TableName = graphName;
                    result.TableTitle = optionsIni[tableCode, "title", graphName];
                    result.GraphicsCount = Utils.ParseInt(tableListIni[tableCode, "files_n", "0"], 0);
                    result.GraphsPerRow = Utils.ParseInt(
                        tableListIni[tableCode, "GraphsPerRow", "2"],
                        2);
                    result.MaxSheetWidth = Utils.ParseInt(
                        tableListIni[tableCode, "MaxSheetWidth", "960"],
                        960);
                    for (int i = 1; i <= result.GraphicsCount; i++)
                    {
                        result.GraphicsList.Add(
                            pivotSettings.WorkFolder + Path.DirectorySeparatorChar +
                            tableListIni[tableCode, "file" + i, ""]);
                    }

                    break;
                default:
                    {
                        result.DataFile = Path.Combine(pivotSettings.WorkFolder, tableListIni[tableCode, "file1", ""]);
                        // Takes the text after the first '_', e.g. "T_AGE" gives "AGE". A code
                        // without '_' is used whole, since IndexOf returns -1 and the substring
                        // starts at 0.
                        string parsedName = tableCode.Substring(tableCode.IndexOf('_') + 1);
                        // The job's texts file (the module's with the custom tables' texts) comes first.
                        result.TableTitle = optionsIni[tableCode, "title", TEXT.GetProperTableNameLong(pivotSettings.ModuleName, parsedName)];
                        result.TableName = optionsIni[tableCode, "sheet", TEXT.GetModularValue(pivotSettings.ModuleName, "velnotro", tableCode, "sheet")];
                        result.IsInsertEmptyRows = Utils.ParseBool(templateIni[tableCode, "InsertEmptyRows", bool.TrueString], true);
                        result.IsInsertEmptyCols = Utils.ParseBool(templateIni[tableCode, "InsertEmptyCols", bool.TrueString], true);
                        string table = templateIni[tableCode, "content", string.Empty];
                        // A "content" entry in the table list overrides the template's own
                        // "content".
                        result.TableTemplate = tableListIni[tableCode, "content", table];
                        string tripletSectionName = templateIni[tableCode, "TRIPLET", string.Empty];
                        // The TRIPLET key names another template section, and TransformTriplet is
                        // replaced only when that section yields at least one entry.
                        if (!string.IsNullOrEmpty(tripletSectionName))
                        {
                            List<TripletOptions> tripletOptions = CachedIniFile.ReadTripletSection(IniFileManager.Instance[IniFileType.Template], tripletSectionName);
                            if (tripletOptions.Count > 0)
                            {
                                result.TransformTriplet = tripletOptions;
                            }
                        }
                        if (templateData.ContainsKey("SupressVarLabels"))
                        {
                            result.SupressVarLabels = Utils.ParseBool(templateData["SupressVarLabels"], false);
                        }
                        result.Margin = templateIni[tableCode, "MARGIN", "table"];
                        result.DefaultOrder = templateIni[tableCode, "DefaultOrder", "(*, NUM ASC)"];
                        // "!" keys become style rules and "MARGIN!" keys become margin rules, each
                        // stored without its prefix; since "MARGIN!" doesn't start with '!', a key
                        // falls into at most one of the two.
                        foreach (string key in templatePropertyData.Keys)
                        {
                            if (key.StartsWith("!"))
                            {
                                result.StyleRules.Add(key.Substring("!".Length), templatePropertyData[key]);
                            }
                            if (key.StartsWith("MARGIN!"))
                            {
                                result.MarginRules.Add(key.Substring("MARGIN!".Length), templatePropertyData[key]);
                            }
                        }
                        if (templatePropertyData.ContainsKey("ALTERNATE"))
                        {
                            // The highest n among the ALTERNATE section's "COLORn" keys sets how
                            // many colours are added, one per index from 1; keys whose number
                            // doesn't parse are ignored. Example: COLOR1 and COLOR3 give three
                            // entries, and the second is read with Transparent's name as its
                            // default.
                            int maxColorIndex = 0;
                            foreach (string key in templatePropertyData["ALTERNATE"].Keys)
                            {
                                int colorIndex;
                                if (int.TryParse(key.Replace("COLOR", String.Empty), out colorIndex))
                                {
                                    maxColorIndex = Math.Max(maxColorIndex, colorIndex);
                                }
                            }
                            for (int index = 1; index <= maxColorIndex; index++)
                            {
                                string colorKey = String.Format("ALTERNATE.COLOR{0}", index);
                                result.AltColors.Add(Utils.ParseColor(templateIni[tableCode, colorKey, Color.Transparent.Name],
                                             Colors.Transparent
                                            ));
                            }
                        }
                        foreach (string key in templatePropertyData.Keys)
                        {
                            if (key.StartsWith(Property.ColumnGroup))
                            {
                                result.ColumnGroups.Add(MatrixConstructBuilder.ColumnGroup(key, templatePropertyData[key]));
                            }
                        }
                        // "note" keys in the table list become Notes and "note" keys in the
                        // options file become StaticNotes, both decoded through LabelsManager.
                        foreach (string key in tableListData.Keys)
                        {
                            if (key.StartsWith("note"))
                            {
                                result.Notes.Add(GlobalOptionManager.Instance.LabelsManager.Decode(tableListData[key]));
                            }
                        }
                        foreach (string key in tableOptionsData.Keys)
                        {
                            if (key.StartsWith("note"))
                            {
                                result.StaticNotes.Add(GlobalOptionManager.Instance.LabelsManager.Decode(tableOptionsData[key]));
                            }
                        }
                        // A triplet switch is attached to the table only when the template section
                        // has that key and its value parses as true.
                        foreach (TripletOptions triplet in pivotSettings.TripletOptions)
                        {
                            if (templateData.ContainsKey(triplet.Switch) && Utils.ParseBool(templateData[triplet.Switch], false))
                            {
                                result.TableSwitchers.Add(triplet.Switch);
                            }
                        }

                        foreach (string key in templateData.Keys)
                        {
                            if (key.StartsWith(Library.Constants.GroupIdicator))
                            {
                                result.Groups.Add(key, templateData[key]);
                            }
                        }
                        // Table list keys that are absent from the template become groups only
                        // when they start with '@'. For keys in both, a " *" or "* " wildcard in
                        // the template value is replaced by the table list value, e.g. "age *"
                        // with "10" becomes "age 10". Groups copied above keep the text from
                        // before this replacement, while the VarGroups loop below sees the
                        // replaced text.
                        foreach (KeyValuePair<string, string> pair in tableListData)
                        {
                            if (!templateData.ContainsKey(pair.Key))
                            {
                                if (pair.Key.StartsWith("@"))
                                {
                                    result.Groups.Add(pair.Key, pair.Value);
                                }
                                continue;
                            }
                            string repPair = pair.Value;
                            templateData[pair.Key] = templateData[pair.Key].Replace(" *", " " + repPair).Replace("* ", repPair + " ");
                        }
                        // Property sections with VarsOrder, RTITLE or CTITLE entries register
                        // those values under the section name.
                        foreach (KeyValuePair<string, Dictionary<string, string>> pair in templatePropertyData)
                        {
                            if (pair.Value.ContainsKey("VarsOrder"))
                            {
                                result.VarsOrder.Add(pair.Key, pair.Value["VarsOrder"]);
                            }
                            if (pair.Value.ContainsKey("RTITLE"))
                            {
                                result.RowTitle.Add(pair.Key, pair.Value["RTITLE"]);
                            }

                            if (pair.Value.ContainsKey("CTITLE"))
                            {
                                result.ColumnTitle.Add(pair.Key, pair.Value["CTITLE"]);
                            }

                        }
                        if (templatePropertyData.ContainsKey("COMMENT"))
                        {
                            foreach (KeyValuePair<string, string> pair in templatePropertyData["COMMENT"])
                            {
                                result.Comments.Add(pair.Key, GlobalOptionManager.Instance.LabelsManager.Decode(pair.Value));
                            }
                        }
                        foreach (KeyValuePair<string, string> pair in templateData)
                        {
                            // For a key like "age.VarGroups" the part before the first '.', here
                            // "age", names the group.
                            if (pair.Key.EndsWith(".VarGroups"))
                            {
                                string[] tmpArr = pair.Key.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                                result.VarGroups.Add(tmpArr[0], pair.Value);
                            }
                        }
                        // For triplets that are complex and not regular, each row name is
                        // formatted with an empty argument and decoded. A non-empty result that
                        // isn't already a row title is added with itself as its title.
                        foreach (TripletOptions triplet in pivotSettings.TripletOptions)
                        {
                            if ((!triplet.IsRegular) && triplet.IsComplex)
                            {
                                foreach (string rowName in triplet.RowNames)
                                {
                                    string decoded = GlobalOptionManager.Instance.LabelsManager.Decode(string.Format(rowName, string.Empty));
                                    if (!String.IsNullOrEmpty(decoded) && !result.RowTitle.ContainsKey(decoded))
                                    {
                                        result.RowTitle.Add(decoded, decoded);
                                    }
                                }
                            }
                        }
                        // Each AddText section becomes a TextToAdd whose text is decoded and
                        // trimmed; the list is then ordered by Comparer.
                        result.TextToAdd = new List<TextToAdd>();
                        foreach (string key in templatePropertyData.Keys)
                        {
                            if (key.StartsWith("AddText"))
                            {
                                TextToAdd text = new TextToAdd(templatePropertyData[key]);
                                text.Text = GlobalOptionManager.Instance.LabelsManager.Decode(text.Text).Trim();
                                result.TextToAdd.Add(text);
                            }
                        }
                        result.TextToAdd.Sort(Comparer);
                        break;
                    }
            }
            // Properties that should be same at all Tables
            if (pivotSettings.ModuleName.ToUpper() == "EDU")
            {
                string eduTitle = GlobalOptionManager.Instance.LabelsManager.Decode(pivotSettings.FirstDataFileLabel);

                result.TableTitle = result.TableTitle + ", [" + eduTitle + "]";
            }
            return result;
        }

        #endregion

        #region Settings collection

        /// <summary>
        /// Gets the pivot settings.
        /// </summary>
        /// <param name="jobIniFile">The job ini file.</param>
        /// <returns>PivotSettings.</returns>
        /// <exception cref="Exception">Required file is missing.</exception>
        public static PivotSettings GetSettings(string jobIniFile)
        {
            if (!File.Exists(jobIniFile))
            {
                throw new Exception("Required file {0} is missing");
            }

            PivotSettings result = new PivotSettings { JobIniFile = jobIniFile };
            // PreInit with the job file makes the job file reachable through IniFileManager before
            // the run's full file set is known.
            IniFileManager.Instance.PreInit(jobIniFile);
            CachedIniFile jobIni = IniFileManager.Instance[IniFileType.JobFile];

            result.PipeName = jobIni["HEADER", "pipe_name", ".\adept.ini"];

            string optionsFile = jobIni["HEADER", "OptionsFileLong", @".\velnotro.ini"];
            if (!File.Exists(optionsFile))
            {
                throw new Exception("Required file {0} is missing");
            }
            // The options file is opened directly as a Unicode INI; the RTL, debug, output engine,
            // language, default style, extension and paper settings below are all read from it.
            CIni iniOptions = new CIni(optionsFile) { Unicode = true };
            CachedIniFile optionsIni = new CachedIniFile(iniOptions);

            string moduleTag = jobIni["HEADER", "module", ".\adept.ini"];

            // Must run before the IniFilesCollection is built and the table codes are ordered,
            // because it sets the IniFolder, WorkFolder and ModuleName that both use.
            CheckStructureAndInit(jobIniFile,
                 moduleTag, result);

            result.FirstDataFileLabel = jobIni["LABELS", "item1", "data"];
            string isRtl = optionsIni["OPTIONS", "RTL", Defaults.False];
            GlobalOptionManager.Instance.IsRtl = Utils.ParseBool(isRtl, false);
            string isFlushData = optionsIni["DEBUG", "PivotDebug", Defaults.False];
            GlobalOptionManager.Instance.IsFlushData = Utils.ParseBool(isFlushData, false);
            result.OutputEngine = optionsIni["OPTIONS", "OutputEngine", "OutSpreadsheetGear"];

            string language = optionsIni["OPTIONS", "Language3", "ENG"];
            string defaultStyle = optionsIni["OPTIONS", "DefaultStyle", "Default_Style.ini"];
            result.Extention = optionsIni["OPTIONS", "OutputExt", "xls"];
            result.PaperSettings = optionsIni["OPTIONS", "PaperSettings", "Size=Letter;Orientation=Portrait;Left=72;Right=72;Top=72;Bottom=72"];

            result.CustomTablesOrder = jobIni["CUSTOM_TABS", "Sequence", ""];
            IniFilesCollection iniFiles =
                       new IniFilesCollection(defaultStyle,
                                              language,
                                              result.IniFolder,
                                              result.WorkFolder,
                                              moduleTag);

            // From here on, IniFileManager serves the run's file set, and every lookup below goes
            // through it.
            IniFileManager.Clear();
            IniFileManager.Instance.Init(iniFiles);

            // The order comes from the module's "<MODULE>_TREE" section, the filtered table list
            // and the CUSTOM_TABS sequence.
            List<string> tableCodes =
                TablesSequencer.GetOrderedList(IniFileManager.Instance[IniFileType.VelnotroTree].ReadSection(result.ModuleName.ToUpper() + "_TREE"),
                                               PivotUtils.GetFilteredList(IniFileManager.Instance[IniFileType.TableList].ReadFile()),
                                               result.ModuleName, result.CustomTablesOrder);
            CachedIniFile templateIni = IniFileManager.Instance[IniFileType.Template];
            // Must be set before the table loop, because ColectIniData iterates
            // pivotSettings.TripletOptions.
            result.TripletOptions = CachedIniFile.ReadTripletSection(templateIni, "OUTPUT_SHEETS");
            CachedIniFile defaultStyleIni = IniFileManager.Instance[IniFileType.DefaultStyle];
            CachedIniFile printRulesIni = IniFileManager.Instance[IniFileType.PrintRules];
            Dictionary<string, string> inputsSection = jobIni.ReadSection("INPUTS");
            result.Switchers = PivotUtils.ReadTripletSection(inputsSection, result.TripletOptions);
            // Labels, print and style managers are installed before the loop, because
            // ColectIniData decodes through LabelsManager and the loop passes each table's rules
            // to StyleManager and PrintManager.
            LoadLabels(iniFiles, result.ModuleName);
            GlobalOptionManager.Instance.PrintManager = new PrintManager(printRulesIni.ReadFile());
            GlobalOptionManager.Instance.StyleManager = new StyleManager(defaultStyleIni.ReadFile(),
                                                                         result.Switchers);

            // A repeated table code would make TableSettings.Add throw. Margins are parsed only
            // for tables that have MARGIN! rules.
            foreach (string tableCode in tableCodes)
            {
                TableSettings tableSettings = ColectIniData(tableCode, result);
                result.TableSettings.Add(tableCode, tableSettings);
                GlobalOptionManager.Instance.StyleManager.ParseTableStyles(tableCode, tableSettings.StyleRules);
                if (tableSettings.MarginRules.Count > 0)
                {
                    GlobalOptionManager.Instance.PrintManager.ParseTableMargins(tableCode, tableSettings.MarginRules);
                }
            }
            // The CONTENTS section's styles are registered once, after all tables, under the name
            // "CONTENTS".
            Dictionary<string, Dictionary<string, string>> commonStyles = templateIni.ReadPropertySection("CONTENTS", "!");
            GlobalOptionManager.Instance.StyleManager.ParseTableStyles("CONTENTS", commonStyles);
            return result;
        }

        #endregion

        #region Labels

        /// <summary>
        /// An absent file gives an empty dictionary. Otherwise each line splits on tabs into
        /// variable, value and label; extra fields are ignored, and a later line for the same
        /// variable and value replaces the earlier label. A line with fewer than three fields
        /// throws with its 1-based line number.
        /// </summary>
        public static Dictionary<LabelsManager.VariableValue, string> ParseLabelsFile(PivotFile labelsFile)
        {
            Dictionary<LabelsManager.VariableValue, string> labelsDictionary =
                new Dictionary<LabelsManager.VariableValue, string>();
            if (!labelsFile.IsAbsent)
            {
                using (StreamReader labelSr = new StreamReader(labelsFile.FileName))
                {
                    int lineCounter = 0;
                    while (!labelSr.EndOfStream)
                    {
                        lineCounter++;
                        string readLine = labelSr.ReadLine();
                        string[] items = (readLine ?? string.Empty).Split('\t');
                        if (items.Length < 3)
                        {
                            throw new Exception(Message.GetIncorrectLabesFileMessage(lineCounter, readLine));
                        }
                        labelsDictionary[new LabelsManager.VariableValue(items[0], items[1])] = items[2];
                    }
                }
            }
            return labelsDictionary;
        }

        /// <summary>
        /// Builds LabelsManager from several sources: a "FFF"+section label for each Fields section
        /// that has a field label, the VAR_LABELS section, and the pivot labels file. It also
        /// passes the substitution file, whose SUBST_VARS section is additionally copied out on its
        /// own.
        /// </summary>
        private static void LoadLabels(IniFilesCollection iniFiles, string moduleTag)
        {
            Dictionary<string, string> labels = new Dictionary<string, string>();
            foreach (KeyValuePair<string, Dictionary<string, string>> pair in IniFileManager.Instance[IniFileType.Fields].ReadFile())
            {
                if (pair.Value.ContainsKey(Library.Constants.FieldLabel))
                {
                    string k = pair.Value[Library.Constants.FieldLabel];
                    string labelKey = "FFF" + pair.Key;
                    if (labels.ContainsKey(labelKey))
                    {
                        labels[labelKey] = k;
                    }
                    else
                    {
                        labels.Add(labelKey, k);
                    }
                }
            }
            Dictionary<string, string> schoolItemLabels = IniFileManager.Instance[IniFileType.VarLabels].ReadSection("VAR_LABELS");
            Dictionary<LabelsManager.VariableValue, string> pivotLabels = ParseLabelsFile(iniFiles.PivotLabelsFileName);
            Dictionary<string, string> substVars = new Dictionary<string, string>();
            Dictionary<string, Dictionary<string, string>> subst = IniFileManager.Instance[IniFileType.Subst].ReadFile();
            if (subst.ContainsKey("SUBST_VARS"))
            {
                foreach (KeyValuePair<string, string> p in subst["SUBST_VARS"])
                {
                    substVars.Add(p.Key, p.Value);
                }
            }
            GlobalOptionManager.Instance.LabelsManager = new LabelsManager(pivotLabels, null, labels, subst, substVars, schoolItemLabels,
                                                                         moduleTag);
        }

        private static int Comparer(TextToAdd left, TextToAdd right)
        {
            if (left.Line > right.Line)
            {
                return -1;
            }
            if (left.Line < right.Line)
            {
                return 1;
            }
            return 0;
        }

        #endregion

        #region Utilites
        /// <summary>
        /// Checks the structure of the environment where Pivot has started.
        /// </summary>
        /// <param name="jobIniFile">The job ini file.</param>
        /// <param name="velnotroModuleName">Name of the velnotro module.</param>
        /// <param name="settings">The settings of the method.</param>
        /// <returns>Always <c>false</c>; a wrong structure is reported by an exception.</returns>
        /// <exception cref="Exception">
        /// Wrong input folder Session structure. SESSION\INI folder is absent
        /// or
        /// Module name doesn't correspond to the folder structure!
        /// </exception>
        private static bool CheckStructureAndInit(string jobIniFile, string velnotroModuleName, PivotSettings settings)
        {
            // Init settings with empty strings values.
            settings.ModuleName = string.Empty;
            // These empty values are what the caller keeps when the job file has no directory.
            settings.WorkFolder = string.Empty;
            settings.IniFolder = string.Empty;

            FileInfo fInfo = new FileInfo(jobIniFile);
            if (fInfo.Directory != null)
            {
                // The expected layout is root\MODULES\<module>\<work folder>\job file. Example:
                // C:\S\MODULES\EDU\J1\job.ini gives WorkFolder C:\S\MODULES\EDU\J1, ModuleName
                // "edu" and IniFolder C:\S\INI.
                settings.WorkFolder = fInfo.Directory.FullName;

                DirectoryInfo tmpDInfo = fInfo.Directory.Parent;
                if (tmpDInfo == null)
                {
                    Logger.Instance.LogLine(Message.GetNoModuleMessage(velnotroModuleName));
                    throw new Exception("Wrong input folder Session structure. SESSION\\INI folder is absent");
                }
                // The folder above the work folder must equal the module tag from the job file,
                // ignoring case.
                if (string.Compare(velnotroModuleName, tmpDInfo.Name, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    Logger.Instance.LogLine("Module name doesn't correspond to the folder structure!");
                    throw new Exception("Module name doesn't correspond to the folder structure!");
                }
                settings.ModuleName = tmpDInfo.Name.ToLower();

                tmpDInfo = tmpDInfo.Parent;
                // The folder above the module must be named MODULES, in any letter case.
                if ((tmpDInfo == null) || (tmpDInfo.Name.ToUpper() != "MODULES"))
                {
                    Logger.Instance.LogLine("Wrong input folder Session structure. SESSION\\MODULES\\ folder is absent");
                    throw new Exception("Wrong input folder Session structure. SESSION\\INI folder is absent");
                }

                tmpDInfo = tmpDInfo.Parent;

                string iniFolder = Path.Combine(tmpDInfo.FullName, "INI");
                settings.IniFolder = iniFolder;

                tmpDInfo = new DirectoryInfo(iniFolder);
                if (!tmpDInfo.Exists)
                {
                    Logger.Instance.LogLine("Wrong input folder Session structure. SESSION\\MODULES\\{0}\\ folder is absent");
                    throw new Exception("Wrong input folder Session structure. SESSION\\INI folder is absent");
                }

                // A Debug folder is created in the work folder when it is missing.
                tmpDInfo = new DirectoryInfo(Path.Combine(settings.WorkFolder, "Debug"));
                if (!tmpDInfo.Exists)
                {
                    Directory.CreateDirectory(tmpDInfo.FullName);
                }

            }
            return false;
        }
        #endregion
    }
}
