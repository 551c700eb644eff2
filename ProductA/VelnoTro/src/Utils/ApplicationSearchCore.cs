/*
 * Locates programs from ini definitions and from Windows file associations. SearchFor reads
 * numbered fileN and dirN keys from the <name>_FILES and <name>_DIRS sections and returns the
 * first directory-plus-file path that exists. ExtensionHandler follows an extension's registry
 * entry under HKEY_CLASSES_ROOT to its open command and extracts the executable path. Both return
 * an empty string when nothing is found.
 */
using System;
using System.IO;
using System.Globalization;
using Microsoft.Win32;

namespace VelnoTro.Utils
{
    static class ApplicationSearchCore
    {
        /// <summary>
        /// Keys are read from 1 upward and counting stops at the first missing or empty one, so
        /// file1, file2, file4 yields two names. Files form the outer loop, so files a,b and dirs
        /// X,Y are tried as X+a, Y+a, X+b, Y+b. A directory is joined straight onto the file name
        /// with no separator added. Throws if the ini file or either list is missing.
        /// </summary>
        public static string SearchFor(string applicationName, string iniFile)
        {
            if (!File.Exists(iniFile)) throw new Exception("File " + iniFile + " does not exist (while checking location of application: " + applicationName + ")");

            cIni serverIni = new cIni(iniFile); //this is the place where the program looks for the locations of other programs it uses

            //check if definitions exist
            int count = 0; 
            while (serverIni.ReadValue(applicationName + "_FILES", "file" + (count + 1).ToString(CultureInfo.InvariantCulture), "") != "") count++;
            if (count == 0) throw new Exception("At least one file name must be defined for application\r\n" + applicationName + "\r\nin " + iniFile);
            string[] files = new string[count];
            for (int i = 0; i < count; i++) files[i] = serverIni.ReadValue(applicationName + "_FILES", "file" + (i + 1).ToString(CultureInfo.InvariantCulture), "");

            count = 0; 
            while (serverIni.ReadValue(applicationName + "_DIRS", "dir" + (count + 1).ToString(CultureInfo.InvariantCulture), "") != "") count++;
            if (count == 0) throw new Exception("At least one directory name must be defined for application\r\n" + applicationName + "\r\nin " + iniFile);
            string[] dirs = new string[count];
            for (int i = 0; i < count; i++) dirs[i] = serverIni.ReadValue(applicationName + "_DIRS", "dir" + (i + 1).ToString(CultureInfo.InvariantCulture), "");

            //for each "file" x "dir" combination we check whether it exists
            foreach (string f in files)
                foreach (string d in dirs)
                {
                    // Any exception from one candidate is swallowed and the search continues with
                    // the next pair.
                    try
                    {
                        if (File.Exists(d + f))
                        {
                            string answer = d + f;
                            return answer;
                        }
                    }
                    catch (Exception) { }
                }
            return string.Empty;
        }
        
        
        /// <summary>
        /// Takes an extension with its dot, such as ".txt"; the default value of its key names a
        /// class whose shell\open\command default holds the command line.
        /// </summary>
        public static string ExtensionHandler(string dotExtension)
        {
            try
            {
                RegistryKey regKey = Registry.ClassesRoot;
                regKey = regKey.OpenSubKey(dotExtension);
                if (regKey == null) return string.Empty;
                object dan = regKey.GetValue(String.Empty); //(default)
                if (dan == null) return string.Empty;
                regKey = Registry.ClassesRoot;
                regKey = regKey.OpenSubKey(dan.ToString() + "\\shell\\open\\command");
                // A missing command key leaves regKey null, and the resulting exception is caught
                // below and gives an empty string.
                dan = regKey.GetValue(String.Empty); //(default)
                if (dan == null) return string.Empty;
                string q = Convert.ToChar(34).ToString();

                string answer = dan.ToString();
                // A quoted command gives the text between its first pair of quotes, so
                // "C:\App\a.exe" "%1" gives C:\App\a.exe; a quote that is never closed gives an
                // empty string.
                if (answer.StartsWith(q))
                {
                    answer = answer.Substring(1, answer.Length - 1);
                    if (answer.IndexOf(q) >= 0)
                    {
                        string answer2 = answer.Substring(0, answer.IndexOf(Convert.ToChar(34)));
                        return answer2;
                    }
                    else return string.Empty;
                }
                else
                {
                    // An empty separator array splits on whitespace, so C:\a.exe %1 gives
                    // C:\a.exe.
                    string answer2 = dan.ToString().Split(new char[0])[0];
                    return answer2;
                }
            }
            catch { return string.Empty; }
        }
    }
}
