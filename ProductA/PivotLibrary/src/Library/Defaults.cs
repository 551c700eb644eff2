/*
 * Fallback values for settings, output resources and sheet layout. VelnotroIniFileName is a
 * relative path with a Windows separator, so it resolves against the working directory. False is
 * static readonly because bool.FalseString ("False") is not a compile-time constant.
 */
namespace PivotLibrary.Library
{
    public static class Defaults
    {
        #region Resource Files
        public const string VelnotroIniFileName = ".\\velnotro.ini";

        public const string PipeName = "PivotPipe";

        public const string ModuleName = "poverty";

        public const string TableType = "1";

        public const string OutputExtention = "xls";

        public const string StyleFileName = "Default_Style.ini";

        public const string Language = "ENG";

        public const string OutputEngine = "OutSpreadsheetGear";

        public const string JobFileName = "JobFile.ini";
        #endregion Resource Files

        public const string CustomTabsSequence = "";

        /// <summary>
        /// PivotUtils.GetFilteredList compares ResultCode with this; an entry whose code is exactly
        /// "0" is kept.
        /// </summary>
        public const string Zero = "0";

        public static readonly string False = bool.FalseString;

        public const int GraphsPerRow = 2;

        public const int FreezeRowsSwithDefault = 30;

        public const int FreezeColsSwithDefault = 20;

        public const int MaxSheetWidth = 960;

        public const int StaticContentColCount = 3;

        public const string PaperSettings = "Size=Letter;Orientation=Portrait;Left=72;Right=72;Top=72;Bottom=72";
    }
}
