using System.IO;
using VelnoTro.Utils;

namespace VelnoTro.Lib.Data
{
    /// <summary>
    /// A tab-delimited text file (names in the first line) becomes a Stata dataset: Stata reads it
    /// with insheet and writes it in the older file format, as SPSSSYSConverter does.
    /// </summary>
    class TabTextConverter : NbsBasedConverter
    {
        public static void Convert(string textFileName, string stataFileName)
        {
            string tempDoFile = UFile.MyGetTempFileName("TABTEXT");
            string content = "set more off " + "\r\n" +
                             "insheet using \"" + GetShortFileName(textFileName) + "\", tab clear" + "\r\n" +
                             "if (c(stata_version)<13) save \"" + stataFileName + "\"" + "\r\n" +
                             "else saveold \"" + stataFileName + "\"" + "\r\n";
            File.WriteAllText(tempDoFile, content);

            DoDoFile(tempDoFile);

            UFile.SafeDelete(tempDoFile);
        }
    }
}
