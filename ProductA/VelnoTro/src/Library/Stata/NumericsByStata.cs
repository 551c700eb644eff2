using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using VelnoTro.Config;

namespace VelnoTro.Library.Stata
{
    /// <summary>
    /// The optional stand-alone engine (Numerics by Stata, nbs-wb.exe) installed in the NBS folder
    /// of the program. It is used only when it is present, switched on in the settings and its
    /// licence is valid; otherwise jobs go to the Stata named in APPLICATIONS/Stata.
    /// </summary>
    public static class NumericsByStata
    {
        public static string NBSFolder
        {
            get { return Configuration.ProgramDirectory + "NBS" + Path.DirectorySeparatorChar; }
        }

        public static string NBSExecFullName
        {
            get { return NBSFolder + Configuration.Const_NBS_Executable; }
        }

        public static bool NumericsIsPresent
        {
            get { return File.Exists(NBSExecFullName); }
        }

        public static bool UseNBS
        {
            get
            {
                return NumericsIsPresent
                       && Configuration.ReadBoolValue("OPTIONS", "UseNBS", true)
                       && NumericsLicense.LicenseIsValid;
            }
        }

        /// <summary>
        /// The installed engine's file version as one number (major*1000000 + minor*10000 +
        /// build*100 + revision, the same form as nbs_info.ini [NBS] version); 0 when absent.
        /// </summary>
        public static int NBSVersionInstalled32
        {
            get
            {
                if (!NumericsIsPresent) return 0;
                FileVersionInfo v = FileVersionInfo.GetVersionInfo(NBSExecFullName);
                return v.FileMajorPart * 1000000 + v.FileMinorPart * 10000 + v.FileBuildPart * 100 + v.FilePrivatePart;
            }
        }

        /// <summary>
        /// The engine version last read from the web info file (NumericsLicense stores it); 0 when
        /// never read.
        /// </summary>
        public static int MostRecentWebVersionIndex
        {
            get { return Configuration.ReadInt32Value("NBS", "WebVersion", 0); }
        }

        /// <summary>
        /// Runs one do-file in the engine and returns its exit code. The engine refuses to run
        /// without a valid licence.
        /// </summary>
        public static int DoDoFile(string doFile)
        {
            if (!NumericsLicense.LicenseIsValid)
                throw new InvalidOperationException("Numerics by Stata: no valid licence (" + Configuration.Const_NBS_ActualLicFileName + ").");
            var psInfo = new ProcessStartInfo
                             {
                                 FileName = NBSExecFullName,
                                 Arguments = "do \"" + doFile + "\"",
                                 WorkingDirectory = NBSFolder,
                                 UseShellExecute = false
                             };
            using (Process p = Process.Start(psInfo))
            {
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        internal static int ParseVersion(string version)
        {
            int v;
            return int.TryParse(version, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }
    }
}
