using System;
using System.Diagnostics;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Controls;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core.Utils;
using VelnoTro.Utils;
using MessagesGrid;
using WeifenLuo.WinFormsUI.Docking;

namespace VelnoTro.Modules
{
    /// <summary>
    /// Base class for instruments/modules. Each module should be inherited from this.
    /// Needs to be public.
    /// </summary>
    public abstract class CommonCoreM : UserControl
    {
        #region Member variables

        /// <summary>
        /// The module information with which this instance has been initialized. Equals
        /// null if the module hasn't been initialized yet.
        /// </summary>
        private IModuleInfo _moduleInfo;

        /// <summary>
        /// Null when no modules dispatcher was available at construction; only set in the
        /// constructor.
        /// </summary>
        private readonly IModuleProto _thisModuleProto;

        #endregion Member variables

        #region Properties

        /// <summary>
        /// A field to store the menu item in.
        /// </summary>
        public ToolStripMenuItem MenuItem { get; set; }

        public ToolStripMenuItem GroupMenuItem { get; set; }

        public IModuleInfo ModuleInfo
        {
            get { return _moduleInfo; }
            set
            {
                // A module info can be assigned once; the constructor assigns it, so any later set
                // throws.
                if (_moduleInfo != null)
                    throw new Exception("Module already initialized");
                _moduleInfo = value;
            }
        }

        public IModuleProto ThisModuleProto
        {
            get { return _thisModuleProto; }
        }

        #endregion Properties

        #region Constructors

        protected CommonCoreM()
        {
            // The dispatcher exposes the prototype currently being created, so this constructor
            // must run while the dispatcher is creating this module.
            IModulesDispatcher dispatcher = AbstractInputContainer.GetModulesDispatcher();
            string tag;
            if (dispatcher != null)
            {
                _thisModuleProto = dispatcher.CreatingModuleProto;
                tag = ThisModuleProto.ModuleTag;
            }
            else
            {
                // Without a dispatcher there is no prototype to take the tag from, so a fixed tag
                // is used and ThisModuleProto stays null.
                tag = "poverty";
            }

            // The active module tag is set before the module info and page are built from the same
            // tag.
            VariablesDispatcher.SetActiveModuleTag(tag);

            ModuleInfo = new TModuleInfo(tag);

            // Runs after ModuleInfo is assigned because the page title comes from the module name.
            CreatePage();
        }

        #endregion Constructors

        #region Other Methods

        public virtual void LocalizeModule() { }

        /// <summary>
        /// The tab page containing this module's GUI.
        /// </summary>
        public TabPage Page { get; set; }

        private void CreatePage()
        {
            // Get the window name (title) from this module's settings file
            string windowName = ModuleInfo.ModuleName;

            Page = new TabPage(windowName);
            Page.Padding = new Padding(0);
            Page.UseVisualStyleBackColor = true;

            // The tab page owns this control; whoever shows the module adds Page, not the control
            // itself.
            Page.Controls.Add(this);
        }

        #region Tags processing

        /// <summary>
        /// VALIDATION CACHE.
        /// </summary>
        protected string TagsCache = string.Empty;

        /// <summary>
        /// Raised when something has changed in the module in respect of the tags representing the module's responses to inputs.
        /// </summary>
        public event GenTags GenerateTags;

        /// <summary>
        /// Recomputes the tags and calls ValidationNeeded only when they differ from the cached
        /// set, or when the reason is CUSTOM_T_ADDED or LOAD (both add custom tables, which start
        /// undecided).
        /// </summary>
        public void UpdateFeasibility(string reason)
        {
            Trace.WriteLine("--> UpdateFeasibility() + " + reason);
            // While the module is loading nothing is recomputed and the cache is left as it was.
            if (ModuleInfo.ModuleIsLoading)
                return;
            string newTags = PrepareTags();
            // inserting new variables doesn't affect existing modules, so we don't revalidate
            if (newTags == TagsCache && reason != "CUSTOM_T_ADDED" && reason != "LOAD") return;
            Trace.WriteLine("    Recomputing");
            ValidationNeeded(newTags);
            // The cache is updated after validation, so HasTag reflects the old tags while
            // ValidationNeeded runs.
            TagsCache = newTags;
        }

        protected virtual void ValidationNeeded(string tags) { }

        /// <summary>
        /// Subscribers may rewrite the tag string; with several handlers only the last handler's
        /// return value is used.
        /// </summary>
        private string PrepareTags()
        {
            var tags = GetModuleTags();
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null reference.
            var localT = GenerateTags;
            if (localT != null) tags = localT(tags);
            return tags;
        }

        public virtual string GetModuleTags()
        {
            var name = ModuleInfo.ModuleName;
            var tags1 = InputsDispatcher.AvailableTags(name);
            return tags1;
        }

        /// <summary>
        /// Tags are space separated; padding both sides with spaces matches whole tags only, so
        /// "ab" is not found in "xab y". Checks the cache, not freshly computed tags.
        /// </summary>
        public bool HasTag(string tag)
        {
            var tgs = " " + TagsCache + " ";
            var tg = " " + tag.Trim() + " ";
            return tgs.Contains(tg);
        }

        #endregion Tags processing

        #region Debug mode

        /// <summary>
        /// Stores a bool showing if the module has been initialized in debug mode.
        /// </summary>
        protected bool DebugMode;

        /// <summary>
        /// Returns whether or not the module is in debug mode.
        /// </summary>
        /// <returns></returns>
        public bool GetDebugMode()
        {
            return DebugMode;
        }

        /// <summary>
        /// Toggles or turns off debug mode, depending on the parameter passed to it.
        /// </summary>
        /// <param name="debugMode">If true, module will go into debug mode, otherwise
        /// it will forcefully turn off debug mode even if it's running in debug mode.</param>
        public void SetModuleDebugMode(bool debugMode)
        {
            DebugMode = debugMode;
            UpdateDebugStatus();
        }

        /// <summary>
        /// Updates the debug status shown by the main form.
        /// </summary>
        public virtual void UpdateModuleAttributes()
        {
            UpdateDebugStatus();
        }

        private static void UpdateDebugStatus()
        {
            Configuration.MainFormReference.UpdateDebugStatus();
        }

        /// <summary>
        /// Writes an empty configuration, clearing whatever the file held.
        /// </summary>
        protected virtual void SaveToIniFile(string iniFileName, IniFileType iniType)
        {
            cIni config = new cIni(iniFileName);
            config.Clear();
            config.Commit();
        }

        #endregion Debug mode

        #endregion Other Methods
    }
}
