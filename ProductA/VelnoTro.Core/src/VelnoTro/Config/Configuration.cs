/*
 * Central static store for the application's settings, derived paths and environment facts. Nearly
 * every setting goes through ReadStringValue and WriteStringValue on velnotro.ini, which sits in a
 * VELNOTRO folder under either a portable folder beside the executable or the user's
 * application-data folder. Typed readers for integers, flags and fonts, and the queue helpers
 * behind the recent-URL and MRU lists, are built on those two calls. Several values (language,
 * region flag, prefix token, output root, data folder) are cached in static fields on first read,
 * so later ini edits reach them only through explicit refreshes such as RefreshLanguageValue.
 * Writes go through one lazily built shared cIni, which CommitIniSettings commits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro;
using VelnoTro.Utils;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core.Config;
using VelnoTro.Local;
using System.Net;
using System.ComponentModel;
using System.Globalization;

namespace VelnoTro.Config
{
    public static class Configuration
    {
        public static string CommandLineParameter = "";
        public static bool BatchMode = false;
        public static bool SuppressSE = false;
        public static string Login = "";
        public static string Password = "";
        public static string PasswordAES = "";
        public static readonly string Const_File_Inputs_Section = "INPUTS";
        public static readonly string Const_SeparatorLine = "===========================================";
        /// <summary>
        /// Code page that LabelCodePage returns when the ini has no FONT/FontCharSet value.
        /// </summary>
        public static int DefaultCodePage = 1252;
        #region constants
        public static string Const_TreeGroupSymbol = "@";
        public static string Const_TreeSuffix = "_TREE";
        public static string Const_TreeRootEntry = "ROOT";
        /// <summary>
        /// Space-separated list of module tags.
        /// </summary>
        public static string Const_DefaultEnabledModules = "poverty ineq povineq labor laborilo gender edu sp health finhealth crisis";
        public static string Const_WebExecutableName = "velnotro_install.exe";
        public static string Const_WebChecksumName = "velnotro_install.md5";
        public static string Const_Manual_Filename = "velnotro_gs_4.pdf";
        public static string Const_URL_Homepage = "http://www.project-home.example/velnotro";
        public static string Const_URL_Updates = "http://www.updates-site.example/download/velnotro4cs/";
        public static string Const_EmailFrom = "velnotro_register@updates-site.example";
        public static string Const_EmailTo1 = "velnotro_register@updates-site.example";
        public static string Const_EmailTo2 = "contact@project-home.example";
        public static string Const_EmailServer = "mail.updates-site.example";
        public static int Const_EmailServerPort = 2626;
        public static string Const_NBS_URL = "http://www.updates-site.example/download/nbs/";
        public static string Const_NBS_Stata_URL = "http://www.stata.com";
        public static string Const_NBS_WebInfoFileName = "nbs_info.ini";
        public static string Const_NBS_LocalLicFileName = "stataole.ini";
        public static string Const_NBS_WebLicFileName = "nbs_lic.ini";
        public static string Const_NBS_ActualLicFileName = "StataOle.lic";
        public static string Const_NBS_Executable = "nbs-wb.exe";
        public static string Const_WebSignal = "http://";
        public static string Const_Excel_Viewer_URL = "http://www.microsoft.com/downloads/info.aspx?na=47&p=4&SrcDisplayLang=en&SrcCategoryId=&SrcFamilyId=048dc840-14e1-467d-8dca-19d2a8fd7485&u=details.aspx%3ffamilyid%3d1CD6ACF9-CE06-4E1C-8DCF-F33F669DBC3A%26displaylang%3den";
        public static string Const_ExcelSecurityKey = "HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\12.0\\Excel\\Security";

        public static string Const_StataFinishedMessage = "STATA_FINISHED";

        public static int Const_DefaultMemoryReqKB = 51200;
        public static int Const_DefaultNumberOfTempVars = 40;
        public static int Const_DefaultMatSize = 800;

        public static int Const_MinScreenWidth = 1024;
        public static int Const_MinScreenHeight = 768;

        public static string Const_UnknownVersion = "0.0.0.0";

        public static IMainForm MainFormReference;    //type is IMainForm
        public static ISplashForm SplashProgress = null;

        public static int Const_FileOpenNumberOfTempVars = 10;

        public static int Const_SMTP_Delay = 300;
        public static int Const_ListenFinalDelay = 500;
        public static int Const_ListenInitialDelay = 500;

        public static string Const_VelnoTro_File_Basic_Root = "__VELNOTRO__";
        /// <summary>
        /// Stays empty until Const_OutputFileRoot first builds it, and is then reused for the rest
        /// of the process.
        /// </summary>
        private static string _outputFileRoot = "";
        /// <summary>
        /// Stays empty until AppDataFolder first resolves it, so the choice between the portable
        /// and roaming folders is fixed for the life of the process.
        /// </summary>
        private static string _appdatafolder = "";

        #endregion constants

        /// <summary>
        /// Returns the wall-clock time since this process started, truncated rather than rounded to
        /// hundredths of a second. For example, 12.3456 s gives Floor(1234.56)/100 = 12.34,
        /// formatted as "12.34" with the current culture's decimal separator.
        /// </summary>
        public static string GetProcessTime()
        {
            DateTime procStart = Process.GetCurrentProcess().StartTime;
            DateTime ProcessEnd = DateTime.Now;
            TimeSpan ProcessTime = ProcessEnd.Subtract(procStart);

            double time_to_show = Math.Floor(ProcessTime.TotalSeconds * 100) / 100;

            return (time_to_show).ToString("0.00");
        }

        #region VelnoTro Program Location
        /// <summary>
        /// Returns the directory of the running executable with no trailing separator and no ini
        /// override.
        /// </summary>
        private static string RawProgramDirectory()
        {
            string exepath = Application.ExecutablePath;
            string progdir = Path.GetDirectoryName(exepath);

            return progdir;
        }

        /// <summary>
        /// Uses VELNOTRO/HomeDir from the ini when set, otherwise the executable's directory, and
        /// always appends one separator so callers can concatenate file names directly.
        /// </summary>
        public static string ProgramDirectory
        {
            get
            {
                // override with a custom program path if it is defined in the settings file
                string progdir = RawProgramDirectory();

                string propogrammedpath = ReadStringValue("VELNOTRO", "HomeDir", progdir);
                string result = propogrammedpath + Path.DirectorySeparatorChar;
                return result;
            }
        }

        /// <summary>
        /// Plain concatenation that relies on ProgramDirectory's trailing separator; fileName may
        /// include subfolders, as HelpHelper's help\ paths do.
        /// </summary>
        public static string FileInProgramDirectory(string fileName)
        {
            return ProgramDirectory + fileName;
        }


        #endregion

        #region VelnoTro Error Messages

        #region public localized Error Messages
        /// <summary>
        /// Joins five localized ERROR_MESSAGES entries with CRLF into one multi-line message; it is
        /// rebuilt on every read.
        /// </summary>
        public static string Error_LastConfigPreserveFailed
        {
            get
            {
                string result;

                result = TEXT.GetInterface("ERROR_MESSAGES", "Error_LastConfigPreserveFailed1") + "\r\n"
                       + TEXT.GetInterface("ERROR_MESSAGES", "Error_LastConfigPreserveFailed2") + "\r\n"
                       + TEXT.GetInterface("ERROR_MESSAGES", "Error_LastConfigPreserveFailed3") + "\r\n"
                       + TEXT.GetInterface("ERROR_MESSAGES", "Error_LastConfigPreserveFailed4") + "\r\n"
                       + TEXT.GetInterface("ERROR_MESSAGES", "Error_LastConfigPreserveFailed5");

                return result;
            }
        }

        /// <summary>
        /// Same pattern with four localized lines joined by CRLF.
        /// </summary>
        public static string Error_StataNotFound
        {
            get
            {
                string result;

                result = TEXT.GetInterface("ERROR_MESSAGES", "Error_StataNotFound1") + "\r\n"
                       + TEXT.GetInterface("ERROR_MESSAGES", "Error_StataNotFound2") + "\r\n"
                       + TEXT.GetInterface("ERROR_MESSAGES", "Error_StataNotFound3") + "\r\n"
                       + TEXT.GetInterface("ERROR_MESSAGES", "Error_StataNotFound4");

                return result;
            }
        }

        public static string Error_StataNotProper
        {
            get
            {
                string result;

                result = TEXT.GetInterface("ERROR_MESSAGES", "Error_StataNotProper1") + "\r\n"
                       + TEXT.GetInterface("ERROR_MESSAGES", "Error_StataNotProper2") + "\r\n"
                       + TEXT.GetInterface("ERROR_MESSAGES", "Error_StataNotProper3") + "\r\n"
                       + TEXT.GetInterface("ERROR_MESSAGES", "Error_StataNotProper4");

                return result;
            }
        }

        public static string Error_CantSendMessage
        {
            get
            {
                string result;

                result = TEXT.GetInterface("ERROR_MESSAGES", "Error_CantSendMessage");

                return result;
            }
        }

        #endregion public localized Error Messages
        #endregion VelnoTro Error Messages

        /// <summary>
        /// Lazily built per-user file-name root made of the base root, the hex form of the user
        /// name and a closing double underscore.
        /// </summary>
        public static string Const_OutputFileRoot
        {
            get
            {
                if (_outputFileRoot == "")
                {
                    // Hex-encodes the UTF-8 bytes of the user name so the root holds only hex
                    // digits; for example, the user "ab" becomes "6162", giving "__VELNOTRO__6162__".
                    string colonized = BitConverter.ToString(System.Text.Encoding.UTF8.GetBytes(Environment.UserName)).Replace("-", "");
                    _outputFileRoot = Configuration.Const_VelnoTro_File_Basic_Root + colonized + "__";
                }

                return _outputFileRoot;
            }
        }

        /// <summary>
        /// Built from RawProgramDirectory rather than ProgramDirectory. ProgramDirectory reads the
        /// ini, and the ini's path is derived from this folder through AppDataFolder, so using it
        /// here would recurse without end. The result ends with a separator.
        /// </summary>
        public static string GetPortableFolder()
        {
            string portableFolder = RawProgramDirectory()
                            + Path.DirectorySeparatorChar
                            + "portable"
                            + Path.DirectorySeparatorChar;
            return portableFolder;
        }

        /// <summary>
        /// Chooses the portable folder when it exists beside the executable, otherwise the user's
        /// roaming application-data folder. The answer is cached after the first call, so creating
        /// or removing the portable folder only takes effect after a restart.
        /// </summary>
        private static string AppDataFolder()
        {
            if (_appdatafolder != "")
            {
                return _appdatafolder;
            }

            string portableFolder = GetPortableFolder();
            if (Directory.Exists(portableFolder))
            {
                _appdatafolder = portableFolder;
            }
            else
            {
                Environment.SpecialFolder folder = Environment.SpecialFolder.ApplicationData;
                _appdatafolder = Environment.GetFolderPath(folder);
            }

            return _appdatafolder;
        }

        /// <summary>
        /// Settings live in a VELNOTRO subfolder of AppDataFolder, and the returned path ends with
        /// a separator.
        /// </summary>
        public static string SettingsFolder()
        {
            string fldr = AppDataFolder()
                        + Path.DirectorySeparatorChar
                        + "VELNOTRO"
                        + Path.DirectorySeparatorChar;
            return fldr;
        }

        public static string FileInSettingsFolder(string shortfilename)
        {
            string setfolder = SettingsFolder();
            string extpath = setfolder + shortfilename;
            return extpath;
        }

        /// <summary>
        /// Full path of velnotro.ini, used both by every ReadStringValue call and by the shared
        /// cIni.
        /// </summary>
        public static string ConfigFileName()
        {
            string iniPath = FileInSettingsFolder("velnotro.ini");
            return iniPath;
        }

        /// <summary>
        /// Returns the most recently pushed entry for the module, because PushToQueue keeps the
        /// newest item at index 0; returns an empty string when the module has no MRU entries.
        /// </summary>
        public static string GetLastConfigOfModule(string moduleTag)
        {
            List<string> items = ModuleMRU(moduleTag);
            if (items != null && items.Count > 0)
            {
                return items[0];
            }

            return string.Empty;
        }

        #region Configuration-specific Online Settings
        /// <summary>
        /// Falls back to the built-in update URL when none is saved, and returns an empty string
        /// when the chosen site has no velnotro_site.ini; callers must handle the empty result.
        /// </summary>
        public static string GetValidUpdateLocation
        {
            // Each read goes back to the ini and performs a web existence check, so every access
            // costs a network round trip.
            get
            {
                string location = GetSavedUpdateLocation();
                if (string.IsNullOrEmpty(location))
                {
                    location = Const_URL_Updates;
                }
                if (LocationIsValidUpdateLocation(location))
                {
                    return location;
                }
                return string.Empty;
            }
        }
        public static string GetSavedUpdateLocation()
        {
            string location = ReadStringValue("UPDATES", "URL", string.Empty);
            return location;
        }
        /// <summary>
        /// Appends the site file name directly to location, so location must already end with a
        /// slash for the check to target a file inside that folder.
        /// </summary>
        public static bool LocationIsValidUpdateLocation(string location)
        {
            Trace.WriteLine("LocationIsValidUpdateLocation(): " + location);
            string webInfo = location + "velnotro_site.ini";
            bool IsTrue = UInternet.CheckWebFileExists(webInfo);
            return IsTrue;
        }
        #endregion Configuration-specific Online Settings

        #region General Configuration Settings
        /// <summary>
        /// Lock object guarding the one-time creation of the shared cIni.
        /// </summary>
        private static readonly object syncIni = new object();
        /// <summary>
        /// Marked volatile so the unlocked first check in ConfigIniFile sees a fully published
        /// instance created on another thread.
        /// </summary>
        private static volatile cIni configIni;
        /// <summary>
        /// Double-checked lazy initialization: the lock is taken only while configIni is still
        /// null, and the second check inside the lock stops two threads that both saw null from
        /// each building an instance. Only writes and commits use this shared instance.
        /// </summary>
        private static cIni ConfigIniFile
        {
            get
            {
                if (configIni == null)
                {
                    lock (syncIni)
                    {
                        if (configIni == null)
                        {
                            configIni = new cIni(Configuration.ConfigFileName());
                        }
                    }
                }
                return configIni;
            }
        }

        /// <summary>
        /// Writes through the shared cIni. Any exception is shown to the user in a message box and
        /// reported as false rather than thrown; callers in this class ignore the result.
        /// </summary>
        public static bool WriteStringValue(string section, string key, string value)
        {
            try
            {
                ConfigIniFile.WriteValue(section, key, value);
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }
        /// <summary>
        /// Commits whatever the shared cIni has accumulated from WriteStringValue calls.
        /// </summary>
        public static void CommitIniSettings()
        {
            ConfigIniFile.Commit();
        }

        /// <summary>
        /// Opens a new cIni on the settings file for every read instead of using the shared write
        /// instance, and passes defaultValue through to it.
        /// </summary>
        public static string ReadStringValue(string section, string key, string defaultValue)
        {
            cIni iniFile = new cIni(Configuration.ConfigFileName());
            string result = iniFile.ReadValue(section, key, defaultValue);
            return result;
        }

        /// <summary>
        /// Reads the raw text with the default's text as fallback, then converts it. Text that
        /// Convert.ToInt32 rejects (such as "abc" or "1.5"), or that overflows Int32, yields
        /// defaultValue instead of an exception.
        /// </summary>
        public static int ReadInt32Value(string section, string key, int defaultValue)
        {
            string rawValue = ReadStringValue(section, key, defaultValue.ToString());
            try
            {
                return Convert.ToInt32(rawValue);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Only the exact text "1" counts as true, so "true", "yes" or " 1" all read as false; a
        /// missing key falls back to "1" or "0" according to defaultValue.
        /// </summary>
        public static bool ReadBoolValue(string section, string key, bool defaultValue)
        {
            string defaultString = defaultValue ? "1" : "0";
            bool bResult = ReadStringValue(section, key, defaultString) == "1";
            return bResult;
        }

        /// <summary>
        /// The text UNDEFINED marks "not read yet"; an empty stored value is cached as empty and is
        /// not read again.
        /// </summary>
        private static string _prefixToken = "UNDEFINED";
        public static string PrefixToken
        {
            get
            {
                if (_prefixToken == "UNDEFINED")
                {
                    _prefixToken = ReadStringValue("DEBUG", "PrefixToken", string.Empty);
                }
                return _prefixToken;
            }
        }
        #endregion General Configuration Settings

        #region Font management
        /// <summary>
        /// Not cached: each get reads the ini, and each set writes the number using
        /// invariant-culture formatting.
        /// </summary>
        public static int LabelCodePage
        {
            get { return ReadInt32Value("FONT", "FontCharSet", DefaultCodePage); }
            set { WriteStringValue("FONT", "FontCharSet", value.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// Missing or unreadable font descriptions resolve to the system default font, through
        /// ReadFont's own catch as well as the outer one.
        /// </summary>
        public static Font BrowserFont
        {
            get
            {
                try
                {
                    return ReadFont("FONT", "BrowserFont", "InvalidFontSpecification");
                }
                catch
                {
                    return SystemFonts.DefaultFont;
                }
            }
            set { WriteFont("FONT", "BrowserFont", value); }
        }

        /// <summary>
        /// Only the purpose "Variables" has a stored font (FONT/Font, defaulting to
        /// DefaultVelnotroFont); any other purpose returns null, which callers must handle.
        /// </summary>
        public static Font GetVelnotroFont(string purpose)
        {
            return purpose == "Variables" ? ReadFont("FONT", "Font", DefaultVelnotroFont) : null;
        }

        /// <summary>
        /// Is called when the user changes the font.
        /// </summary>
        /// <param name="f"></param>
        public static void SetVelnotroFont(Font f)
        {
            string newFont = FontTypeConverter.ConvertToString(f);
            WriteStringValue("FONT", "Font", newFont);
            // Copies the event to a local first, so a handler removed on another thread between
            // the null check and the call cannot cause a null invocation; handlers receive a null
            // sender.
            EventHandler changed = VelnotroFontChanged;
            if (changed != null)
                changed(null, new EventArgs());
        }

        private static Font _defaultVelnotroFont;
        public static Font DefaultVelnotroFont
        {
            // Cached from SystemFonts.DefaultFont on first read.
            get { return _defaultVelnotroFont ?? (_defaultVelnotroFont = SystemFonts.DefaultFont); }
        }

        public static event EventHandler VelnotroFontChanged;

        /// <summary>
        /// Turns the stored description back into a Font through the Font type converter; a null
        /// result or any conversion error gives the system default font, so conversion errors never
        /// escape.
        /// </summary>
        private static Font ReadFont(string section, string keyName, string defaultFontDescripion)
        {
            string fontDescription = ReadStringValue(section, keyName, defaultFontDescripion);
            try
            {
                Font desc = (Font)FontTypeConverter.ConvertFromString(fontDescription);
                return desc ?? SystemFonts.DefaultFont;
            }
            catch
            {
                return SystemFonts.DefaultFont;
            };
        }
        /// <summary>
        /// Serializes the default Font to its text description so both overloads share one parsing
        /// path.
        /// </summary>
        private static Font ReadFont(string section, string keyName, Font defaultFont)
        {
            return ReadFont(section, keyName,
                            FontTypeConverter.ConvertToString(defaultFont)
                            );
        }

        private static void WriteFont(string section, string keyName, Font font)
        {
            WriteStringValue(section, keyName,
                             FontTypeConverter.ConvertToString(font)
                );

        }

        /// <summary>
        /// Font converter obtained once from TypeDescriptor and reused for every read and write.
        /// </summary>
        private static TypeConverter _fontTypeConverter;
        private static TypeConverter FontTypeConverter
        {
            get { return _fontTypeConverter ?? (_fontTypeConverter = TypeDescriptor.GetConverter(typeof(Font))); }
        }
        #endregion Font management

        #region Multilanguage
        /// <summary>
        /// Cached three-letter language code; empty means not loaded yet, and RefreshLanguageValue
        /// reloads it.
        /// </summary>
        private static string VelnoTroLanguage3 = "";   // buffer for memory
        /// <summary>
        /// A cached code whose language is unavailable falls back to DefaultLanguage (IND or ENG),
        /// and any exception yields ENG.
        /// </summary>
        public static string GetVelnoTroLanguage()
        {
            try
            {
                if (VelnoTroLanguage3 == string.Empty)
                {
                    RefreshLanguageValue();
                }

                return LanguageManager.LanguageIsAvailable(VelnoTroLanguage3) ? VelnoTroLanguage3 : DefaultLanguage;

            }
            catch
            {
                return "ENG";
            }
        }

        /// <summary>
        /// Reloads the language from OPTIONS/Language3, then records LanguageManager's current
        /// right-to-left state as "1" or "0" under OPTIONS/RTL.
        /// </summary>
        public static void RefreshLanguageValue()
        {
            VelnoTroLanguage3 = ReadStringValue("OPTIONS", "Language3", DefaultLanguage);
            string useRTL = LanguageManager.CurrentLanguageIsRightToLeft ? "1" : "0";
            WriteStringValue("OPTIONS", "RTL", useRTL);
        }

        /// <summary>
        /// Migrates a stored FRE code to FRA; other codes are left alone, and failures are
        /// swallowed.
        /// </summary>
        public static void RenameLanguageFreToFra()
        {
            try
            {
                string lang = ReadStringValue("OPTIONS", "Language3", DefaultLanguage);
                if (lang == "FRE")
                {
                    WriteStringValue("OPTIONS", "Language3", "FRA");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns IND when the INDONESIA/Enabled flag is set, otherwise ENG.
        /// </summary>
        public static string DefaultLanguage
        {
            get
            {
                string result = IsIndonesia ? "IND" : "ENG";
                return result;
            }
        }

        #endregion Multilanguage

        #region Online Usage and version reporting
        public static Version GetLocalExe_Version()
        {
            Version exe_version;
            string exeName = Path.GetFileName(Application.ExecutablePath);
            // Reports the real version only when running as VelnoTro.EXE; any other host, such as a
            // test runner, reports 0.0.0.0.
            if ("VELNOTRO.EXE" == exeName.ToUpper())
            {
                exe_version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
            }
            else
            {
                exe_version = new Version(Const_UnknownVersion);
            }
            return exe_version;
        }

        public static string GetRemoteExeVersion
        {
            get
            {
                string remoteRef = ReadStringValue("VELNOTRO", "exe_version", Const_UnknownVersion);
                return remoteRef;
            }
        }

        /// <summary>
        /// Downloads the update site's velnotro_site.ini to a temporary file and copies its
        /// VELNOTRO/exe_version into the local ini. The temporary file is deleted in every case.
        /// With no internet connection nothing is done, and download or parse failures are logged
        /// rather than thrown.
        /// </summary>
        public static void UpdateRemoteVersionsString()
        {
            if (UInternet.InternetConnectionExists)
            {
                string bufferName = UFile.MyGetTempFileName("REMOTE_VER");
                try
                {
                    // When no valid update location exists, GetValidUpdateLocation is empty and
                    // this becomes a bare file name, so the download fails into the catch.
                    string webInfoName = GetValidUpdateLocation + "velnotro_site.ini";
                    WebClient Downloader = UInternet.GetNewWebClient();
                    Downloader.DownloadFile(webInfoName, bufferName);
                    cIni iniwnl = new cIni(bufferName);

                    string exe_ref = iniwnl.ReadValue("VELNOTRO", "exe_version", Const_UnknownVersion);

                    WriteStringValue("VELNOTRO", "exe_version", exe_ref);
                }
                catch (Exception x)
                {
                    Core.Utils.Log.WriteException(x);
                }
                finally
                {
                    File.Delete(bufferName);
                }
            }
        }

        #endregion Online Usage and Version Reporting

        #region Language and Country specifics
        /// <summary>
        /// Tri-state cache: -1 means not read yet, 1 means enabled and 0 means disabled.
        /// </summary>
        private static int _IsIndonesia = -1;
        public static bool IsIndonesia
        {
            get
            {
                if (_IsIndonesia == -1)
                {
                    _IsIndonesia = ReadBoolValue("INDONESIA", "Enabled", false) ? 1 : 0;
                }
                return _IsIndonesia == 1;
            }
        }

        #endregion Language and Country specifics

        public static bool TablesNeedsCacheOk = true;

        #region Technical and MISC
        public static string LogName
        {
            get
            {
                string bufferStr = ReadStringValue("VelnoTro", "LogName", string.Empty);
                return bufferStr ?? string.Empty;
            }
        }

        /// <summary>
        /// One-way shutdown flag that SignalToDie sets; nothing in this class clears it.
        /// </summary>
        private static bool _MustDie = false;
        public static bool MustDie
        {
            get
            {
                return _MustDie;
            }
        }
        public static void SignalToDie()
        {
            _MustDie = true;
        }

        #endregion Technical and misc

        #region Recent URLs
        /// <summary>
        /// Both recent-URL lists keep at most 15 entries.
        /// </summary>
        const int RecentURLsQueueLimit = 15;
        const string URLs_Section = "RECENT_URLS";
        const string ProjURLs_Section = "RECENT_PROJ_URLS";

        public static List<string> RecentWebDataURLs()
        {
            List<string> recentWeb = ReadListItems(URLs_Section);
            return recentWeb;
        }

        public static void PushToRecentURLs(string newURL)
        {
            PushToQueue(URLs_Section, newURL, RecentURLsQueueLimit);
        }

        public static List<string> RecentWebProjectURLs()
        {
            List<string> recentWeb = ReadListItems(ProjURLs_Section);
            return recentWeb;
        }

        public static void PushToRecentProjectURLs(string newURL)
        {
            PushToQueue(ProjURLs_Section, newURL, RecentURLsQueueLimit);
        }
        #endregion Recent URLs

        #region MRU

        /// <summary>
        /// Each module's MRU list keeps at most 9 entries.
        /// </summary>
        const int MRUFilesLimit = 9;
        public static List<string> ModuleMRU(string ModuleTag)
        {
            // The section name is MRU_ plus the upper-cased tag; for example, tag "poverty" reads
            // section MRU_POVERTY.
            string moduleMRU_Section = "MRU_" + ModuleTag.ToUpper();
            List<string> MRU = ReadListItems(moduleMRU_Section);
            return MRU;
        }

        public static void PushToMRU(string ModuleTag, string ProjectName)
        {

            string moduleMRU_Section = "MRU_" + ModuleTag.ToUpper();
            PushToQueue(moduleMRU_Section, ProjectName, MRUFilesLimit);
        }
        #endregion

        public static string PivotFilePath = "Pivot.exe";


        #region Queue-like configuration list handling functions
        /// <summary>
        /// Reads n_items, then keys item1 to itemN, decoding each one. An entry that fails to
        /// decode is dropped silently, so the list can be shorter than n_items. Index 0 holds the
        /// newest entry.
        /// </summary>
        private static List<string> ReadListItems(string section)
        {
            List<string> LItems = new List<string>();
            int nItems = ReadInt32Value(section, "n_items", 0);
            for (int i = 0; i < nItems; i++)
            {
                int n = (i + 1);
                string bufferURL = ReadStringValue(section, "item" + n.ToString(), "");
                try
                {
                    bufferURL = UFormat.UUDecode(bufferURL);
                    LItems.Add(bufferURL);
                }
                catch
                {
                }
            }
            return LItems;
        }

        /// <summary>
        /// Moves or inserts newItem at the front and trims the oldest entries to stay within
        /// queueLimit. Trace with [A,B,C], limit 3, pushing D: reversed gives [C,B,A]; count 3
        /// &gt;= 3 removes C, giving [B,A]; adding D gives [B,A,D]; reversing gives [D,A,B].
        /// Pushing B onto [A,B,C] instead removes B first and yields [B,A,C] with nothing trimmed.
        /// </summary>
        private static void PushToQueue(string section, string newItem, int queueLimit)
        {
            List<string> L = ReadListItems(section);
            // Removing an existing copy first keeps entries unique, using the list's
            // case-sensitive string equality.
            if (L.Contains(newItem))
            {
                L.Remove(newItem);
            }
            L.Reverse();
            while (L.Count >= queueLimit)
            {
                L.RemoveAt(0);
            }

            L.Add(newItem);
            L.Reverse();
            Queue<string> Q = new Queue<string>(L);
            SaveQueue(Q, section);
        }

        /// <summary>
        /// Writes the new count, then item1 onward in queue order, encoding each item. Keys above
        /// the new count stay in the file but are ignored, because ReadListItems stops at n_items.
        /// </summary>
        private static void SaveQueue(Queue<string> Q, string section)
        {
            WriteStringValue(section, "n_items", Q.Count.ToString());

            int i = 1;
            string qItem;
            while (Q.Count > 0)
            {
                qItem = Q.Dequeue();
                qItem = UFormat.UUEncode(qItem);
                WriteStringValue(section, "item" + i.ToString(), qItem);
                i++;
            }
        }
        #endregion Queue-like configuration list handling functions

        #region Client's IDs
        /// <summary>
        /// Creates an ID only when the stored one is missing or empty, so an existing ID is kept
        /// across calls.
        /// </summary>
        public static void MakeSureExistsInstallationID()
        {
            string iid = ReadStringValue("REGISTRATION", "UniqueID", string.Empty);
            if (string.IsNullOrEmpty(iid))
            {
                WriteNewInstallationID();
            }
        }

        public static void WriteNewInstallationID()
        {
            string iid = GenerateNewInstallationID();
            WriteStringValue("REGISTRATION", "UniqueID", iid);
        }
        /// <summary>
        /// Returns a fresh GUID in the N format: 32 lowercase hex digits without hyphens.
        /// </summary>
        public static string GenerateNewInstallationID()
        {
            Guid testGuid = Guid.NewGuid();
            string testString = testGuid.ToString("N");

            return testString;
        }

        public static string GetThisInstallationID()
        {
            string IID = ReadStringValue("REGISTRATION", "UniqueID", string.Empty);
            return IID;
        }

        #endregion Client's IDs

        #region Diag reporting
        /// <summary>
        /// Takes the first entry, relying on GetDotNetVersionsReg adding versions from newest to
        /// oldest.
        /// </summary>
        static string GetHighestDotNetVersrion()
        {
            List<string> reslist = GetDotNetVersionsReg();
            string result = reslist[0];
            return result;
        }

        /// <summary>
        /// Probes the install flag under HKLM for each known framework release, from newest to
        /// oldest; a release is added only when its Install value reads exactly "1".
        /// </summary>
        static List<string> GetDotNetVersionsReg()
        {
            List<string> res = new List<string>();

            string k = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\";

            if (GetRegValue(k + @"v4\Full", "Install") == @"1")
            {
                res.Add("4.0F");
            }

            if (GetRegValue(k + @"v4\Client", "Install") == @"1")
            {
                res.Add("4.0C");
            }

            if (GetRegValue(k + @"v3.5", "Install") == @"1")
            {
                res.Add("3.5");
            }

            if (GetRegValue(k + @"v3.0", "Install") == @"1")
            {
                res.Add("3.0");
            }

            if (GetRegValue(k + @"v2.0.50727", "Install") == @"1")
            {
                res.Add("2.0");
            }

            if (GetRegValue(k + @"v1.1.4322", "Install") == @"1")
            {
                res.Add("1.1");
            }

            return res;
        }

        /// <summary>
        /// Reads a value under HKEY_LOCAL_MACHINE as text; a missing key or value throws inside the
        /// try and is returned as an empty string.
        /// </summary>
        static string GetRegValue(string key, string value)
        {
            try
            {
                Microsoft.Win32.RegistryKey rk
                    = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key);
                object buf = rk.GetValue(value);
                string res = buf.ToString();
                return res;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Condenses the OS description. For example, "Microsoft Windows NT 6.1.7601 Service Pack
        /// 1" becomes "NT 6.1.7601-SP1" after the first two replacements and "NT6.1.7601-SP1" after
        /// the last.
        /// </summary>
        public static string GetWinVersion()
        {
            string versionString = Environment.OSVersion.ToString();
            versionString = versionString.Replace("Microsoft Windows ", "");
            versionString = versionString.Replace(" Service Pack ", "-SP");
            versionString = versionString.Replace("NT ", "NT");
            return versionString;
        }

        /// <summary>
        /// Checks the office install-root keys from version 14.0 down to 9.0 and returns the
        /// release name for the first one that has a Path value; returns empty when none is found.
        /// </summary>
        static string GetExcelVersion()
        {
            const string format = @"Software\Microsoft\Office\{0}\Excel\InstallRoot";
            if (GetRegValue(string.Format(format, "14.0"), "Path") != "")
            {
                return "2010";
            }

            if (GetRegValue(string.Format(format, "12.0"), "Path") != "")
            {
                return "2007";
            }

            if (GetRegValue(string.Format(format, "11.0"), "Path") != "")
            {
                return "2003";
            }

            if (GetRegValue(string.Format(format, "10.0"), "Path") != "")
            {
                return "XP";
            }

            if (GetRegValue(string.Format(format, "9.0"), "Path") != "")
            {
                return "2000";
            }

            return "";
        }

        /// <summary>
        /// Joins the three probes with '!', for example "NT6.1.7601-SP1!4.0F!2010".
        /// </summary>
        public static string GetMachineInfo()
        {
            const string fmt = "{0}!{1}!{2}";    //WinVers!NetV!ExcelV 

            string WinVers = GetWinVersion();
            string NetV = GetHighestDotNetVersrion();
            string ExcelV = GetExcelVersion();

            string result = string.Format(fmt, WinVers, NetV, ExcelV);

            return result;
        }
        #endregion Diag reporting

        #region Global functions of the components
        public static string FilterTextTag { get { return "FilterText"; } }
        public static string FilterCheckBoxTag { get { return "Filter"; } }
        #endregion Global functions of the components
    }
}
