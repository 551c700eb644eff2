/*
 * Gathers the twelve files a pivot run reads, each wrapped in a PivotFile, from three places: the
 * work folder, the ini folder, and an ADAM\<moduleName>\INI folder beside the ini folder. The
 * constructor assigns every property and then calls IsAllFilesExist. That check walks the files
 * through the enumerator and, when only a differently cased name exists, swaps it in. It marks
 * missing files IsAbsent and throws for a missing file whose IsRequired is true, so construction
 * itself fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace PivotLibrary.Ini
{
    public class IniFilesCollection: IEnumerable<PivotFile>
    {
        private const string VelnoTroTables = "VelnoTro_Tables.ini";
        /// <summary>
        /// {0} takes the language code passed to the constructor as lng, so "HEB" gives
        /// VelnoTro_HEB.ini; FieldsLng and StringsLng work the same way.
        /// </summary>
        private const string VelnotroLng = "VelnoTro_{0}.ini";
        private const string VelnotroTree = "VelnoTro_Tree.ini";
        private const string FieldsLng = "Fields_{0}.ini";
        private const string Output = "TempOutput.ini";
        private const string PivotLabels = "PivotLabels.txt";
        private const string PivotSubst = "PivotSubst.ini";
        private const string PivotVarLabels = "PivotVarLabels.ini";
        private const string PrintRules = "PrintRules.ini";
        private const string StringsLng = "Strings_{0}.ini";

        public PivotFile TableListIniFileName { get; set; }
        public PivotFile SubstIniFileName { get; set; }
        public PivotFile PivotLabelsFileName { get; set; }
        public PivotFile VarLabelsIniFileName { get; set; }
        public PivotFile DefaultStyleIniFileName { get; set; }

        public PivotFile TemplateIniFileName { get; set; }
        public PivotFile StringsIniFileName { get; set; }
        public PivotFile FieldsIniFileName { get; set; }
        public PivotFile DefaultStringsIniFileName { get; set; }
        public PivotFile VelnotroIniFileName { get; set; }
        public PivotFile VelnotroTreeFileName { get; set; }
        public PivotFile PrintRulesFileName { get; set; }
        /// <summary>
        /// Yields the current property values in this fixed order, which is also the order
        /// IsAllFilesExist checks them in, so the first missing required file in this sequence is
        /// the one reported.
        /// </summary>
        public IEnumerator<PivotFile> GetEnumerator()
        {
            yield return TableListIniFileName;
            yield return SubstIniFileName;
            yield return PivotLabelsFileName;
            yield return VarLabelsIniFileName;
            yield return DefaultStringsIniFileName;
            yield return TemplateIniFileName;
            yield return StringsIniFileName;
            yield return FieldsIniFileName;
            yield return DefaultStyleIniFileName;
            yield return VelnotroTreeFileName;
            yield return VelnotroIniFileName;
            yield return PrintRulesFileName;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Example: with iniFolder C:\App\INI, moduleName Pivot and lng HEB, Path.GetDirectoryName
        /// gives C:\App, so module files resolve to C:\App\ADAM\Pivot\INI\Strings_HEB.ini and so
        /// on. With a trailing separator (C:\App\INI\) GetDirectoryName returns C:\App\INI, and the
        /// ADAM folder is looked for inside the ini folder.
        /// </summary>
        public IniFilesCollection(string defaultStyleFile, string lng, string iniFolder, string workFolder, string moduleName)
        {
            TableListIniFileName = new PivotFile { FileType = IniFileType.TableList, FileName = Path.Combine(workFolder, Output) };
            SubstIniFileName = new PivotFile { FileType = IniFileType.Subst, FileName = Path.Combine(workFolder, PivotSubst), IsRequired = false };
            // Labels come from a plain text file, so IsIni is false and no FileType is set.
            PivotLabelsFileName = new PivotFile { IsIni = false, FileName = Path.Combine(workFolder, PivotLabels), IsRequired = false};
            VarLabelsIniFileName = new PivotFile { FileType = IniFileType.VarLabels, FileName = Path.Combine(workFolder, PivotVarLabels), IsRequired = false };
            // The default strings are always the ENG file from the ini folder, whatever lng is.
            DefaultStringsIniFileName = new PivotFile { FileType = IniFileType.StringsDefault, FileName = Path.Combine(iniFolder, string.Format(StringsLng, "ENG")) };
            TemplateIniFileName = new PivotFile { FileType = IniFileType.Template, FileName = Path.Combine(workFolder, VelnoTroTables) };
            StringsIniFileName = new PivotFile { FileType = IniFileType.Strings, FileName = Path.Combine(Path.Combine(Path.GetDirectoryName(iniFolder), Path.Combine(Path.Combine("ADAM", moduleName), "INI")), string.Format(StringsLng, lng)) };
            FieldsIniFileName = new PivotFile { FileType = IniFileType.Fields, FileName = Path.Combine(Path.Combine(Path.GetDirectoryName(iniFolder), Path.Combine(Path.Combine("ADAM", moduleName), "INI")), string.Format(FieldsLng, lng)) };
            DefaultStyleIniFileName = new PivotFile { FileType = IniFileType.DefaultStyle, FileName = Path.Combine(iniFolder, defaultStyleFile) };
            VelnotroTreeFileName = new PivotFile { FileType = IniFileType.VelnotroTree, FileName = Path.Combine(Path.Combine(Path.GetDirectoryName(iniFolder), Path.Combine(Path.Combine("ADAM", moduleName), "INI")), VelnotroTree) };
            VelnotroIniFileName = new PivotFile { FileType = IniFileType.Velnotro, FileName = Path.Combine(workFolder, string.Format(VelnotroLng, lng)) };
            PrintRulesFileName = new PivotFile { FileType = IniFileType.PrintRules, FileName = Path.Combine(iniFolder, PrintRules), IsRequired = false };
            // Must come after all twelve assignments, because the enumerator it walks reads each
            // property.
            IsAllFilesExist();
        }

        /// <summary>
        /// The program writes some of these files with other capitals (velnotro_tables.ini); a
        /// file system that tells capitals apart gets the name of the file that is there.
        /// </summary>
        private static string InAnyCase(string fileName)
        {
            string folder = Path.GetDirectoryName(fileName);
            // An exact hit needs no search, and with no folder there is nothing to scan; either
            // way the name is returned as given.
            if (File.Exists(fileName) || !Directory.Exists(folder)) return fileName;
            foreach (string f in Directory.GetFiles(folder))
                if (string.Equals(Path.GetFileName(f), Path.GetFileName(fileName), StringComparison.OrdinalIgnoreCase)) return f;
            return fileName;
        }

        /// <summary>
        /// Marks every file that does not exist absent, and throws at the first required one after
        /// logging it.
        /// </summary>
        private void IsAllFilesExist()
        {
            foreach(var file in this)
            {
                // The resolved name is written back, so later readers open the file that is really
                // there.
                file.FileName = InAnyCase(file.FileName);
                if (!File.Exists(file.FileName))
                {
                    file.IsAbsent = true;
                    // Optional files only get the IsAbsent flag, and the loop goes on to the rest.
                    if (!file.IsRequired)
                        continue;
                    Logger.Instance.LogLine(string.Format("file {0} cannot be found", file.FileName));
                    throw new Exception(string.Format("{0} File: {1}", "file {0} cannot be found", file.FileName));
                }
            }
        }
    }
}
