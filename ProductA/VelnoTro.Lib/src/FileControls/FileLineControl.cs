using System;
using System.IO;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Controls;
using VelnoTro.Core.Interfaces;
using VelnoTro.Lib.Data;
using VelnoTro.Library;
using VelnoTro.Local;

namespace VelnoTro.Lib.FileControls
{
    /// <summary>
    /// One line of the single-source data pane (FileInputControl): the level caption, the file
    /// of that level and a browse button. The line holds one dataset in DC, whose collection id
    /// is the level tag.
    /// </summary>
    public class FileLineControl : UserControl
    {
        const string IniSection = "FILELIST_COMPONENT";

        protected static IModulesDispatcher ModulesDispatcher;

        public static void RegisterModulesDispatcher(IModulesDispatcher dispatcher)
        {
            ModulesDispatcher = dispatcher;
        }

        private readonly Label _caption = new Label { AutoSize = false, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private readonly TextBox _file = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
        private readonly Button _browse = new Button { Text = "...", Width = 30, Dock = DockStyle.Fill };
        private readonly string _moduleTag = InputsDispatcher.GetActiveModuleTag();

        public event EventHandler CodePageChanged;
        public event EventHandler ValueChanged;
        public event EventHandler Touched;

        public FileLineControl()
        {
            DC = new DatasetsContainer();
            DC.CodePageChanged += (s, e) => CodePageChanged?.Invoke(this, e);
            var grid = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 1, Parent = this };
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 36F));
            grid.Controls.Add(_caption, 0, 0);
            grid.Controls.Add(_file, 1, 0);
            grid.Controls.Add(_browse, 2, 0);
            Height = 27;
            _browse.Click += BrowseClick;
            _file.Enter += (s, e) => Touched?.Invoke(this, EventArgs.Empty);
            _caption.Click += (s, e) => Touched?.Invoke(this, EventArgs.Empty);
        }

        public DatasetsContainer DC { get; private set; }

        public IFileChecker FileChecker { get; set; }

        string _levelTag;
        public string LevelTag
        {
            get { return _levelTag; }
            set
            {
                _levelTag = value;
                DC.CollectionID = value;
                Localize();
            }
        }

        public IModuleExt ParentModule
        {
            get { return ModulesDispatcher == null ? null : ModulesDispatcher.DetermineParentModuleP(this); }
        }

        /// <summary>
        /// The file shown on the line.
        /// </summary>
        public string EFileName
        {
            get { return _file.Text; }
            set { _file.Text = value ?? string.Empty; }
        }

        public void Localize()
        {
            _caption.Text = TEXT.GetInterface(IniSection, "level_" + LevelTag);
        }

        void BrowseClick(object sender, EventArgs e)
        {
            using (var d = new OpenFileDialog { Filter = "Stata (*.dta)|*.dta" })
            {
                if (d.ShowDialog(FindForm()) == DialogResult.OK)
                    PostFile(d.FileName, true);
            }
            Touched?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Puts the file on the line in place of the one there before: a shadow copy is made in
        /// the module's data folder and its variables go to the module's inputs. A file that cannot
        /// be loaded leaves the line as it was; showError tells the user why, as the list pane does
        /// (a project being loaded keeps its stored name on the line instead).
        /// </summary>
        public void PostFile(string fileName, bool showError = false)
        {
            if (FileChecker != null && !FileChecker.MayAddFile(fileName))
                return;
            var worker = new FileWorker(_moduleTag, null, DC.CollectionID);
            TVelnotroFile file = worker.Addddd(fileName, Path.GetFileNameWithoutExtension(fileName), 0);
            if (file == null)
            {
                if (showError && !(worker.X is SPSSFileLockedException))
                    MessageBox.Show(string.Format(TEXT.GetInterface(IniSection, "LoadingError"), fileName) + "\r\n" + worker.X.Message,
                        TEXT.GetInterface("OPTIONS_FORM", "word_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            while (DC.Count > 0)
                DC.RemoveAt(0);
            DC.Add(file);
            DC.RefreshVariablesInControls();
            EFileName = fileName;
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
