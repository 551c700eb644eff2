/*
 * Helpers for a pivot run: checking enum names, finding an output exporter among DLLs, reading
 * on/off switches, choosing the next numbered output file, and dropping results with a non-zero
 * result code. The exporter search loads each matching assembly and creates the first concrete
 * IExporter it finds. GetCurrentOrDefaultExporter tries the named engine first and then any DLL in
 * the folder. Output files go to an Output folder beside the work folder, named
 * velnotro_<module>_<n>.<ext>.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Out;
using Out.Exporter;

using PivotLibrary.Library;
using PivotLibrary.Options;
using PivotLibrary.Settings;


namespace PivotLibrary.Util
{
    public static class PivotUtils
    {
        /// <summary>
        /// Only reports whether str names a member of the enum, ignoring case; nothing is parsed,
        /// and non-enum types give false.
        /// </summary>
        public static bool TryParseEnum(Type type, string str)
        {
            if (!type.IsEnum)
            {
                return false;
            }

            var names = Enum.GetNames(type);
            foreach (var name in names)
            {
                if (String.Equals(name, str, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public static IExporter GetExporter(string mask, string pathToSearch)
        {
            var path = pathToSearch;
            if (string.IsNullOrEmpty(path))
            {
                // An empty path falls back to the folder of the running executable.
                path = Path.GetDirectoryName(Application.ExecutablePath);
            }
            var files = Directory.GetFiles(path, mask);
            foreach (var file in files)
            {
                Assembly assembly = null;
                // Files that cannot be loaded as assemblies are skipped.
                try
                {
                    assembly = Assembly.LoadFrom(file);
                }
                catch (Exception)
                {
                }

                if (assembly != null)
                {
                    try
                    {
                        foreach (var type in assembly.GetTypes())
                        {
                            // The first concrete IExporter type, in the order GetFiles and
                            // GetTypes return them, is created through its parameterless
                            // constructor and returned.
                            if (typeof(IExporter).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                            {
                                var exporter = (IExporter)Activator.CreateInstance(type);
                                
                                return exporter;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A missing dependency file, direct or among the loader exceptions, is
                        // rethrown; any other error here moves on to the next file.
                        if (ex.InnerException is FileNotFoundException)
                        {
                            throw ex.InnerException;
                        }
                        var loadException = ex as ReflectionTypeLoadException;
                        if (loadException != null && loadException.LoaderExceptions != null)
                        {
                            foreach (var loaderException in loadException.LoaderExceptions)
                            {
                                if (loaderException is FileNotFoundException)
                                {
                                    throw loaderException;
                                }
                            }
                        }
                    }
                }
            }
            
            return null;
        }

        public static IExporter GetCurrentOrDefaultExporter(string outputEngine, string pathToSearch, bool isRTL)
        {
            IExporter exporter;
            try
            {
                // A missing dependency of the named engine ends the search with null, without
                // trying other DLLs.
                exporter = GetExporter(outputEngine + ".dll", pathToSearch);
            }
            catch (FileNotFoundException e)
            {
                Logger.Instance.LogLine(Library.Message.NoDependentLibrariesForOutputEngine);
                Logger.Instance.LogLine(e.Message);
                return null;
            }

            // Only when the named engine's DLL yields no exporter does the search widen to every
            // DLL in the folder.
            if (exporter == null)
            {
                Logger.Instance.LogLine(Library.Message.LoadingDefaultEngine);
                try
                {
                    exporter = GetExporter("*.dll", pathToSearch);
                }
                catch (FileNotFoundException e)
                {
                    Logger.Instance.LogLine(e.Message);
                    return null;
                }
            }


            if (isRTL && exporter != null)
            {
                // RTL is set only on an exporter that was found; otherwise null is returned.
                exporter.SetRTL();
            }

            return exporter;
        }

        public static List<string> ReadTripletSection(Dictionary<string, string> tripletSection, List<TripletOptions> tripletOptions)
        {
            var res = new List<string>();

            // Returns, in tripletOptions order, the switches whose entry exists in the section and
            // passes Utils.ParseBool with false as its fallback.
            foreach (var @switch in tripletOptions)
            {
                if (tripletSection.ContainsKey(@switch.Switch) && Utils.ParseBool(tripletSection[@switch.Switch], false))
                {
                    res.Add(@switch.Switch);
                }
            }

            return res;
        }

        public static string VelnotroOutputFolder(string workFolder)
        {
            // The Output folder is a sibling of the work folder, e.g. C:\Jobs\Run1 gives
            // C:\Jobs\Output. A trailing separator, as in C:\Jobs\Run1\, gives C:\Jobs\Run1\Output
            // instead.
            string left = Path.GetDirectoryName(workFolder);
            return left + Path.DirectorySeparatorChar + "Output";
        }

        public static string VelnotroOutputFileCandidate(string extention, string workFolder, string moduleName, string outputFileCounter)
        {
            // Module POV, counter 3 and extension xls give <Output>\velnotro_POV_3.xls; the module
            // name is used as given.
            return string.Format(@"{0}\velnotro_{1}_{2}.{3}", VelnotroOutputFolder(workFolder), moduleName, outputFileCounter, extention);
        }

        public static string GetNewOutputFile(IEnumerable<string> extentions, PivotSettings settings)
        {
            // A fixed OutputFileVersion becomes the counter directly, with no check for an
            // existing file.
            if (!string.IsNullOrEmpty(settings.OutputFileVersion))
            {
                return VelnotroOutputFileCandidate(settings.Extention, settings.WorkFolder, settings.ModuleName, settings.OutputFileVersion);
            }
            // Counting starts at 1, so in an empty folder the first file gets number 2.
            int maxNum = 1;
            var outputFolder = new DirectoryInfo(VelnotroOutputFolder(settings.WorkFolder));
            if (!outputFolder.Exists)
            {
                Directory.CreateDirectory(outputFolder.FullName);
            }

            foreach (var extention in extentions)
            {
                // All listed extensions share one counter, and the search uses the lower-cased
                // module name.
                var files = outputFolder.GetFiles(string.Format("velnotro_{0}_*.{1}", settings.ModuleName.ToLower(), extention));
                foreach (var fileInfo in files)
                {
                    // Takes the digits after the prefix; across velnotro_pov_7.xls and
                    // velnotro_pov_12.pdf the highest, 12, is kept.
                    var rx = new Regex(string.Format(@"velnotro_{0}_(?<Number>\d+).{1}", settings.ModuleName.ToLower(), extention));
                    var match = rx.Match(fileInfo.Name);
                    if (match.Success)
                    {
                        var str = match.Groups["Number"].Value;
                        int num;
                        if (int.TryParse(str, out num))
                        {
                            maxNum = Math.Max(maxNum, num);
                        }
                    }
                }
            }

            // Goes one past the highest number, then keeps stepping while a file with
            // settings.Extention and that number exists. With highest 12, it gives 13 unless
            // velnotro_pov_13.xls already exists.
            maxNum++;
            while (File.Exists(VelnotroOutputFileCandidate(settings.Extention, settings.WorkFolder, settings.ModuleName, maxNum.ToString())))
            {
                maxNum++;
            }
            return VelnotroOutputFileCandidate(settings.Extention, settings.WorkFolder, settings.ModuleName, maxNum.ToString());
        }

        /// <summary>
        /// Keeps, in key order, the keys whose inner dictionary has no ResultCode or a ResultCode
        /// of exactly "0".
        /// </summary>
        public static List<string> GetFilteredList(Dictionary<string, Dictionary<string, string>> tempout)
        {
            var tempKeys = new List<string>(tempout.Keys);
            var newTempKeys = new List<string>();
            foreach (var tempKey in tempKeys)
            {
                if (tempout[tempKey].ContainsKey(Library.Property.ResultCode))
                {
                    var resultCode = tempout[tempKey][Library.Property.ResultCode];
                    if (resultCode == Library.Defaults.Zero)
                    {
                        newTempKeys.Add(tempKey);
                    }
                }
                else
                {
                    newTempKeys.Add(tempKey);
                }
            }
            return newTempKeys;
        }
    }
}
