#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Utils;
using ICSharpCode.SharpZipLib.Zip;
using VelnoTro.Core.Properties;

#endregion

/////////////////////////////////////////////////
//************************************************
//      VelnoTro LOCALIZATION
//************************************************
namespace VelnoTro.Local
{
	/// <summary>
	/// This class provides tools for multi language support and localization of VelnoTro.
	/// </summary>
	public static class LanguageManager
	{
        private const string ReleaseLanguages = "ARA BUL ENG ESP FRA GEO IND NPL POR RUM RUS";
        static string _availableLanguages = string.Empty;
        const string RightToLeftLanguages = "ARA";
        /// <summary>
        /// Read from configuration on every call; the same space padding as in LanguageIsAvailable
        /// makes this a whole-code match.
        /// </summary>
        public static bool CurrentLanguageIsRightToLeft
        {
            get
            {
                string currentLanguage = " " + Configuration.GetVelnoTroLanguage() + " ";
                return (" " + RightToLeftLanguages + " ").Contains(currentLanguage);
            }
        }

        /// <summary>
        /// True only while AdjustFormRightToLeft is setting a form's layout properties.
        /// </summary>
        public static bool AdjustingForm;

        /// <summary>
        /// Setting of languages.
        /// This is a fix list of all languages supported by VelnoTro.
		/// Adapt this list, if you change your contributed local files.
		/// In the file list.
		/// </summary>
		/// <returns>List of languages.</returns>
        public static string GetReleaseLanguages()
        {
            return ReleaseLanguages;
        }
        /// <summary>
        /// This method looks for a given 3-letter language code in the list of languages supported by VelnoTro.
        /// The list of supported languages is stored in the constant 
        /// </summary>
        /// <param name="language3">The string of letters defining the language: for example, "ENG","FRA","ESP","ITA".</param>
        /// <returns>True if the language is supported by VelnoTro and False otherwise.</returns>
        public static bool LanguageIsAvailable(string language3)
        {
            string l = " " + AvailableLanguages + " ";
            string i = " " + language3 + " ";
            return l.Contains(i);
        }

        public static string AvailableLanguages
        {
            get
            {
                if (_availableLanguages == string.Empty)
                    PopulateAvailLang();

                return _availableLanguages;
            }
        }

        /// <summary>
        /// Fills the cache on first read. The field is set to " " before the loop because the
        /// getter repopulates while it equals string.Empty, and LanguageIsAvailable inside the loop
        /// reads that getter; starting from empty would recurse without end.
        /// </summary>
        private static void PopulateAvailLang()
        {
            // it's critical to start with " " because additions are done in form "joining tags"
            _availableLanguages = " ";
            // obtaining additional language codes from settings
            string betas = Configuration.ReadStringValue("OPTIONS", "BetaLanguages", String.Empty);
            // Beta codes are upper-cased and appended to the release codes before the checks
            // below.
            string allLanguages = JoinTagsLists(ReleaseLanguages.ToUpper(), betas.ToUpper());
            List<string> langs = new List<string>(allLanguages.Split());
            // Sorting makes the list, and so the names from GetAllLanguagesNames, alphabetical
            // whatever the order in the constant or the setting.
            langs.Sort();
            foreach (string l in langs)
            {
                // Split() with no arguments yields empty entries wherever two spaces meet, for
                // example in a hand-edited BetaLanguages value, so those are skipped.
                if (l!=String.Empty)
                    if(!LanguageIsAvailable(l))
                    {
                        if (LanguageFilesAreOK(l)) // ensuring that it is safe for VelnoTro to add the new language code
                            _availableLanguages = JoinTagsLists(_availableLanguages, l); // it's safe. adding language
                        else
                        { // alerting about missing files for new language code
                            MessageBox.Show("Warning: one or more language files are missing for " + l +
                            "\r\nThe language will not be available");
                        }
                    }
                    else
                    {
                        // Reached for any code seen a second time after its first copy was added,
                        // whether a beta code repeats a release code or a beta code is listed
                        // twice.
                        MessageBox.Show("The language " + l + " is now included in the list of released languages." +
                            "\r\nYou can remove it from the list of beta languages");
                    }
            }
            // JoinTagsLists trims, so the leading " " is gone once any code is added; a result
            // that is blank after trimming means no language passed the file check.
            if (_availableLanguages.Trim() != "")
                return;

            MessageBox.Show("No language files present. Please reinstall VelnoTro." +
            "\r\nMost recent version can be downloaded from:" +
            "\r\nhttp:\\\\www.dorbenia.org/velnotro",
             "VelnoTro installation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Ends the process with exit code -1, so AvailableLanguages never hands out a blank
            // list.
            Environment.Exit(-1);
        }

        /// <summary>
        /// Joins two space-separated lists with one space and trims the ends; inner spacing is
        /// kept. For example (" ", "ENG") gives "ENG" and ("ARA BUL", "") gives "ARA BUL".
        /// </summary>
        private static string JoinTagsLists(string l1, string l2)
        {
            string joint = (l1.Trim() + " " + l2.Trim());
            joint = joint.Trim();
            return joint;
        }

        public static string[] GetAllLanguagesNames()
        {
            // Names are built in place, so element i of the result describes element i of
            // AvailableLanguages.
            string[] tags = AvailableLanguages.Split();

            for (int i = 0; i < tags.Length; i++)
                tags[i] = GetLanguageNameByTag(tags[i]);
            return tags;
        }

        public static string GetLanguageTagByName(string languageName)
        {
            foreach (string s in AvailableLanguages.Split())
                if (GetLanguageNameByTag(s) == languageName)
                    return s;
            // Callers must compare with "???" to detect an unmatched name. Names carry their code,
            // e.g. "(FRA) Français", so each one maps back to a single code.
            return "???"; // not found -- need a marker (hack indeed)
        }

        public static string GetLanguageNameByTag(string language3)
        {
            string langname = GetLangName(language3);
            if (langname == null)
                langname = "Unknown language";
            // "FRA" gives "(FRA) Français"; an unlisted code such as "XYZ" gives "(XYZ) Unknown
            // language".
            return "(" + language3 + ") " + langname;
        }

        private static string GetLangName(string language3)
        {
            // Matches only while RightToLeftLanguages holds exactly one code.
            if (language3 == RightToLeftLanguages)
                return "\u0627\u0644\u0644\u063A\u0629\u0020\u0627\u0644\u0639\u0631\u0628\u064A\u0629";
            if (language3 == "BUL")
                return "Български език";
            if (language3 == "ENG")
                return "English";
            if (language3 == "ESP")
                return "Español";
            if (language3 == "FRA")
                return "Français";
            if (language3 == "GEO")
                return "ქართული";
            if (language3 == "IND")
                return "Bahasa Indonesia";
            if (language3 == "NPL")
                return "नेपाली";
            if (language3 == "POR")
                return "Português";
            if (language3 == "RUM")
                return "Limba română";
            if (language3 == "RUS")
                return "Русский";
            // UKR is not a release language; its name is used when it is listed in BetaLanguages.
            if (language3 == "UKR")
                return "Українська";
            return null;
        }


        public static void AdjustFormRightToLeft(Form f)
        {

            System.Diagnostics.Trace.WriteLine(DateTime.Now.TimeOfDay + " AdjustFormRightToLeft: " + f.Name);
            AdjustingForm = true;
            // In Windows Forms, RightToLeftLayout mirrors a form only when RightToLeft is Yes, so
            // both are set together in each branch.
            if (CurrentLanguageIsRightToLeft)
            {
                f.RightToLeftLayout = true;
                System.Diagnostics.Trace.WriteLine(DateTime.Now.TimeOfDay + " Layout adjusted");
                f.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            }
            else
            {
                f.RightToLeftLayout = false;
                f.RightToLeft = System.Windows.Forms.RightToLeft.No;
            }
            AdjustingForm = false;
            System.Diagnostics.Trace.WriteLine(DateTime.Now.TimeOfDay + " DONE: AdjustFormRightToLeft: " + f.Name);
        }

        public static void LanguageChanged()
        {
            // Must run first: LoadLanguage and the right-to-left check both take the language from
            // Configuration.GetVelnoTroLanguage.
            Configuration.RefreshLanguageValue();

            System.Diagnostics.Trace.WriteLine(DateTime.Now.TimeOfDay + " Begin LoadLanguage()");
            // load new set of text messages
            TEXT.LoadLanguage(Configuration.GetVelnoTroLanguage());
            System.Diagnostics.Trace.WriteLine(DateTime.Now.TimeOfDay + " End LoadLanguage()");

            // set right to left for it if right to left
            System.Diagnostics.Trace.WriteLine(DateTime.Now.TimeOfDay + " Begin Adjust()");
            // Only the main form is adjusted here; other open forms keep their layout.
            AdjustFormRightToLeft(Configuration.MainFormReference as Form);
            System.Diagnostics.Trace.WriteLine(DateTime.Now.TimeOfDay + " End Adjust()");

        }

        /// <summary>
        /// Function that checks if all language-specific intergace localization files are in place
        /// </summary>
        /// <param name="language3">3-letter lanuage code</param>
        /// <returns>true if all files are present</returns>
        private static bool LanguageFilesAreOK(string language3)
        {
            // All three files must exist under INI in the session folder, e.g. for RUS:
            // interface_RUS.ini, fields_RUS.ini and strings_RUS.ini.
            string[] fileNameRoots = { "interface_", "fields_", "strings_" };
            foreach (string fn in fileNameRoots)
            {
                string relativeName = @"INI" + System.IO.Path.DirectorySeparatorChar + fn + language3 + ".ini";
                string fullfilename = VelnoTro_Session.FileInSessionFolder(relativeName);
                if (!System.IO.File.Exists(fullfilename))
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Singleton cache of INI texts keyed by language, file root, section and key. English is
    /// always loaded; the current language's files are added alongside it.
    /// </summary>
    public class TEXT
    {
        /// <summary>
        /// The preceding and trailing letters to mark the translation invalid
        /// </summary>
        private const string InvalidTranslationMarker = "#";
        /// <summary>
        /// The name of default language
        /// </summary>
        public const string DefaultLanguage3 = "ENG";
        /// <summary>
        /// Tag for files without a language suffix, such as velnotro_functions.ini, from whose names
        /// PushIniFile strips only ".ini".
        /// </summary>
        private const string NeutralLanguage3 = "NEU";
        /// <summary>
        /// Separator used to create an index containing the combination of values 
        /// of various attributes
        /// </summary>
        const string Separator = "^^";

        private Hashtable _ht;

        private static TEXT _singletonInstance;
        /// <summary>
        /// Taken from configuration when the type is first used; LoadLanguage replaces it.
        /// </summary>
        private static string _savedLanguage3 = Configuration.GetVelnoTroLanguage();

        /// <summary>
        /// Constructor to TEXT class.
        /// </summary>
        private TEXT()
        {
            _ht = new Hashtable();
        }

        /// <summary>
        /// If the ini text cache is not initialized, it will create a new instance,
        /// otherwise, it will just return currently-static instance.
        /// </summary>
        /// <returns>The TEXT singleton containing cached .ini data</returns>
        private static TEXT GetSingletonConfig()
        {
            // The instance is assigned before CacheIniFiles runs, because that method writes into
            // _singletonInstance._ht.
            if (_singletonInstance == null)
            {
                _singletonInstance = new TEXT();
                CacheIniFiles();
            }
            return _singletonInstance;
        }

        /// <summary>
        /// Caches (caches ;)) ini data
        /// </summary>
        private static void CacheIniFiles()
        {
            // A new table each time, so entries of the previously loaded language do not survive a
            // language switch.
            _singletonInstance._ht = new Hashtable();
            System.Diagnostics.Trace.WriteLine(DateTime.Now + " Caching the ini files...");
            // caching the base default language - English
            PushIniFilesPair("interface");
            PushIniFilesPair("strings");
            PushIniFilesPair("fields");

            PushIniFile(VelnoTro_Session.GetIniFileFullName("velnotro_functions.ini"), NeutralLanguage3);
            System.Diagnostics.Trace.WriteLine(DateTime.Now + " Finished caching the ini files");
        }

        public static void LoadLanguage(string lang3)
        {
            // Set before caching, since PushIniFilesPair picks the local file from this field.
            _savedLanguage3 = lang3;
            CacheIniFiles();
        }

        /// <summary>
        /// Language, file root and section are upper-cased, the key is not: ("rus", "interface",
        /// "Main", "btnOk") gives "RUS^^INTERFACE^^MAIN^^btnOk", so lookups are case-sensitive in
        /// the key only.
        /// </summary>
        private static string GetHashKeyName(string language3, string iniFileName, string section, string key)
        {
            // create index into hashtable
            return language3.ToUpper() + Separator
             + iniFileName.ToUpper() + Separator
             + section.ToUpper() + Separator
             + key;
        }

        private static void PushIniFile(string iniFileName, string language3)
        {
            // A missing file is skipped silently; only PushIniFilesPair insists on existence.
            if (!File.Exists(iniFileName))
                return;

            // obtain file's root (specify neutral language file)
            string lang = Path.GetFileName(iniFileName).ToUpper();

            // Derives the file root used in the hash key. "velnotro_functions.ini" loses 4 characters
            // and becomes "VELNOTRO_FUNCTIONS"; a language file loses 8, so "interface_RUS.ini"
            // becomes "INTERFACE". This assumes a three-letter code after the underscore.
            int i = (language3 == NeutralLanguage3) ? ".INI".Length : "_ENG.INI".Length;
            lang = lang.Substring(0, lang.Length - i);
            // cache the file
            cIni ini = new cIni(iniFileName);
            string[] sections = ini.ReadSections();
            foreach (string section in sections)
            {
                string[] keys = ini.ReadKeys(section);
                if (keys != null)
                    foreach (string key in keys)
                    {
                        string hashKeyName = GetHashKeyName(language3, lang, section, key);

                        // Hashtable.Add throws on a duplicate key, so an existing entry is removed
                        // first and the later value wins.
                        if (_singletonInstance._ht.ContainsKey(hashKeyName))
                            _singletonInstance._ht.Remove(hashKeyName);
                        _singletonInstance._ht.Add(
                            hashKeyName,
                           ini.ReadValue(section, key, "").Replace("!#!", "\r\n"));
                    }
            }
        }


        /// <summary>
        /// Pushes into hashtable data from two .ini files: in the "local language" and in English,
        /// so that later any item can be looked up for translation in both languages.
        /// </summary>
        /// <param name="iniFileNameRoot">The root file name without language suffixed and extention.</param>
        /// <remarks>
        /// The English root (".._ENG") default file is used when some list is requested in the local language and such data are absent.
        /// It means that English is like a secondary default language and all strings requested for translation must be 
        /// available in English.
        /// 
        /// The local language file ("_??? e.g. RUS,GEO,FRA" etc) is loaded in addition when the current language is not English.
        /// </remarks>
		private static void PushIniFilesPair(string iniFileNameRoot)
        {
            // initialize intermediate variables to create index names for ini cache hastable
            string defaultLoadFile = VelnoTro_Session.GetIniFileFullName(iniFileNameRoot + "_ENG.ini");

            // English message file has to exist in any case
            if (!File.Exists(defaultLoadFile))
                throw new Exception("Localizer could not find the English messages file:" + defaultLoadFile);

            // English is loaded first and always; the local file adds entries under its own
            // language tag and never overwrites the English ones.
            PushIniFile(defaultLoadFile, DefaultLanguage3);
            
            // if the current language is not English, we also load the additional language-specific file
            // If less frequent keys are not listed in the default file, the default file still provides them
            if (_savedLanguage3 != DefaultLanguage3)
            {
                string relativeFileName = iniFileNameRoot + '_' + _savedLanguage3 + ".ini";
                string fileName = VelnoTro_Session.GetIniFileFullName(relativeFileName);
                // error if the user's language messages file is not found
                if (File.Exists(fileName))
                    PushIniFile(fileName, _savedLanguage3);
                else
                    throw new Exception("Localizer could not find the local messages file:" + fileName);
            }
        }

        #region Interface

        /// <summary>
        /// Looks up a value from the cached .ini files in the current language,
        /// falling back to English if no valid translation is found.
        /// </summary>
        /// <param name="iniFileNameRoot">The root name of the .ini file.</param>
        /// <param name="section">The section name in the .ini file.</param>
        /// <param name="key">The key of the value.</param>
        /// <returns>Someting like "Pareto Table", "Lorenz Table"</returns>
        public static string GetValue(string iniFileNameRoot, string section, string key)
        {
            // lookup for value in the local language
            string localValue = GetValue(_savedLanguage3, iniFileNameRoot, section, key);

            // if not found - return the English value. 
            if (IsValidTranslation(localValue))
                return localValue;

            // If English lacks the entry too, this is the marker-wrapped key, e.g. "#btnOk#".
            string secondaryValue = GetValue(DefaultLanguage3, iniFileNameRoot, section, key);

            return secondaryValue;
        }

        /// <summary>
        /// Returns the title of a text in a given language using a given text root and section
        /// </summary>
        /// <param name="language3"></param>
        /// <param name="iniFileNameRoot"></param>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetValue(string language3, string iniFileNameRoot, string section, string key)
        {
            // Retired roots are rejected with ArgumentException before any lookup.
            if (iniFileNameRoot.ToLower() == "velnotro_fields")
                throw new System.ArgumentException("velnotro_fileds reference is no longer supported");
            if (iniFileNameRoot.ToLower().StartsWith("velnotro_eng"))
                throw new System.ArgumentException("velnotro_ENG reference is no longer supported");

            string hashKeyName = GetHashKeyName(language3, iniFileNameRoot, section, key);
            TEXT t = GetSingletonConfig();

            // if it contains, return the value
            if (t._ht.ContainsKey(hashKeyName))
                return t._ht[hashKeyName].ToString();
            else
                return InvalidateTranslation(key);
        }

        /// <summary>
        /// Plain messages are returned trimmed. A message starting with "ZZZ" has the form
        /// "ZZZkey\tNAME=value\t...": key is looked up in the module's Strings file, section
        /// STRINGS, and each "#NAME" in the result is replaced by its value. A value of "$TTTtag"
        /// is first replaced by the title of table tag.
        /// </summary>
        public static string GetString(string msg, string moduleTag)
        {
            msg = msg.Trim();
            if (!msg.StartsWith("ZZZ"))
                return msg; // return original
            msg = msg.Remove(0, 3);

            string[] assignments = msg.Split('\t');
            string key = assignments[0];
            // lookup for local translation
            string localizedText = GetModularValue(moduleTag, "Strings", "STRINGS", key);
            for (int i = 1; i < assignments.Length; i++)
            {
                string e = assignments[i];
                int eqMark = e.IndexOf("=");
                // An assignment without "=" makes Substring throw ArgumentOutOfRangeException.
                string macroname = '#' + e.Substring(0, eqMark);
                string macrovalue = e.Substring(eqMark + 1, e.Length - eqMark - 1);
                if (macrovalue.StartsWith("$TTT"))
                {
                    string tablename = macrovalue.Remove(0, "$TTT".Length);
                    macrovalue = GetProperTableName(moduleTag, tablename);
                }
                // Replacement is plain text in argument order, so "#N" applied before "#NAME"
                // would alter "#NAME" as well.
                localizedText = localizedText.Replace(macroname, macrovalue);
            }
            return localizedText;
        }
   
       

        /// <summary>
        /// Reads "desc" from the module's VelnoTro_&lt;language&gt;.ini, then from VelnoTro_ENG.ini, and
        /// returns string.Empty when both values are marker-wrapped.
        /// </summary>
        public static string GetLocalizedDescription(string moduleTag, string tableTag)
        {
            string lf = VelnoTro_Session.FileInAdamFolder(@"INI\velnotro_" + Configuration.GetVelnoTroLanguage() + ".ini", moduleTag);

            // obtain key, which is "GSF_RUR", i.e. contains module tag in prefix
            string fk = moduleTag + "_" + tableTag;
            cIni ini = new cIni(lf);

            // first lookup index matching locale (in lang file)
            string description = ini.ReadValue(fk, "desc");
            if (IsValidTranslation(description))
                return description;
            // --------
            // Second -lookup in default language ini-file.
            // obtain default ini file
            string df = VelnoTro_Session.FileInAdamFolder(@"INI\velnotro_ENG.ini", moduleTag);
            ini = new cIni(df);
            // lookup in default configured ini file
            description = ini.ReadValue(fk, "desc");
            if (IsValidTranslation(description))
                return description;

            return string.Empty;
        }

        // this marker is placed before the defult value for the key that is missing in the ini file
        // it can be replaced by the localizer tool
        private static string InvalidateTranslation(string someText)
        {
            return InvalidTranslationMarker + someText + InvalidTranslationMarker;
        }

        /// <summary>
        /// A text is invalid only when it both starts and ends with "#": "#x#" and "#" are invalid,
        /// "#x" and "" are valid. Null throws NullReferenceException.
        /// </summary>
        public static bool IsValidTranslation(string someText)
        {
            return !someText.StartsWith(InvalidTranslationMarker) | !someText.EndsWith(InvalidTranslationMarker);
        }

        /// <summary>
        /// Looks up the values in .ini files starting with interface_
        /// </summary>
        /// <param name="section">Section of the paired interface ini files</param>
        /// <param name="key">The key in the selected section</param>
        /// <returns>String associate with the key and paired with it in the default language</returns>
        public static string GetInterface(string section, string key)
        {
            string stringValue = GetValue("interface", section, key);
            return stringValue;
        }

        /// <summary>
        /// Obtains localized SHORT version of TABLE_TREE_PREFIX key when build a tree of tables.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns>String associate with section and key</returns>
        public static string GetTree(string section, string key, string moduleTag)
        {
            string fn = VelnoTro_Session.FileInAdamFolder(@"INI\velnotro_tree.ini", moduleTag);
            if (File.Exists(fn))
            {
                cIni ini = new cIni(fn);
                string value = ini.ReadValue(section, key, "");
                value = UStrings.SpaceCleanUp(value);
                return value;
            }
            return "";
        }

        public static string GetParameter(string section, string key, string moduleTag)
        {
            string fn = VelnoTro_Session.FileInAdamFolder(@"INI\velnotro_fields.ini", moduleTag);
            if (File.Exists(fn))
            {
                cIni ini = new cIni(fn);
                string value = ini.ReadValue(section, key, "");
                return value;
            }
            return "";
        }

        /// <summary>
        /// Sets each control's Text from the interface file, section formIniSection, with the
        /// control's Name as key. A control without an entry gets "#Name#" as its text.
        /// </summary>
        public static void FormLocalizeRecursive(Control c, string formIniSection)
        {
            if (c == null)
                return;

            // These are exact type checks, so a class derived from TextBox, RichTextBox or
            // ComboBox is not excluded and gets its text replaced.
            if (c.GetType() != typeof(RichTextBox)
                && c.GetType() != typeof(TextBox)
                && c.GetType() != typeof(ComboBox)
                && !(c is IVarComponentMarkup)
                && c.GetType().Name != "TablePreviewComponentT"
                && c.GetType().Name != "UpDownEdit")
            {
                c.Text = GetInterface(formIniSection, c.Name);
                System.Diagnostics.Trace.WriteLine("FRMLOCRECURSIVE:> " + c.GetType() + "||"
                + c.Name + "||" + c.Text);
            }

            // we will not recursively descend into controls which were not supposed to contain any translatable text
            if (c is IVarComponentMarkup || c.GetType().Name == "TablePreviewComponentT")
                return;

            // Children of text boxes, combo boxes and UpDownEdit are still visited.
            foreach (Control cc in c.Controls)
                FormLocalizeRecursive(cc, formIniSection);
        }

        #endregion Interface

        #region Tables and graphs

        /// <summary>
        /// Replaces a leading long prefix with its short form. If Table1 were "Table" and Table1r
        /// "T.", "Table 1.2" would become "T.1.2". Prefixes are tried in the order Table1, Table2,
        /// Graph1, Graph2, and the first match wins. Only Table1 is read in lang3; the others use
        /// the current language.
        /// </summary>
        private static string AutoShortenAny(string title, string lang3)
        {
            string sh1 = GetValue(lang3, "Interface", "TABLE_TITLES", "Table1") + " ";
            string sh1r = GetInterface("TABLE_TITLES", "Table1r");

            string sh2 = GetInterface("TABLE_TITLES", "Table2") + " ";
            string sh2r = GetInterface("TABLE_TITLES", "Table2r");

            string sh3 = GetInterface("TABLE_TITLES", "Graph1") + " ";
            string sh3r = GetInterface("TABLE_TITLES", "Graph1r");

            string sh4 = GetInterface("TABLE_TITLES", "Graph2") + " ";
            string sh4r = GetInterface("TABLE_TITLES", "Graph2r");

            // The "" and " " checks skip an empty entry; a missing entry comes back as "#Table1#
            // ", which matches only a title starting with it.
            if (sh1 != "" && sh1 != " " && title.StartsWith(sh1))
                return sh1r + title.Substring(sh1.Length, title.Length - sh1.Length);

            if (sh2 != "" && sh2 != " " && title.StartsWith(sh2))
                return sh2r + title.Substring(sh2.Length, title.Length - sh2.Length);

            if (sh3 != "" && sh3 != " " && title.StartsWith(sh3))
                return sh3r + title.Substring(sh3.Length, title.Length - sh3.Length);

            if (sh4 != "" && sh4 != " " && title.StartsWith(sh4))
                return sh4r + title.Substring(sh4.Length, title.Length - sh4.Length);

            return title;
        }

        /// <summary>
        /// Looks up for two pairs of names - English and local-language, the full
        /// and the short forms and chooses the most suitable (and short) form
        /// </summary>
        /// <param name="titleEng">Full title in English</param>
        /// <param name="shortEng">Short tilte in English</param>
        /// <param name="titleLocal">Full title in local language</param>
        /// <param name="shortLocal">Short title in local language</param>
        /// <returns></returns>
        private static string SelectProperTitle(string titleEng, string shortEng, string titleLocal, string shortLocal)
        {
            // Priority from lowest to highest: full English, short English, full local, short
            // local; each valid value overrides the one before. Full English is returned even when
            // it is marker-wrapped.
            string index = titleEng;
            if (IsValidTranslation(shortEng))
                index = shortEng;
            if (IsValidTranslation(titleLocal))
                index = titleLocal;
            if (IsValidTranslation(shortLocal))
                index = shortLocal;
            return index;
        }

        #endregion Tables and graphs

        #region Modular

        /// <summary>
        /// folder is prefixed directly, so it must end with a directory separator: "C:\m\" gives
        /// "C:\m\INI\Strings_RUS.ini". Files are read on every call, not from the cache, and the
        /// language comes from configuration.
        /// </summary>
        public static string GetSwitchableValue(string folder, string fileRoot, string section, string key)
        {
            // Passed as the read default so a missing key reads as invalid, falls through to
            // English, and is finally returned as "#key#".
            string defvalue = InvalidateTranslation(key);
            string locf = folder + @"INI\" + fileRoot + '_'
                      + Configuration.GetVelnoTroLanguage() + ".ini";

            if (File.Exists(locf))
            {
                cIni lini = new cIni(locf);
                string localizedvalue = lini.ReadValue(section, key, defvalue);
                if (IsValidTranslation(localizedvalue))
                    return localizedvalue;
            }
            // -------------------------------------------
            string deff = folder + @"INI\" + fileRoot + "_ENG.ini";
            if (File.Exists(deff))
            {
                cIni dini = new cIni(deff);
                string englishvalue = dini.ReadValue(section, key, defvalue);
                if (IsValidTranslation(englishvalue))
                    return englishvalue;
            }
            return defvalue;
        }

        /// <summary>
        /// Retrieves a value from either local or default files associated with a module,
        /// depending on the current language.
        /// If no value is found, the key string enclosed with the translation markers.
        /// </summary>
        /// <param name="moduleTag">Module tag</param>
        /// <param name="fileRoot"></param>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetModularValue(string moduleTag, string fileRoot, string section, string key)
        {
            string folder = VelnoTro_Session.FileInAdamFolder(string.Empty, moduleTag);
            
            return GetSwitchableValue(folder, fileRoot, section, key);
        }

        /// <summary>
        /// Retrieves a value from either local or default files in the session folder,
        /// depending on the current language.
        /// If no value is found, the key string enclosed with the translation markers.
        /// </summary>
        /// <param name="fileRoot"></param>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetGlobalValue(string fileRoot, string section, string key)
        {
            string folder = VelnoTro_Session.SessionFolder;
            return GetSwitchableValue(folder, fileRoot, section, key);
        }
       
        /// <summary>
        /// This public function returns the title of a table in a given module
        /// in the preferred language, falling back to English.
        /// </summary>
        /// <param name="moduleName">Application or module name, i.e. GSF</param>
        /// <param name="tableTag">Unique table name, i.e. Elasticity, Lorenz</param>
        /// <returns>Title of table in preferred language</returns>
        public static string GetProperTableName(string moduleName, string tableTag)
        {
            // just a counter to trace the number of calls to this method
            GptnCount++;

            // lang - local language tag ("ENG" or "RUS")
            string lang = Configuration.GetVelnoTroLanguage();
            // Section name is "<module>_<table>", e.g. "GSF_Lorenz", and "#GSF_Lorenz#" is the
            // default for every read. When the language is ENG both files are the same.
            string key = moduleName + "_" + tableTag;
            string tableName = InvalidateTranslation(key);

            // default file for module, i.e. C:/velnotro/VELNOTRO_BASE_040125/velnotro_set/INI/VELNOTRO_ENG.ini
            string dfile = VelnoTro_Session.FileInAdamFolder("INI" + Path.DirectorySeparatorChar +
                "velnotro_ENG.ini", moduleName);
            cIni defini = new cIni(dfile);

            // local ini file
            string loclang = VelnoTro_Session.FileInAdamFolder("INI" + Path.DirectorySeparatorChar + 
                "velnotro_" + lang + ".ini", moduleName);
            cIni locini = new cIni(loclang);

            // Shorten the table and graph prefixes of the titles
            string deftitle = defini.ReadValue(key, "title", tableName);
            deftitle = AutoShortenAny(deftitle, DefaultLanguage3);
            string loctitle = locini.ReadValue(key, "title", tableName);
            loctitle = AutoShortenAny(loctitle, lang);

            // treetitle has only table name (i.e. "GSF 1.1.2") separated by whitespace.
            string deftreetitle = defini.ReadValue(key, "treetitle", tableName);
            deftreetitle = AutoShortenAny(deftreetitle, DefaultLanguage3);
            string loctreetitle = locini.ReadValue(key, "treetitle", tableName);
            loctreetitle = AutoShortenAny(loctreetitle, lang);

            // Arrange titles in a certain order to apply fallback assignment
            string index = SelectProperTitle(deftitle, deftreetitle, loctitle, loctreetitle);
            return index;
        }

        public static string GetProperTableNameLong(string moduleName, string tableTag)
        {
            // just a counter to trace the number of calls to this method
            GptnCount++;

            // lang - local language tag ("ENG" or "RUS")
            string lang = Configuration.GetVelnoTroLanguage();
            string key = moduleName + "_" + tableTag;
            string tableName = InvalidateTranslation(key);

            // default file for module, i.e. C:/velnotro/VELNOTRO_BASE_040125/velnotro_set/INI/VELNOTRO_ENG.ini
            string fn = VelnoTro_Session.FileInAdamFolder("INI" + Path.DirectorySeparatorChar +
                "velnotro_ENG.ini", moduleName);
            cIni defini = new cIni(fn);

            // local ini file
            string loclang = VelnoTro_Session.FileInAdamFolder("INI" + Path.DirectorySeparatorChar + 
                "velnotro_" + lang + ".ini", moduleName);
            cIni locini = new cIni(loclang);

            string deftitle = defini.ReadValue(key, "title", tableName);
            string loctitle = locini.ReadValue(key, "title", tableName);

            // Each title is passed twice, so only full titles count and no prefix is shortened; a
            // valid local title wins over English.
            string index = SelectProperTitle(deftitle, deftitle, loctitle, loctitle);
            return index;
        }

        /// <summary>
        /// Tries four keys in order: "&lt;attribute&gt;_&lt;module&gt;" in the loaded language,
        /// then in English, then "&lt;attribute&gt;" in each; e.g. "label_gsf" before "label". The
        /// last English value is returned even when marker-wrapped.
        /// </summary>
        public static string GetModuleSuffixedFieldAttribute(object fieldTagObject, string attribute, string moduleName)
        {
            if (fieldTagObject == null)
                return InvalidateTranslation("NULL");
            string fieldTag = fieldTagObject.ToString();
            string locattVal = GetValue(_savedLanguage3, "Fields",
                fieldTag, attribute + "_" + moduleName);
            if (IsValidTranslation(locattVal))
                return locattVal;

            string defALocattVal = GetValue(DefaultLanguage3, "Fields",
                fieldTag, attribute + "_" + moduleName);
            if (IsValidTranslation(defALocattVal))
                return defALocattVal;

            string locEattVal = GetValue(_savedLanguage3, "Fields",
                fieldTag, attribute);
            if (IsValidTranslation(locEattVal))
                return locEattVal;

            string defEattVal = GetValue(DefaultLanguage3, "Fields",
                fieldTag, attribute);
            return defEattVal;
        }

        // Obtains the string resource associated with the fieldTagObject for a given attribute
        // For example field label, field options, etc. For a given non-null fieldTagObject
        // the following resource types are tried in increasing order:
        // "Local" -- field-specific label localized to the local language ("POV_FRA" - label field of the "POV" tag in French)
        // "English" -- field-specific English label (defValue - label field of the "POV"tag in English)
        // Otherwise the field tag enclosed with the translation markers is returned
        public static string GetProperFieldAttribute(object fieldTagObject, string attribute, string moduleName)
        {
            // A null tag gives "#NULL#". Each call reads the module's Fields_<language>.ini and
            // then Fields_ENG.ini; the fallback marker wraps the field tag, not the attribute.
            if (fieldTagObject == null)
                return InvalidateTranslation("NULL");
            string fieldTag = fieldTagObject.ToString();

            string folder = VelnoTro_Session.FileInAdamFolder(@"INI\Fields_" +
                Configuration.GetVelnoTroLanguage() + ".ini", moduleName);
            if (File.Exists(folder))
            {
                string attributeValue = new cIni(folder)
                    .ReadValue(fieldTag, attribute, InvalidateTranslation(fieldTag));
                if (IsValidTranslation(attributeValue))
                    return attributeValue;
            }
            //--
            string edfile = VelnoTro_Session.FileInAdamFolder(@"INI\Fields_" + DefaultLanguage3 + ".ini", moduleName);
            if (File.Exists(edfile))
            {
                string valueE = new cIni(edfile)
                    .ReadValue(fieldTag, attribute, InvalidateTranslation(fieldTag));
                if (IsValidTranslation(valueE))
                    return valueE;
            }

            return InvalidateTranslation(fieldTag);
        }

        public static bool FieldSupportsMultiVar(string fieldTag, string moduleTag)
        {
            // "words" defaults to "1"; any other value, such as "2", counts as multi-variable.
            string mw = ReadAdjustableProperty(fieldTag, moduleTag, "words", "1");
            bool multiword = mw != "1";
            return multiword;
        }

        /// <param name="fieldTag"></param>
        /// <param name="moduleTag"></param>
        /// <param name="propertyName">For example "opening", "words"</param>
        /// <param name="defValue"></param>
        public static string ReadAdjustableProperty(string fieldTag, string moduleTag, string propertyName, string defValue)
        {

            // A missing file or key yields "", which is replaced by defValue at the end; a
            // marker-wrapped value is replaced at once.
            string pp = GetParameter(fieldTag, propertyName, moduleTag);
            if (!IsValidTranslation(pp))
                pp = defValue;

            if (!string.IsNullOrEmpty(moduleTag)) // now with module
            {
                string modspecpp = GetParameter(fieldTag, propertyName, moduleTag);
                if (IsValidTranslation(modspecpp))
                    pp = modspecpp;
            }

            if (string.IsNullOrEmpty(pp))
                pp = defValue;
            return pp;
        }

        public static string ModuleNameByTag(string moduleTag)
        {
            string fallback = GetInterface("COMMON_MODULE", "const_unknown_module");
            // The tag is lower-cased before the lookup, matching ModuleProtoCore.ModuleTag; a null
            // tag throws.
            moduleTag = moduleTag.ToLower();
            if (null == ModulesConnector)
                return fallback;

            IModuleEntry id = ModulesConnector(moduleTag);
            if (id == null) return fallback;
            return id.ModuleName;
        }

        #endregion Modular

        #region Supplemental

        public static string GetItemHint(string itemTag, string moduleTag)
        {
            return GetProperFieldAttribute(itemTag, "hint", moduleTag);
        }


        /// <summary>
        /// For each item in "controls" puts localized text that corresponds to the tag of the control. Excludes null tags
        /// </summary>
        /// <param name="controls">Controls to apply localized text to.</param>
        public static void LocalizeControls(string moduletag, params Control[] controls)
        {
            // Controls with a null Tag keep their text; the others get the "label" attribute of
            // their Tag, or "#tag#" when none is found.
            foreach (Control c in controls)
                if ((c.Tag != null))
                {
                    string tag = c.Tag.ToString();
                    c.Text = GetProperFieldAttribute(tag, "label", moduletag);
                }
        }

        #endregion Supplemental

        #region MULTILEVEL_EXCEL

		public static bool Ready = false;

		// Counts the number of calls to GetProperTableName and GetProperTableNameLong.
		public static int GptnCount = 0;

        /// <summary>
        /// Until this delegate is assigned, ModuleNameByTag returns the unknown-module text.
        /// </summary>
        public static IModuleEntryDelegate ModulesConnector;

        #endregion

    }
}
