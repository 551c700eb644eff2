using System;
using System.Diagnostics;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Core.Config;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Modules.CustomTabs
{
    /// <summary>
    /// Base TabPage for a module's custom tab, shown or hidden through a menu item.
    /// </summary>
    // inherits TabPage, because TabControl access requires tabs, not their subcontrols
    public abstract class ModuleCustomTab : TabPage
    {
        protected IModuleExt ParentModule;
        protected TabControl ModuleTabs;

        #region Abstract Members 
        protected abstract string MenuItemTag { get; }

        public abstract bool TabIsActive { get; }

        public abstract void ResetStatus();

        public abstract void SetControlsEnabled(bool newEnabledStatus);

        /// <summary>
        /// Intended to clear contents in case it was leftover by another tab.
        /// </summary>
        public abstract void CreateTabControls();
        #endregion 

        // includes IF parent != null, which is intended, because if program reloads with this module
        // referenced, the module is not loaded, and parent is null, and there's no ParentModule
        // object available to act upon.
        protected string MenuEntryText
        {
            get {
                // With no module loaded, the entry falls back to a shared name. For example,
                // MenuItemTag "TAB_" gives "TAB_COMMON".
                string moduleName = ParentModule == null ? "COMMON" : ParentModule.ModuleInfo.ModuleName;
                string entryText = MenuItemTag + moduleName;

                return entryText;
            }
        }

        /// <summary>
        /// Store the user's decision what to do with this Module, to act on it when Modules have loaded
        /// </summary>
        private bool _userDecision;

        private bool TabIsVisible()
        {
            // show tab if "HasContents" or if user decision to show it
            bool show = TabIsActive || _userDecision;

            return show;
        }

        /// <summary>
        /// Does nothing until a menu item with a Tag exists.
        /// </summary>
        public virtual void Localize()
        {
            if (null == ControllingMenuItem)
                return;

            if (null == ControllingMenuItem.Tag)
                return;

            string menuItemTag = ControllingMenuItem.Tag.ToString();
            // Looks up by Tag, because Text is replaced by the translated name and no longer holds
            // the key.
            string tabName = VelnoTro.Local.TEXT.GetInterface("MAIN_MENU", menuItemTag);
            ControllingMenuItem.Text = tabName;
        }

        public ToolStripMenuItem ControllingMenuItem { get; set; }

        protected ModuleCustomTab(IModuleExt m, TabControl value)
        {
            ParentModule = m;
            // The menu item must exist before CreateTabControls runs. Both calls reach abstract
            // members from the base constructor, so overrides run before the derived constructor
            // body and cannot rely on its fields.
            CreateCoreElements(value);

            UseVisualStyleBackColor = true;
            // Scrolls to inputs beyond the inputs column, as the module's input pages do.
            AutoScroll = true;
            CreateTabControls();
        }

        /// <summary>
        /// Helper function to handle creation of common objects (based on MainApp's dynamic load of modules and tabs)
        /// </summary>
        /// <param name="value"></param>
        private void CreateCoreElements(TabControl value)
        {
            // used when Add()ing tabs
            ModuleTabs = value;

            // adds the menu item to the MainForm
            ControllingMenuItem = new ToolStripMenuItem
            {
                Text = MenuItemTag,

                // store where menu was defined (used for localization)
                Tag = MenuItemTag
            };

            IMainForm mf = Configuration.MainFormReference;
            mf.IntegrateCustomTabMenuItem(ControllingMenuItem);

            // permits user click on menu item to disable
            ControllingMenuItem.CheckedChanged += ItemCheckedChanged;
            ControllingMenuItem.Click += ItemClick;
        }

        // hide/show by pure decision
        private void ItemCheckedChanged(object sender, EventArgs e)
        {
            Trace.WriteLine("ModuleCustomTab.ItemCheckedChanged()");

            // don't run this while modules are loading
            if (ParentModule != null && !ParentModule.ModuleInfo.ModuleIsLoading)
            {
                // if intentionally unchecked, it will be unchecked when module is loaded
                // if intentionally checked, it will be shown when module is loaded
                _userDecision = ControllingMenuItem.Checked;
            }

            UpdateVisibility();
        }

        private void ItemClick(object sender, EventArgs e)
        {
            // an active tab can't be hidden by the user
            if (TabIsActive)
                return;

            // Toggling Checked raises ItemCheckedChanged, which records the user's choice and
            // updates visibility before ActiveStatusChanged runs.
            ControllingMenuItem.Checked = !ControllingMenuItem.Checked;

            // Refreshes the enabled state and visibility after the toggle.
            ActiveStatusChanged(sender, e);
        }

        /// <summary>
        /// React to a change of the module contents and set state correctly
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void ActiveStatusChanged(object sender, EventArgs e)
        {
            Trace.WriteLine("ModuleCustomTabs.ActiveStatusChanged()");

            bool hasContents = TabIsActive;
            // Controls are enabled only while the module has contents.
            SetControlsEnabled(hasContents);

            // the menu item can't toggle an active tab
            ControllingMenuItem.Enabled = !hasContents;

            UpdateVisibility();
        }

        public virtual void UpdateVisibility()
        {
            Trace.WriteLine("UpdateVisibility() " + MenuEntryText);

            // show tab if "HasContents" or if user decision to show it
            bool show = TabIsVisible();

            if (show)
            {
                // A null Parent means the page is not in the TabControl. The check keeps it from
                // being added twice.
                if (this.Parent == null)
                {
                    ModuleTabs.TabPages.Add(this);
                    ModuleTabs.SelectedTab = this;
                }
            }
            else
            {
                if (Parent != null)
                {
                    // prevent module switching while the tab is removed
                    ParentModule.SwitchingPermitted = false;

                    ModuleTabs.TabPages.Remove(this);

                    // permit module switching again
                    ParentModule.SwitchingPermitted = true;

                    // Runs only when the page was actually detached, not on every hidden update.
                    OnRemove();
                }
            }

            if (null != ControllingMenuItem)
                ControllingMenuItem.Checked = show;
        }

        // intended to be overridden in derived classes
        public virtual void OnRemove()
        {
        }
    }
}
