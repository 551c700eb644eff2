// Stand-in for Stata, the outside statistics program that VelnoTro runs as its computing engine
// (velnotro.ini [APPLICATIONS] Stata). It is called as Stata's batch call, `stata do "<file>.do"`,
// and does not interpret the Stata language: it answers the do-files the program writes.
//  - The engine-version probe (`quietly log using "<log>", text` / `about`): writes a text log.
//  - The job's Master.do (`velnotro_datawork`): reads the globals of Master.do, the job file beside
//    it and the datasets it names, computes each selected table from the data (see DataWork), writes
//    the tables' data files and TablesList.velnotro, and reports on the program's pipe.
//  - The converters' imports (`mata usesys_import("<src>")`, `insheet using "<src>", tab`, then
//    `saveold "<dst>"`): reads the SPSS or tab-delimited file and writes <dst> (see Import).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using DSContainer.Core;
using DSContainer.Core.Storage;

namespace StataStandIn
{
    internal static class Program
    {
        /// <summary>
        /// Stata's return codes for the cases met here: 199 unrecognized command, 601 file not found,
        /// 610 a file not in the format the command reads.
        /// </summary>
        private const int UnrecognizedCommand = 199;
        private const int FileNotFound = 601;
        private const int NotReadable = 610;

        private static int Main(string[] args)
        {
            if (args.Length < 2 || args[0] != "do")
            {
                Console.Error.WriteLine("usage: stata do <file.do>");
                return UnrecognizedCommand;
            }
            string doFile = LocalPath(args[1]);
            if (!File.Exists(doFile))
            {
                Console.Error.WriteLine("file " + args[1] + " not found");
                return FileNotFound;
            }
            string program = File.ReadAllText(doFile);

            if (Regex.IsMatch(program, @"^\s*velnotro_datawork\s*$", RegexOptions.Multiline))
            {
                return new DataWork(doFile, Globals(program)).Run();
            }
            Match save = Regex.Match(program, "saveold\\s+\"([^\"]+)\"");
            Match spss = Regex.Match(program, "usesys_import\\(\"([^\"]+)\"\\)");
            Match sheet = Regex.Match(program, "insheet\\s+using\\s+\"([^\"]+)\"\\s*,\\s*tab");
            if (save.Success && (spss.Success || sheet.Success))
            {
                string session;
                ContainerTypeBuilder.SetSessionFolder(Globals(program).TryGetValue("VelnoTro_Session", out session) ? LocalPath(session) : Path.GetTempPath());
                try
                {
                    Container data = spss.Success ? Import.SpssSystemFile(LocalPath(spss.Groups[1].Value)) : Import.TabText(LocalPath(sheet.Groups[1].Value));
                    ContainerFacade.Save(data, LocalPath(save.Groups[1].Value));
                    return 0;
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                    return NotReadable;
                }
            }
            Match log = Regex.Match(program, "log\\s+using\\s+\"([^\"]+)\"\\s*,\\s*text");
            if (log.Success && Regex.IsMatch(program, @"^\s*about\s*$", RegexOptions.Multiline))
            {
                File.WriteAllText(LocalPath(log.Groups[1].Value), About());
                return 0;
            }
            Console.Error.WriteLine("unrecognized command in " + doFile);
            return UnrecognizedCommand;
        }

        /// <summary>
        /// `global NAME value` and `global NAME "value"` lines of a do-file.
        /// </summary>
        internal static Dictionary<string, string> Globals(string program)
        {
            var globals = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (Match m in Regex.Matches(program, "^\\s*global\\s+(\\w+)\\s*=?\\s*(\"([^\"]*)\"|(.*?))\\s*$", RegexOptions.Multiline))
            {
                globals[m.Groups[1].Value] = m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value;
            }
            return globals;
        }

        /// <summary>
        /// The program writes Windows separators into do-files and job files; on this host a path
        /// is read with the local one.
        /// </summary>
        internal static string LocalPath(string path)
        {
            if (Path.DirectorySeparatorChar != '\\' && !File.Exists(path) && !Directory.Exists(path))
                return path.Replace('\\', Path.DirectorySeparatorChar);
            return path;
        }

        private static string About()
        {
            Version v = Assembly.GetExecutingAssembly().GetName().Version;
            return ".  about\r\n\r\n"
                + "Stata stand-in " + v + " for VelnoTro (not Stata)\r\n"
                + "Computes count, mean, min and max tables from the job's datasets\r\n"
                + "Runtime " + Environment.Version + " on " + Environment.OSVersion + "\r\n"
                + "Total physical memory: unknown\r\n"
                + ".  quietly log close\r\n";
        }
    }
}
