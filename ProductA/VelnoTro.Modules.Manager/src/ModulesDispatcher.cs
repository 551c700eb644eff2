/*
 * Keeps one slot per module prototype from ModulesProtoFactory and creates each module object only
 * the first time it is switched to. A switch resolves a tag to a slot without regard to case,
 * builds and configures the module if the slot is empty, selects its tab, moves the menu check
 * mark and stores it in CurrentModule, which the other helpers read. The enabled-module list is
 * worked out once, from the module entries minus the configured SwitchedOff tags, and then cached.
 * An instance registers itself with the input, variable and file controls so they can reach these
 * static helpers through IModulesDispatcher.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Controls;
using VelnoTro.Controls.Variables;
using VelnoTro.Core;
using VelnoTro.Core.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Lib.FileControls;
using VelnoTro.Local;
using VelnoTro.Modules.Common;
using VelnoTro.Utils;

#endregion

namespace VelnoTro.Modules.Manager {
    public class ModulesDispatcher : IModulesDispatcher {
        #region Fields (4) 

        /// <summary>
        /// Indexed like ModuleProtos. A slot stays null until CreateOneModule fills it, and stays
        /// null if creation fails, so each loop over the array checks for null.
        /// </summary>
        public static IModuleExt[] VelnotroModules;
        public static readonly IModuleProto[] ModuleProtos;
        /// <summary>
        /// Set by RegisterWorker; while it is null, a module's Generate event has no effect.
        /// </summary>
        private static IVelnotroWorker _w;
        /// <summary>
        /// Holds the result of EnabledModulesString after its first read. Nothing in this class
        /// clears it, so later changes to SwitchedOff are not picked up by that property.
        /// </summary>
        private static string _enabledModulesCache;

        #endregion Fields 

        #region Constructors (2) 

        public IModuleProto[] ModuleProtosP {
            get { return ModuleProtos; }
        }
        private static int NumberOfAllModules() {
            return ModuleProtos.Length;
            
        }
        public IModule CurrentModuleP {
            get { return CurrentModule; }
        }

        /// <summary>
        /// Sizing the array from the prototype count fixes the mapping from tag to slot for the
        /// rest of the run.
        /// </summary>
        static ModulesDispatcher() {
            ModuleProtos = ModulesProtoFactory.ModuleProtos;
            int countModules = NumberOfAllModules();
            VelnotroModules = new IModuleExt[countModules];
        }

        /// <summary>
        /// Hands this instance to the controls and workers that call back into the dispatcher
        /// through its interface.
        /// </summary>
        public ModulesDispatcher() {
            AbstractInputContainer.RegisterModulesDispatcher(this);
            VarComponentBasic.RegisterModulesDispatcher(this);
            VariablesDispatcher.RegisterModulesDispatcher(this);
            FileListControl.RegisterModulesDispatcher(this);
            FileLineControl.RegisterModulesDispatcher(this);
            FileVariablesGrid.RegisterModulesDispatcher(this);
            FileWorker.RegisterModulesDispatcher(this);
        }

        #endregion Constructors 

        #region Properties (2) 

        //----------------------------------------
        public static IModule GetModuleInstanceByTag(string moduleTag) {
            // Returns null for an unknown tag, and also for a known module whose slot has not been
            // created yet.
            int index = ModuleTagToIndex(moduleTag);
            if (index == -1) {
                return null;
            }
            return VelnotroModules[index];
        }
        public IModule GetModuleInstanceByTagP(string moduleTag) {
            return GetModuleInstanceByTag(moduleTag);
        }
        public static IModuleExt CurrentModule { get; set; }
        public IModuleExt GetCurrentModule() {
            return CurrentModule;
        }
        //----------------------------------------

        #endregion Properties 

        #region Methods (30) 

        // Public Methods (19) 

        public static bool SwitchToModuleByModuleTag(string newModuleTag) {
            // The match ignores case, so "ABC" and "abc" reach the same slot.
            int index = ModuleTagToIndex(newModuleTag);
            if (index == -1) {
                string txt = $"Can't switch to module: {newModuleTag}";
                MessageBox.Show(txt);
                return false;
            }

            // A slot that is still null after this call means construction failed;
            // CreateOneModuleBig has already shown a message.
            EnsureModuleIsCreated(newModuleTag);
            if (VelnotroModules[index] == null) {
                return false;
            }
            
            // The MRU list and status text are updated only after the switch has succeeded. The
            // status text is a localized prefix followed by the module's localized name.
            PerformSwitchToExistingModule(newModuleTag);
            var mainForm = Configuration.MainFormReference;
            mainForm.RefreshMRUs(newModuleTag);
            string currModuleName = TEXT.ModuleNameByTag(newModuleTag);
            string currModuleTxt = TEXT.GetInterface("MAIN_FORM", "const_switchedto") + " " + currModuleName;
            mainForm.SetStatusText(currModuleTxt);
            return true;
        }

        /// <summary>
        /// Expects a tag whose slot is already filled; SwitchToModuleByModuleTag makes sure of this
        /// before calling.
        /// </summary>
        public static void PerformSwitchToExistingModule(string newModuleName) {
            int index = ModuleTagToIndex(newModuleName);
            // Clearing every check mark first leaves exactly one module menu item checked
            // afterwards.
            ClearAllModulesCheckMarks();
            var amod = VelnotroModules[index];

            var mod = ((IModule)amod).Page;
            var mainForm = Configuration.MainFormReference;
            mainForm.ModulesTabHolder.SelectedTab = mod;
            ((IModule)VelnotroModules[index]).MenuItem.Checked = true;
            // CurrentModule must be set before RefreshCustomTabsMenuItemsOfAllModules, because
            // that method compares each module with it.
            CurrentModule = VelnotroModules[index];
            ((IModule)CurrentModule).UpdateModuleAttributes();
            VariablesDispatcher.SetActiveModuleTag(newModuleName);
            RefreshCustomTabsMenuItemsOfAllModules();
        }

        private static void RefreshCustomTabsMenuItemsOfAllModules() {
            foreach (IModuleExt m in VelnotroModules) {
                // Only the current module gets true, so only its custom-page menu items are set up
                // as active.
                m?.UpdateModuleCustomPagesMenuItems(m == CurrentModule);
            }
        }

        /// <summary>
        /// Expects a tag that resolves to a slot. Returns true whenever it attempted creation, even
        /// if the slot is still null afterwards.
        /// </summary>
        public static bool EnsureModuleIsCreated(string newModuleName) {
            int index = ModuleTagToIndex(newModuleName);
            if (VelnotroModules[index] == null) {
                CreateOneModule(index);
                return true;
            }
            return false;
        }

        private static void ClearAllModulesCheckMarks() {
            foreach (var am in VelnotroModules) {
                if (am != null) {
                    ((IModule)am).MenuItem.Checked = false;
                }
            }
        }

        private static void CreateOneModule(int i) {
            // A failed build leaves the slot null and skips configuration and the feasibility
            // update.
            VelnotroModules[i] = CreateOneModuleBig(i);
            if (VelnotroModules[i] == null) {
                return;
            }
            // Configuration, including loading the last config, comes before UpdateFeasibility so
            // that the check sees the loaded settings.
            ConfigureModule(VelnotroModules[i]);

            ((IModule)VelnotroModules[i]).UpdateFeasibility("ModulesDispatcher.CreateOneModule");
        }

        /// <summary>
        /// Written by CreateOneModuleBig, on the instance registered with AbstractInputContainer,
        /// just before a module is instantiated. It holds the prototype of the module being built.
        /// </summary>
        public IModuleProto CreatingModuleProto { get; set; }
        private static IModuleExt CreateOneModuleBig(int index) {
            /* Module tag according to index */
            string mod = ModulesProtoFactory.ModuleProtos[index].ModuleTag;
            IVelnotroModuleDefinition def = ModulesProtoFactory.GetModuleDefinition(mod);
            // Every module is a MiddleModule; what sets one apart is the definition integrated
            // after construction.
            Type moduleClass = typeof (MiddleModule);
            // The active tag is set from the factory tag before construction, and again from the
            // new module's own prototype afterwards.
            VariablesDispatcher.SetActiveModuleTag(mod);
            IModuleProto moduleProto = def.ProtoCore;
            var amd = AbstractInputContainer.GetModulesDispatcher();
            amd.CreatingModuleProto = moduleProto;

            IModuleExt newModule = null;

            try {
                // Activator wraps exceptions thrown by the constructor in a
                // TargetInvocationException, which is why the handler reports InnerException when
                // there is one.
                newModule = (IModuleExt) Activator.CreateInstance(moduleClass);
                InputsDispatcher.SetActiveModule(newModule);
                VariablesDispatcher.SetActiveModuleTag(newModule.ThisModuleProto.ModuleTag);
                newModule.IntegrateTabIntoModule(def);
                ((IModule) newModule).SetTablesValidator(ModulesProtoFactory.GetModuleTablesValidator(mod));
                // Every module's Generate event goes to the one shared handler, which runs the
                // registered worker.
                newModule.Generate += ModuleGenerateTables;
            }
            catch (Exception ex) {
                var inner = ex.InnerException ?? ex;
                var txt = "EXCEPTION: Could not create module " + mod + Environment.NewLine +
                          inner.Message + Environment.NewLine + inner.StackTrace;
                MessageBox.Show(txt);
            }
            // Covers the case where CreateInstance threw before newModule was assigned.
            if (newModule == null) {
                var txt = "Failed to create module " + mod;
                MessageBox.Show(txt);
            }
            return newModule;
        }

        public static void RegisterWorker(IVelnotroWorker w) {
            _w = w;
        }

        private static void ModuleGenerateTables(object sender, EventArgs e) {
            if (_w != null)
                _w.DoEverything();
        }

        /// <summary>
        /// Order matters: customize, attach to the main form, fill the dock, then load a config or
        /// reset.
        /// </summary>
        private static void ConfigureModule(IModule m) {
            m.DoModuleCustomization();
            Configuration.MainFormReference.IntegrateModuleToMainForm(m);
            m.Dock = DockStyle.Fill;
            LoadLastConfigIfPermitted(m);
        }

        /// <summary>
        /// Loads the module's last config only when the LoadLastIni option (default true) is on and
        /// the file exists. In every other case the module is reset, for example when the option is
        /// off even though the file is present.
        /// </summary>
        public static void LoadLastConfigIfPermitted(IModule m) {
            var mName = m.ModuleInfo.ModuleName;
            bool loadLastConfigs = Configuration.ReadBoolValue("OPTIONS", "LoadLastIni", true);            
            var configFileByModName = Configuration.GetLastConfigOfModule(mName);
            bool configsExist = System.IO.File.Exists(configFileByModName);

            if (configsExist && loadLastConfigs) {
                m.LoadFromIniFile(configFileByModName);
                return;
            }
            m.ResetModule();
        }

        /// <summary>
        /// Joins the tags of all prototypes with single spaces. With tags a, b and c it gives "a b
        /// c".
        /// </summary>
        private static string AllModulesTags {
            get {
                string ret = "";
                foreach (var m in ModuleProtos) {
                    ret += m.ModuleTag + " ";
                }
                ret = ret.Trim();
                return ret;
            }
        }

        public static string EnabledModulesString {
            get {
                //This function returns string of enabled modules tags
                if (_enabledModulesCache != null) {
                    return _enabledModulesCache;
                }
                // Example: the entries give tags a, b and c, and SwitchedOff is "b". The padded
                // list is " b ", so " a " and " c " are not found and are kept, while " b " is
                // found and dropped. The result is "a c". Padding stops "ab" from matching inside
                // "abc".
                string allMods = " ";
                var mestrings = ModulesListProvider.GetModuleEntries();

                foreach (ModuleEntry me in mestrings) {
                    allMods += " " + me.ModuleTag;
                }
                allMods = allMods.Trim();
                string enabledMods = string.Empty;
                string switchedOff = Configuration.ReadStringValue("MODULES", "SwitchedOff", string.Empty);
                switchedOff = " " + switchedOff + " ";
                string[] tags = allMods.Split();
                foreach (string s in tags) {
                    string sMod = " " + s + " ";
                    if (switchedOff.IndexOf(sMod, StringComparison.Ordinal) < 0) {
                        enabledMods += " " + s;
                    }
                }
                enabledMods = enabledMods.Trim();
                // If every module is switched off, all of them are treated as enabled, and
                // SwitchedOff is cleared and committed to the ini.
                if (enabledMods == string.Empty) {
                    enabledMods = allMods;
                    Configuration.WriteStringValue("MODULES", "SwitchedOff", string.Empty);
                    Configuration.CommitIniSettings();
                }
                _enabledModulesCache = enabledMods;
                return enabledMods;
            }
        }

        public string ModuleTypeToTagStub(Type mt) {
            return null;
        }

        public static string ModuleIndexToTag(int index) {
            // Indexes past the end give an empty tag; ModuleTagToIndex only asks for indexes
            // within range.
            if (index >= ModuleProtos.Length) {
                return string.Empty;
            }
            return ModuleProtos[index].ModuleTag;
        }

        /// <summary>
        /// Does a linear search and returns the first match. Both sides are lowered, so moduleTag
        /// must not be null.
        /// </summary>
        public static int ModuleTagToIndex(string moduleTag) {
            for (int i = 0; i < ModuleProtos.Length; i++) {
                if (ModuleIndexToTag(i).ToLower() == moduleTag.ToLower()) {
                    return i;
                }
            }
            return -1;
        }
        public int ModuleTagToIndexP(string moduleTag) {
            return ModuleTagToIndex(moduleTag);
        }

        /// <summary>
        /// Module names are compared exactly, with case. Returns an empty string when no name
        /// matches.
        /// </summary>
        public static string ModuleNameToTag(string moduleName) {
            string[] allTags = AllModulesTags.Split();
            foreach (string tag in allTags) {
                string name = ModulesListProvider.GetModuleEntryByTag(tag).ModuleName;
                if (name == moduleName) {
                    return tag;
                }
            }
            return string.Empty;
        }

        public static string ModuleMenuHintByTag(string moduleTag) {
            if (moduleTag == null) {
                return string.Empty;
            }
            return TEXT.GetGlobalValue("velnotro", "MODULES_HINTS", moduleTag.ToLower());
        }

        /// <summary>
        /// Works in two lookups: module tag to group tag through the tree, then group tag to group
        /// name. An invalid translation at either step gives an empty string.
        /// </summary>
        public static string ModuleGroupByTag(string moduleTag) {
            string grpTag = GroupTagByModuleTag(moduleTag);
            string txt = GroupNameByGroupTag(grpTag);
            if (!TEXT.IsValidTranslation(txt)) {
                return string.Empty;
            }
            return txt;
        }

        public static string GroupTagByModuleTag(string moduleTag) {
            string txt = TEXT.GetTree("VELNOTRO_GROUPS", moduleTag, moduleTag);
            if (!TEXT.IsValidTranslation(txt)) {
                return string.Empty;
            }
            return txt;
        }

        public static string GroupNameByGroupTag(string groupTag) {
            if (string.IsNullOrEmpty(groupTag)) {
                return string.Empty;
            }
            string txt = TEXT.GetGlobalValue("velnotro", "GROUPS", groupTag);
            return txt;
        }

        public static string GroupHintByGroupTag(string groupTag) {
            return groupTag == string.Empty
                ? string.Empty
                : TEXT.GetGlobalValue("velnotro", "GROUPS_HINTS", groupTag);
        }

        public static bool ModuleIsEnabled(string moduleTag) {
            return EnabledModuleIndex(moduleTag) != -1;
        }

        /// <summary>
        /// Returns the position within the enabled list, not within ModuleProtos. With enabled "a
        /// c", tag "C" gives 1, even if c holds slot 2.
        /// </summary>
        public static int EnabledModuleIndex(string moduleTag) {
            string[] hm = EnabledModulesString.ToLower().Split();
            List<string> l = new List<string>(hm);
            int index = l.IndexOf(moduleTag.ToLower());
            return index;
        }

        /// <summary>
        /// Padding with spaces makes only whole tags match. Only menuItemTag is lowered, so it
        /// matches enabled tags that are written in lower case.
        /// </summary>
        public static bool IsAModuleTag(string menuItemTag) {
            string selTags = " " + EnabledModulesString + " ";
            string tag = " " + menuItemTag.ToLower() + " ";
            return selTags.Contains(tag);
        }

        /// <summary>
        /// Null slots, for modules that were never created, are skipped.
        /// </summary>
        public static void LocalizeAllModules() {
            //Localization of Modules
            foreach (IModuleExt m in VelnotroModules) {
                m?.LocalizeModule();
                //we want all MenuItems in language
                string moduleName = m?.ModuleInfo.ModuleName;
                if (m?.MenuItem != null)
                    m.MenuItem.Text = TEXT.ModuleNameByTag(moduleName);
                if (m?.GroupMenuItem != null) {
                    string grpTag = GroupTagByModuleTag(moduleName);
                    m.GroupMenuItem.Text = GroupNameByGroupTag(grpTag);
                }
            }
        }

        public IModule DetermineParentModuleStub(Control c) {
            return DetermineParentModule(c);
        }

        public IModuleExt DetermineParentModuleP(Control c) {
            return DetermineParentModule(c);
        }

        /// <summary>
        /// The search starts at the control's parent. IsSubclassOf is false for CommonM itself, so
        /// only types derived from it stop the walk. Returns null when the top is reached without a
        /// match.
        /// </summary>
        public static IModuleExt DetermineParentModule(Control c) {
            if (c == null) {
                return null;
            }
            var p = c.Parent;
            if (p == null) {
                return null;
            }
            while (!p.GetType().IsSubclassOf(typeof (CommonM))) {
                p = p.Parent;
                if (p == null) {
                    return null;
                }
            }
            return (IModuleExt) p;
        }

        /// <summary>
        /// A stored tag that is empty, unknown or disabled is replaced by the default enabled
        /// module.
        /// </summary>
        public static string ReadLastModuleTag() {
            string tag = Configuration.ReadStringValue("MODULES", "last_module", string.Empty).ToLower();
            if (!ModuleIsEnabled(tag)) {
                tag = GetDefaultEnabledModule();
            }
            return tag;
        }

        /// <summary>
        /// Takes the first enabled tag in prototype order. Only when none is enabled does it return
        /// the fixed tag "poverty".
        /// </summary>
        private static string GetDefaultEnabledModule() {
            foreach (IModuleProto mp in ModuleProtos) {
                string tag = mp.ModuleTag;
                if (ModuleIsEnabled(tag)) {
                    return tag;
                }
            }
            return "poverty";
        }

        public static void WorkInBatchMode(VelnotroBatchJob batch) {
            // A failed switch returns false, and the batch is then not run.
            if (!SwitchToModuleByModuleTag(batch.ModuleName)) {
                return;
            }
            // After a successful switch, CurrentModule is the module named by the batch.
            CurrentModule.WorkInBatchMode(batch);
        }
        #endregion Methods 
    }
}
