/*
 * Builds a trial MDI window. The left tree lists each enabled module by its localized name, and
 * double-clicking a module opens an empty child window titled with that name and logs the time and
 * tag in the bottom list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Local;
using VelnoTro.Modules.Manager;

namespace VelnoTro.DockingMainMock
{
    /// <summary>
    /// Test layout of a main window with docked panes: the enabled modules on the left, a messages
    /// pane at the bottom, and one MDI child window per module opened from the list.
    /// </summary>
    public class MDI_MainDock : Form
    {
        private TreeView ModulesTree;
        private Splitter splitter1;
        private ListBox MessagesList;
        private Splitter splitter2;

        public MDI_MainDock()
        {
            InitializeComponent();
        }

        private void MDI_MainDockLoad(object sender, EventArgs e)
        {
            // The enabled list is space-separated, and empty entries from repeated spaces are
            // dropped.
            foreach (string moduleTag in ModulesDispatcher.EnabledModulesString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ModulesTree.Nodes.Add(moduleTag, TEXT.ModuleNameByTag(moduleTag)).Tag = moduleTag;
            }
        }

        private void ModulesTreeNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A new child opens on every double-click, even for a module that is already open.
            var child = new Form { MdiParent = this, Text = e.Node.Text };
            child.Show();
            MessagesList.Items.Add(DateTime.Now.ToLongTimeString() + " " + e.Node.Tag);
        }

        private void InitializeComponent()
        {
            ModulesTree = new TreeView();
            splitter1 = new Splitter();
            MessagesList = new ListBox();
            splitter2 = new Splitter();
            SuspendLayout();
            // 
            // ModulesTree
            // 
            ModulesTree.Dock = DockStyle.Left;
            ModulesTree.Name = "ModulesTree";
            ModulesTree.Size = new Size(200, 500);
            ModulesTree.NodeMouseDoubleClick += ModulesTreeNodeMouseDoubleClick;
            // 
            // splitter1
            // 
            splitter1.Dock = DockStyle.Left;
            splitter1.Name = "splitter1";
            // 
            // MessagesList
            // 
            MessagesList.Dock = DockStyle.Bottom;
            MessagesList.Name = "MessagesList";
            MessagesList.Size = new Size(800, 120);
            // 
            // splitter2
            // 
            splitter2.Dock = DockStyle.Bottom;
            splitter2.Name = "splitter2";
            // 
            // MDI_MainDock
            // 
            ClientSize = new Size(900, 650);
            Controls.Add(splitter2);
            Controls.Add(MessagesList);
            Controls.Add(splitter1);
            Controls.Add(ModulesTree);
            IsMdiContainer = true;
            Name = "MDI_MainDock";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Docking test";
            Load += MDI_MainDockLoad;
            ResumeLayout(false);
        }
    }
}
