/*
 * Converts an SPSS system file into a Stata dataset by writing a temporary do-file script and
 * passing it to the inherited DoDoFile. Convert checks that the source exists and is not locked,
 * then ConvertFromSPSS builds the script, runs it and removes it.
 */
using System.IO;
using VelnoTro.Config;
using VelnoTro.Local;
using VelnoTro.Utils;

namespace VelnoTro.Lib.Data
{
    class SPSSSYSConverter : NbsBasedConverter
    {
        public static void Convert(string spssFileName, string stataFileName)
        {
            // A missing source returns silently, with no exception and no output file.
            if (!File.Exists(spssFileName))
                return;

            // The shortened name replaces the argument, so both the lock check and the generated
            // script use it.
            spssFileName = GetShortFileName(spssFileName);

            if (UFile.IsFileLocked(new FileInfo(spssFileName)))
            {
                var mes = TEXT.GetInterface("FILELIST_COMPONENT", "FileLockedError");
                var msgText = string.Format(mes, spssFileName);
                // In batch mode the message box is skipped, but the exception is still thrown.
                if (!Configuration.BatchMode)
                {
                    System.Windows.Forms.MessageBox.Show(msgText, "VelnoTro", System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
                throw new SPSSFileLockedException();
            }

            ConvertFromSPSS(spssFileName, stataFileName);
        }



        private static void ConvertFromSPSS(string spssFileName, string stataFileName)
        {


            string tempDoFile = UFile.MyGetTempFileName("SPSSSYS");
            // The script points the PLUS system directory at the session's ADO folder and rebuilds
            // the mata library index before calling usesys_import. It then writes the output with
            // save on Stata versions below 13 and with saveold otherwise.
            string content = "set more off " + "\r\n" +
                             "global VelnoTro_Session \"" + VelnoTro_Session.SessionFolder + "\"" + "\r\n" +

                             "sysdir set PLUS \"$VelnoTro_Session\\ADO\\\"" + "\r\n" +

                             "mata mata mlib index " + "\r\n" +

                             "set matsize " + Configuration.Const_DefaultMatSize + " " + "\r\n" +
                             "set dp period" + "\r\n" +
                             "mata usesys_import(\"" + spssFileName + "\")" + "\r\n" +
                             "if (c(stata_version)<13) save \"" + stataFileName + "\"" + "\r\n" +
                                "\r\n" +
                            "else saveold \"" + stataFileName + "\"" + "\r\n" + "\r\n" +

                             "";
            System.IO.File.WriteAllText(tempDoFile, content);

            DoDoFile(tempDoFile);

            // Deletion follows DoDoFile, so it happens only when that call returns normally.
            UFile.SafeDelete(tempDoFile);
        }
    }
}
