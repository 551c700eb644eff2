/*
 * Key names for reading options and per-table descriptors, grouped into column-descriptor parts
 * and general settings. ColumnGroup is a static field, so unlike the rest it can be reassigned at
 * run time.
 */
namespace PivotLibrary.Library
{
    public static class Property
    {
        #region Column descriptor parts
        public const string TableTitle = "title";

        public const string TableType = "type";

        public const string TableTime = "TableTime";

        public const string TabColor = "tabcolor";

        public const string TableNote = "note";
        #endregion
        public const string SheetName = "sheet";

        public const string OptionsFile = "OptionsFileLong";

        public const string PipeName = "pipe_name";

        public const string LastModule = "last_module";

        public const string RightToLeft = "RTL";

        public const string PivotDebug = "PivotDebug";

        public const string OutputEngine = "OutputEngine";

        public const string Language3 = "Language3";

        public const string DefaultStyle = "DefaultStyle";

        public const string OutputExtention = "OutputExt";

        public const string FirstDataFile = "file1";

        public const string OutputFileName = "Output";

        public const string GraphsPerRowProperty = "GraphsPerRow";

        public const string NumberOfFiles = "files_n";

        public const string MaxSheetWidthProperty = "MaxSheetWidth";
        
        /// <summary>
        /// GetFilteredList drops an entry whose ResultCode is anything but "0"; an entry without
        /// this key is kept.
        /// </summary>
        public const string ResultCode = "ResultCode";
        public const string ModuleKey = "module";
        public const string CustomTabsSequence = "Sequence";
        public const string PaperSettings = "PaperSettings";
        
        public static string ColumnGroup = "ColGroup";
    }
}
