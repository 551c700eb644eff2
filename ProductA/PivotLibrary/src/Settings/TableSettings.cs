namespace PivotLibrary.Settings
{
    using System.Collections.Generic;

    using Export;
    using Matrix;
    using Options;

    using SpreadsheetGear;

    /// <summary>
    /// Settings of one table, gathered by SettingsCollector.ColectIniData from the table list,
    /// the template and the options files.
    /// </summary>
    public class TableSettings
    {
        public TableSettings()
        {
            TableCode = string.Empty;
            TableName = string.Empty;
            TableTitle = string.Empty;
            TableTemplate = string.Empty;
            TableTabColor = Colors.Transparent;
            Margin = "table";
            DefaultOrder = "(*, NUM ASC)";
            IsInsertEmptyRows = true;
            IsInsertEmptyCols = true;
            GraphsPerRow = 2;
            MaxSheetWidth = 960;
            GraphicsList = new List<string>();
            StyleRules = new Dictionary<string, Dictionary<string, string>>();
            MarginRules = new Dictionary<string, Dictionary<string, string>>();
            AltColors = new List<Color>();
            ColumnGroups = new List<ColumnGroup>();
            Notes = new List<string>();
            StaticNotes = new List<string>();
            TableSwitchers = new List<string>();
            Groups = new Dictionary<string, string>();
            VarsOrder = new Dictionary<string, string>();
            RowTitle = new Dictionary<string, string>();
            ColumnTitle = new Dictionary<string, string>();
            Comments = new Dictionary<string, string>();
            VarGroups = new Dictionary<string, string>();
            TextToAdd = new List<TextToAdd>();
        }

        public string TableCode { get; set; }
        public TableType TableType { get; set; }
        public double TableTime { get; set; }
        public Color TableTabColor { get; set; }
        public string TableName { get; set; }
        public string TableTitle { get; set; }

        /// <summary>
        /// Full path of the table's data file in the work folder.
        /// </summary>
        public string DataFile { get; set; }

        public int GraphicsCount { get; set; }
        public int GraphsPerRow { get; set; }
        public int MaxSheetWidth { get; set; }
        public List<string> GraphicsList { get; set; }

        public bool IsInsertEmptyRows { get; set; }
        public bool IsInsertEmptyCols { get; set; }
        public bool SupressVarLabels { get; set; }

        /// <summary>
        /// The table plan, "{(rows); (columns); (cell)}".
        /// </summary>
        public string TableTemplate { get; set; }

        /// <summary>
        /// The table's own triplets; null when the global ones apply.
        /// </summary>
        public List<TripletOptions> TransformTriplet { get; set; }

        public string Margin { get; set; }

        /// <summary>
        /// Order of header values for variables with no VarsOrder of their own, e.g. "(*, NUM ASC)".
        /// </summary>
        public string DefaultOrder { get; set; }

        public Dictionary<string, Dictionary<string, string>> StyleRules { get; set; }
        public Dictionary<string, Dictionary<string, string>> MarginRules { get; set; }
        public List<Color> AltColors { get; set; }
        public List<ColumnGroup> ColumnGroups { get; set; }
        public List<string> Notes { get; set; }
        public List<string> StaticNotes { get; set; }
        public List<string> TableSwitchers { get; set; }

        /// <summary>
        /// "@name" groups: the name and the space-separated variables it stands for.
        /// </summary>
        public Dictionary<string, string> Groups { get; set; }

        /// <summary>
        /// Per variable, the order of its values: an order spec such as "(*, NUM DESC)", or the
        /// values themselves separated by spaces.
        /// </summary>
        public Dictionary<string, string> VarsOrder { get; set; }

        public Dictionary<string, string> RowTitle { get; set; }
        public Dictionary<string, string> ColumnTitle { get; set; }
        public Dictionary<string, string> Comments { get; set; }
        public Dictionary<string, string> VarGroups { get; set; }
        public List<TextToAdd> TextToAdd { get; set; }

        /// <summary>
        /// The column group that holds the variable; one with an empty title when none does.
        /// </summary>
        public ColumnGroup HasColumnGroupHeader(string variable)
        {
            foreach (ColumnGroup group in ColumnGroups)
            {
                if (group.Variables.Contains(variable))
                {
                    return group;
                }
            }
            return new ColumnGroup { Name = string.Empty, Title = string.Empty, Variables = new List<string>() };
        }
    }
}
