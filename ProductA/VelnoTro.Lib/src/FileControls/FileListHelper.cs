using System;
using System.Windows.Forms;

using VelnoTro.Config;
using VelnoTro.Lib.Data;
using VelnoTro.Utils;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using DSContainer.Core;
using VelnoTro.Lib.FileControls;
using DSContainer.Browser;

namespace VelnoTro.Lib.FileControls {

    /**
     * Helper method for the file list component.
     * 
     * These methods were moved out of the file list component.
     */
    class FileListHelper {

        // ini section constant
        private const String IniSection = "FILELIST_COMPONENT";

#pragma warning disable 1591

        /**
         * Ask the typical File Open ... dialog to obtain a file name.
         * 
         * Answer: a local file name.
         */
        public static String AskNewFileName() {
            OpenFileDialog ofd = new OpenFileDialog();

            String typesAll = TEXT.GetInterface(IniSection, "FileOpenTypesAll");
            String typesStata = TEXT.GetInterface(IniSection, "FileOpenTypesStata");
            String typesSPSS = TEXT.GetInterface(IniSection, "FileOpenTypesSPSS");
            String typesSPSSPC = TEXT.GetInterface(IniSection, "FileOpenTypesSPSSPC");
            String typesTabText = TEXT.GetInterface(IniSection, "FileOpenTypesTabText");

            String title = TEXT.GetInterface(IniSection, "FileOpenTitle");

            // Each description is followed by its pattern list. The first entry combines all four
            // extensions, so it is the default choice in the dialog.
            string filter = String.Format("{0}|*.dta;*.sav;*.sys;*.txt|{1}|*.dta|{2}|*.sav|{3}|*.sys|{4}|*.txt",
                                            typesAll, typesStata, typesSPSS, typesSPSSPC, typesTabText);

            ofd.DefaultExt = "dta";
            ofd.Filter = filter;
            ofd.Title = title;
            ofd.SupportMultiDottedExtensions = true;

            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;

            // A cancelled dialog gives an empty string, so callers treat an empty result as
            // "nothing chosen".
            if (ofd.ShowDialog() != DialogResult.OK) {
                return String.Empty;
            }

            return ofd.FileName;
        }

        /**
         * Ask the simple form -- the one without login information -- to 
         * obtain a URL for the web dataset to be incorporated into the 
         * current session.
         */
        public static String AskNewUrlName()
        {
            
            AddWebDatasetSimpleForm awds = new AddWebDatasetSimpleForm();
            String url = "";
            
            // Cancelling the form and entering an address that is not a web file both return an
            // empty string. Only the second case shows an error message.
            if (awds.ShowDialog() == DialogResult.OK) {
                url = awds.URL;
                if (!UFile.IsWebFile(url)) {
                    String errMessage = TEXT.GetInterface(IniSection, "FileInvalidURL");

                    MessageBox.Show(errMessage, "VelnoTro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    url = String.Empty;
                }
            }
            else
            {
                url = String.Empty;
            }
            return url;
        }


        /**
         * Ask the AddWebDatasetForm to obtain a URL, a password and a login name.
         *
         * This is not used.
         */
        private String AskNewUrlNamePass()
        {

            AddWebDatasetForm awdf = new AddWebDatasetForm();

            if (awdf.ShowDialog() == DialogResult.OK)
            {
                // Stores the login and both passwords in the global Configuration before returning
                // the URL, and only when the user confirms.
                Configuration.Login = awdf.Login;
                Configuration.Password = awdf.Password;
                Configuration.PasswordAES = awdf.ContentPassword;

                return awdf.URL;
            }

            return String.Empty;
        }

        /**
         * Drop a single variable.
         *
         * Upon a success, this method returns silently. Upon a failure, it will raise an
         * exception that is catched inside its particular caller(s).
         */
        public static void DropVariable(IModule module, DatasetsContainer dc, int index, String varname)
        {
            // An empty container is a silent no-op. The index is not range-checked otherwise.
            if (dc.Count == 0) {
                return;
            }
            IVelnotroFile datasetInfo = dc[index];
            String realFileName = datasetInfo.ShadowCopyFN;

            Container container = DSContainer.Browser.Managers.ContainerManager.GetContainer(realFileName, Configuration.LabelCodePage, null);
            container.DropVariable(varname);
            // The variable is dropped in the cached container and saved to the shadow copy. It is
            // then recorded in the generate-variables program, so the drop is part of the program
            // saved with the file list.
            ContainerFacade.Save(container, realFileName);
            datasetInfo.GenerateVariablesProgram.AddDrop(varname);
            // Reloads the dataset info from the shadow file, so the variable list matches the
            // saved data.
            datasetInfo.RefreshInfoFromShadow();
        }

        /**
         * Initiate the generation of a new variable.
         *
         */
        public static bool AddVariable(IModule module, DatasetsContainer dc, int index)
        {
            // Returns false without starting generation when no dataset is loaded.
            if (dc.Count == 0) {
                return false;
            }

            return GenerateProcessor.InitiateGeneration(module, dc, index);
        }

        // Ask if it's ok to delete the given variables.
        public static DialogResult ConfirmCanDeleteVariable(string varname)
        {
            string msg = String.Format(GetLabel("DeleteConfirmation"), varname);
            DialogResult result = MessageBox.Show(msg, "VelnoTro", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            return result;
        }

        /**
         * Return the contents of the requested ini key, or an empty string.
         */
        private static String GetLabel(String key)
        {
            // Turns a literal backslash-n in the ini text into a real line break for the message
            // box.
            return TEXT.GetValue("Interface", IniSection, key).Replace("\\n", "\n");
        }
    } // class
} // namespace
