/*
 * Shared marker strings and names for the pivot code. Several meanings reuse the same text: "#" is
 * both the no-data placeholder and the parameter prefix. "@" is the tree group symbol,
 * complex-rows marker, variable-group prefix and group indicator, and CPANEL and RPANEL each
 * appear under two names. A few members are static fields rather than constants, so they can be
 * reassigned at run time.
 */
namespace PivotLibrary.Library
{
    public static class Constants
    {
        public const string TreeGroupSymbol = "@";

        /// <summary>
        /// The entry TablesSequencer starts from when expanding a tables sequence.
        /// </summary>
        public const string TreeRootEntry = "ROOT";
        /// <summary>
        /// IniDataAccess puts this in place of TotalString in filters and adds it to the unique
        /// values of variables with an inner '|'.
        /// </summary>
        public const string TotalMarker = "*";
        public const string IncludeTotalMarker = "|";
        public const string ParameterPrefix = "#";
        public const string NoDataPlaceholder = "#";
        /// <summary>
        /// A filter entry that the IniDataAccess row scan treats as matching any value.
        /// </summary>
        public const string IgnoreDataPlaceholder = "&";
        public static string FieldLabel = "label";
        public const char LabelsFileSeparator = '\t';
        public const string SubCellSeparator = "$";
        public const string MultipleVariablesMarker = "^";
        public const string ParentMarker = "~";

        public const string ComplexRowsMarker = "@";

        public const string VariableSubstitutionHeader = "SUBST_VARS";

        public const string StringsSection = "STRINGS";

        public const string VariableLabelsHeader = "VAR_LABELS";
        public const string VariableSubstSetting = "message";

        public const string TotalString = "TOTAL_VALUE";
        public const string TotalLabel = "ZZZTOTAL";

        public const string ColumnHeaderLabel = "CPANEL";
        public const string RowHeaderLabel = "RPANEL";
        public const string ColumnHeaderPostfix = ".CTITLE";
        public const string RowHeaderPostfix = ".RTITLE";
        public const string ColumnWidthPostfix = ".WIDTH";

        public const string LocalizablePrefix = "ZZZ";
        public const string VariablePrefix = "VVV";
        public const string FieldPrefix = "FFF";

        public const float ColIncreaseMultiplyer = 0.05f;
        public const string EmptyValueText = "     ";

        public const string OpeningBrackets = "([{<";
        public const string ClosingBrackets = ")]}>";
        public const string VarGropsPrefix = "@";

        public const string Cpanel = "CPANEL";
        public const string Rpanel = "RPANEL";
        public const string NotificationMargin = "notification";
        public static string HeaderSeparator = "%*%";

        public const string ContentCode = "CONTENTS";

        public const string ToCSheetTabName = "ZZZTOC_SHEET";
        public const string ToCSheetTableTitle = "VVVTOC_TITLE";
        public const string ToCSheetTimeColumnTitle = "ZZZTOC_CPUTIME";
        public const string ToCTotalTime = "ZZZTOC_TIME";
        public const string TocBackLink = "ZZZTOC_BACK";
        public const string ExtraInfo = "ExtraInfo";
        public const string ExtraInfoSheet = "EXTRAINFO";
        public const string NotificationsSheet = "NOTIFICATIONS";
        /// <summary>
        /// TablesSequencer drops this first character to get the name of the group to expand.
        /// </summary>
        public static string GroupIdicator = "@";
        public const string TocLinkTip = "ZZZTOC_TIP";
        public const string TocBackLinkTip = "ZZZTOC_BACKTIP";

    }
}
