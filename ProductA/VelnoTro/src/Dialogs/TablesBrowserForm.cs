/*
 * Builds a browser dialog that lists, per enabled module, a tree of table groups and tables, and
 * shows a preview image and a localized description for the selected table. The constructor shows
 * a modal warning first, then the Load handler fills the tree. LoadAll rebuilds the whole tree. It
 * is also the search action: RecursivelyAddChildren keeps only tables whose localized name or
 * description contains the search text. Each table leaf carries a "module table" tag that the
 * selection handler splits back apart. It uses that tag to show the description, with matches
 * highlighted, and to load the preview.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Local;
using VelnoTro.Modules.Manager;
using VelnoTro.TablesBrowser;

namespace VelnoTro.Dialogs
{
    public class TablesBrowserForm : Form
    {
        private IContainer components;
        private SplitContainer splitContainer1;
        private TreeView treeView1;
        private Panel panel1;
        private SplitContainer splitContainer2;
        private Panel panel2;
        private GroupBox groupBox1;
        private Core.BasicControls.VelnoTro_Image_Preview velnoTro_Image_Preview1;
        private Label label1;
        private Button SearchBtn;
        private TextBox SearchBox;
        private Button button1;
        private RichTextBox richTextBox1;
        private const string IniSection = "BROWSER_FORM";
        /// <summary>
        /// Zoom to reapply to the description box each time its text is replaced; it is refreshed
        /// only when a node without a tag is selected.
        /// </summary>
        private float _zoomfactor = 1.0f;

        public TablesBrowserForm()
        {
            InitializeComponent();
            TEXT.FormLocalizeRecursive(this, IniSection);
            Text = TEXT.GetInterface(IniSection, "TablesBrowser");
            Size = GetSuggestedSize();
            // The warning dialog is modal, so it is dismissed before this form finishes
            // constructing and before Load fills the tree.
            ShowWarningForm();
            // Clicking gives the preview focus, because WinForms sends wheel events to the focused
            // control; the wheel handler below then forwards the delta.
            velnoTro_Image_Preview1.Click += VelnotroImagePreview1Click;
            velnoTro_Image_Preview1.MouseWheel += VelnotroImagePreview1MouseWheel;
        }

        private Size GetSuggestedSize()
        {
            // The result is 80% of the main form's size, truncated to whole pixels; a 1000x700
            // main form gives 800x560.
            var mainForm = (Form) Configuration.MainFormReference;
            const double factor = 0.8;
            var width = (int) (mainForm.Width*factor);
            var height = (int) (mainForm.Height*factor);
            var suggestedSize = new Size(width, height);
            return suggestedSize;
        }

        /// <summary>
        /// Sealed because the constructor assigns Text; sealing means no subclass override can run
        /// during construction.
        /// </summary>
        public sealed override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        private void VelnotroImagePreview1Click(object sender, EventArgs e)
        {
            velnoTro_Image_Preview1.Focus();
            velnoTro_Image_Preview1.Select();
        }

        private void VelnotroImagePreview1MouseWheel(object sender, MouseEventArgs e)
        {
            velnoTro_Image_Preview1.MouseWheelReact(e.Delta);
        }

        private static void ShowWarningForm()
        {
            var warningform = new TablesBrowserWarningForm();
            LanguageManager.AdjustFormRightToLeft(warningform);
            warningform.ShowDialog();
        }

        private void TablesBrowserLoad(object sender, EventArgs e)
        {
            SearchBox.Text = string.Empty;
            LoadAll();
        }

        /// <summary>
        /// Clears the tree, description and preview, then adds one top-level node per
        /// whitespace-separated enabled module tag; LoadModuleTree drops modules that end up with
        /// no visible tables.
        /// </summary>
        public void LoadAll()
        {
            treeView1.Nodes.Clear();
            ShowTableDescription(string.Empty);
            velnoTro_Image_Preview1.ClearPicture();
            string enabledModulesString = ModulesDispatcher.EnabledModulesString;
            string[] moduleList = enabledModulesString.Split();
            foreach (string moduleTag in moduleList)
            {
                string locModuleName = TEXT.ModuleNameByTag(moduleTag);
                LoadModuleTree(moduleTag, treeView1.Nodes.Add(locModuleName));
            }
        }

        public void LoadModuleTree(string argModuleName, TreeNode node)
        {
            var entry = Configuration.Const_TreeRootEntry;
            RecursivelyAddChildren(argModuleName, entry, node.Nodes);
            if (node.Nodes.Count == 0)
            {
                node.Remove();
            }
        }

        /// <summary>
        /// Reads the whitespace-separated entry list for argEntry from the module's tree section.
        /// Items prefixed with the group symbol are subgroups, found again under their own name and
        /// removed if empty after filtering. Other items are tables, added only when they pass the
        /// current search text.
        /// </summary>
        private void RecursivelyAddChildren(string argModuleTag, string argEntry, TreeNodeCollection Nodes)
        {
            var iniSec = argModuleTag + Configuration.Const_TreeSuffix;
            string obj = TEXT.GetTree(iniSec, argEntry, argModuleTag);
            string[] strArray = obj.Split();
            string groupSymbol = Configuration.Const_TreeGroupSymbol;
            foreach (string str in strArray)
            {
                if (str.StartsWith(groupSymbol))
                {
                    // Replace strips every occurrence of the group symbol, not only the leading
                    // one.
                    string expanded = str.Replace(groupSymbol, string.Empty);
                    // The INDONESIA group is listed only when Configuration.IsIndonesia is set.
                    if ((expanded != "INDONESIA" || Configuration.IsIndonesia))
                    {
                        string text = TEXT.GetModularValue(argModuleTag, "velnotro", iniSec, expanded);
                        var subnode = Nodes.Add(text);
                        RecursivelyAddChildren(argModuleTag, expanded, subnode.Nodes);
                        if (subnode.Nodes.Count == 0)
                        {
                            Nodes.Remove(subnode);
                        }
                    }
                }
                else if (TablePassesSearchFilter(argModuleTag, str, SearchBox.Text))
                {
                    string locTableName = TEXT.GetProperTableName(argModuleTag, str);
                    // The space-separated tag is parsed by Split() in TreeView1AfterSelect, so
                    // index 0 is the module and index 1 is the table.
                    string tag = string.Format("{0} {1}", argModuleTag, str);
                    var treenode = new TreeNode(locTableName) {Tag = tag};
                    Nodes.Add(treenode);
                }
            }
        }

        /// <summary>
        /// The match is case-insensitive because both sides are lowered. An empty filter is
        /// contained in every string, so every table passes.
        /// </summary>
        public static bool TablePassesSearchFilter(string moduleTag, string tableTag, string filter)
        {
            string locTableName = TEXT.GetProperTableName(moduleTag, tableTag);
            string locDescription = TEXT.GetLocalizedDescription(moduleTag, tableTag);
            string locFilter = filter.ToLower();
            if (locTableName.ToLower().Contains(locFilter))
            {
                return true;
            }
            if (locDescription.ToLower().Contains(locFilter))
            {
                return true;
            }
            return false;
        }

        private void TreeView1AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag != null) //la TAG conține codurile al com si tab
            {
                string[] strArray = e.Node.Tag.ToString().Split();
                string moduleTag = strArray[0];
                string tableTag = strArray[1];
                string tableDescription = TEXT.GetLocalizedDescription(moduleTag, tableTag);
                ShowTableDescription(tableDescription);
                LoadTablePreview(moduleTag, tableTag);
            }
            else
            {
                velnoTro_Image_Preview1.ClearPicture();
                // Group nodes have no tag, so they clear the preview and description.
                _zoomfactor = richTextBox1.ZoomFactor; //need to keep this local member here, it looks unused, however, it is not
                ShowTableDescription("");
            }
        }

        private void ShowTableDescription(string tableDescription)
        {
            // The zoom is reset to 1 before the text is replaced and then set back to the saved
            // factor.
            richTextBox1.ZoomFactor = 1;
            richTextBox1.Text = tableDescription;
            richTextBox1.ZoomFactor = _zoomfactor;
            SearchAndHighlight(SearchBox.Text);
        }

        /// <summary>
        /// Highlights every non-overlapping match. Find with RichTextBoxFinds.None ignores case and
        /// returns -1 when nothing is left, and each search resumes just past the last match. For
        /// "ab" in "abab" it highlights 0 and 2. Empty text highlights nothing.
        /// </summary>
        private void SearchAndHighlight(string searchText)
        {
            if (searchText.Length <= 0)
            {
                return;
            }
            Color backColor = Color.Yellow;
            int startIndex = 0, index;
            while ((index = richTextBox1.Find(searchText, startIndex, RichTextBoxFinds.None)) > -1)
            {
                richTextBox1.Select(index, searchText.Length);
                richTextBox1.SelectionBackColor = backColor;
                startIndex = index + searchText.Length;
            }
        }

        private void LoadTablePreview(string moduleTag, string tableTag)
        {
            string filename = VelnoTro_Session.GetPreviewFile(moduleTag, tableTag);
            velnoTro_Image_Preview1.LoadPicture(filename);
        }

        private void SearchBtnClick(object sender, EventArgs e)
        {
            LoadAll();
        }

        /// <summary>
        /// Pressing Enter in the search box rebuilds the tree with the new filter, as the Search
        /// button does.
        /// </summary>
        private void SearchBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                LoadAll();
            }
        }

        private void Button1Click(object sender, EventArgs e)
        {
            // ignore this.  Used to show MDI version of Table Browser for debugging
            var browserMdi = new TablesBrowserMDI();
            browserMdi.ShowDialog();
            return;
        }

        private void TablesBrowserFormHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpHelper.ShowHelpFile(this, "1060");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the tree on the left, and on the right the preview stacked above the
        /// description and search row. It also wires the tree selection, search, Load and Help
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(TablesBrowserForm));
            splitContainer1 = new SplitContainer();
            treeView1 = new TreeView();
            panel1 = new Panel();
            splitContainer2 = new SplitContainer();
            button1 = new Button();
            panel2 = new Panel();
            label1 = new Label();
            SearchBtn = new Button();
            SearchBox = new TextBox();
            groupBox1 = new GroupBox();
            richTextBox1 = new RichTextBox();
            velnoTro_Image_Preview1 = new Core.BasicControls.VelnoTro_Image_Preview(components);
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            panel1.SuspendLayout();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            panel2.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(treeView1);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(panel1);
            splitContainer1.Size = new Size(879, 604);
            splitContainer1.SplitterDistance = 293;
            splitContainer1.TabIndex = 3;
            // 
            // treeView1
            // 
            treeView1.Dock = DockStyle.Fill;
            treeView1.Location = new Point(0, 0);
            treeView1.Name = "treeView1";
            treeView1.Size = new Size(293, 604);
            treeView1.TabIndex = 0;
            treeView1.AfterSelect += TreeView1AfterSelect;
            // 
            // panel1
            // 
            panel1.Controls.Add(splitContainer2);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(582, 604);
            panel1.TabIndex = 3;
            // 
            // splitContainer2
            // 
            splitContainer2.Dock = DockStyle.Fill;
            splitContainer2.Location = new Point(0, 0);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Orientation = Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            splitContainer2.Panel1.Controls.Add(button1);
            splitContainer2.Panel1.Controls.Add(velnoTro_Image_Preview1);
            // 
            // splitContainer2.Panel2
            // 
            splitContainer2.Panel2.Controls.Add(panel2);
            splitContainer2.Size = new Size(582, 604);
            splitContainer2.SplitterDistance = 400;
            splitContainer2.TabIndex = 5;
            // 
            // button1
            // 
            button1.Location = new Point(164, 9);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 1;
            button1.Text = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Visible = false;
            button1.Click += Button1Click;
            // 
            // panel2
            // 
            panel2.Controls.Add(label1);
            panel2.Controls.Add(SearchBtn);
            panel2.Controls.Add(SearchBox);
            panel2.Controls.Add(groupBox1);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(582, 200);
            panel2.TabIndex = 5;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label1.AutoSize = true;
            label1.Location = new Point(3, 169);
            label1.Name = "label1";
            label1.Size = new Size(159, 13);
            label1.TabIndex = 4;
            label1.Text = "Search in titles and descriptions:";
            // 
            // SearchBtn
            // 
            SearchBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            SearchBtn.Location = new Point(486, 164);
            SearchBtn.Name = "SearchBtn";
            SearchBtn.Size = new Size(93, 23);
            SearchBtn.TabIndex = 3;
            SearchBtn.Text = "Search";
            SearchBtn.UseVisualStyleBackColor = true;
            SearchBtn.Click += SearchBtnClick;
            // 
            // SearchBox
            // 
            SearchBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SearchBox.Location = new Point(162, 166);
            SearchBox.Name = "SearchBox";
            SearchBox.Size = new Size(309, 20);
            SearchBox.TabIndex = 2;
            SearchBox.KeyDown += SearchBoxKeyDown;
            // 
            // groupBox1
            // 
            groupBox1.Anchor =
                ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            groupBox1.BackColor = SystemColors.Window;
            groupBox1.Controls.Add(richTextBox1);
            groupBox1.Location = new Point(0, 0);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(582, 158);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "Table description";
            //
            // richTextBox1
            //
            richTextBox1.Dock = DockStyle.Fill;
            richTextBox1.Location = new System.Drawing.Point(3, 16);
            richTextBox1.Name = "richTextBox1";
            richTextBox1.ReadOnly = true;
            richTextBox1.Size = new System.Drawing.Size(576, 139);
            richTextBox1.TabIndex = 2;
            richTextBox1.Text = "";
            // 
            // velnoTro_Image_Preview1
            // 
            velnoTro_Image_Preview1.AutoScroll = true;
            velnoTro_Image_Preview1.AutoValidate = AutoValidate.EnablePreventFocusChange;
            velnoTro_Image_Preview1.Dock = DockStyle.Fill;
            velnoTro_Image_Preview1.Location = new Point(0, 0);
            velnoTro_Image_Preview1.Name = "velnoTro_Image_Preview1";
            velnoTro_Image_Preview1.Size = new Size(582, 400);
            velnoTro_Image_Preview1.TabIndex = 1;
            // 
            // TablesBrowserForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(879, 604);
            Controls.Add(splitContainer1);
            Icon = ((Icon) (resources.GetObject("$this.Icon")));
            Name = "TablesBrowserForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "TablesBrowser";
            Load += TablesBrowserLoad;
            HelpRequested += TablesBrowserFormHelpRequested;
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            splitContainer2.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
