using System;
using System.Diagnostics;
using System.IO;
using VelnoTro.Config;

namespace VelnoTro.Lib.Data
{
    /// <summary>
    /// Base of the converters that have Stata do the work: a do-file is written and run by the
    /// Stata the settings name ([APPLICATIONS] Stata), waiting for it to finish.
    /// </summary>
    class NbsBasedConverter
    {
        protected static string GetShortFileName(string fileName)
        {
            return Path.GetFullPath(fileName);
        }

        protected static void DoDoFile(string doFile)
        {
            string stata = Configuration.ReadStringValue("APPLICATIONS", "Stata", string.Empty);
            var psi = new ProcessStartInfo(stata, "do \"" + doFile + "\"")
                          {
                              UseShellExecute = false,
                              WorkingDirectory = Path.GetDirectoryName(doFile)
                          };
            using (var p = Process.Start(psi))
            {
                p.WaitForExit();
            }
        }
    }

    /// <summary>
    /// The SPSS file to convert is open in another program.
    /// </summary>
    public class SPSSFileLockedException : Exception
    {
    }
}
