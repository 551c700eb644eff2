/*
 * Hosts one file line per collection ID over a shared variables grid, and keeps that grid showing
 * the variables of whichever line was last touched, loaded or edited. Setting CollectionId builds
 * the lines. From then on, line and container events pass through ShowVarsFromLine, which connects
 * the grid to the line's dataset container and records it as CurrentFileLine. Grid menu actions
 * (add, delete, statistics, tabulate) work on dataset 0 of CurrentFileLine. Totals across all
 * lines drive the FirstFileAdded and LastFileRemoved events. LoadFromIniFile and WriteToIniFile
 * save each line under its own FILES_<id> section.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Lib.Data;
using VelnoTro.Utils;
using DSContainer.Browser;
using DSContainer.Browser.Managers;
using DSContainer.Core;
using DSContainer.Core.Storage;
using tabulate;

namespace VelnoTro.Lib.FileControls
{
    public class FileInputControl : UserControl, IFileListControl
    {
        /// <summary>
        /// Holds the file lines stacked one per row in creation order, and sits in the top-left
        /// cell of whichever outer panel RefreshOrientation last built.
        /// </summary>
        readonly TableLayoutPanel _lp;

        string _collectionID;

        /// <summary>
        /// Same lines as _lp in the same order; every loop over lines, and the ini load and save,
        /// goes through this list.
        /// </summary>
        private readonly List<FileLineControl> _l = new List<FileLineControl>();
        /// <summary>
        /// The line whose variables the grid shows; null until ShowVarsFromLine first runs, which
        /// the add and delete handlers check for.
        /// </summary>
        private FileLineControl CurrentFileLine;

        private IFileChecker _fileChecker;

        private System.ComponentModel.IContainer components;
        private FileVariablesGridMenu fileVariablesGrid1;
        private TableLayoutPanel tableLayoutPanel1;

        public FileInputControl()
        {
            InitializeComponent();
            _lp = new TableLayoutPanel();
            // The designer panel is replaced by RefreshOrientation a few lines below, which moves
            // _lp and the grid onto a new panel.
            tableLayoutPanel1.Controls.Add(_lp, 0, 0);
            tableLayoutPanel1.RowStyles[0].SizeType = SizeType.AutoSize;
            tableLayoutPanel1.RowStyles[1].SizeType = SizeType.Percent;
            tableLayoutPanel1.RowStyles[1].Height = 100;
            
            _lp.Dock = DockStyle.Fill;
            RefreshOrientation();

            MouseDoubleClick += FileInputControlMouseDoubleClick;

            fileVariablesGrid1.VariableToBeAdded += FileVariablesGrid1VariableToBeAdded;
            fileVariablesGrid1.VariableToBeDeleted += FileVariablesGrid1VariableToBeDeleted;
            fileVariablesGrid1.VariableShowStats += FileVariablesGrid1VariableShowStats;
            fileVariablesGrid1.VariableTabulate += FileVariablesGrid1VariableTabulate;
        }

        void FileVariablesGrid1VariableTabulate(string varname)
        {
            // Opens dataset 0's shadow copy as a container with the configured label code page,
            // then shows one frequency table for the chosen variable as a one-element array.
            IVelnotroFile file = CurrentFileLine.DC[0];
                
            Container c = ContainerManager.GetContainer(file.ShadowCopyFN, Configuration.LabelCodePage, null);
                
            FreqTable f = new VarTabulator().GetFrequenciesTable(c, varname);

            FreqTable[] ff = {f};

            VariableTabulationHelper.ShowTabulation(ff);
        }

        void FileVariablesGrid1VariableShowStats(string varname)
        {
            IVelnotroFile file = CurrentFileLine.DC[0];

            // Statistics are computed from dataset 0 of the current line and titled with its
            // user-visible file name.
            VariableStatistics.ShowStatistics(FindForm(), file.UserVisibleFN, FileVariablesGridMenu.CalculateStatistics(varname, file), string.Empty);
        }

        void FileVariablesGrid1VariableToBeDeleted(string varname)
        {
            if (CurrentFileLine == null)
                return;
            // Anything but an explicit Yes leaves the variable in place and fires no change.
            DialogResult messageBoxResult = FileListHelper.ConfirmCanDeleteVariable(varname);
            if (messageBoxResult != DialogResult.Yes)
                return;
                
            IModuleExt module = CurrentFileLine.ParentModule;

            FileListHelper.DropVariable(module, CurrentFileLine.DC, 0, varname);
            // Stored common metadata is reset before ShowVarsFromLine reloads the grid from the
            // same container.
            CurrentFileLine.DC.ResetStoredCommonMeta();
            ShowVarsFromLine(CurrentFileLine);

            TryFireSomethingChanged();
        }

        void FileVariablesGrid1VariableToBeAdded(object sender, EventArgs e)
        {
            if (CurrentFileLine == null)
                return;
                
            IModuleExt module = CurrentFileLine.ParentModule;

            FileListHelper.AddVariable(module, CurrentFileLine.DC, 0);
            ShowVarsFromLine(CurrentFileLine);

            TryFireSomethingChanged();
        }

        /// <summary>
        /// True stacks the lines above the grid; false puts them side by side. A double-click
        /// anywhere on the control flips it.
        /// </summary>
        bool _horizontal = true;
        void FileInputControlMouseDoubleClick(object sender, MouseEventArgs e)
        {
            SwitchOrientation();
        }

        void SwitchOrientation()
        {
            _horizontal = !_horizontal;
            RefreshOrientation();
        }

        /// <summary>
        /// Builds a new outer panel on every call and adds the existing lines panel and grid to it,
        /// so the layout changes without recreating any file lines. Horizontal has one column:
        /// lines in an auto-sized top row, grid in the 100 percent row below. Vertical has two 50
        /// percent columns: lines top-left, grid on the right spanning both rows.
        /// </summary>
        void RefreshOrientation()
        {
            var linesPanel = _lp;
            var variablesGrid = fileVariablesGrid1;

            Controls.Remove(tableLayoutPanel1);

            var panel = new TableLayoutPanel();
            Controls.Add(panel);
            panel.Dock = DockStyle.Fill;
            panel.Location = new Point(0, 0);
            panel.Name = "tableLayoutPanel1";
            panel.Size = new Size(673, 253);
            panel.TabIndex = 1;

            if (_horizontal)
            {
                panel.ColumnCount = 1;
                panel.RowCount = 2;
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
                panel.Controls.Add(variablesGrid, 0, 1);
            }
            else
            {
                panel.ColumnCount = 2;
                panel.RowCount = 2;
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
                panel.Controls.Add(variablesGrid, 1, 0);
                panel.SetRowSpan(variablesGrid, 2);
            }

            panel.Controls.Add(linesPanel, 0, 0);
            // Stores the new panel so the next call removes it from Controls.
            tableLayoutPanel1 = panel;
        }

        public void SwitchToVariablesPage(string collectionID)
        {
            // Matches on the dataset container's collection ID; a repeated ID would load each
            // matching line in turn, and the last one stays shown.
            foreach (FileLineControl line in _l)
                if (line.DC.CollectionID == collectionID)
                    ShowVarsFromLine(line);
        }

        public void SwitchToDatasetsPage()
        {
        }

        public void RefreshTranslationsOfAllDatasets()
        {
            int cp = Configuration.LabelCodePage;
            foreach (FileLineControl line in _l)
            {
                // Applies the current label code page to every line's container.
                line.DC.SetCodePageTo(cp);
            }
        }

        public void LocalizeMessages()
        {
            foreach (FileLineControl l in _l)
                l.Localize();
            fileVariablesGrid1.Localize();
        }

        /// <summary>
        /// Setting this builds the lines. The value is trimmed and split on whitespace, one line
        /// per piece, so "A B" gives two lines in rows 0 and 1. Each line's LevelTag is its piece,
        /// and each line gets the current FileChecker.
        /// </summary>
        public string CollectionId
        {
            get
            {
                return _collectionID;
            }
            set
            {
                _collectionID = value;
                var cids = _collectionID.Trim().Split();
                _lp.RowCount = cids.Length;
                _lp.AutoSize = true;
                _lp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                var i = 0;
                foreach (string cid in cids)
                {
                    var flc = new FileLineControl
                    {
                        Dock =  DockStyle.Fill,
                        LevelTag = cid,
                        FileChecker = _fileChecker
                    };
                    _l.Add(flc);
                    // Code page changes and touches move the grid to that line; value changes only
                    // raise SomethingChanged.
                    flc.CodePageChanged += CodePageChanged;
                    flc.ValueChanged += FlcValueChanged;
                    flc.Touched += FlcTouched;
                    // Container add and delete events feed the whole-control totals used for the
                    // first-file and last-file events.
                    flc.DC.AfterDeleteItem += DCAfterDeleteItem ;
                    flc.DC.ItemAdded += DCItemAdded;
                    _lp.Controls.Add(flc, 0 ,i++);
                }
            }
        }
        void CodePageChanged(object sender, EventArgs e)
        {
            ShowVarsFromLine(sender);
        }

        void FlcTouched(object sender, EventArgs e)
        {
            ShowVarsFromLine(sender);
        }

        void FlcValueChanged(object sender, EventArgs e)
        {
            TryFireSomethingChanged();
        }

        /// <summary>
        /// The sender here is a dataset container, not a line, so the owning line is found by
        /// reference.
        /// </summary>
        void ShowVariablesOfContainer(object sender)
        {
            foreach (FileLineControl line in _l)
            {
                if (ReferenceEquals(line.DC, sender))
                {
                    ShowVarsFromLine(line);
                }
            }
        }
        /// <summary>
        /// Expects a FileLineControl; the grid always loads dataset 0 of its container.
        /// </summary>
        void ShowVarsFromLine(object senderLine)
        {
            var line = (FileLineControl)senderLine;
            fileVariablesGrid1.ConnectToDatasetsContainer(line.DC);
            fileVariablesGrid1.LoadVarsIntoVarGrid(0);
            HighlightLine(line);            
        }

        /// <summary>
        /// Every line is un-highlighted first. The chosen line is highlighted only if it holds a
        /// dataset, but it becomes CurrentFileLine even when empty.
        /// </summary>
        void HighlightLine(FileLineControl l)
        {
            foreach (var fileLineControl in _l)
            {
                ClearHighlitghtLine(fileLineControl);
            }

            if (l.DC.Count > 0)
            {
                SetHighlightLine(l);
            }

            CurrentFileLine = l;
        }


        static void ClearHighlitghtLine(FileLineControl l) 
        {
            l.BackColor = SystemColors.Control;
            l.ForeColor = SystemColors.ControlText;
        }
        static void SetHighlightLine(FileLineControl l)
        {
            l.BackColor = SystemColors.ActiveCaption;
            l.ForeColor = SystemColors.ActiveCaptionText;
        }

        public Font GridFont { get; set; }

        /// <summary>
        /// Lists the collection IDs of lines holding at least one dataset, plus DATAFILE when any
        /// do. With lines A and B and only B loaded, this gives "B DATAFILE"; with none loaded it
        /// gives an empty string.
        /// </summary>
        public string TagsProvider
        {
            get
            {
                string res = string.Empty;
                foreach (FileLineControl l in _l)
                {
                    if (l.DC.Count > 0) 
                    res += " " + l.DC.CollectionID;
                }
                if (res != string.Empty)
                {
                    res += " DATAFILE";
                }
                return res.Trim();
            }
        }

        /// <summary>
        /// 52 MB
        /// </summary>
        public int ReqMemoryKb
        {
            // 52 × 1024 KB.
            get { return 53248; }
        }

        public string[] GetShadowDatasetNames()
        {
            return null;
        }

        public List<string> GetOriginalDatasetNames()
        {
            var res = new List<string>();
            // Concatenates each line's original dataset names in line order.
            foreach (FileLineControl l in _l)
            {
                res.AddRange(l.DC.GetOriginalDatasetNames());
            }
            return res;
        }

        /// <summary>
        /// Empties every line and clears its EFileName before reading, so lines with no ini section
        /// end up empty. The stored value is tab-separated: field 1 is the file name and the
        /// optional field 2 is a tab-separated program, each passed through UFormat.UUDecode.
        /// </summary>
        public bool LoadFromIniFile(string iniFileName)
        {
            foreach (var l in _l)
            {
                while (l.DC.Count > 0)
                    l.DC.RemoveAt(0);
                l.EFileName = null;
            }
            cIni ini = new cIni(iniFileName);
            foreach (FileLineControl line in _l)
            {
                string section = string.Format("FILES_{0}", line.DC.CollectionID);
                string file = ini.ReadValue(section, "value", string.Empty);
                if (file != string.Empty)
                {

                    var strings = file.Split('\t');
                    file = strings[1];
                    
                    string programText = strings.Length > 2 ? strings[2] : null;
                    file = UFormat.UUDecode(file);
                    
                    string effn = file;

                    if (!string.IsNullOrEmpty(file))
                    {
                        string fname = file;
                        // A missing file is looked for under its bare name in the ini file's
                        // directory, so dir1/x.dat becomes iniDir/x.dat.
                        if (!File.Exists(fname))
                        {
                            string fpath = Path.GetDirectoryName(iniFileName);
                            string fnameOnly = Path.GetFileName(fname);
                            fname = fpath + Path.DirectorySeparatorChar + fnameOnly;
                        }
                        line.PostFile(fname);
                    }
                    // The program is applied only when posting left exactly one dataset on the
                    // line; otherwise the decoded name is kept in EFileName.
                    if (line.DC.Count == 1)
                    {
                        if (programText != null)
                        {
                            programText = UFormat.UUDecode(programText);

                            var od = line.DC[0];

                            od.GenerateVariablesProgram.AddRange(new List<string>(programText.Split('\t')));

                            od.CreateVars();
                        }
                    } else
                    {
                        line.EFileName = effn;
                    }
                }
            }
            // Indexes _l[0] directly, so CollectionId must have created at least one line first.
            ShowVarsFromLine(_l[0]);
            return true;
        }

        public void WriteToIniFile(string iniFileName, bool writeTempFiles)
        {
            cIni ini = new cIni(iniFileName);
            foreach (FileLineControl l in _l)
            {
                string section = string.Format("FILES_{0}", l.DC.CollectionID);
                // Lines without a dataset write an empty value, so their section reads back as
                // empty.
                if (l.DC.Count == 0)
                {
                    ini.WriteValue(section, "value", string.Empty);
                    continue;
                }

                // Non-empty lines store the container's own string form, which LoadFromIniFile
                // parses back.
                string res = l.DC.GetStringValue();
                ini.WriteValue(section, "value", res);
            }
            // Values are written to the ini file only when Commit is called.
            ini.Commit();
        }

        /// <summary>
        /// Lines created later by CollectionId pick up this value; setting it also pushes it to
        /// every existing line.
        /// </summary>
        public IFileChecker FileChecker
        {
            get
            {
                return _fileChecker;
            }
            set
            {
                _fileChecker = value;
                foreach (FileLineControl line in _l)
                {
                    line.FileChecker = value;
                }
            }
        }


        public event FileListControl.LFR LastFileRemoved;
        public event FileListControl.FFA FirstFileAdded;
        public event SmthChanged SomethingChanged;

        /// <summary>
        /// Fires FirstFileAdded only when the total across all lines is exactly 1, so adding a
        /// first dataset to a second line after another line is loaded does not fire it.
        /// </summary>
        void DCItemAdded(object sender, EventArgs e)
        {
            int totalCount = 0;
            foreach (FileLineControl line in _l)
            {
                totalCount += line.DC.Count;
            }

            if (totalCount == 1)
            {
                TryFireFirstFileAdded();
            }

            ShowVariablesOfContainer(sender);
        }
        /// <summary>
        /// Fires LastFileRemoved only when no line holds any dataset.
        /// </summary>
        void DCAfterDeleteItem(int r)
        {
            var totalCount = 0;
            foreach (FileLineControl l in _l)
            {
                totalCount += l.DC.Count;
            }
            if (totalCount == 0)
            {
                TryFireLastFileRemoved();
            }
        }

        void TryFireLastFileRemoved()
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot null it.
            var handler = LastFileRemoved;
            if (handler != null)
            {
                handler();
            }
        }

        void TryFireFirstFileAdded()
        {
            var handler = FirstFileAdded;
            if (handler != null)
            {
                // Passes null as the event argument.
                handler(null);
            }
        }

        void TryFireSomethingChanged()
        {
            SmthChanged handler = SomethingChanged;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Explicit interface member forwarding to Control.Enabled.
        /// </summary>
        bool IFileListControl.Enabled
        {
            get { return Enabled; }
            set { Enabled = value; }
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
        /// Designer layout. The constructor's row-style edits and RefreshOrientation then replace
        /// this 50/50 row split.
        /// </summary>
        private void InitializeComponent()
        {
            this.fileVariablesGrid1 = new FileVariablesGridMenu();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileVariablesGrid1
            // 
            this.fileVariablesGrid1.Dock = DockStyle.Fill;
            this.fileVariablesGrid1.GridFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.fileVariablesGrid1.Location = new Point(3, 129);
            this.fileVariablesGrid1.Name = "fileVariablesGrid1";
            this.fileVariablesGrid1.Size = new Size(667, 121);
            this.fileVariablesGrid1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.fileVariablesGrid1, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new Size(673, 253);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // FileInputControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FileInputControl";
            this.Size = new Size(673, 253);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
