/*
 * Shows installed and remote version numbers, then downloads a new installer and checks it against
 * a checksum file from the update location. Both downloads use WebClient async calls followed by a
 * DoEvents busy-wait, so the form keeps painting and the Cancel button and FormClosing can still
 * run. Those handlers share _wc and _downloadAborted with the download loop. A verified installer
 * is launched, either through a broker copied to the temp folder or directly, and the dialog
 * closes with OK. CheckForUpdates builds the form, fills in the versions and enables the button
 * before ShowDialog, and it exits the application when the result is OK.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Net;
using VelnoTro.Config;
using VelnoTro.Core.Config;
using VelnoTro.Core.Utils;
using VelnoTro.Library.Stata;
using VelnoTro.Local;
using VelnoTro.Utils;

namespace VelnoTro
{
    public partial class UpdateForm : LogoFormTemplate
    {
        /// <summary>
        /// Section name used for every TEXT lookup and for localizing the form's controls.
        /// </summary>
        private const string IniSection = "UPDATE_FORM";
        /// <summary>
        /// Cleared at the start of each install attempt and set only by AbortDownload while a
        /// download is busy, then read once the busy-wait ends.
        /// </summary>
        private bool _downloadAborted;
        /// <summary>
        /// Empty means no valid location was found, and CheckForUpdates then disables the Update
        /// button. Download URLs append a file name to this value with no separator added.
        /// </summary>
        public readonly string CurrentUpdateLocation = string.Empty;
        /// <summary>
        /// Kept in a field so Cancel and FormClosing can reach the installer download. The checksum
        /// download uses its own local client, which this cannot cancel.
        /// </summary>
        private WebClient _wc;

        /// <summary>
        /// Localization has to follow InitializeComponent because it walks controls that must
        /// already exist.
        /// </summary>
        public UpdateForm()
        {
            // Obtain the current update location for checking updates:

            CurrentUpdateLocation = Configuration.GetValidUpdateLocation;

            // Show form and perform initializations:

            InitializeComponent();
            LanguageManager.AdjustFormRightToLeft(this);
            DownloadProgressBar.RightToLeftLayout = LanguageManager.CurrentLanguageIsRightToLeft;
            TEXT.FormLocalizeRecursive(this, IniSection);
            // Cleared last so no designer or localized status text is left in the strip.
            toolStripStatusLabel1.Text = string.Empty;

            // Attach event handlers:

            FormClosing += UpdateForm_FormClosing;
        }

        /// <summary>
        /// Closing during a download cancels it, which ends the busy-wait in GetNewInstallation.
        /// </summary>
        private void UpdateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            AbortDownload();
        }

        private string VersionTransform(string versionString)
        {
            try
            {
                var versionNumber = new Version(versionString);
                string returnString = versionNumber.ToString(3);
                return returnString;
            }
            catch
            {
                return versionString;
            }
        }

        public void PopulateLocalVersions()
        {
            exe_version_here.Text = VersionTransform(Configuration.GetLocalExe_Version().ToString());
            // Formatted with the invariant culture so any decimal separator is a period, which
            // Version parsing needs.
            NBS_version_here.Text = VersionTransform(NumericsByStata.NBSVersionInstalled32.ToString(CultureInfo.InvariantCulture));
        }

        public void ReadRemoteVersions()
        {
            // The remote version string is refreshed first so that GetRemoteExeVersion below
            // returns the current value.
            Configuration.UpdateRemoteVersionsString();
            exe_version_web.Text = VersionTransform(Configuration.GetRemoteExeVersion);
            NBS_version_web.Text = VersionTransform(NumericsByStata.MostRecentWebVersionIndex.ToString(CultureInfo.InvariantCulture));
        }

        public void DownloadProgress(object sender, DownloadProgressChangedEventArgs e)
        {
            DownloadProgressBar.Value = e.ProgressPercentage;
            // Recomputed from byte counts and floored, for example 512000 of 2048000 bytes gives
            // 25.
            double percent = Math.Floor((e.BytesReceived / (double)e.TotalBytesToReceive) * 100);
            toolStripStatusLabel1.Text = string.Format("{0}: {1}% {2} {3} {4} {5}",
                                                       TEXT.GetInterface(IniSection, "word_downloaded"),
                                                       percent, e.BytesReceived, TEXT.GetInterface(IniSection, "word_of"),
                                                       e.TotalBytesToReceive, TEXT.GetInterface(IniSection, "word_bytes"));
        }

        /// <summary>
        /// Runs download, abort check, checksum check, registration reset and launch in that order,
        /// and stops at the first failing step with a message box. Any exception is logged and
        /// shown, and the dialog stays open.
        /// </summary>
        public void UpdateVelnotroInstallation()
        {
            try
            {
                _downloadAborted = false;
                string newInstallFileName = GetNewInstallation();
                // After a cancel the file is deleted and checksum verification is never reached.
                if (_downloadAborted)
                {
                    UFile.SafeDelete(newInstallFileName);
                    string message = TEXT.GetInterface(IniSection, "const_downloadinterrupted");
                    MessageBox.Show(message);
                    return;
                }

                // Both hashes are lowercased so that case does not matter. An empty remote
                // checksum means the fetch failed, and it is rejected even before the comparison.
                string query1 = GetChecksumFromWeb().ToLower();
                string query2 = UFile.GetMD5HashFromFile(newInstallFileName).ToLower();
                if (String.IsNullOrEmpty(query1) || query1 != query2)
                {
                    string message = TEXT.GetInterface(IniSection, "const_wrongchecksum");
                    MessageBox.Show(message);
                    return;
                }
                TriggerRegistrationIfNecessary();
                RunNewInstallAndExit(newInstallFileName);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Fetches the checksum file into a temp file and returns its first whitespace-separated
        /// token, for example "abc123  setup.exe" gives "abc123". A download or read error is
        /// logged and leaves the result empty, so the caller treats it as a mismatch.
        /// </summary>
        private string GetChecksumFromWeb()
        {
            string result = string.Empty;
            string tmpfile = string.Empty;

            try
            {
                string query = CurrentUpdateLocation + Configuration.Const_WebChecksumName;

                tmpfile = UFile.MyGetTempFileName("CHCKSUM");

                WebClient wc = UInternet.GetNewWebClient();
                var ldsUrl = new Uri(query);
                wc.DownloadFileAsync(ldsUrl, tmpfile);
                while (wc.IsBusy)
                {
                    Application.DoEvents();
                }

                result = File.ReadAllText(tmpfile);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
            }

            result = result.Trim();
            if (String.IsNullOrEmpty(result)) return string.Empty;
            // Split with no arguments splits on any whitespace.
            string[] values = result.Split();
            string checksum = values[0].Trim();

            UFile.SafeDelete(tmpfile);

            return checksum;
        }

        private string GetNewInstallation()
        {
            string uri = CurrentUpdateLocation + Configuration.Const_WebExecutableName;
            // Saved in the system temp folder under the same file name as the remote executable.
            string fileNameLocal = Path.GetTempPath() + Configuration.Const_WebExecutableName;
            {
                _wc = UInternet.GetNewWebClient();
                _wc.DownloadProgressChanged += DownloadProgress;
                var webRequestUrl = new Uri(uri);
                DownloadProgressBar.Value = 0;
                DownloadProgressBar.Visible = true;
                _wc.DownloadFileAsync(webRequestUrl, fileNameLocal);
                // Pumping messages here lets progress events update the bar and lets Cancel or
                // closing set _downloadAborted before the loop ends.
                while (_wc.IsBusy)
                {
                    Application.DoEvents();
                }

                DownloadProgressBar.Visible = false;
                // An empty string signals an abort to the caller.
                if (_downloadAborted) return string.Empty;
            }

            return fileNameLocal;
        }

        private void CancelBtnClick(object sender, EventArgs e)
        {
            AbortDownload();
        }

        private void AbortDownload()
        {
            // Acts only while a download is running, so closing the form when idle changes
            // nothing.
            if (_wc != null && _wc.IsBusy)
            {
                _wc.CancelAsync();
                _downloadAborted = true;
            }
        }

        /// <summary>
        /// When the stored Email equals either RegStatus placeholder, Email is cleared and Sent is
        /// set to "0". Any other stored value returns early and leaves both entries untouched.
        /// </summary>
        private static void TriggerRegistrationIfNecessary()
        {
            string email = Configuration.ReadStringValue(RegStatus.reg_section, "Email", "");
            bool ignoredRegisteredUser = (email == RegStatus.anonymous_email);
            bool silentlyRegisteredUser = (email == RegStatus.silent_email);

            if (!ignoredRegisteredUser && !silentlyRegisteredUser)
            {
                return;
            }

            Configuration.WriteStringValue(RegStatus.reg_section, "Email", "");
            Configuration.WriteStringValue(RegStatus.reg_section, "Sent", "0");
        }

        private void RunNewInstallAndExit(string newInstallFileName)
        {
            string brokerPath = Configuration.FileInProgramDirectory("UpdateBroker.exe");
            // The broker path is used when UpdateBroker.exe exists in the program folder.
            if (File.Exists(brokerPath))
            {
                RunBrokerAndExit(newInstallFileName);
                return;
            }

            // Fallback: run the package installer directly (legacy behavior).
            RunNewInstallAndExitLegacy(newInstallFileName);
        }

        private void RunNewInstallAndExitLegacy(string newInstallFileName)
        {
            var process = new Process
            {
                StartInfo = { FileName = newInstallFileName },
            };
            // Passes the program directory to the installer along with the /S and /D= switches.
            process.StartInfo.Arguments = string.Format(" /S /D={0}", Configuration.ProgramDirectory);
            process.Start();

            // Setting OK closes the modal dialog, and CheckForUpdates then calls Application.Exit.
            DialogResult = DialogResult.OK;
        }

        private void RunBrokerAndExit(string newInstallFileName)
        {
            string brokerInProgram = Configuration.FileInProgramDirectory("UpdateBroker.exe");
            // The broker runs from a temp copy rather than from the program folder.
            string brokerInTemp = UFile.MyGetTempFileName("BROKER");

            try
            {
                File.Copy(brokerInProgram, brokerInTemp, overwrite: true);
            }
            catch
            {
                // If the copy fails, the method returns without launching anything or setting
                // DialogResult, so the application keeps running.
                return;
            }

            // Base64 of UTF-8 contains no spaces or quotes, so a path like "C:\Program Files\App"
            // still reaches the broker as one argument.
            string base64Installer = Convert.ToBase64String(
                System.Text.Encoding.UTF8.GetBytes(newInstallFileName));
            string base64ProgramPath = Convert.ToBase64String(
                System.Text.Encoding.UTF8.GetBytes(Configuration.ProgramDirectory));

            var process = new Process
            {
                StartInfo =
                {
                    FileName = brokerInTemp,
                    Arguments = base64Installer + " " + base64ProgramPath,
                    UseShellExecute = false,
                },
            };
            process.Start();

            DialogResult = DialogResult.OK;
        }

        public static void CheckForUpdates()
        {
            var updateform = new UpdateForm();
            updateform.PopulateLocalVersions();
            // With no valid update location, the button stays disabled and label1 shows the saved
            // location inside the localized error message.
            if (updateform.CurrentUpdateLocation != string.Empty)
            {
                if (UInternet.InternetConnectionExists)
                {
                    updateform.ReadRemoteVersions();
                    updateform.label1.Text = UpdateNotificationString();
                    updateform.updateAllBtn.Enabled = true;
                }
                else
                {
                    // When there is no internet connection the remote versions are not read, so
                    // the version boxes keep their designer text.
                    updateform.updateAllBtn.Enabled = false;
                }
                updateform.updateAllBtn.Text = UpdateButtonName();
                Version localExeVersion = Configuration.GetLocalExe_Version();
                var remoteExeVersion = new Version(Configuration.GetRemoteExeVersion);
                // A remote build older than the local one disables the button even when it was
                // just enabled.
                if (remoteExeVersion < localExeVersion) updateform.updateAllBtn.Enabled = false;
            }
            else
            {
                updateform.updateAllBtn.Enabled = false;

                string updateLocation = Configuration.GetSavedUpdateLocation();
                string msgInvalidUpdateURL = TEXT.GetInterface(IniSection, "msg_invalidupdateurl");
                string message = string.Format(msgInvalidUpdateURL, updateLocation);
                updateform.label1.Text = message;
            }
            // OK is set only after an installer or broker has been started.
            if (updateform.ShowDialog() == DialogResult.OK) Application.Exit();
        }

        private static string UpdateNotificationString()
        {
            // Only a strictly newer remote version counts, so equal versions get the most-recent
            // text and the Repair button name.
            string entry = UpdateIsNecessary() ? "const_newerversion" : "const_mostrecentversion";
            return TEXT.GetInterface(IniSection, entry);
        }

        private static string UpdateButtonName()
        {
            return TEXT.GetInterface(IniSection, UpdateIsNecessary() ? "updateAllBtn" : "RepairBtn");
        }

        private static bool UpdateIsNecessary()
        {
            Version localExeVersion = Configuration.GetLocalExe_Version();
            var remoteExeVersion = new Version(Configuration.GetRemoteExeVersion);
            return localExeVersion < remoteExeVersion;
        }

        private void UpdateAllBtnClick(object sender, EventArgs e)
        {
            toolStripStatusLabel1.Text = TEXT.GetInterface(IniSection, "const_updating");
            // Repainting now shows the status text before the blocking update begins.
            Refresh();
            Cursor = Cursors.WaitCursor;
            // The prior enabled state is saved and restored so the button ends as it started,
            // whatever the outcome.
            bool enabledStatus = updateAllBtn.Enabled;
            updateAllBtn.Enabled = false;
            var remoteExeVersion = new Version(Configuration.GetRemoteExeVersion);
            // Uses <= so that equal versions still reinstall, which is the repair case.
            if (Configuration.GetLocalExe_Version() <= remoteExeVersion) UpdateVelnotroInstallation();

            updateAllBtn.Enabled = enabledStatus;

            Cursor = Cursors.Default;
            // Set on every path once UpdateVelnotroInstallation returns, because that method
            // reports its own failures in message boxes.
            toolStripStatusLabel1.Text = TEXT.GetInterface(IniSection, "const_completed");
        }

        private void UpdateFormHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpHelper.ShowHelpFile(this, "333");
        }

        private void UpdateAllBtn_MouseEnter(object sender, EventArgs e)
        {
            string msgUpdateURL = TEXT.GetInterface(IniSection, "msg_updateurl");
            // While the pointer is over Update, the status strip shows which location updates come
            // from.
            string message = string.Format(msgUpdateURL, CurrentUpdateLocation);
            toolStripStatusLabel1.Text = message;
        }

        private void UpdateAllBtn_MouseLeave(object sender, EventArgs e)
        {
            toolStripStatusLabel1.Text = string.Empty;
        }
    }
}
