/*
 * Localizes the main menu, shows a per-item hint in the current module's status text while the
 * pointer is over an item, and builds one menu entry per module that switches to that module when
 * clicked. Hints are kept in a table keyed by the menu item object: localization and entry
 * creation post hints, and the mouse handlers read them. Modules that have a group are placed
 * under a group submenu, which is created once per group name and reused for later modules.
 */
namespace VelnoTro
{
  using System;
  using System.Collections;
  using System.Windows.Forms;
  using VelnoTro.Config;
  using VelnoTro.Core.Config;
  using VelnoTro.Core.Interfaces;
  using VelnoTro.Local;
  using VelnoTro.Modules.Manager;

    public class MenuExtender
    {
        /// <summary>
        /// Maps each menu item object to its hint text; PostHint overwrites, so the last hint
        /// posted for an item wins.
        /// </summary>
        private readonly Hashtable _menuHints = new Hashtable();
        /// <summary>
        /// Maps each group name to the submenu item created for it under the modules menu.
        /// </summary>
        private readonly Hashtable _groups = new Hashtable();
        private static IMainForm MF { get { return Configuration.MainFormReference; } }

        #region Localize

        public static readonly string MruMarker = "MRU";

        /// <summary>
        /// Only items whose exact type is ToolStripMenuItem are visited, so separators and other
        /// item kinds are skipped. Recursion continues through LocalizeToolStripMenuItem into each
        /// submenu.
        /// </summary>
        public void LocalizeMenuItemsRecursive(ToolStripItemCollection menuItems) 
        {
            if (menuItems == null) {return;}
            for(int i = 0; i < menuItems.Count; i++)
			{
                if (menuItems[i].GetType() == typeof(ToolStripMenuItem))
				{
					ToolStripMenuItem mi = (ToolStripMenuItem) menuItems[i];
                    LocalizeToolStripMenuItem(mi);
				}//if  
            }//for
        }//LocalizeMenuItemsRecursive

        private void LocalizeToolStripMenuItem(ToolStripMenuItem mi)
        {
            if (mi.Tag != null)
            {
                string tag = mi.Tag.ToString();

                // Items tagged MRU or with a module tag keep their text; module items get their
                // names in CreateModuleMenuEntry instead.
                if ((tag != string.Empty) && (tag != MruMarker) && (!ModulesDispatcher.IsAModuleTag(tag)))
                {
                  mi.Text = TEXT.GetInterface("MAIN_MENU", tag);
                  PostHint(mi, TEXT.GetInterface("MAIN_MENU_HINTS", tag));
               }
            }
            LocalizeMenuItemsRecursive(mi.DropDownItems);
        }
        #endregion

        #region Subscriptions for hints

        public void SubscribeMenuItemsRecursive(ToolStripItemCollection menuItems) 
        {
            if (menuItems == null) {return;}
            for(int i = 0; i < menuItems.Count; i++)
            {
                if (menuItems[i].GetType() == typeof(ToolStripMenuItem))
                {
                    ToolStripMenuItem mi = (ToolStripMenuItem) menuItems[i];
                    SubscribeToolStripMenuItem(mi);
                }//if  
            }//for
        }//SubscribeMenuItemsRecursive

        /// <summary>
        /// Unlike localization, this also hooks MRU-tagged items; an item with no posted hint shows
        /// empty status text.
        /// </summary>
        public void SubscribeToolStripMenuItem(ToolStripMenuItem mi)
        {
            if (mi.Tag != null)
            {
                string tag = mi.Tag.ToString();

                if ((tag != string.Empty)  && (!ModulesDispatcher.IsAModuleTag(tag)))
                {
                    mi.MouseEnter += MenuItemMouseEnter;
                    mi.MouseLeave += MenuItemMouseLeave;
                }
            }
            SubscribeMenuItemsRecursive(mi.DropDownItems);
        }

        /// <summary>
        /// Creates the item with the localized module name and the module tag, which
        /// SwitchModuleClick reads later, and hides the item when the module is disabled.
        /// </summary>
        public void CreateModuleMenuEntry(IModule newModule)
        {
            string modTag = newModule.ModuleInfo.ModuleName;
            string modName = TEXT.ModuleNameByTag(modTag);
            string modGroup = ModulesDispatcher.ModuleGroupByTag(modTag);

            newModule.MenuItem = new ToolStripMenuItem(modName);
            newModule.MenuItem.Tag = modTag;

            PostHint(newModule.MenuItem, ModulesDispatcher.ModuleMenuHintByTag(modTag));
            newModule.MenuItem.MouseEnter += MenuItemMouseEnter;
            newModule.MenuItem.MouseLeave += MenuItemMouseLeave;
            newModule.MenuItem.Click += SwitchModuleClick;
            newModule.MenuItem.Visible = ModulesDispatcher.ModuleIsEnabled(modTag);

            MF.ToolsItem.DropDownItems.Add(newModule.MenuItem);

            if (modGroup != string.Empty)
            {
                // The first module of a group creates the group submenu and later modules reuse
                // it. Each module reposts the group hint and adds another pair of hover handlers
                // to that submenu.
                if (!_groups.ContainsKey(modGroup) )
                {
                    _groups.Add( modGroup, MF.ModulesItem.DropDownItems.Add(modGroup));
                }

                ToolStripMenuItem grp = (ToolStripMenuItem) _groups[modGroup];
                grp.DropDownItems.Add(newModule.MenuItem);
                PostHint(grp, ModulesDispatcher.GroupHintByGroupTag(ModulesDispatcher.GroupTagByModuleTag(modTag)));
                grp.MouseEnter += MenuItemMouseEnter;
                grp.MouseLeave += MenuItemMouseLeave;
                newModule.GroupMenuItem = grp;
            } else
            {
                MF.ModulesItem.DropDownItems.Add(newModule.MenuItem);
            }
        }

        public void PostHint(object key, string hint)
        {
            if (_menuHints.ContainsKey(key))
            {
                _menuHints.Remove(key);
            }
            _menuHints.Add(key, hint);
        }

        /// <summary>
        /// Puts the hint for the hovered item, or empty text if none was posted, into the current
        /// module's status text; the sender must be a ToolStripMenuItem, or the cast throws.
        /// </summary>
        public void MenuItemMouseEnter(object sender, EventArgs e)
        {
            ToolStripMenuItem toi = (ToolStripMenuItem) sender;
            string currHint = _menuHints.ContainsKey(toi) ? _menuHints[toi].ToString() : string.Empty;
            ModulesDispatcher.CurrentModule.SetStatusText(currHint);
        }

        public void MenuItemMouseLeave(object sender, EventArgs e)
        {
            ModulesDispatcher.CurrentModule.SetStatusText(string.Empty);
        }

        #endregion

        #region Switch module by menu

        /// <summary>
        /// The tag holds the module name set in CreateModuleMenuEntry.
        /// </summary>
        private static void SwitchModuleClick(object sender, EventArgs e)
        {
            string modTag = ((ToolStripMenuItem)sender).Tag.ToString();
            ModulesDispatcher.SwitchToModuleByModuleTag(modTag);
        }

        #endregion
    }

}
