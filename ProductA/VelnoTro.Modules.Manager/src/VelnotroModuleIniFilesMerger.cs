/*
 * Builds each module's INI files in its own folder from the shared copies in the session folder.
 * For each kind of file it copies the shared base over the module's file, then either overlays the
 * module's own keys with PatchIniFile or appends the module's raw text. CreateCommonInis runs the
 * seven steps in a fixed order, updating the splash status and moving a progress bar by 100 per
 * step, and calls cIni.Reset before the first step and after the last. RefreshIni redoes the
 * tables and English strings for one module from a source folder and replaces that module's ADO
 * folder.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Utils;

#endregion

namespace VelnoTro.Modules.Manager {
    public class VelnotroModuleIniFilesMerger {
        /// <summary>
        /// Supplies the text placed in front of each status line written by CreateCommonInis.
        /// </summary>
        public delegate string TimeDelegate();

        #region Fields (4) 

        readonly VelnotroModuleIniFilesMerger.TimeDelegate _time;
        private ProgressBar pb;
        private ISplashForm prg;
        /// <summary>
        /// Prefix used by FileInAdamFolder. It is joined to the module tag without a separator, so
        /// it must end with one.
        /// </summary>
        private readonly string _adamFolder = "";

        #endregion Fields 

        #region Constructors (1) 

        public VelnotroModuleIniFilesMerger(string adamFolder, ProgressBar argPb, ISplashForm argPrg, TimeDelegate time) {
            _adamFolder = adamFolder;
            pb = argPb;
            prg = argPrg;
            _time = time;
        }

        #endregion Constructors 

        #region Methods (11) 

        // Public Methods (8) 

        public void CreateCommonInis(Dictionary<string, IVelnotroModuleDefinition> moduleDefinitions) {
            // Seven steps of 100 each add up to exactly this maximum.
            pb.Maximum = 700;
            pb.Minimum = 0;
            pb.Value = 0;
            pb.Visible = true;

            // {0} is the step suffix and {1} is the time text; this first line has an empty
            // suffix.
            prg.StatusText2 = string.Format("{1} Processing configuration files{0}", "", _time());

            cIni.Reset();

            //-------------------------------------------------------------------------------------------------------
            prg.StatusText2 = string.Format("{1} Processing configuration files{0}", ": tree", _time());
            CreateCommonTree(moduleDefinitions);
            MoveBar(pb, 100);
            //-------------------------------------------------------------------------------------------------------
            prg.StatusText2 = string.Format("{1} Processing configuration files{0}", ": tables", _time());
            CreateCommonTables(moduleDefinitions);
            MoveBar(pb, 100);
            //-------------------------------------------------------------------------------------------------------
            prg.StatusText2 = string.Format("{1} Processing configuration files{0}", ": graphs", _time());
            CreateCommonGraphs(moduleDefinitions);
            MoveBar(pb, 100);
            //-------------------------------------------------------------------------------------------------------
            prg.StatusText2 = string.Format("{1} Processing configuration files{0}", ": names", _time());
            CreateCommonNames(moduleDefinitions);
            MoveBar(pb, 100);
            //-------------------------------------------------------------------------------------------------------
            prg.StatusText2 = string.Format("{1} Processing configuration files{0}", ": fields(lng)", _time());
            // The same merge runs twice, once for the fields_ files and once for the strings_
            // files.
            MergeLngFiles(moduleDefinitions, "fields_");
            MoveBar(pb, 100);
            //-------------------------------------------------------------------------------------------------------
            prg.StatusText2 = string.Format("{1} Processing configuration files{0}", ": strings", _time());
            MergeLngFiles(moduleDefinitions, "strings_");
            MoveBar(pb, 100);
            //-------------------------------------------------------------------------------------------------------
            prg.StatusText2 = string.Format("{1} Processing configuration files{0}", ": fields(neu)", _time());
            CreateCommonFieldsNeu(moduleDefinitions);
            MoveBar(pb, 100);
            //-------------------------------------------------------------------------------------------------------
            cIni.Reset();
            // The bar is hidden again once all steps are done.
            pb.Visible = false;
        }

        private static void MoveBar(System.Windows.Forms.ProgressBar pb, int bugScaler) {
            /*bug in progress bar: last increment step must be done twice; otherwise it has no effect*/
            pb.Value += bugScaler;
            // Net change is +bugScaler: from 600 the value goes to 700, then 699, then 700. A
            // value above Maximum would make ProgressBar throw, so the steps must not add up to
            // more than 700.
            pb.Value--;
            pb.Value++;
        }

        private string FileInAdamFolder(string moduleTag, string fileName) {
            // Example: an adam folder "A\" with tag "m" and file "INI\x.ini" gives
            // "A\m\INI\x.ini".
            string fil = _adamFolder + moduleTag + Path.DirectorySeparatorChar + fileName;
            return fil;
        }

        public void CreateCommonTables(Dictionary<string, IVelnotroModuleDefinition> m) {
            string pre = "INI" + Path.DirectorySeparatorChar;
            // The target in the module folder and the base in the session folder share the same
            // relative name.
            string u = pre + "velnotro_tables.ini";
            string o = pre + "velnotro_tables.ini";
            string i = pre + "tables.ini";
            string org = VelnoTro_Session.FileInSessionFolder(o);
            foreach (KeyValuePair<string, IVelnotroModuleDefinition> x in m) {
                string moduleTag = x.Value.ProtoCore.ModuleTag;
                string umt = VelnoTro_Session.FileInAdamFolder(u, moduleTag);
                // The module's copy is replaced by the shared base each time, then overlaid with
                // the module's tables.ini when that file exists. Keys from the module win over
                // shared keys.
                UFile.TryCopyOverwrite(org, umt);
                string imt = VelnoTro_Session.FileInAdamFolder(i, moduleTag);
                if (File.Exists(imt)) {
                    PatchIniFile(umt, imt);
                }
            }
        }

        public void CreateCommonGraphs(Dictionary<string, IVelnotroModuleDefinition> m) {
            string pre = "INI" + Path.DirectorySeparatorChar;
            string u = pre + "velnotro_graphs.ini";
            string o = pre + "velnotro_graphs.ini";
            string i = pre + "graphs.ini";
            string org = VelnoTro_Session.FileInSessionFolder(o);
            foreach (KeyValuePair<string, IVelnotroModuleDefinition> x in m) {
                string moduleTag = x.Value.ProtoCore.ModuleTag;
                string umt = VelnoTro_Session.FileInAdamFolder(u, moduleTag);
                // Same pattern as the tables: shared graphs base first, then the module's
                // graphs.ini overlaid on it.
                UFile.TryCopyOverwrite(org, umt);
                string imt = VelnoTro_Session.FileInAdamFolder(i, moduleTag);
                if (File.Exists(imt)) {
                    PatchIniFile(umt, imt);
                }
            }
        }

        public void CreateCommonTree(Dictionary<string, IVelnotroModuleDefinition> m) {
            string pre = "INI" + Path.DirectorySeparatorChar;
            string u = pre + "velnotro_tree.ini";
            string o = pre + "velnotro_tree.ini";
            string i = pre + "tree.ini";
            string org = VelnoTro_Session.FileInSessionFolder(o);
            foreach (KeyValuePair<string, IVelnotroModuleDefinition> x in m) {
                string moduleTag = x.Value.ProtoCore.ModuleTag;
                string tree_mod = VelnoTro_Session.FileInAdamFolder(u, moduleTag);
                UFile.TryCopyOverwrite(org, tree_mod);
                string tree_file = VelnoTro_Session.FileInAdamFolder(i, moduleTag);
                if (File.Exists(tree_file)) {
                    string add = File.ReadAllText(tree_file);
                    // The tree is appended as raw text after a blank line instead of merged key by
                    // key, so sections from both files stay in the result.
                    File.AppendAllText(tree_mod, "\r\n\r\n" + add);
                }
            }
        }

        public void CreateCommonNames(Dictionary<string, IVelnotroModuleDefinition> m) {
            string pre = "INI" + Path.DirectorySeparatorChar;
            // Split() with no arguments splits on any whitespace, so the list of release languages
            // has to be separated by spaces; each language gets its own velnotro_<lang>.ini per
            // module.
            string[] langs = LanguageManager.GetReleaseLanguages().Split();
            foreach (string lang in langs) {
                // One file per release language, for example velnotro_ENG.ini, built from the
                // shared base with the module's tables_ENG.ini appended.
                string u = pre + "velnotro_" + lang + ".ini";
                string o = pre + "velnotro_" + lang + ".ini";
                string i = pre + "tables_" + lang + ".ini";
                string org = VelnoTro_Session.FileInSessionFolder(o);
                foreach (KeyValuePair<string, IVelnotroModuleDefinition> x in m) {
                    string moduleTag = x.Value.ProtoCore.ModuleTag;
                    string src = VelnoTro_Session.FileInAdamFolder(i, moduleTag);
                    string trg = VelnoTro_Session.FileInAdamFolder(u, moduleTag);
                    UFile.TryCopyOverwrite(org, trg);
                    if (File.Exists(src)) {
                        string add = File.ReadAllText(src);
                        File.AppendAllText(trg, "\r\n\r\n" + add);
                    }
                }
            }
        }

        public void MergeLngFiles(Dictionary<string, IVelnotroModuleDefinition> m, string fileroot) {
            string pre = "INI" + Path.DirectorySeparatorChar;
            foreach (KeyValuePair<string, IVelnotroModuleDefinition> x in m) {
                string moduleTag = x.Value.ProtoCore.ModuleTag;
                // The release language list is read again for each module.
                string[] langs = LanguageManager.GetReleaseLanguages().Split();
                foreach (string lang in langs) {
                    string fields_file = pre + fileroot + lang;
                    string fields1_file = fields_file + ".ini";
                    // The session copy is the base, and the module's own copy is both the patch
                    // source and the target.
                    string fields0_file = fields_file + ".ini";
                    string fieldsPatch = fields_file + ".ini";
                    string fieldsPatch2 = fields_file + "2.ini";

                    // In the module folder the readers (TEXT, the pivot) name these files with a
                    // capital, Fields_<lang>.ini and Strings_<lang>.ini.
                    string moduleRoot = pre + char.ToUpper(fileroot[0]) + fileroot.Substring(1) + lang;
                    fields_file = FileInAdamFolder(moduleTag, moduleRoot + ".ini");
                    fields0_file = VelnoTro_Session.FileInSessionFolder(fields0_file);
                    fieldsPatch = FileInAdamFolder(moduleTag, moduleRoot + ".ini");
                    fieldsPatch2 = FileInAdamFolder(moduleTag, moduleRoot + "2.ini");

                    // Trace for "fields_" and "ENG": the module's Fields_ENG.ini is copied aside
                    // to Fields_ENG2.ini, the shared fields_ENG.ini is copied over Fields_ENG.ini,
                    // and the aside copy is overlaid on it. The module's keys end up overriding
                    // the shared ones under the module's own file name. The aside copy is needed
                    // because the module file itself is overwritten.
                    if (File.Exists(fieldsPatch)) {
                        UFile.TryCopyOverwrite(fieldsPatch, fieldsPatch2);
                        UFile.TryCopyOverwrite(fields0_file, fields_file);
                        PatchIniFile(fields_file, fieldsPatch2);
                    }
                    else {
                        // Without a module file, the module simply gets the shared base.
                        UFile.TryCopyOverwrite(fields0_file, fields_file);
                    }
                }
            }
        }

        public void CreateCommonFieldsNeu(Dictionary<string, IVelnotroModuleDefinition> m) {
            string pre = "INI" + Path.DirectorySeparatorChar;
            foreach (KeyValuePair<string, IVelnotroModuleDefinition> x in m) {
                string moduleTag = x.Value.ProtoCore.ModuleTag;
                string u = pre + "velnotro_fields.ini";
                string o = pre + "velnotro_fields0.ini";
                string i = pre + "fields.ini";
                // Target velnotro_fields.ini in the module folder, starting from the session's
                // velnotro_fields0.ini.
                string fields0_file = FileInAdamFolder(moduleTag, u);
                string org = VelnoTro_Session.FileInSessionFolder(o);
                string fieldsPatch2 = FileInAdamFolder(moduleTag, i);
                UFile.TryCopyOverwrite(org, fields0_file);
                // When fields.ini is absent, PatchIniFile returns at once, so the module just gets
                // an unchanged copy of velnotro_fields0.ini.
                PatchIniFile(fields0_file, fieldsPatch2);
            }
        }

        public void CollectIniFiles(Dictionary<string, IVelnotroModuleDefinition> m, string globalFile, string startingFile, string adamFile) {
            // The global file is first reset to startingFile, then each module's adamFile is
            // appended with no separator, in dictionary order. Modules that lack the file are
            // skipped.
            UFile.TryCopyOverwrite(startingFile, globalFile);
            foreach (KeyValuePair<string, IVelnotroModuleDefinition> x in m) {
                string moduleTag = x.Value.ProtoCore.ModuleTag;
                string fileName = FileInAdamFolder(moduleTag, adamFile);
                if (File.Exists(fileName)) {
                    File.AppendAllText(globalFile, File.ReadAllText(fileName));
                }
            }
        }

        // Private Methods (3) 

        private static void PatchIniFile(string fileNameBase, string fileNamePatch) {
            // Overlays the patch onto the base: each key in the patch is added, or overwrites the
            // base value, and keys found only in the base stay. A single Commit at the end writes
            // the result. A missing patch file leaves the base untouched.
            Trace.WriteLine(DateTime.Now.TimeOfDay + " PatchIniFile(" + fileNameBase + ")");
            if (!File.Exists(fileNamePatch))
                return;
            var baseIni = new cIni(fileNameBase);
            var patchIni = new cIni(fileNamePatch);
            foreach (string sec in patchIni.ReadSections()) {
                foreach (string key in patchIni.ReadKeys(sec)) {
                    string val = patchIni.ReadValue(sec, key);
                    baseIni.WriteValue(sec, key, val);
                }
            }
            baseIni.Commit();
            Trace.WriteLine(DateTime.Now.TimeOfDay + " PatchIniFile() completed");
        }

        #endregion Methods
        
        public static void RefreshIni(string moduleTag, string moduleSrc) {
            //tables
            string uts = VelnoTro_Session.FileInSessionFolder("INI\\velnotro_tables.ini");
            // Reads the module's own tables.ini from the source folder, not from the module's
            // folder.
            string its = moduleSrc + "\\INI\\tables.ini";
            string uta = VelnoTro_Session.FileInAdamFolder("INI\\velnotro_tables.ini", moduleTag);
            
            //names
            string uns = VelnoTro_Session.FileInSessionFolder("INI\\strings_ENG.ini");
            string ins = moduleSrc + "\\INI\\strings_ENG.ini";
            string una = VelnoTro_Session.FileInAdamFolder("\\INI\\strings_ENG.ini", moduleTag);

            // Rebuilds the tables file and the English strings file from the shared bases,
            // overlaying the source folder's versions.
            UFile.TryCopyOverwrite(uts, uta);
            PatchIniFile(uta, its);

            UFile.TryCopyOverwrite(uns, una);
            PatchIniFile(una, ins);

            //ADOs
            string sourceFolder = moduleSrc + Path.DirectorySeparatorChar + "ADO";
            string targetFolder = VelnoTro_Session.FileInAdamFolder("ADO", moduleTag);
            DirectoryInfo di = new DirectoryInfo(targetFolder);
            // The old ADO folder is deleted before copying, so files removed from the source do
            // not remain in the target.
            if (di.Exists) {
                di.Delete(recursive: true);
            }
            UFile.CopyDirectory(new DirectoryInfo(sourceFolder), new DirectoryInfo(targetFolder));
        }
    }
}
