using System;
using System.Globalization;
using System.IO;
using VelnoTro.Config;
using VelnoTro.Core.Utils;
using VelnoTro.Utils;

namespace VelnoTro.Library.Stata
{
    /// <summary>
    /// Licence of the stand-alone engine. The licence the user received lives in the settings
    /// folder as stataole.ini ([LICENSE] Code, ValidUntil yyyy-MM-dd); the engine reads it as
    /// StataOle.lic in its own folder. A renewed licence comes from the NBS web folder
    /// (nbs_lic.ini, nbs_info.ini). With no licence, nothing is valid.
    /// </summary>
    public static class NumericsLicense
    {
        private const string Section = "LICENSE";

        private static string LocalLicenseIni
        {
            get { return Configuration.FileInSettingsFolder(Configuration.Const_NBS_LocalLicFileName); }
        }

        private static string ActualLicenseFile
        {
            get { return NumericsByStata.NBSFolder + Configuration.Const_NBS_ActualLicFileName; }
        }

        /// <summary>
        /// DateTime.MinValue when there is no licence.
        /// </summary>
        public static DateTime NBSLicenseValidUntil
        {
            get
            {
                string s = new cIni(LocalLicenseIni).ReadValue(Section, "ValidUntil", string.Empty);
                DateTime d;
                return DateTime.TryParseExact(s, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
                           ? d
                           : DateTime.MinValue;
            }
        }

        public static bool LicenseIsValid
        {
            get
            {
                string code = new cIni(LocalLicenseIni).ReadValue(Section, "Code", string.Empty);
                return code != string.Empty && NBSLicenseValidUntil >= DateTime.Today && File.Exists(ActualLicenseFile);
            }
        }

        /// <summary>
        /// Writes the engine's licence file from the licence in the settings folder when the engine
        /// is installed and its licence file is missing or empty.
        /// </summary>
        public static void GenerateLicenseFromIniIfEmpty()
        {
            if (!NumericsByStata.NumericsIsPresent) return;
            if (File.Exists(ActualLicenseFile) && new FileInfo(ActualLicenseFile).Length > 0) return;
            string code = new cIni(LocalLicenseIni).ReadValue(Section, "Code", string.Empty);
            if (code == string.Empty) return;
            try
            {
                File.WriteAllText(ActualLicenseFile, code);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
            }
        }

        /// <summary>
        /// True when the engine is installed and its licence runs out within 30 days (or is
        /// missing).
        /// </summary>
        public static bool UpdateRecommended()
        {
            return NumericsByStata.NumericsIsPresent && NBSLicenseValidUntil < DateTime.Today.AddDays(30);
        }

        /// <summary>
        /// Fetches the licence and engine info from the NBS web folder when an update is
        /// recommended; a failed download keeps the licence as it is.
        /// </summary>
        public static void UpdateLicenseIfNecessary()
        {
            if (!UpdateRecommended()) return;
            try
            {
                using (var wc = UInternet.GetNewWebClient())
                {
                    string tmp = UFile.MyGetTempFileName("NBS");
                    wc.DownloadFile(Configuration.Const_NBS_URL + Configuration.Const_NBS_WebInfoFileName, tmp);
                    string webVersion = new cIni(tmp).ReadValue("NBS", "version", "0");
                    Configuration.WriteStringValue("NBS", "WebVersion", NumericsByStata.ParseVersion(webVersion).ToString(CultureInfo.InvariantCulture));
                    cIni.DropFromCache(tmp);
                    UFile.SafeDelete(tmp);

                    cIni.DropFromCache(LocalLicenseIni);
                    wc.DownloadFile(Configuration.Const_NBS_URL + Configuration.Const_NBS_WebLicFileName, LocalLicenseIni);
                    cIni.DropFromCache(LocalLicenseIni);
                }
                UFile.SafeDelete(ActualLicenseFile);
                GenerateLicenseFromIniIfEmpty();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
            }
        }
    }
}
