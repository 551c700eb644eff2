#region Using Statements
using System.IO;
using System.Windows.Forms;
using VelnoTro;
using VelnoTro.Local;
using VelnoTro.Config;
#endregion

namespace VelnoTro.Config
{
    /// <summary>
    /// This class is used to retrieve help topics from the appropriate source.
    /// It will automatically use the appropriate help file based upon
    /// the current language.
    /// </summary>
    public static class HelpHelper
    {
        #region Help file access
        /// <summary>
        /// Relative to the program directory, for example help\velnotro_ENG.chm.
        /// </summary>
        static readonly string VelnotroHelpFileRoot = @"help\velnotro_";

        /// <summary>
        /// Uses the help file for the current language, falls back to English, and warns the user
        /// if neither exists; the path is returned even when the file is missing.
        /// </summary>
        static string VelnotroHelpFile
        {
            get
            {
                string chmfilename = VelnotroHelpFileRoot + Configuration.GetVelnoTroLanguage() + ".chm";

                string helpFile = Configuration.FileInProgramDirectory(chmfilename);
                if (!File.Exists(helpFile))
                {
                    chmfilename = VelnotroHelpFileRoot + "ENG.chm";
                    helpFile = Configuration.FileInProgramDirectory(chmfilename);
                }

                if (!File.Exists(helpFile))
                {
                    MessageBox.Show("Local help file \"" + helpFile + "\" is not available");
                }
                return helpFile;
            }

        }
        public static void ShowHelpFile(Control Parent, string Value)
        {
            Help.ShowHelp(Parent, VelnotroHelpFile, HelpNavigator.TopicId, Value);
        }


        public static void OpenHelpFile(Control Parent)
        {
            Help.ShowHelp(Parent, VelnotroHelpFile);
        }

        public static void OpenHelpIndex(Control Parent)
        {
            Help.ShowHelpIndex(Parent, VelnotroHelpFile);
        }

        #endregion
    }

}
