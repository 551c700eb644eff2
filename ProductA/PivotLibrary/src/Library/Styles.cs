/*
 * Style names for sheet content; Level1 and TocReference are static fields rather than constants,
 * so they can be changed at run time.
 */
namespace PivotLibrary.Library
{
    public static class Styles
    {
        public static string Level1 = "level1";
        public const string ContentTime = "content_time";
        public const string ContentRow = "content_row";
        public const string Empty = "empty";
        public const string Header = "header";
        public const string Cell = "cell";
        public const string ContentTotaltime = "content_totaltime";
        public static string TocReference = "toc_ref";
        public const string Image = "image";
    }
}
