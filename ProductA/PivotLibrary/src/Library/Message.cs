/*
 * User-facing message texts. Entries with {0} are string.Format patterns. GetNoModuleMessage fills
 * NoModuleNameFolder with the given name, and GetIncorrectLabesFileMessage builds a labels-file
 * error from a line number and the offending text.
 */
namespace PivotLibrary.Library
{
    public static class Message
    {
        public const string NoTablesForOutput = "There are no tables for output";
        public const string TemplateVariablesNotMatch = "Template cell variables doesn't match datafile's variables";

        public const string NoDataFile = "No data file. Check {0} file.";
        public const string TemplateLineIsEmpty = "Template line is empty. Check [{0}] section in template's file.";
        public const string NoOutputEngine = "Output engine not found. Exiting...";
        public const string LoadingDefaultEngine = "Output engine not found. Trying to load default...";

        public const string NoDependentLibrariesForOutputEngine = "Output engine was found, but dependent libraries cannot be found";

        public const string FileCannotBeFound = "file {0} cannot be found";

        public const string IniFolderIsMissing = "Wrong input folder Session structure. SESSION\\INI folder is absent";

        /// <summary>
        /// The argument is inserted as passed; no case conversion is done here.
        /// </summary>
        public static string GetNoModuleMessage(string toUpper)
        {
            // The constant is declared further down; for constants, declaration order does not
            // matter.
            return string.Format(NoModuleNameFolder, toUpper);
        }

        public const string NoModulesFolder = "Wrong input folder Session structure. SESSION\\MODULES\\ folder is absent";

        public const string JobFileMissing = "file JobFile.ini cannot be found";

        public const string RequiredFileIsMissing = "Required file {0} is missing";

        public const string NoModuleNameFolder = "Wrong input folder Session structure. SESSION\\MODULES\\{0}\\ folder is absent";

        public const string MaybeSomeRtitleCtitleIsMissing = "Maybe some RTITLE/CTITLE is missing";

        public const string WrongInputFormat = "This program is designed to be used from within VelnoTro software and can not be executed by the user";

        public const string ModuleNameStructureMismatch = "Module name doesn't correspond to the folder structure!";

        internal static string GetIncorrectLabesFileMessage(int lineNumber, string nextLine)
        {
            // The line number is printed as given, so the caller decides whether counting starts
            // at 0 or 1.
            return string.Format("Incorrect labels file format. Error at line {0}: {1}", lineNumber, nextLine);
        }
    }
}
