/*
 * Runs the application's main window. Modules join through IntegrateModuleToMainForm, and the File
 * commands open, save, reset or download projects for whichever module ModulesDispatcher reports
 * as current. Saves pass through SaveCurrentToFile, which guards the example file, and successful
 * saves plus opens from the dialog, a URL or a recent entry go through AddToMRUs, which rebuilds
 * the tagged recent items. SetIndicators builds the status icons and each connection change
 * refreshes them, marshalling to the UI thread where needed. Language changes relocalize the
 * modules and the menu, and closing is cancelled while any module is busy or its ConfirmClear
 * returns true.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Core.Config;
using VelnoTro.Core.Invisible;
using VelnoTro.Core.Interfaces;
using VelnoTro.DockingMainMock;
using VelnoTro.Library;
using VelnoTro.Dialogs;
using VelnoTro.Utils;
using VelnoTro.Core.Utils;
using VelnoTro.Local;
using VelnoTro.Lib.Data;
using VelnoTro.Lib.FileControls;
using VelnoTro.Library.Stata;
using VelnoTro.Modules.Manager;
using Out.Editable;
using VelnoTro.Properties;
using UStrings = VelnoTro.Utils.UStrings;
#endregion

namespace VelnoTro
{
    /// <summary>
    /// Main window: hosts module pages in ModulesTabHolder, runs the project file commands and the
    /// recent list, and keeps the status strip indicators current.
    /// </summary>
    public class MainForm : Form, IMainForm 
	{
	    #region Properties
        /// <summary>
        /// Returns the same strip that InitializeComponent assigns to MainMenuStrip, so both names
        /// reach one menu.
        /// </summary>
        public MenuStrip VelnoTro_Main_Menu
        {
            get
            {
                return menuStrip1;
            }
        }
        /// <summary>
        /// Assigned only in InitializeComponent. The constructor's optional refresh entry and
        /// IntegrateCustomTabMenuItem append to its drop-down.
        /// </summary>
        public ToolStripMenuItem ToolsItem { get; private set; }
        /// <summary>
        /// MainFormLoad enables it only when at least two modules are enabled.
        /// </summary>
        public ToolStripMenuItem ModulesItem { get; private set; }
        /// <summary>
        /// Receives one page per module from IntegrateModuleToMainForm. InitializeComponent sets
        /// its tab headers to one pixel high.
        /// </summary>
        public TabControl ModulesTabHolder { get; private set; }

        /// <summary>
        /// Exists only while the session is redirected and the banner has not been hidden.
        /// </summary>
        ToolStripStatusLabel _redirectionStatusIndicator;
        /// <summary>
        /// Created in SetIndicators; FillVersions writes its text.
        /// </summary>
        ToolStripStatusLabel _currentVersionLabel;

        /// <summary>
        /// Creates module menu entries, posts hints and localizes the menu tree.
        /// </summary>
        readonly MenuExtender _mainMenuExtender;
        #endregion
        #region Designer fields
        /// <summary>
        /// Owns inetConnectionMonitor1. Dispose disposes this container, which releases the monitor
        /// with it.
        /// </summary>
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem printPreviewToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem contentsToolStripMenuItem;
        private ToolStripMenuItem indexToolStripMenuItem;
        private ToolStripMenuItem searchToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem aboutToolStripMenuItem;
        /// <summary>
        /// Used by LoadAction. Its first filter offers both project extensions together.
        /// </summary>
        private OpenFileDialog OpenProjectDialog;
        /// <summary>
        /// Its FileOk is wired to the same extension check as the dialog built in AskNameAndSave.
        /// </summary>
        private SaveFileDialog SaveProjectDialog;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private ToolStripMenuItem registerToolStripMenuItem;
        private ToolStripMenuItem velnoTroWebpageToolStripMenuItem;
        private ToolStripMenuItem selectModuleToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tableBrowserToolStripMenuItem;
        private ToolStripMenuItem tSTToolStripMenuItem;
        public ToolStripMenuItem debugModeToolStripMenuItem;
        public ToolStripMenuItem convertToolStripMenuItem;
        private StatusStrip statusStrip1;
        /// <summary>
        /// Its Enabled state is the connection indicator. Its position is also the anchor that
        /// SetIndicators and DisplayRedirectionIndicator use when inserting labels.
        /// </summary>
        private ToolStripStatusLabel internetStatusLabel;
        private ToolStripStatusLabel debugStatusLabel;
        private ToolStripMenuItem openURLToolStripMenuItem;
        /// <summary>
        /// Built with the form's components container, so it is disposed with the form.
        /// </summary>
        private InetConnectionMonitor inetConnectionMonitor1;
        /// <summary>
        /// Its ToolTipText carries a text key rather than display text; RefreshRegisteredStatus
        /// sets it and StatusIconMouseEnter looks it up.
        /// </summary>
        private ToolStripStatusLabel registerStatusLabel;
        private ToolStripStatusLabel portableStatusLabel;
        private ToolStripStatusLabel NBSLicenseStatusLabel;
        private ToolStripMenuItem createPortableVersionOnUSBToolStripMenuItem;
        private ToolStripStatusLabel updateStatusLabel;
        private ToolStripMenuItem exportToPortableProjectToolStripMenuItem;
        private ToolStripMenuItem openExampleProjectToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        /// <summary>
        /// Hidden in the designer, and otherwise handed only to the ProgressDisplay wrappers that
        /// ProgDisplay builds.
        /// </summary>
        private ToolStripProgressBar ProgBar;
        /// <summary>
        /// Shared by SetStatusText, the indicator hover hints and each ProgressDisplay wrapper, so
        /// whichever writes last wins.
        /// </summary>
        private ToolStripStatusLabel StatusLabel;
        #endregion
        #region Constructor
	    public MainForm()
		{
	        // Published before anything else in the constructor runs.
	        Configuration.MainFormReference = this;

            this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Set after the designer code. The window cannot be shrunk below 800 by 600 pixels,
            // while the designed 1012 by 741 client area stays above that floor.
            this.MinimumSize = new Size(800, 600);
			// Created after InitializeComponent but before MainFormLoad and
			// IntegrateModuleToMainForm, both of which use it.
			_mainMenuExtender = new MenuExtender();

            // Kept hidden; its handler is not reachable from the menu.
            exportToPortableProjectToolStripMenuItem.Visible = false;

            // Runs after InitializeComponent so that the controls it adjusts exist.
            LanguageManager.AdjustFormRightToLeft(this);
                  
            // Besides creating the labels, this subscribes to the connection monitor and runs the
            // first round of status refreshes.
            SetIndicators();
            // Clears the designer's placeholder text in the main status label.
            SetStatusText(string.Empty);
            KeyDown += MainFormKeyDown;
            KeyPreview = true;

            // Must follow SetIndicators, which creates _currentVersionLabel; before that the label
            // is null.
            FillVersions();
            
            // The extra Tools entry appears only when REFRESH_INI/AllowRefreshIni is true; it
            // defaults to false.
            if(Configuration.ReadBoolValue("REFRESH_INI", "AllowRefreshIni", false))
            {
                // Added without a Tag and appended after the designer's Tools items.
                var cm = ToolsItem.DropDownItems.Add(">>>REFRESH INI");
                cm.Click += RefreshItemClick;
            }


            // A variable that is not set gives null, which matches neither value, so the extra
            // entry is skipped.
            var username = Environment.GetEnvironmentVariable("USERNAME");
            var userdomain = Environment.GetEnvironmentVariable("USERDOMAIN");
            if(username == "Admin" && userdomain == "DEVSTATION")
            {
                // Appended after Exit without a Tag. RemoveMRUs removes only MruMarker items, so
                // this entry stays through every rebuild of the recent list.
                var tsci = fileToolStripMenuItem.DropDownItems.Add("Paper Settings");
                tsci.Click += paperSettingsClick;
            }
		}
        #endregion

        /// <summary>
        /// Lets the user edit the stored paper settings in a standard page setup dialog, then
        /// stores the result as a string in OPTIONS/PaperSettings.
        /// </summary>
        void paperSettingsClick(object sender, EventArgs e)
        {
            var psd = new PageSetupDialog();
            // The cached string is parsed, turned back into a string and parsed again before being
            // applied to fresh PageSettings.
            var os_ps = new PageSettings();
            var cachedSettings = Configuration.ReadStringValue("OPTIONS", "PaperSettings", string.Empty);
            var cache = FormatOptions.GetFormatting(cachedSettings);
            var settings = FormatOptions.GetFormatting(cache.ToString());
            // Applies the parsed values to the fresh PageSettings that the dialog will edit.
            settings.SetFormatting(os_ps);
            psd.PageSettings = os_ps;
            psd.ShowDialog();
            // The settings are written back however the dialog was closed.
            cachedSettings = FormatOptions.PageSettingsToString(os_ps);
            Configuration.WriteStringValue("OPTIONS", "PaperSettings", cachedSettings);
        }

        /// <summary>
        /// Hands the current module's name and its stored source line to
        /// VelnotroModuleIniFilesMerger.RefreshIni. The method is static, so it touches no form
        /// state.
        /// </summary>
        static void RefreshItemClick(object sender, EventArgs e)
        {
            // Without redirection the refresh still proceeds after the warning.
            if(!VelnoTro_Session.SessionIsRedirected)
            {
                MessageBox.Show("Warning! Session redirection is not currently used. Will proceed anyways.");
            }
            // A current module must exist. Its name serves as both the configuration key and the
            // merge target.
            var mod = ModulesDispatcher.CurrentModule;
            string tag = mod.ModuleInfo.ModuleName;
            // The source line is keyed by module name in the REFRESH_INI section; with none
            // stored, nothing is refreshed.
            var sourcesLine = Configuration.ReadStringValue("REFRESH_INI", tag, String.Empty);
            if(String.IsNullOrEmpty(sourcesLine))
            {
                MessageBox.Show("Can't refresh ini files. Module source is unavailable.");
                return;
            }
            VelnotroModuleIniFilesMerger.RefreshIni(tag, sourcesLine);
        }

        /// <summary>
        /// Builds the version label text from the local executable version and the stored remote
        /// version string, both shortened by UStrings.TruncateVersion. Called from the constructor
        /// and again from each RefreshUpdateStatus, so the label follows a newly fetched remote
        /// version.
        /// </summary>
        void FillVersions()
        {
            string Ver_Loc = Configuration.GetLocalExe_Version().ToString();
            string Ver_Rem = Configuration.GetRemoteExeVersion;
            var tVerLoc = UStrings.TruncateVersion(Ver_Loc);
            var tVerRem = UStrings.TruncateVersion(Ver_Rem);
            var format = " VelnoTro {0} ";
            // The remote version is shown only when it differs from the local one. With truncated
            // versions "3.1" and "3.2" the label reads " VelnoTro 3.1 /3.2"; when they are equal it
            // reads " VelnoTro 3.1 " and the unused second argument is ignored.
            if(tVerLoc != tVerRem)
            {
                format += "/{1}";
            }
            var outline = String.Format(format, tVerLoc, tVerRem);
            _currentVersionLabel.Text = outline;
        }

        private void MainFormKeyDown(object sender, KeyEventArgs e)
        {
            // Equality rather than a mask test, so Ctrl+Shift+F4 or Ctrl+Alt+F4 do not toggle.
            // KeyPreview, set in the constructor, lets the form see the key before the focused
            // control does.
            if ((e.KeyCode == Keys.F4) && (Control.ModifierKeys == Keys.Control))
            {
                // Marking the key handled stops further KeyDown processing of it.
                e.Handled = true;
                ToggleLanguage();
            }
        }

        /// <summary>
        /// Switches between English and one stored alternative language by rewriting
        /// OPTIONS/Language3, then refreshes all localized text.
        /// </summary>
        private void ToggleLanguage()
        {
            // From ENG the toggle goes to AltLanguage; from any other language it always goes back
            // to ENG. With no AltLanguage stored, the default is ENG, so the toggle stays on
            // English.
            var alternativeLanguage = Configuration.ReadStringValue("OPTIONS", "AltLanguage", "ENG");
            // With AltLanguage set to "FRA", a press on ENG targets FRA and the next press targets
            // ENG again.
            var targetLanguage = "ENG";
            if (Configuration.GetVelnoTroLanguage() == "ENG")
            {
                targetLanguage = alternativeLanguage;
            }
            // The choice is stored before any text is refreshed.
            Configuration.WriteStringValue("OPTIONS", "Language3", targetLanguage);
            // The language change is announced before localizing, so every text lookup that
            // follows already uses the new language. The title goes last because it is built from
            // translated strings.
            LanguageManager.LanguageChanged();
            LocalizeEverything();
            UpdateTitle();
        }
        #region IndicatorInits
        /// <summary>
        /// Wires the status strip: click handlers, hover hints and the connection event. It inserts
        /// the version label and the optional redirection banner and computes each icon's first
        /// state. Each call adds its handlers and labels again, so it runs once, from the
        /// constructor.
        /// </summary>
        private void SetIndicators()
		{
            // Stays hidden until RefreshUpdateStatus finds a newer remote version.
            updateStatusLabel.Visible = false;
            updateStatusLabel.Click += UpdateStatusLabelClick;

			// From here on, every connectivity change runs
			// InetConnectionMonitor1ConnectionStatusChanged, which repeats the internet, license
			// and update refreshes.
			inetConnectionMonitor1.ConnectionStatusChanged += InetConnectionMonitor1ConnectionStatusChanged;

            registerStatusLabel.Click += RegisterStatusLabelClick;

            // FillVersions replaces this initial text in the constructor.
            _currentVersionLabel = new ToolStripStatusLabel("VelnoTro");
            // Designer order is StatusLabel, ProgBar, internetStatusLabel, so the internet icon
            // sits at index 2 and the version label goes in at index 1, between the status text
            // and the progress bar.
            int insertPos = statusStrip1.Items.IndexOf(internetStatusLabel) - 1;
            statusStrip1.Items.Insert(insertPos, _currentVersionLabel);

		    // The version label must be in place before this call. Outside batch mode,
		    // RefreshInternetStatus reaches SetInternetDependentMenuItems, then
		    // RefreshUpdateStatus, then FillVersions, which writes to the label.
		    RefreshInternetStatus();
			// The previous call already reached this through TrySendPendingRegistration; this call
			// repeats the same icon lookup.
			RefreshRegisteredStatus();
            RefreshPortableStatus();
            RefreshLicenseStatus();
            // Runs after the version label is inserted, so the redirection banner lands directly
            // before the internet icon and after the progress bar.
            DisplayRedirectionIndicator();

            // The redirection banner is not in this list, so hovering it sets no status text.
            var indicators = new ToolStripStatusLabel[]
            {
                internetStatusLabel, 
                registerStatusLabel, 
                updateStatusLabel, 
                NBSLicenseStatusLabel,
                debugStatusLabel, 
                portableStatusLabel,
                _currentVersionLabel
            };

            SubscribeIndicators(indicators);
		}

        /// <summary>
        /// Every label gets the same pair of handlers, and StatusIconMouseEnter tells them apart by
        /// reference.
        /// </summary>
        private void SubscribeIndicators(IEnumerable<ToolStripStatusLabel> indicators)
        {
            foreach(var indic in indicators)
            {
                indic.MouseEnter += StatusIconMouseEnter;
                indic.MouseLeave += StatusIconMouseLeave;
            }
        }

        /// <summary>
        /// Shows a localized hint in the main status label while the mouse is over an indicator,
        /// looked up through TEXT.GetInterface. The labels are distinct objects, so at most one
        /// branch sets the text, and a sender that matches none leaves it empty.
        /// </summary>
        private void StatusIconMouseEnter(object sender, EventArgs e)
        {
            string text = string.Empty;
            if (sender == internetStatusLabel)
            {
                text = TEXT.GetInterface("MAIN_FORM", "hint_connected_internet");
            }
            if (sender == registerStatusLabel)
            {
                // The register label's ToolTipText holds a text key such as "status_unreg", set in
                // RefreshRegisteredStatus, and the key is looked up here. An unmatched status
                // leaves it empty.
                text = TEXT.GetInterface("REGISTER_FORM", registerStatusLabel.ToolTipText);
            }
            if (sender == updateStatusLabel)
            {
                text = TEXT.GetInterface("MAIN_FORM", "hint_update_available");
            }
            if (sender == NBSLicenseStatusLabel)
            {
                text = TEXT.GetInterface("MAIN_FORM", "hint_license_available");
            }
            if (sender == debugStatusLabel)
            {
                text = TEXT.GetInterface("MAIN_MENU", "MENU_TLS_DEBUGMODE");
            }
            if (sender == portableStatusLabel)
            {
                text = TEXT.GetInterface("MAIN_FORM", "hint_portable_mode");
            }
            if(sender == _currentVersionLabel)
            {
                // The version label shows system details instead of a fixed hint.
                text = GetDescLine();
            }
            SetStatusText(text);
        }

        /// <summary>
        /// Clearing on leave means a hint never outlives the hover. It also clears any text another
        /// caller set through SetStatusText.
        /// </summary>
        void StatusIconMouseLeave(object sender, EventArgs e)
        {
            SetStatusText(string.Empty);
        }


        /// <summary>
        /// Builds one line from localized labels, shaped like "&lt;running on&gt;: &lt;OS version
        /// string&gt;; &lt;CPU&gt;: 8 &lt;cores&gt;; &lt;resolution&gt;: 1920x1080; NBS: " plus the
        /// license end date. The words in angle brackets come from TEXT.
        /// </summary>
        static string GetDescLine()
        {
            // Only the primary screen's size is reported.
            int w = Screen.PrimaryScreen.Bounds.Width;
            int h = Screen.PrimaryScreen.Bounds.Height;
            string text = TEXT.GetInterface("TABLES_COMPONENT", "const_runningon") + ": " + Environment.OSVersion.VersionString +
                          "; " + TEXT.GetInterface("TABLES_COMPONENT", "const_wordcpu") + ": " + Environment.ProcessorCount + " " + TEXT.GetInterface("TABLES_COMPONENT", "const_wordcores") + "; " +
                          TEXT.GetInterface("TABLES_COMPONENT", "const_screenresolution") + ": " + w + "x" + h;
            var until = NumericsLicense.NBSLicenseValidUntil;
            // The "NBS" prefix is not localized. ToShortDateString follows the current culture.
            text += "; NBS: " + until.ToShortDateString();
            return text;
        }

        /// <summary>
        /// Clicking the registration icon opens the same form as Help &gt; Register.
        /// </summary>
        void RegisterStatusLabelClick(object sender, EventArgs e)
        {
            RegisterProgram();
        }

        void UpdateStatusLabelClick(object sender, EventArgs e)
        {
            string text = TEXT.GetInterface("MAIN_FORM", "msg_update");
            DialogResult dr = MessageBox.Show(text, "VelnoTro", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // The update runs only after the user confirms.
            if (dr == DialogResult.Yes)
            {
                UpdateAction();
            }
        }

        /// <summary>
        /// Pushes the monitor's current connectivity to the internet icon and to the menu items
        /// that need a connection. It is public and may be called from another thread; Invoke
        /// blocks the caller until the UI thread has applied the change.
        /// </summary>
        public void RefreshInternetStatus()
        {
            bool internet = inetConnectionMonitor1.Connected;
            // This can run on the connection monitor's thread, so control changes go through
            // Invoke. Connected is read once, so both strips see the same value.
            if(statusStrip1.InvokeRequired)
            {
                statusStrip1.Invoke(new MethodInvoker(
                                        () => internetStatusLabel.Enabled = internet));
            }
            else
            {
                internetStatusLabel.Enabled = internet;
            }

            if(menuStrip1.InvokeRequired)
            {
                menuStrip1.Invoke(new MethodInvoker(
                                       delegate 
                                       {
                                           // This also refreshes the update status and tries to
                                           // send a pending registration, so every connectivity
                                           // refresh reaches both.
                                           SetInternetDependentMenuItems(internet);
                                       }));
            }
            else
            {
                SetInternetDependentMenuItems(internet);
            }
        }

        /// <summary>
        /// Picks the registration icon and the hint key for the status that RegStatus returns, then
        /// loads the icon from the assembly's embedded resources.
        /// </summary>
        public void RefreshRegisteredStatus()
        {
            // The name from RegStatus is kept only when the status matches no case below.
            string resourceName = RegStatus.GetIconName();
            string tooltip = string.Empty;
            RegistrationStatus status = RegStatus.GetRegistrationStatus();
            switch (status)
            {
                case RegistrationStatus.NotRegistered:
                    resourceName = "1311897455_user_silhouette.png"; //not registered
                    tooltip = "status_unreg";
                    break;
                case RegistrationStatus.Anonymous:
                    resourceName = "1311894757_user_anonymous.png"; 
                    tooltip = "status_anonym";
                    break;
                case RegistrationStatus.Registered:
                    resourceName = "1311894997_user1.png";
                    tooltip = "status_registered";
                    break;
                case RegistrationStatus.Pending:
                    resourceName = "1314144106_cnr-pending.png";
                    tooltip = "status_pending";
                    break;
            }

            registerStatusLabel.ToolTipText = tooltip;
            var assembly = Assembly.GetExecutingAssembly();
            // For Registered this builds "VelnoTro.Resources.1311894997_user1.png".
            string resname = string.Format("VelnoTro.Resources.{0}", resourceName);
            // The resource name is "VelnoTro.Resources." plus the file name. If no such resource is
            // embedded, the previous image stays.
            var str = assembly.GetManifestResourceStream(resname);
            if (str != null)
            {
                // The stream is not disposed, which Image.FromStream requires for as long as the
                // image is in use.
                registerStatusLabel.Image = Image.FromStream(str);
            }
        }

        /// <summary>
        /// Shows the portable icon according to whether Configuration.GetPortableFolder names an
        /// existing directory. SetIndicators calls it.
        /// </summary>
        public void RefreshPortableStatus()
        {
            string to = Configuration.GetPortableFolder();
            bool exists = Directory.Exists(to);
            // The portable icon is shown only while the portable folder exists.
            portableStatusLabel.Enabled = exists;
            portableStatusLabel.Visible = exists;
        }

	    /// <summary>
	    /// Attempts a license update when online and an update is recommended, then sets the icon's
	    /// visibility and clickability from the answer it reads afterwards.
	    /// </summary>
	    public void RefreshLicenseStatus()
	    {
            // Connectivity is read once up front. The same value gates both the update attempt and
            // the icon's Enabled state.
            bool internet = inetConnectionMonitor1.Connected;
            bool needUpdate = NumericsLicense.UpdateRecommended();
	        if (internet)
	        {
                if (needUpdate)
                {
                    NumericsLicense.UpdateLicenseIfNecessary();
                }
	        }
	        // Read again because UpdateLicenseIfNecessary may have changed the answer. For
	        // example, online with an update recommended, a successful update that turns this
	        // false hides the icon; if it stays true, the icon stays visible and clickable.
	        needUpdate = NumericsLicense.UpdateRecommended();
            if(statusStrip1.InvokeRequired)
            {
                statusStrip1.Invoke(new MethodInvoker(() =>           
                                    {
                                        // A ToolStripItem raises DoubleClick only when
                                        // DoubleClickEnabled is true;
                                        // NBSLicenseStatusLabelDoubleClick depends on this.
                                        NBSLicenseStatusLabel.DoubleClickEnabled = true;
                                        // The icon shows whenever an update is recommended but is
                                        // clickable only while online. Offline with an update
                                        // recommended gives a visible, greyed icon.
                                        NBSLicenseStatusLabel.Enabled = needUpdate && (internet);
                                        NBSLicenseStatusLabel.Visible = needUpdate;
                                    }));
            }
            else
            {
                NBSLicenseStatusLabel.DoubleClickEnabled = true;
                NBSLicenseStatusLabel.Enabled = needUpdate && (internet);
                NBSLicenseStatusLabel.Visible = needUpdate;
            }
	    }

	    /// <summary>
	    /// Decides whether the update icon shows by comparing the remote executable version with
	    /// the local one, then rewrites the version label. Reached from
	    /// SetInternetDependentMenuItems and from each connection change.
	    /// </summary>
	    public void RefreshUpdateStatus()
	    {
	        // Batch mode always hides the update icon and skips the remote check.
	        if(Configuration.BatchMode)
	        {
	            updateStatusLabel.Visible = false;
                updateStatusLabel.Enabled = false;
	            return;
	        }
            // The remote version string is refreshed only when online; offline, the last stored
            // string is compared.
            if (inetConnectionMonitor1.Connected)
            {
                Configuration.UpdateRemoteVersionsString();
                updateStatusLabel.Enabled = true;
            }
            else
            {
                updateStatusLabel.Enabled = false;
            }

            // new Version throws when the stored remote string is not a valid version.
            var remote = new Version(Configuration.GetRemoteExeVersion);
            var local = Configuration.GetLocalExe_Version();
            // System.Version compares component by component. Remote 3.10.0 against local 3.9.2
            // gives true, because 10 > 9, even though a string comparison would say otherwise.
            var needUpdate = remote > local;
            updateStatusLabel.Visible = needUpdate;
            FillVersions();
	    }
	    #endregion
        /// <summary>
        /// DoubleClick fires only because RefreshLicenseStatus sets DoubleClickEnabled. The icon is
        /// visible only while an update is recommended.
        /// </summary>
        private void NBSLicenseStatusLabelDoubleClick(object sender, EventArgs e)
        {
            NumericsLicense.UpdateLicenseIfNecessary();
            // Refreshing afterwards hides the icon once no update is recommended.
            RefreshLicenseStatus();
        }
        #region Redir
        /// <summary>
        /// Removes the redirection banner and takes the Hide context menu off the strip.
        /// </summary>
        void TsiClick(object sender, EventArgs e)
        {
            statusStrip1.ContextMenu = null;
            // Serves both the "Hide" context item and a click on the banner. The null checks let
            // repeated calls do nothing.
            if (_redirectionStatusIndicator == null) return;
            // Once removed, the label's Owner is null, so a second call finds nothing to remove
            // even though the field still holds the label.
            var ow = _redirectionStatusIndicator.Owner;
            if (ow != null)
            {
                ow.Items.Remove(_redirectionStatusIndicator);
            }
        }

        /// <summary>
        /// Enables or disables the online-only menu entries and the update icon, then refreshes the
        /// update state and retries a pending registration. It touches controls, so
        /// RefreshInternetStatus marshals it to the UI thread when needed.
        /// </summary>
        void SetInternetDependentMenuItems(bool active)
        {
            checkForUpdatesToolStripMenuItem.Enabled = active;
            velnoTroWebpageToolStripMenuItem.Enabled = active;
            openURLToolStripMenuItem.Enabled = active;
            // RefreshUpdateStatus, called just below, may overwrite this from its own connectivity
            // reading, or set it to false in batch mode.
            updateStatusLabel.Enabled = active;
            RefreshUpdateStatus();
            TrySendPendingRegistration();
        }

        /// <summary>
        /// Adds a red-on-yellow banner of the form "{ REDIRECTED TO: " plus the short redirect
        /// folder plus " }", placed just before the internet icon.
        /// </summary>
        public void DisplayRedirectionIndicator()
        {
            // Nothing is created unless the session is redirected, so _redirectionStatusIndicator
            // stays null otherwise.
            if (!VelnoTro_Session.SessionIsRedirected)
            {
                return;
            }
            string redtext = VelnoTro_Session.GetRedirFolderShort();
            const string prefix = "{ REDIRECTED TO: ";
            const string suffix = " }";
            string outstring = prefix + redtext + suffix;
            // The Hide menu is set on the whole status strip, so a right-click anywhere on it
            // offers Hide; TsiClick removes the menu again.
            statusStrip1.ContextMenu = new ContextMenu(new[] { new MenuItem("Hide", TsiClick) });
            _redirectionStatusIndicator = new ToolStripStatusLabel(outstring)
            {
                BorderStyle = Border3DStyle.SunkenInner,
                BorderSides = ToolStripStatusLabelBorderSides.All,
                ForeColor = Color.Red,
                BackColor = Color.Yellow
            };
            _redirectionStatusIndicator.Click += TsiClick;
            // Inserting at the internet icon's index moves that icon, and every label after it,
            // one place to the right.
            int i = statusStrip1.Items.IndexOf(internetStatusLabel);
            statusStrip1.Items.Insert(i, _redirectionStatusIndicator);
        }
        #endregion

        /// <summary>
        /// Hooks a module into the main window: a menu entry through the menu extender, a tab page
        /// for its UI, and the recent-file list for its name. The tab index is set after the page
        /// is added because it is read from the page's position in the collection.
        /// </summary>
        public void IntegrateModuleToMainForm(IModule m)
		{
            _mainMenuExtender.CreateModuleMenuEntry(m);
			this.ModulesTabHolder.TabPages.Add(m.Page);
            // The tab index matches the page's position in ModulesTabHolder.
            m.Page.TabIndex = ModulesTabHolder.TabPages.IndexOf(m.Page);

            var tag = m.ModuleInfo.ModuleName;
            // The tab header uses the untranslated module name.
            m.Page.Text = tag;
            // The File menu list is rebuilt for the newly integrated module.
            RefreshMRUs(tag);
		}

        /// <summary>
        /// Turns the whole main menu on or off in one step; each item keeps its own Enabled value.
        /// </summary>
        public void SetMenuEnabled(bool value)
        {
            MainMenuStrip.Enabled = value;
        }

        /// <summary>
        /// Reapplies the current language to the module entries, every module and the main menu,
        /// and writes start and end times to the trace output. Called at load, after Ctrl+F4 and
        /// after a language change in Options.
        /// </summary>
        void LocalizeEverything()
        {
            var timestamp = DateTime.Now;
            Trace.WriteLine(timestamp.TimeOfDay + " Begin LocalizeAllModules()");
            // Module entries are refreshed before the modules are localized; the main menu comes
            // last.
            ModulesListProvider.RefreshModuleEntries();
            ModulesDispatcher.LocalizeAllModules();
            Trace.WriteLine(DateTime.Now.TimeOfDay + " End LocalizeAllModules()");
            LocalizeMainMenu();
      }

        void LocalizeMainMenu()
        {
            var timestamp = DateTime.Now;
            Trace.WriteLine(timestamp.TimeOfDay + " Begin LocalizeMainMenu()");
            // Only the top-level items are passed; the extender's recursive method handles the
            // nested ones.
            _mainMenuExtender.LocalizeMenuItemsRecursive(menuStrip1.Items);
            Trace.WriteLine(DateTime.Now.TimeOfDay + " End LocalizeMainMenu()");
        }

		/// <summary>
		/// Brings the title and the debug indicators in line with the current module's debug flag.
		/// </summary>
		public void UpdateDebugStatus()
		{
			IModuleExt curMod = ModulesDispatcher.CurrentModule;
			// No current module means the title and the debug indicator are left as they are.
			if (curMod == null)
			{
				return;
			}
			UpdateTitle();
			IndicateDebugMode(curMod.GetDebugMode());
		}

		/// <summary>
		/// Rebuilds the window caption from the current module's project file name, an
		/// unsaved-changes mark, the translated module name and a debug marker.
		/// </summary>
		public void UpdateTitle()
		{
			IModuleExt curMod = ModulesDispatcher.CurrentModule;
			if (curMod == null)
			{
				return;
			}
		    bool debugMode = curMod.GetDebugMode();
		    string debugmodeText = TEXT.GetInterface("MAIN_FORM", "const_debugmode");
		    // When debug is off the marker is empty, so no brackets appear at the end of the
		    // title.
		    string dbgString = debugMode ? string.Format(" [{0}]", debugmodeText) : string.Empty;

			string modulestr = curMod.ModuleInfo.ModuleName;
			string translatedName = TEXT.ModuleNameByTag(modulestr);
		    string path = curMod.ModuleInfo.FN_Project;
            string savedMark = string.Empty;
            // For "C:\p\survey.velnotro" with unsaved changes and debug on, the title becomes
            // "survey* - VelnoTro: " plus the translated module name and the bracketed debug text.
            string noname = Path.GetFileNameWithoutExtension(path);
            if (curMod.ModuleInfo.ChangedSettings)
            {
                savedMark = "*";
            }
            
			string newTitle = string.Format("{0}{1} - VelnoTro: {2}{3}", noname, savedMark, translatedName, dbgString);
			Text = newTitle;
		}

		/// <summary>
		/// The menu check mark and the bug icon's Enabled state both mirror the flag; the icon
		/// stays visible either way.
		/// </summary>
		public void IndicateDebugMode(bool debugMode)
		{
			debugModeToolStripMenuItem.Checked = debugMode;
			debugStatusLabel.Enabled = debugMode;
		}

	    /// <summary>
	    /// Shows a save dialog seeded from a suggested path and saves to the chosen name. For
	    /// "D:\work\survey.ini" the dialog opens in D:\work with "survey" as the name, and
	    /// DefaultExt adds .velnotro when the user types no extension.
	    /// </summary>
	    bool AskNameAndSave(string suggestedFilename)
	    {
		    // The using block disposes the dialog on both the OK and the cancel path.
		    using (var sfd = new SaveFileDialog())
		    {
		        sfd.InitialDirectory = Path.GetDirectoryName(suggestedFilename);
		        sfd.FileName = Path.GetFileNameWithoutExtension(suggestedFilename);
		        sfd.AddExtension = true;
		        sfd.DefaultExt = "velnotro";
		        sfd.Filter = "VelnoTro-5 project files (*.velnotro) |*.velnotro|VelnoTro project files (*.ini) |*.ini";
            
		        // The hook accepts only .ini or .velnotro names.
		        sfd.FileOk += SaveProjectDialogFileOk;
		        if (sfd.ShowDialog() == DialogResult.OK)
		        {
		            string filename = sfd.FileName;
		            SaveCurrentToFile(filename);
		            // True means the dialog was confirmed. SaveCurrentToFile can still decline or
		            // fail without changing this result.
		            return true;
		        }
		        return false;
		    }
	    }

        /// <summary>
        /// Saves the current module to the given file. It refuses the module's bundled example file
        /// and reports write failures in a message box instead of passing them on.
        /// </summary>
        void SaveCurrentToFile(string fileName)
        {
            //---protect existing example files
            var module = ModulesDispatcher.CurrentModule;
            // Both paths are made full and lower-cased, so a relative or differently cased path to
            // the module's example file is still caught.
            string examplePath = Path.GetFullPath(GetExampleFileName(module.ModuleInfo.ModuleName)).ToLower();
            string currentPath = Path.GetFullPath(fileName).ToLower();
            if(currentPath == examplePath)
            {
                var emsg = TEXT.GetInterface("MAIN_FORM", "error_example_overwrite");
                MessageBox.Show(emsg, "VelnoTro", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                // Access errors and all other failures are handled the same way: show the message
                // if there is one, then return.
                module.SaveToProjectIniFile(fileName);
            }
            catch (UnauthorizedAccessException uaex)
            {
                string msg = uaex.Message;
                // An exception with an empty message is dropped without any box.
                if(! String.IsNullOrEmpty(msg))
                {
                    MessageBox.Show(msg, "VelnoTro", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                if (!String.IsNullOrEmpty(msg))
                {
                    MessageBox.Show(msg, "VelnoTro", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }

            // These steps run only after a successful save. On any exception the method returns
            // first, so ChangedSettings stays true and the title keeps its "*".
            AddToMRUs(fileName);
            module.ModuleInfo.FN_Project = fileName;
            module.ModuleInfo.ChangedSettings = false;
            UpdateTitle();
            // Runs last, after the recent list, the project name and the title have been updated.
            Configuration.CommitIniSettings();
        }

        /// <summary>
        /// Saves straight to the module's current project path with no dialog.
        /// </summary>
        void SaveCurrentSilent()
        {
            var cmod = ModulesDispatcher.CurrentModule;
            string path = cmod.ModuleInfo.FN_Project;
            SaveCurrentToFile(path);
        }

        /// <summary>
        /// Handles Save. A project without a real file name goes through the dialog with a
        /// suggestion inside the user's documents folder; one with a real name is saved in place.
        /// </summary>
        void SaveCurrentWithSuggestion()
        {
            var cmod = ModulesDispatcher.CurrentModule;
            string path = cmod.ModuleInfo.FN_Project;
            if (!cmod.ModuleInfo.ProjectNameIsReal)
            {
                string defSavePath = GetDefaultSavePath();
                // FN_Project is used as a bare file name here, so "project1" becomes the documents
                // folder path, a separator, then "project1".
                string suggest = defSavePath + Path.DirectorySeparatorChar + path;
                AskNameAndSave(suggest);
            }
            else
            {
                SaveCurrentToFile(path);
            }
        }

        /// <summary>
        /// Loads a project file into the current module, or offers a reset when the file is
        /// missing. It leaves the recent list alone; callers such as LoadAction and MiClick update
        /// it.
        /// </summary>
        void OpenProject(string projectFileName)
        {
            var mod = ModulesDispatcher.CurrentModule;
            // The current module must implement IUserReadyModule, because the cast below throws
            // otherwise.
            if (File.Exists(projectFileName))
            {
                ((IUserReadyModule)mod).UserLoadFromIniFile(projectFileName);
            }
            else
            {
                string upd = TEXT.GetInterface("COMMON_MODULE", "const_projectmissing") +
                    Environment.NewLine + TEXT.GetInterface("COMMON_MODULE", "const_wantreset");
                DialogResult dr = MessageBox.Show(upd, "VelnoTro", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Answering No leaves the current module as it is.
                if (dr == DialogResult.Yes)
                {
                    ResetAction();
                }
            }
        }

        /// <summary>
        /// Downloads a project from a URL to a temporary file, loads it like a local file, then
        /// deletes the copy. Any failure from the download onward, including one inside
        /// OpenProject, ends in an error box and a module reset.
        /// </summary>
        void OpenWebProject(string projectURL)
        {
            // The temporary name is chosen before the download, and SafeDelete then clears any
            // leftover file with that name.
            string tmpname = UFile.MyGetTempFileName("WPRJ");
            WebClient wc = UInternet.GetNewWebClient();
            // Credentials are attached only when a login is stored, for example one entered in
            // GetWebProjectNamePass.
            if (Configuration.Login != String.Empty)
            {
                wc.Credentials = new NetworkCredential(Configuration.Login, Configuration.Password);
            }

            Uri uriAsm;
            try
            {
                // A malformed URL resets the module and stops before any download starts.
                uriAsm = new Uri(projectURL);
            }
            catch
            {
                string msg = TEXT.GetInterface("FILELIST_COMPONENT", "FileInvalidURL");
                MessageBox.Show(String.Format(msg, projectURL), "VelnoTro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ResetAction();
                return;
            }
            try
            {
                UFile.SafeDelete(tmpname);
                wc.DownloadFile(uriAsm, tmpname);

                var fi = new FileInfo(tmpname);
                // An empty download counts as a failure and is handled by the catch below.
                if(fi.Length == 0)
                {
                    throw new Exception();
                }
                OpenProject(tmpname);
                UFile.SafeDelete(tmpname);
                // The project was loaded from a temporary file that has just been deleted, so its
                // name is reset.
                ModulesDispatcher.CurrentModule.ModuleInfo.ResetProjectName();
            }
            catch
            {
                string msg = TEXT.GetInterface("FILELIST_COMPONENT", "FileOpDownFailed");
                MessageBox.Show(String.Format(msg, projectURL), "VelnoTro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ResetAction();
            }
        }

        /// <summary>
        /// Builds the example path from the module name: a module named "XYZ" gives
        /// "\Example\XYZ.velnotro", resolved by FileInProgramDirectory.
        /// </summary>
        static string GetExampleFileName(string moduleTag)
        {
            string exampleFileName = Configuration.FileInProgramDirectory(string.Format(@"\Example\{0}.velnotro", moduleTag));
            return exampleFileName;
        }

        /// <summary>
        /// Loads the module's bundled example through OpenProject without adding it to the recent
        /// list.
        /// </summary>
        void OpenExampleProject()
        {
            var mod = ModulesDispatcher.CurrentModule;
            string moduleTag = mod.ModuleInfo.ModuleName;
            string exampleFileName = GetExampleFileName(moduleTag);
            OpenProject(exampleFileName);
        }

        /// <summary>
        /// Environment.SpecialFolder.Personal is the user's documents folder.
        /// </summary>
        static string GetDefaultSavePath()
        {
            string defSavePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return defSavePath;
        }

        /// <summary>
        /// Shows the simple URL dialog, which has no login fields.
        /// </summary>
        static string GetWebProjectName()
        {
            var frm = new AddWebDatasetSimpleForm(WebFormType.Wdt_Project);
            // An empty string means the dialog was cancelled.
            return frm.ShowDialog() != DialogResult.OK ? string.Empty : frm.URL;
        }

        /// <summary>
        /// Shows the URL dialog with login fields. ContentPassword goes to PasswordAES, alongside
        /// the plain login and password.
        /// </summary>
        static string GetWebProjectNamePass()
        {
            var frm = new AddWebDatasetForm(WebFormType.Wdt_Project);
            if(frm.ShowDialog() == DialogResult.OK)
            {
                // The credentials are kept in Configuration, where OpenWebProject reads Login and
                // Password.
                Configuration.Login = frm.Login;
                Configuration.Password = frm.Password;
                Configuration.PasswordAES = frm.ContentPassword;
                return frm.URL;
            }
            return string.Empty;
        }

        /// <summary>
        /// Asks the current module to reset itself. Used by Reset, by failed URL opens and by a
        /// confirmed missing-file prompt.
        /// </summary>
        void ResetAction()
        {
            var mod = ModulesDispatcher.CurrentModule;
            var reusel = (IUserReadyModule)mod;
            reusel.UserResetModule();
        }

        /// <summary>
        /// Cancelling the open dialog does nothing. Otherwise the chosen file is opened and then
        /// pushed onto the recent list.
        /// </summary>
        void LoadAction()
        {
            var dialogResult = OpenProjectDialog.ShowDialog();
            if (dialogResult != DialogResult.OK) return;
            string path = OpenProjectDialog.FileName;
            OpenProject(path);
            AddToMRUs(path);
        }

        /// <summary>
        /// Returns whether a save was attempted. With a real name, alwaysAsk chooses between the
        /// dialog and a silent save. Without one, the dialog always opens with a suggestion in the
        /// documents folder. The silent path returns true whatever SaveCurrentToFile then does.
        /// </summary>
        public  bool SaveAsAction(bool alwaysAsk)
        {
            var mod = ModulesDispatcher.CurrentModule;
            string path = mod.ModuleInfo.FN_Project;
            if (mod.ModuleInfo.ProjectNameIsReal)
            {
                if (alwaysAsk)
                {
                    return AskNameAndSave(path);
                }
                SaveCurrentSilent();
                return true;
            }
            string defSavePath = GetDefaultSavePath();
            string suggest = defSavePath + Path.DirectorySeparatorChar + path;
            return AskNameAndSave(suggest);
        }

        void RegisterProgram()
        {
            var regForm = new RegistrationForm();
            regForm.ShowDialog();
            // Refreshed after the modal form closes so the icon reflects any new registration.
            RefreshRegisteredStatus();
        }

        /// <summary>
        /// Gives a pending registration a chance to be sent on each connectivity refresh, then
        /// redraws the registration icon.
        /// </summary>
        void TrySendPendingRegistration()
        {
            UInternet.TrySendPendingRegistrationIfNeeded();
            RefreshRegisteredStatus();
        }

        /// <summary>
        /// Shared by the update icon, after confirmation, and by Help &gt; Check for Updates.
        /// </summary>
        static void UpdateAction()
        {
            UpdateForm.CheckForUpdates();
        }

		/// <summary>
		/// The indicator hovers also write here and clear it again when the mouse leaves.
		/// </summary>
		public void SetStatusText(string newStatusText)
		{
			StatusLabel.Text = newStatusText;
		}

        public IProgressDisplay ProgDisplay
        {
            get
            {
                // Each access builds a new wrapper around the same label and bar.
                return new ProgressDisplay(StatusLabel, ProgBar);
            }
        }

		/// <summary>
		/// Appends a module-supplied item to Tools, attaches its localized hint from
		/// MAIN_MENU_HINTS and subscribes it with the menu extender. For example, a Tag of "MENU_X"
		/// looks up the hint "MENU_X".
		/// </summary>
		public void IntegrateCustomTabMenuItem(ToolStripMenuItem controllingMenuItem)
		{
            // The menu item's Tag must be set; it is also the key for its hint.
            var tag = controllingMenuItem.Tag.ToString();
			string hint = TEXT.GetInterface("MAIN_MENU_HINTS", tag);
			ToolsItem.DropDownItems.Add(controllingMenuItem);
            _mainMenuExtender.PostHint(controllingMenuItem, hint);
			_mainMenuExtender.SubscribeToolStripMenuItem(controllingMenuItem);
		}
        #region MRU
        /// <summary>
        /// IntegrateModuleToMainForm and AddToMRUs call this with a module name; it is public, so
        /// other callers can rebuild the list for any module name.
        /// </summary>
        public void RefreshMRUs(string moduleTag)
        {
            // Removing before creating keeps entries from doubling up.
            RemoveMRUs();
            CreateMRUs(moduleTag);
        }

        /// <summary>
        /// Records the file for the current module and rebuilds the menu list so the change shows
        /// at once.
        /// </summary>
        void AddToMRUs(string f)
        {
            var mod = ModulesDispatcher.CurrentModule;
            // Without a current module, the entry is only logged, never stored.
            if(mod != null)
            {
                string moduleTag = mod.ModuleInfo.ModuleName;
                Configuration.PushToMRU(moduleTag, f);
                RefreshMRUs(moduleTag);
            }
            else
            {
                Log.WriteLine("Attempted to add a file to the MRU list while no current module is available");
            }
        }

        /// <summary>
        /// Inserts the module's recent files below "Open example project", preceded by a tagged
        /// separator. In the designed File menu that item is at index 10, so the separator goes to
        /// 11 and the entries to 12, 13 and so on, ahead of the separator before Exit. An empty
        /// list adds nothing, not even the separator.
        /// </summary>
        void CreateMRUs(string moduleTag)
        {
            ToolStripItem addAfter = openExampleProjectToolStripMenuItem;
            var popAfter = addAfter;
            // Entries appear in the order ModuleMRU returns them and are numbered from 1.
            var MRUs = Configuration.ModuleMRU(moduleTag);

            bool first = true;
            int count = 1;
            foreach (string mru in MRUs)
            {
                // The "&" before the number gives it a mnemonic. MiClick recovers the path by
                // dropping everything before the first space, so the "&n " prefix must keep
                // exactly this form.
                var toolStripMenuItem = new ToolStripMenuItem(String.Format("&{0} {1}", count, mru));
                count = count + 1;
                int pos = fileToolStripMenuItem.DropDownItems.IndexOf(popAfter) + 1;
                // Each entry loads its icon through a new resource manager.
                toolStripMenuItem.Image = GetImageForMRU();
                // Only the newest entry gets Ctrl+L.
                toolStripMenuItem.ShortcutKeys = first ? (Keys.Control | Keys.L) : Keys.None;
                first = false;
                // The first entry is preceded by a separator. It carries MruMarker like the
                // entries, so RemoveMRUs deletes it with them.
                if (popAfter == addAfter)
                {
                    var sep = new ToolStripSeparator
                    {
                        Tag = MenuExtender.MruMarker,
                    };
                    fileToolStripMenuItem.DropDownItems.Insert(pos, sep);
                    popAfter = sep;
                    pos = fileToolStripMenuItem.DropDownItems.IndexOf(popAfter) + 1;
                }
                fileToolStripMenuItem.DropDownItems.Insert(pos, toolStripMenuItem);
                toolStripMenuItem.Click += MiClick;
                toolStripMenuItem.Tag = MenuExtender.MruMarker;
                popAfter = toolStripMenuItem;
            }
        }

        /// <summary>
        /// Removes every File menu item tagged with MenuExtender.MruMarker, that is the recent
        /// entries and their separator. Untagged items, such as the designer's items and the Paper
        /// Settings entry, stay.
        /// </summary>
        void RemoveMRUs()
        {
            // Walks backwards so removing an item never shifts an index that is still to be
            // visited.
            for (int i = fileToolStripMenuItem.DropDownItems.Count - 1; i >= 0; i--)
            {
                var ddi = fileToolStripMenuItem.DropDownItems[i];
                if (ddi.Tag != null && ddi.Tag.ToString() == MenuExtender.MruMarker)
                {
                    fileToolStripMenuItem.DropDownItems.Remove(ddi);
                }
            }
        }

        /// <summary>
        /// Opens a recent entry: URLs go through OpenWebProject, everything else through
        /// OpenProject. The path is then pushed onto the recent list again.
        /// </summary>
        void MiClick(object sender, EventArgs e)
        {
            var menuItem = (ToolStripItem)sender;
            string filePath = menuItem.Text;
            // "&2 C:\my data\p.velnotro" loses "&2" and stops at the first space; the trim then gives
            // "C:\my data\p.velnotro". Spaces inside the path survive.
            while (!filePath.StartsWith(" "))
            {
                filePath = filePath.Remove(0, 1);
            }
            filePath = filePath.Trim();
            var lowerPath = filePath.ToLower();
            // The scheme check runs on the lower-cased copy, so it ignores case, while the path is
            // passed on with its original casing.
            if (lowerPath.StartsWith("http://") || lowerPath.StartsWith("https://"))
            {
                OpenWebProject(filePath);
            }
            else
            {
                OpenProject(filePath);
            }
            AddToMRUs(filePath);
        }

        /// <summary>
        /// Every recent entry shares the icon stored under this key in the form's resources.
        /// </summary>
        static Image GetImageForMRU()
        {
            var componentResourceManager = new ComponentResourceManager(typeof(MainForm));
            var img = (Image)componentResourceManager.GetObject("openLastUsedProjectToolStripMenuItem.Image");
            return img;
        }
        #endregion
        #region Events
        /// <summary>
        /// Runs when the form is first shown. It passes the whole menu tree present by then,
        /// including the constructor's extra entries, to SubscribeMenuItemsRecursive, sets whether
        /// the Module menu is available and applies the current language.
        /// </summary>
        void MainFormLoad(object sender, EventArgs e)
		{
            _mainMenuExtender.SubscribeMenuItemsRecursive(MainMenuStrip.Items);
            string availableModules = ModulesDispatcher.EnabledModulesString.Trim();
            // Enabled only if the trimmed list has a space after its first character, that is, at
            // least two entries. "A B" gives 1 and enables it; "A" gives -1 and disables it.
            ModulesItem.Enabled = availableModules.IndexOf(" ") > 0;

            LocalizeEverything();
		}

    	void MainFormFormClosed(object sender, FormClosedEventArgs e)
        {
            // Geometry is written only after the form has actually closed.
            Configuration.WriteStringValue("DIALOGS", "FormGeometry", UWindow.GeometryToString(this));
        }

		/// <summary>
		/// Checks each module in VelnotroModules order. The first busy module, or the first
		/// ConfirmClear that returns true, stops the loop and cancels the close. Only when all
		/// modules pass are the last module recorded and, outside batch mode, the child-process
		/// prompt shown.
		/// </summary>
		void MainFormFormClosing(object sender, FormClosingEventArgs e)
		{
			// Captured before the loop and used again afterwards to record last_module.
			IModuleExt mod = ModulesDispatcher.CurrentModule;
			foreach (IModuleExt module in ModulesDispatcher.VelnotroModules)
			{
                if (module != null)
				{
					// One busy module blocks the whole close, and the message goes to the current
					// module.
					if (module.IsBusy)
					{
						e.Cancel = true;
						string msg = TEXT.GetInterface("MAIN_FORM", "error_cant_exit_now");
						mod.AddMessage(msg, VelnotroColorItem.Orange);
						return;
					}
					// A true result from ConfirmClear cancels the close.
					bool confirmed = module.ConfirmClear();
					if(confirmed)
					{
						e.Cancel = true;
						return;
					}
				}
			}
	        // The last module is recorded only once no module has cancelled the close.
	        if (mod != null && mod.ModuleInfo != null)
	        {
	            Configuration.WriteStringValue("MODULES", "last_module", mod.ModuleInfo.ModuleName);
	        }
	        if(!Configuration.BatchMode)
	        {
                // Off by default. When set, the user is asked about the programs this process
                // started.
                bool clearchild = Configuration.ReadBoolValue("OPTIONS", "ClearChildProcs", false);
	            if(clearchild)
	            {
                    SuggestKillChildProcesses();
	            }
	        }
        }

		void MainFormDragEnter(object sender, DragEventArgs e)
		{
			// Only file drops are accepted; AllowDrop is set on the form.
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// Copy is the only effect this form sets, and only for file drops.
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// Unlike LoadAction, a dropped file is not added to the recent list.
		/// </summary>
		void MainFormDragDrop(object sender, DragEventArgs e)
		{
			var filePaths = ((Array)e.Data.GetData(DataFormats.FileDrop));
		    if (filePaths == null) return;
		    foreach (string path in filePaths)
			{
				OpenProject(path);
				// Only the first dropped file is opened; the rest are ignored.
				return;
			}
		}

		/// <summary>
		/// Called by the monitor when connectivity changes. The numbered trace lines mark progress
		/// through the three refreshes.
		/// </summary>
		void InetConnectionMonitor1ConnectionStatusChanged()
		{
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " InetStatusChanged()");
            Trace.WriteLine("-1-");
		    RefreshInternetStatus();
            Trace.WriteLine("-2-");
            RefreshLicenseStatus();
            Trace.WriteLine("-3-");
		    // Runs after the license refresh; RefreshInternetStatus has already updated it once.
		    RefreshUpdateStatus();
            Trace.WriteLine("-E-");
		}
        #endregion
		#region Handlers
		 void NewToolStripMenuItemClick(object sender, EventArgs e)
		{
            // Reset discards the current project settings through the module.
            ResetAction();
		}

		 void OpenToolStripMenuItemClick(object sender, EventArgs e)
		{
			LoadAction();
		}

        void OpenExampleProjectToolStripMenuItemClick(object sender, EventArgs e)
        {
            OpenExampleProject();
        }

		/// <summary>
		/// OpenWebProject reports its own errors and returns normally, so AddToMRUs runs whether or
		/// not the download worked.
		/// </summary>
		void OpenURLToolStripMenuItemClick(object sender, EventArgs e)
		{
			string path = GetWebProjectName();
			if (path == string.Empty)
				return;
			OpenWebProject(path);
			AddToMRUs(path);
		}

        void SaveToolStripMenuItemClick(object sender, EventArgs e)
		{
			SaveCurrentWithSuggestion();
		}

		void SaveAsToolStripMenuItemClick(object sender, EventArgs e)
		{
		    // With Shift held, Save As opens the current project file in Notepad and does not
		    // save.
		    if((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
		    {
		        // The path is wrapped in quotes so that spaces in it reach Notepad as one
		        // argument.
		        var p = new Process
		            {
		                StartInfo =
		                {
		                    FileName = "notepad.exe",
		                    Arguments = "\"" + ModulesDispatcher.CurrentModule.ModuleInfo.FN_Project + "\""
		                }
		            };
		        p.Start();
		        return;
		    }
		    // Passing true always shows the dialog, even for a project with a real name.
		    SaveAsAction(true);
		}

		void ExitToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Application.Exit raises FormClosing, so the busy and confirm checks above still
			// apply.
			Application.Exit();
		}

        void ExportToPortableProjectToolStripMenuItemClick(object sender, EventArgs args)
        {
            var mod = ModulesDispatcher.CurrentModule;
            mod.SaveToPortableProjectFile(@"T:\portabletest.app");
        }

        /// <summary>
        /// Opens the module chooser on the current module and switches only when the choice is
        /// confirmed.
        /// </summary>
        void SelectModuleToolStripMenuItemClick(object sender, EventArgs e)
		{
			var module = ModulesDispatcher.CurrentModule;
			// The chooser receives the current tag in lower case.
			string currentModuleTag = module.ModuleInfo.ModuleName.ToLower();

			var choiceForm = new ModuleChoiceForm(currentModuleTag);

			if (choiceForm.ShowDialog() != DialogResult.OK) return;

			string newModuleTag = choiceForm.ModuleTag;
			ModulesDispatcher.SwitchToModuleByModuleTag(newModuleTag);
		}
		
		void OptionsToolStripMenuItemClick(object sender, EventArgs e)
        {
            // Language and code page are captured before the dialog so changes made in it can be
            // detected afterwards.
            string dc = Configuration.DefaultCodePage.ToString();
            var priorLanguage = Configuration.GetVelnoTroLanguage();
            var priorCodePage = Configuration.ReadStringValue("FONT", "FontCharSet", dc);
			var frm = new OptionsForm();
			frm.InteractWithUser();
            // Reloads the cached language from configuration, so the comparison below sees what
            // the dialog stored.
            Configuration.RefreshLanguageValue();
	        var currLanguage = Configuration.GetVelnoTroLanguage();
            if (currLanguage != priorLanguage)
			{
                var stamp = DateTime.Now;
                Trace.WriteLine(stamp.TimeOfDay + " LanguageChanged()");
                LanguageManager.LanguageChanged();
                stamp = DateTime.Now;
                Trace.WriteLine(stamp.TimeOfDay + " Begin LocalizeEverything()");
                LocalizeEverything();
                Trace.WriteLine(DateTime.Now.TimeOfDay + " DONE: LocalizeEverything()");
			}
            string currentCodePage = Configuration.ReadStringValue("FONT", "FontCharSet", dc);
            var cmod = ModulesDispatcher.CurrentModule;
            // A changed font charset re-translates the datasets of the current module.
            if (currentCodePage != priorCodePage)
            {
                cmod.RefreshTranslationsOfAllDatasets();
            }
            string moduleName = cmod.ModuleInfo.ModuleName;
			// Switching to the module that is already current re-displays it after any option
			// change.
			ModulesDispatcher.SwitchToModuleByModuleTag(moduleName);
		}

		/// <summary>
		/// Flips the current module's debug flag; the title and the indicators are not updated
		/// here.
		/// </summary>
		void DebugModeToolStripMenuItemClick(object sender, EventArgs e)
		{
			IModuleExt curMod = ModulesDispatcher.CurrentModule;
			bool debugMode = curMod.GetDebugMode();
			bool value = !debugMode;
			ModulesDispatcher.CurrentModule.SetModuleDebugMode(value);
		}

        void ConvertToolStripMenuItemClick(object sender, EventArgs e)
		{
			CsproConverter.Convert();
		}

        /// <summary>
        /// Modal, so the main window waits until the browser is closed.
        /// </summary>
        void TablesBrowserToolStripMenuItemClick(object sender, EventArgs e)
        {
            var frm = new TablesBrowserForm();
            frm.ShowDialog();
        }

        void CreatePortableVersionOnUsbToolStripMenuItemClick(object sender, EventArgs e)
        {
            CreatePortableForm.CreatePortable();
        }

        void CheckForUpdatesToolStripMenuItemClick(object sender, EventArgs e)
		{
			UpdateAction();
		}

		void RegisterToolStripMenuItemClick(object sender, EventArgs e)
		{
			RegisterProgram();
		}

		void VelnoTroWebpageToolStripMenuItemClick(object sender, EventArgs e)
		{
		    try
		    {
                // Opens the homepage with the system's default handler; any failure is shown as
                // its message.
                Process.Start(Configuration.Const_URL_Homepage);
		    }
		    catch(Exception ex)
		    {
		        MessageBox.Show(ex.Message);
		    }
		}

		/// <summary>
		/// Starts the quick reference file named by Configuration.Const_Manual_Filename from the
		/// program directory.
		/// </summary>
		void IndexToolStripMenuItemClick(object sender, EventArgs e)
		{
            var process = new Process();
            string manual = Configuration.Const_Manual_Filename;
		    string fn = Configuration.FileInProgramDirectory(manual);
			process.StartInfo.FileName = fn;
		    File.Exists(fn);
            try
            {
                process.Start();
            }
            catch (Exception ex)
            {
                // A failure to open the manual is only logged.
                Log.WriteException(ex);
            }
		}

		void AboutToolStripMenuItemClick(object sender, EventArgs e)
		{
			var a = new AboutForm();
			a.ShowDialog();
		}

		void MenuStrip1MenuActivate(object sender, EventArgs e)
		{
            var cmod = ModulesDispatcher.CurrentModule;
		    if(cmod != null)
		    {
                string moduleTag = cmod.ModuleInfo.ModuleName;
                string exampleFileName = GetExampleFileName(moduleTag);

                // Checked on every menu activation, so the item tracks the current module and its
                // example file.
                openExampleProjectToolStripMenuItem.Enabled = File.Exists(exampleFileName);
		    }
            else
		    {
                openExampleProjectToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Handler for the TST item, which the designer keeps hidden.
        /// </summary>
        void StToolStripMenuItemClick(object sender, EventArgs e) //Test Docking menu item click handler
        {
            var frm = new MDI_MainDock();
            frm.ShowDialog();
        }

        /// <summary>
        /// Bound to the form's HelpRequested event, so pressing F1 anywhere in the window opens
        /// this help topic.
        /// </summary>
        private void MainFormHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpHelper.ShowHelpFile(this, "420");
        }

        /// <summary>
        /// Contents and Search both go through HelpHelper with this form as the owner.
        /// </summary>
        void ContentsToolStripMenuItemClick(object sender, EventArgs e)
		{
            HelpHelper.OpenHelpFile(this);
		}

        private void SearchToolStripMenuItemClick(object sender, EventArgs e)
        {
            HelpHelper.OpenHelpIndex(this);
        }

		/// <summary>
		/// Shared by the dialog built in AskNameAndSave and by the designer's SaveProjectDialog;
		/// the sender is whichever dialog raised FileOk.
		/// </summary>
		private void SaveProjectDialogFileOk(object sender, CancelEventArgs e)
		{
			var sfd = (SaveFileDialog)sender;
		    string fn = sfd.FileName;
			string ext = Path.GetExtension(fn).ToLower();
			if (ext == "")
			{
			    string newfilename = Path.ChangeExtension(fn, (".velnotro"));
				sfd.FileName = newfilename;
			}
            // Only .ini and .velnotro are accepted; the comparison is lower-cased.
            if ((ext != ".ini") && (ext != ".velnotro"))
			{
				e.Cancel = true;
			}
		}
		#endregion
        #region Errors
        /// <summary>
        /// Lists the window titles of the child processes and offers to kill them all. Reached only
        /// from FormClosing, outside batch mode, when ClearChildProcs is set.
        /// </summary>
        static void SuggestKillChildProcesses()
        {
            var procList = UProc.GetChildProcesses();
            // With no child processes, no prompt is shown.
            if(procList.Count == 0)
            {
                return;
            }
            var lst = new StringBuilder();
            foreach (var p in procList)
            {
                try
                {
                    // MainWindowTitle can throw for a process that has exited; such entries are
                    // left out of the list.
                    lst.AppendLine(p.MainWindowTitle);
                }
                catch
                {
                }

            }
            var text = "VelnoTro has started the following programs, do you want to close them all? Note that any unsaved changes will be lost." ;
            // A process whose title could not be read is missing from the text but is still in
            // procList, so it is killed too if the user agrees.
            text += Environment.NewLine + Environment.NewLine + lst;
            const MessageBoxIcon icon = MessageBoxIcon.Question;
            const MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            // No is the default, so pressing Enter keeps the programs running.
            const MessageBoxDefaultButton defButton = MessageBoxDefaultButton.Button2;
            const string caption = "Close programs?";
            var mbr = MessageBox.Show(text, caption, buttons, icon, defButton);
            if (mbr == DialogResult.Yes)
            {
                UProc.KillProcessList(procList);
            }
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Disposing components also disposes inetConnectionMonitor1, which was created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The order of two collections matters to the code above: the File
        /// menu items fix where CreateMRUs inserts, and the status strip's leading StatusLabel,
        /// ProgBar, internetStatusLabel fix where SetIndicators and DisplayRedirectionIndicator
        /// insert. Most menu items carry a MENU_ Tag key that doubles as a text key. The module tab
        /// headers are one pixel high. The form accepts drops and routes Load, FormClosing,
        /// FormClosed and HelpRequested to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.newToolStripMenuItem = new ToolStripMenuItem();
            this.openToolStripMenuItem = new ToolStripMenuItem();
            this.openURLToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator = new ToolStripSeparator();
            this.saveToolStripMenuItem = new ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new ToolStripMenuItem();
            this.exportToPortableProjectToolStripMenuItem = new ToolStripMenuItem();
            this.printToolStripMenuItem = new ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.openExampleProjectToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.ModulesItem = new ToolStripMenuItem();
            this.selectModuleToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.ToolsItem = new ToolStripMenuItem();
            this.optionsToolStripMenuItem = new ToolStripMenuItem();
            this.debugModeToolStripMenuItem = new ToolStripMenuItem();
            this.convertToolStripMenuItem = new ToolStripMenuItem();
            this.tableBrowserToolStripMenuItem = new ToolStripMenuItem();
            this.tSTToolStripMenuItem = new ToolStripMenuItem();
            this.createPortableVersionOnUSBToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.contentsToolStripMenuItem = new ToolStripMenuItem();
            this.indexToolStripMenuItem = new ToolStripMenuItem();
            this.searchToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new ToolStripMenuItem();
            this.registerToolStripMenuItem = new ToolStripMenuItem();
            this.velnoTroWebpageToolStripMenuItem = new ToolStripMenuItem();
            this.OpenProjectDialog = new OpenFileDialog();
            this.SaveProjectDialog = new SaveFileDialog();
            this.ModulesTabHolder = new TabControl();
            this.statusStrip1 = new StatusStrip();
            this.StatusLabel = new ToolStripStatusLabel();
            this.ProgBar = new ToolStripProgressBar();
            this.internetStatusLabel = new ToolStripStatusLabel();
            this.registerStatusLabel = new ToolStripStatusLabel();
            this.debugStatusLabel = new ToolStripStatusLabel();
            this.portableStatusLabel = new ToolStripStatusLabel();
            this.NBSLicenseStatusLabel = new ToolStripStatusLabel();
            this.updateStatusLabel = new ToolStripStatusLabel();
            this.inetConnectionMonitor1 = new InetConnectionMonitor(this.components);
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.fileToolStripMenuItem,
                this.ModulesItem,
                this.ToolsItem,
                this.helpToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(1012, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.MenuActivate += this.MenuStrip1MenuActivate;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.newToolStripMenuItem,
                this.openToolStripMenuItem,
                this.openURLToolStripMenuItem,
                this.toolStripSeparator,
                this.saveToolStripMenuItem,
                this.saveAsToolStripMenuItem,
                this.exportToPortableProjectToolStripMenuItem,
                this.printToolStripMenuItem,
                this.printPreviewToolStripMenuItem,
                this.toolStripSeparator3,
                this.openExampleProjectToolStripMenuItem,
                this.toolStripSeparator2,
                this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(53, 20);
            this.fileToolStripMenuItem.Tag = "MENU_PRJ";
            this.fileToolStripMenuItem.Text = "Project";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Image = (Image)resources.GetObject("newToolStripMenuItem.Image");
            this.newToolStripMenuItem.ImageTransparentColor = Color.Magenta;
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.R;
            this.newToolStripMenuItem.Size = new Size(211, 22);
            this.newToolStripMenuItem.Tag = "MENU_PRJ_RESET";
            this.newToolStripMenuItem.Text = "&Reset";
            this.newToolStripMenuItem.Click += this.NewToolStripMenuItemClick;
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = (Image)resources.GetObject("openToolStripMenuItem.Image");
            this.openToolStripMenuItem.ImageTransparentColor = Color.Magenta;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
            this.openToolStripMenuItem.Size = new Size(211, 22);
            this.openToolStripMenuItem.Tag = "MENU_PRJ_OPEN";
            this.openToolStripMenuItem.Text = "&Open project";
            this.openToolStripMenuItem.Click += this.OpenToolStripMenuItemClick;
            // 
            // openURLToolStripMenuItem
            // 
            this.openURLToolStripMenuItem.Name = "openURLToolStripMenuItem";
            this.openURLToolStripMenuItem.Size = new Size(211, 22);
            this.openURLToolStripMenuItem.Tag = "MENU_PRJ_OPENURL";
            this.openURLToolStripMenuItem.Text = "Open URL";
            this.openURLToolStripMenuItem.Click += this.OpenURLToolStripMenuItemClick;
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new Size(208, 6);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = (Image)resources.GetObject("saveToolStripMenuItem.Image");
            this.saveToolStripMenuItem.ImageTransparentColor = Color.Magenta;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
            this.saveToolStripMenuItem.Size = new Size(211, 22);
            this.saveToolStripMenuItem.Tag = "MENU_PRJ_SAVE";
            this.saveToolStripMenuItem.Text = "&Save Project";
            this.saveToolStripMenuItem.Click += this.SaveToolStripMenuItemClick;
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Image = (Image)resources.GetObject("saveAsToolStripMenuItem.Image");
            this.saveAsToolStripMenuItem.ImageTransparentColor = Color.Black;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new Size(211, 22);
            this.saveAsToolStripMenuItem.Tag = "MENU_PRJ_SAVEAS";
            this.saveAsToolStripMenuItem.Text = "Save Project &As";
            this.saveAsToolStripMenuItem.Click += this.SaveAsToolStripMenuItemClick;
            // 
            // exportToPortableProjectToolStripMenuItem
            // 
            this.exportToPortableProjectToolStripMenuItem.Name = "exportToPortableProjectToolStripMenuItem";
            this.exportToPortableProjectToolStripMenuItem.Size = new Size(211, 22);
            this.exportToPortableProjectToolStripMenuItem.Text = "Export to portable project...";
            this.exportToPortableProjectToolStripMenuItem.Click += this.ExportToPortableProjectToolStripMenuItemClick;
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = (Image)resources.GetObject("printToolStripMenuItem.Image");
            this.printToolStripMenuItem.ImageTransparentColor = Color.Magenta;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.P;
            this.printToolStripMenuItem.Size = new Size(211, 22);
            this.printToolStripMenuItem.Tag = "MENU_PRJ_PRINT";
            this.printToolStripMenuItem.Text = "&Print";
            this.printToolStripMenuItem.Visible = false;
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Enabled = false;
            this.printPreviewToolStripMenuItem.Image = (Image)resources.GetObject("printPreviewToolStripMenuItem.Image");
            this.printPreviewToolStripMenuItem.ImageTransparentColor = Color.Magenta;
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new Size(211, 22);
            this.printPreviewToolStripMenuItem.Tag = "MENU_PRJ_PREVIEW";
            this.printPreviewToolStripMenuItem.Text = "Print Pre&view";
            this.printPreviewToolStripMenuItem.Visible = false;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(208, 6);
            // 
            // openExampleProjectToolStripMenuItem
            // 
            this.openExampleProjectToolStripMenuItem.Name = "openExampleProjectToolStripMenuItem";
            this.openExampleProjectToolStripMenuItem.Size = new Size(211, 22);
            this.openExampleProjectToolStripMenuItem.Tag = "MENU_PRJ_OPENEXMPL";
            this.openExampleProjectToolStripMenuItem.Text = "Open example project";
            this.openExampleProjectToolStripMenuItem.Click += this.OpenExampleProjectToolStripMenuItemClick;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(208, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(211, 22);
            this.exitToolStripMenuItem.Tag = "MENU_PRJ_EXIT";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += this.ExitToolStripMenuItemClick;
            // 
            // ModulesItem
            // 
            this.ModulesItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.selectModuleToolStripMenuItem,
                this.toolStripSeparator1});
            this.ModulesItem.Name = "moduleToolStripMenuItem";
            this.ModulesItem.Size = new Size(53, 20);
            this.ModulesItem.Tag = "MENU_MDL";
            this.ModulesItem.Text = "Module";
            // 
            // selectModuleToolStripMenuItem
            // 
            this.selectModuleToolStripMenuItem.Image = (Image)resources.GetObject("selectModuleToolStripMenuItem.Image");
            this.selectModuleToolStripMenuItem.ImageTransparentColor = Color.Black;
            this.selectModuleToolStripMenuItem.Name = "selectModuleToolStripMenuItem";
            this.selectModuleToolStripMenuItem.Size = new Size(152, 22);
            this.selectModuleToolStripMenuItem.Tag = "MENU_MDL_SELECT";
            this.selectModuleToolStripMenuItem.Text = "Select module...";
            this.selectModuleToolStripMenuItem.Click += this.SelectModuleToolStripMenuItemClick;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(149, 6);
            // 
            // ToolsItem
            // 
            this.ToolsItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.optionsToolStripMenuItem,
                this.debugModeToolStripMenuItem,
                this.convertToolStripMenuItem,
                this.tableBrowserToolStripMenuItem,
                this.tSTToolStripMenuItem,
                this.createPortableVersionOnUSBToolStripMenuItem});
            this.ToolsItem.Name = "toolsToolStripMenuItem";
            this.ToolsItem.Size = new Size(44, 20);
            this.ToolsItem.Tag = "MENU_TLS";
            this.ToolsItem.Text = "&Tools";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Image = (Image)resources.GetObject("optionsToolStripMenuItem.Image");
            this.optionsToolStripMenuItem.ImageTransparentColor = Color.Black;
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new Size(237, 22);
            this.optionsToolStripMenuItem.Tag = "MENU_TLS_OPTIONS";
            this.optionsToolStripMenuItem.Text = "&Options";
            this.optionsToolStripMenuItem.Click += this.OptionsToolStripMenuItemClick;
            // 
            // debugModeToolStripMenuItem
            // 
            this.debugModeToolStripMenuItem.Image = (Image)resources.GetObject("debugModeToolStripMenuItem.Image");
            this.debugModeToolStripMenuItem.Name = "debugModeToolStripMenuItem";
            this.debugModeToolStripMenuItem.Size = new Size(237, 22);
            this.debugModeToolStripMenuItem.Tag = "MENU_TLS_DEBUGMODE";
            this.debugModeToolStripMenuItem.Text = "Debug mode";
            this.debugModeToolStripMenuItem.Click += this.DebugModeToolStripMenuItemClick;
            // 
            // convertToolStripMenuItem
            // 
            this.convertToolStripMenuItem.Image = (Image)resources.GetObject("arrow_orange.Image");
            this.convertToolStripMenuItem.Name = "convertToolStripMenuItem";
            this.convertToolStripMenuItem.Size = new Size(237, 22);
            this.convertToolStripMenuItem.Tag = "MENU_TLS_CONVERT_CSPRO";
            this.convertToolStripMenuItem.Text = "Convert";
            this.convertToolStripMenuItem.Click += this.ConvertToolStripMenuItemClick;
            // 
            // tableBrowserToolStripMenuItem
            // 
            this.tableBrowserToolStripMenuItem.Image = (Image)resources.GetObject("tableBrowserToolStripMenuItem.Image");
            this.tableBrowserToolStripMenuItem.ImageTransparentColor = Color.Black;
            this.tableBrowserToolStripMenuItem.Name = "tableBrowserToolStripMenuItem";
            this.tableBrowserToolStripMenuItem.Size = new Size(237, 22);
            this.tableBrowserToolStripMenuItem.Tag = "MENU_TLS_TBLBROWSER";
            this.tableBrowserToolStripMenuItem.Text = "Table browser...";
            this.tableBrowserToolStripMenuItem.Click += this.TablesBrowserToolStripMenuItemClick;
            // 
            // tSTToolStripMenuItem
            // 
            this.tSTToolStripMenuItem.Name = "tSTToolStripMenuItem";
            this.tSTToolStripMenuItem.Size = new Size(237, 22);
            this.tSTToolStripMenuItem.Text = "TST";
            this.tSTToolStripMenuItem.Visible = false;
            this.tSTToolStripMenuItem.Click += this.StToolStripMenuItemClick;
            // 
            // createPortableVersionOnUSBToolStripMenuItem
            // 
            this.createPortableVersionOnUSBToolStripMenuItem.Image = Resources._1311896245_usbpendrive_unmount;
            this.createPortableVersionOnUSBToolStripMenuItem.Name = "createPortableVersionOnUSBToolStripMenuItem";
            this.createPortableVersionOnUSBToolStripMenuItem.Size = new Size(237, 22);
            this.createPortableVersionOnUSBToolStripMenuItem.Text = "Create portable version on USB...";
            this.createPortableVersionOnUSBToolStripMenuItem.Click += this.CreatePortableVersionOnUsbToolStripMenuItemClick;
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.contentsToolStripMenuItem,
                this.indexToolStripMenuItem,
                this.searchToolStripMenuItem,
                this.toolStripSeparator5,
                this.aboutToolStripMenuItem,
                this.checkForUpdatesToolStripMenuItem,
                this.registerToolStripMenuItem,
                this.velnoTroWebpageToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(40, 20);
            this.helpToolStripMenuItem.Tag = "MENU_HLP";
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.Size = new Size(180, 22);
            this.contentsToolStripMenuItem.Tag = "MENU_HLP_CONTENTS";
            this.contentsToolStripMenuItem.Text = "&Contents";
            this.contentsToolStripMenuItem.Click += this.ContentsToolStripMenuItemClick;
            // 
            // indexToolStripMenuItem
            // 
            this.indexToolStripMenuItem.Image = (Image)resources.GetObject("indexToolStripMenuItem.Image");
            this.indexToolStripMenuItem.ImageTransparentColor = Color.Black;
            this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
            this.indexToolStripMenuItem.Size = new Size(180, 22);
            this.indexToolStripMenuItem.Tag = "MENU_HLP_QUICKREF";
            this.indexToolStripMenuItem.Text = "&Quick Start Reference";
            this.indexToolStripMenuItem.Click += this.IndexToolStripMenuItemClick;
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.Size = new Size(180, 22);
            this.searchToolStripMenuItem.Tag = "MENU_HLP_SEARCH";
            this.searchToolStripMenuItem.Text = "&Search";
            this.searchToolStripMenuItem.Click += this.SearchToolStripMenuItemClick;
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new Size(177, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = (Image)resources.GetObject("aboutToolStripMenuItem.Image");
            this.aboutToolStripMenuItem.ImageTransparentColor = Color.Black;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new Size(180, 22);
            this.aboutToolStripMenuItem.Tag = "MENU_HLP_ABOUT";
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += this.AboutToolStripMenuItemClick;
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Image = (Image)resources.GetObject("checkForUpdatesToolStripMenuItem.Image");
            this.checkForUpdatesToolStripMenuItem.ImageTransparentColor = Color.Black;
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new Size(180, 22);
            this.checkForUpdatesToolStripMenuItem.Tag = "MENU_HLP_UPDATES";
            this.checkForUpdatesToolStripMenuItem.Text = "Check for Updates...";
            this.checkForUpdatesToolStripMenuItem.Click += this.CheckForUpdatesToolStripMenuItemClick;
            // 
            // registerToolStripMenuItem
            // 
            this.registerToolStripMenuItem.Image = (Image)resources.GetObject("registerToolStripMenuItem.Image");
            this.registerToolStripMenuItem.ImageTransparentColor = Color.Black;
            this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
            this.registerToolStripMenuItem.Size = new Size(180, 22);
            this.registerToolStripMenuItem.Tag = "MENU_HLP_REGISTER";
            this.registerToolStripMenuItem.Text = "Register";
            this.registerToolStripMenuItem.Click += this.RegisterToolStripMenuItemClick;
            // 
            // velnoTroWebpageToolStripMenuItem
            // 
            this.velnoTroWebpageToolStripMenuItem.Image = (Image)resources.GetObject("velnoTroWebpageToolStripMenuItem.Image");
            this.velnoTroWebpageToolStripMenuItem.ImageTransparentColor = Color.Black;
            this.velnoTroWebpageToolStripMenuItem.Name = "velnoTroWebpageToolStripMenuItem";
            this.velnoTroWebpageToolStripMenuItem.Size = new Size(180, 22);
            this.velnoTroWebpageToolStripMenuItem.Tag = "MENU_HLP_WEBPAGE";
            this.velnoTroWebpageToolStripMenuItem.Text = "VelnoTro webpage";
            this.velnoTroWebpageToolStripMenuItem.Click += this.VelnoTroWebpageToolStripMenuItemClick;
            // 
            // OpenProjectDialog
            // 
            this.OpenProjectDialog.DefaultExt = "velnotro";
            this.OpenProjectDialog.Filter = "VelnoTro projects (*.velnotro;*.ini)|*.velnotro;*.ini|VelnoTro-5 projects (*.velnotro) |*.velnotro|VelnoTro projects (*.ini) |*.ini";
            // 
            // SaveProjectDialog
            // 
            this.SaveProjectDialog.DefaultExt = "velnotro";
            this.SaveProjectDialog.Filter = "VelnoTro-5 project files (*.velnotro) |*.ini|VelnoTro project files (*.ini) |*.ini";
            this.SaveProjectDialog.FileOk += this.SaveProjectDialogFileOk;
            // 
            // ModulesTabHolder
            // 
            this.ModulesTabHolder.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ModulesTabHolder.Appearance = TabAppearance.Buttons;
            this.ModulesTabHolder.ItemSize = new Size(0, 1);
            this.ModulesTabHolder.Location = new Point(0, 24);
            this.ModulesTabHolder.Name = "ModulesTabHolder";
            this.ModulesTabHolder.SelectedIndex = 0;
            this.ModulesTabHolder.Size = new Size(1012, 692);
            this.ModulesTabHolder.SizeMode = TabSizeMode.Fixed;
            this.ModulesTabHolder.TabIndex = 3;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.StatusLabel,
                this.ProgBar,
                this.internetStatusLabel,
                this.registerStatusLabel,
                this.debugStatusLabel,
                this.portableStatusLabel,
                this.NBSLicenseStatusLabel,
                this.updateStatusLabel});
            this.statusStrip1.Location = new Point(0, 719);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(1012, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusLabel
            // 
            this.StatusLabel.BorderStyle = Border3DStyle.Etched;
            this.StatusLabel.Name = "MainStatus";
            this.StatusLabel.Size = new Size(869, 17);
            this.StatusLabel.Spring = true;
            this.StatusLabel.Text = "toolStripStatusLabel1";
            this.StatusLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ProgBar
            // 
            this.ProgBar.Name = "MainProgBar";
            this.ProgBar.Size = new Size(200, 16);
            this.ProgBar.Visible = false;
            // 
            // internetStatusLabel
            // 
            this.internetStatusLabel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.internetStatusLabel.Enabled = false;
            this.internetStatusLabel.Image = Resources._1308947887_globe_network;
            this.internetStatusLabel.Name = "internetStatusLabel";
            this.internetStatusLabel.Size = new Size(16, 17);
            this.internetStatusLabel.Text = "Internet";
            // 
            // registerStatusLabel
            // 
            this.registerStatusLabel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.registerStatusLabel.Image = Resources._1311894757_user_anonymous;
            this.registerStatusLabel.Name = "registerStatusLabel";
            this.registerStatusLabel.Size = new Size(16, 17);
            // 
            // debugStatusLabel
            // 
            this.debugStatusLabel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.debugStatusLabel.Enabled = false;
            this.debugStatusLabel.Image = Resources._1311203149_bug;
            this.debugStatusLabel.Name = "debugStatusLabel";
            this.debugStatusLabel.Size = new Size(16, 17);
            this.debugStatusLabel.Text = "Debug";
            // 
            // portableStatusLabel
            // 
            this.portableStatusLabel.Image = Resources._1311896245_usbpendrive_unmount;
            this.portableStatusLabel.Margin = new Padding(3, 3, 3, 2);
            this.portableStatusLabel.Name = "portableStatusLabel";
            this.portableStatusLabel.Size = new Size(16, 17);
            this.portableStatusLabel.Visible = false;
            // 
            // NBSLicenseStatusLabel
            // 
            this.NBSLicenseStatusLabel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.NBSLicenseStatusLabel.Image = Resources._1311898487_arrow_circle_double;
            this.NBSLicenseStatusLabel.Margin = new Padding(2, 3, 2, 2);
            this.NBSLicenseStatusLabel.Name = "NBSLicenseStatusLabel";
            this.NBSLicenseStatusLabel.Size = new Size(16, 17);
            this.NBSLicenseStatusLabel.DoubleClick += this.NBSLicenseStatusLabelDoubleClick;
            // 
            // updateStatusLabel
            // 
            this.updateStatusLabel.Image = Resources._1311982576_agt_update_drivers1;
            this.updateStatusLabel.Name = "updateStatusLabel";
            this.updateStatusLabel.Size = new Size(16, 17);
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.ClientSize = new Size(1012, 741);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.ModulesTabHolder);
            this.Controls.Add(this.menuStrip1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.RightToLeft = RightToLeft.No;
            this.Text = "VelnoTro";
            this.Load += this.MainFormLoad;
            this.DragDrop += this.MainFormDragDrop;
            this.FormClosed += this.MainFormFormClosed;
            this.DragEnter += this.MainFormDragEnter;
            this.FormClosing += this.MainFormFormClosing;
            this.HelpRequested += this.MainFormHelpRequested;
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
	}
}
