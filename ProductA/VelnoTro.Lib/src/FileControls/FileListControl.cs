/*
 * Maintains a list of dataset files with labels, shown in a grid on the Datasets tab, with the
 * selected file's variables on a Variables tab that appears once a file exists. Every way of
 * adding a file ends in Post, which loads the file with a FileWorker and appends it to a
 * DatasetsContainer. The container's add, delete and label events then update the grid rows and
 * both period combo boxes, whose indexes must match the container's. GetStringValue encodes the
 * files, level and period comparison, and SetStringValue or the ini loaders restore them. Esc sets
 * a stop flag that the statistics progress callback reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Controls;
using VelnoTro.Core;
using VelnoTro.Core.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core.Utils;
using VelnoTro.Lib.Data;
using VelnoTro.Local;
using VelnoTro.Library;
using VelnoTro.Utils;
using DSContainer.Browser;
using DSContainer.Browser.Managers;
using tabulate;

namespace VelnoTro.Lib.FileControls
{
    /// <summary>
    /// Hosts the file list for one module and serves its host through IFileListControl members such
    /// as TagsProvider, GetStringValue and the ini loaders. Filter_Change, from
    /// IFilterChangeHandler, recomputes the open statistics windows.
    /// </summary>
    public class FileListControl : UserControl, IFileListControl, IFilterChangeHandler
    {

        /// <summary>
        /// FirstFileAdded passes this control. It is raised from DcItemAdded when the count reaches
        /// one, after the first label cell is selected and the Variables tab is shown.
        /// </summary>
        public delegate void FFA(FileListControl flc);
        public event FFA FirstFileAdded;

		public event FFA RefreshVarLists;
        public delegate void LFR();
        /// <summary>
        /// LastFileRemoved is raised from DcAfterDeleteItem when the count reaches zero, before the
        /// current dataset index is reset to -1 and the Variables tab is hidden.
        /// </summary>
        public event LFR LastFileRemoved;
        public delegate void LevChanged(int newLevel);
        /// <summary>
        /// LevelChanged carries the new FileLevel: 1 for the individual-level radio button and 2
        /// for the household one. It is not raised while levels are disallowed.
        /// </summary>
        public event LevChanged LevelChanged;
        public delegate void ChngChanged();
        /// <summary>
        /// ChangesChanged is raised by TryFireChangesChangedEvent after the error marker on the
        /// second period box has been set or cleared.
        /// </summary>
        public event ChngChanged ChangesChanged;
		/// <summary>
		/// SomethingChanged is the coarse notification. It follows adds, removals, relabels, level
		/// and period updates, and variable additions or drops.
		/// </summary>
		public event SmthChanged SomethingChanged;

        #region Variables
        /// <summary>
        /// Section name for every TEXT.GetInterface lookup of this control's own strings, and for
        /// FormLocalizeRecursive.
        /// </summary>
        private const string IniSection = "FILELIST_COMPONENT";
		/// <summary>
		/// Shared by all instances. RegisterModulesDispatcher must run before a control adds or
		/// drops variables or reports load errors, because those paths call the dispatcher
		/// directly. The parameterless constructor swallows its own failure instead.
		/// </summary>
		protected static IModulesDispatcher ModulesDispatcher;
        /// <summary>
        /// Tag of the module that is active at construction, or "poverty" as a fallback. It selects
        /// the module for FileWorker, error messages and the filter inputs.
        /// </summary>
        private string _pModuleTag;

        /// <summary>
        /// Null when no main form reference is configured. SetStatusBarText and the progress
        /// properties then do nothing.
        /// </summary>
        private ProgressDisplay _progressDisplay;

        /// <summary>
        /// Created in SetupDC. Index i in the container is row i of fileList and item i of both
        /// period combo boxes.
        /// </summary>
        private DatasetsContainer _dc;
        private DataGridViewTextBoxColumn _labelColumn;
        private DataGridViewTextBoxColumn _datasetColumn;

        /// <summary>
        /// True while TryFireLevelChangedEvent sets the radio buttons, so their handlers do not
        /// write FileLevel back.
        /// </summary>
        private bool _settingLevelFlag;

        /// <summary>
        /// 1 is the individual level and 2 the household level. GetStringValue writes IND for 1 and
        /// HH for anything else.
        /// </summary>
        private int _level = 1;
	    /// <summary>
	    /// Index of the dataset shown in the variables grid, or -1 when none is shown. It is
	    /// written through CurrentDatasetIndex, so each change reloads the grid.
	    /// </summary>
	    private int _currentDatasetIndex = -1;

        /// <summary>
        /// Set by SetStringValue and LoadFromIniFile for the whole batch of adds. While it is true,
        /// LoadVarsIntoVarGrid skips the grid reload, ForceChangesOn does nothing, and Post sends
        /// load errors to the module instead of a message box.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// Result of the last Post, kept in fields so the check after its finally block can read
        /// it.
        /// </summary>
        private bool _newFileCreatedFlag;
        private TVelnotroFile _newVelnotroFile;
        #endregion

        #region Construction
        public static void RegisterModulesDispatcher(IModulesDispatcher dispatcher)
        {
            ModulesDispatcher = dispatcher;
        }

        /// <summary>
        /// Reads the horizontal DPI from a temporary Graphics for this control. The Graphics is
        /// disposed even if reading throws.
        /// </summary>
        private double ScaleDPI()
        {
            float sys = 96f;
            Graphics graphics = CreateGraphics();
            try { sys = graphics.DpiX; }
            finally { graphics.Dispose(); }
            // Ratio to the 96-DPI baseline. For example, 96 DPI gives 1.0.
            return sys / 96d;
        }
        /// <summary>
        /// Height used for the levels and changes panels when they are shown.
        /// </summary>
        private int Ph 
        { 
            get 
            {
                // Scaled from a 24-pixel base. For example, 144 DPI gives 24 * 1.5 = 36.
                int result = (int)(24 * ScaleDPI());
                return result;
            } 
        }

        /// <summary>
        /// Index of the grid's current row, or -1 when the grid is not created or has no current
        /// row. Callers such as RemoveButtonClick and BtnBrowseClick pass this value straight on.
        /// </summary>
        int CurrentRow()
        {
            if (fileList == null)
                return -1;
            if (fileList.CurrentRow == null)
                return -1;
            else
                return fileList.CurrentRow.Index;
        }

        /// <summary>
        /// Number of files in the datasets container. Add, remove and rebuild paths keep it equal
        /// to the grid's row count.
        /// </summary>
        public int FilesCount
        {
            get
            {
                return _dc.Count;
            }
        }

        public IDataset FirstCoreData
        {
            get
            {
                return _dc.FirstCoreData;
            }
        }

        /// <summary>
        /// Identifier of this file collection. It suffixes the FILES, UFILES, LONGFILES, LABELS and
        /// inputs section names in the ini methods, and it is shown in the Datasets tab title.
        /// </summary>
        public string CollectionId
        {
            get
            {
                return _dc.CollectionID;
            }
            set
            {
                _dc.CollectionID = value;
                UpdateDatasetsPageTitle();
			}
        }

        /// <summary>
        /// Every write, even of the same value, runs TryFireLevelChangedEvent. When levels are
        /// allowed, that syncs the radio buttons and raises LevelChanged and SomethingChanged.
        /// </summary>
        private int FileLevel
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
                TryFireLevelChangedEvent();
            }
        }

        private void SetModuleTagValue()
        {
            _pModuleTag = VariablesDispatcher.ActiveModuleTag;
            // Falls back to the poverty module's tag when no module is active.
            if (string.IsNullOrEmpty(_pModuleTag))
                _pModuleTag = "poverty";
        }

        /// <summary>
        /// Uses the given flags directly without asking the modules dispatcher, so it does not
        /// depend on RegisterModulesDispatcher having run.
        /// </summary>
        public FileListControl(bool aLevels, bool aChanges, bool aMulti)
        {
            SetModuleTagValue();
            AllowLevels = aLevels;
            AllowChanges = aChanges;
            AllowMultipleFiles = aMulti;
            SetUpFileListControl();
        }

        /// <summary>
        /// Module flags come from the active module's prototype. An unknown tag allows everything.
        /// If an exception occurs, the flags keep their default false values: a single file, no
        /// levels, no changes.
        /// </summary>
        public FileListControl()
        {
            try
            {
                SetModuleTagValue();
                // A negative index means the dispatcher does not know the tag.
                int index = ModulesDispatcher.ModuleTagToIndexP(_pModuleTag);
                if (index >= 0)
                {
                    IModuleProto moduleProto = ModulesDispatcher.ModuleProtosP[index];

                    AllowLevels = moduleProto.AllowLevels;
                    AllowChanges = moduleProto.AllowChanges;
                    AllowMultipleFiles = moduleProto.AllowMultiFiles;
                }
                else
                {
                    AllowLevels = true;
                    AllowChanges = true;
                    AllowMultipleFiles = true;
                }

            }
            catch { }
            SetUpFileListControl();
        }

        private void SetUpFileListControl()
        {
            // InitializeComponent must run first because the columns, panels and grids it creates
            // are used by every later step.
            InitializeComponent();
            // Must run before ShowInitialHints, which writes the initial hint to the status label
            // through _progressDisplay.
            BindProgressAndStatus();
            CreateColumns();
            // Reads AllowLevels and AllowChanges, so both constructors set the flags before
            // calling SetUpFileListControl.
            SetupOptionalPanels();
            LocalizeMessages();
            // The Variables tab stays out of the tab control until TryFireFirstFileAdded adds it
            // back.
            HideVariablesPage();
            // The container is created before the variables grid is connected to it and before any
            // item events can fire.
            SetupDC();
            fileVariablesGrid.ConnectToDatasetsContainer(_dc);
            // Add, delete, statistics and tabulate requests from the variables grid are all served
            // by this control against its own datasets.
            fileVariablesGrid.VariableDoubleClicked +=
                FileVariablesGrid1VariableDoubleClicked;
            fileVariablesGrid.VariableToBeAdded += FileVariablesGridVariableToBeAdded;
            fileVariablesGrid.VariableToBeDeleted += FileVariablesGridVariableToBeDeleted;
            fileVariablesGrid.VariableShowStats += FileVariablesGridVariableShowStats;
            fileVariablesGrid.VariableTabulate += FileVariablesGridVariableTabulate;
            // Set after the radio buttons exist, so the setter can check radioButton1.
            FileLevel = 1;
            TryFireSomethingChanged();
            // Also builds the first context menu, since ButtonsReactToFilesChange recreates it on
            // each call.
            ButtonsReactToFilesChange();
            // The hint label is parented to the grid so it is centred over the file list.
            FileListHintLabel.Parent = fileList;
            ShowInitialHints();
            AttachEscHandler();

        }

        /// <summary>
        /// Builds one frequency table per file in list order, each from the file's shadow copy and
        /// tagged with the file's label.
        /// </summary>
        private void FileVariablesGridVariableTabulate(string varname)
        {
            int nfiles = _dc.Count;
            FreqTable[] tables = new FreqTable[nfiles];
            for (int i = 0; i < nfiles; i++)
            {
                IVelnotroFile afile = _dc[i];
                string uservisibleFN = afile.ShadowCopyFN;

                // ContainerManager supplies the container for that path, opened with the
                // configured label code page.
                var container = 
                    ContainerManager.GetContainer(uservisibleFN,
                        Configuration.LabelCodePage, null);

                tables[i] = new VarTabulator().GetFrequenciesTable(container, varname);
                tables[i].FileLabel = afile.Label;
            }
            // All tables go to one tabulation display, in the same order as the file list.
            VariableTabulationHelper.ShowTabulation(tables);
        }

        private void FileVariablesGridVariableShowStats(string varname)
        {
            ShowVariableStats(varname);
        }

        private void FileVariablesGridVariableToBeDeleted(string varname)
        {
            if (FilesCount <= 0)
                return;
            // The row is taken before the confirmation dialog opens.
            int crow = CurrentDatasetIndex;
            var res = FileListHelper.ConfirmCanDeleteVariable(varname);
            if (res != DialogResult.Yes)
                return;
            
            IModuleExt ModuleWW = ModulesDispatcher.GetCurrentModule();
            // The drop goes through the module that is current when the request arrives.
            FileListHelper.DropVariable(ModuleWW, _dc, crow, varname);
            // After dropping the variable, the file's info is reread from its shadow copy and the
            // shared metadata is recomputed, so the common variable list no longer shows it.
            _dc[crow].RefreshInfoFromShadow();
            _dc.ResetStoredCommonMeta();
            _dc.RefreshCommonVars();
            DisplayVariablesOfSelectedFile();
            TryFireSomethingChanged();
        }

        /// <summary>
        /// A variable creation requested from the grid takes the same path as the Insert hotkey.
        /// </summary>
        void FileVariablesGridVariableToBeAdded(object sender, EventArgs e)
        {
            GenerateNewVar();
        }

        private void SetupOptionalPanels()
        {
            // A height of 0 hides the levels panel while keeping it in the layout.
            LevelsPanel.Height = AllowLevels ? Ph : 0;

            if (AllowChanges)
            {
                panel1.Height = Ph;
                changesCheckBox.Visible = true;
            } else 
            {
                panel1.Height = 0;
                // Unchecked so no comparison state is kept when changes are not allowed.
                changesCheckBox.Checked = false;
            }
            // The period boxes start hidden. CheckBox1CheckedChanged shows them while the changes
            // checkbox is checked.
            ChangePeriodsSelectBox.Visible = false;
            ChangePeriodsSelectBox2.Visible = false;
        }

        private void BindProgressAndStatus()
        {
            IMainForm main = Configuration.MainFormReference;
            if (main == null) return;
            // The status text and progress bar belong to the main form, so each FileListControl
            // writes to the same status label.
            _progressDisplay = new ProgressDisplay(
                main.ProgDisplay.StatusLabel,
                main.ProgDisplay.ProgressBar);
        }

        private void SetupDC()
        {
            // File additions and removals reach the grid and combo boxes only through these
            // handlers, which react to the container.
            _dc = new DatasetsContainer();
            _dc.ItemLabelChanged += DcItemLabelChanged;
            _dc.CountChanged += DcCountChanged;
            _dc.ItemAdded += DcItemAdded;
            _dc.AfterDeleteItem += DcAfterDeleteItem;
            _dc.CodePageChanged += DcCodePageChanged;
        }

        private void TryFireFirstFileAdded()
        {
            // Row 0 is the only row at this point, so its label cell is the one selected.
            fileList[_labelColumn.Index, 0].Selected = true;
            ShowVariablesPage();
            FirstFileAdded?.Invoke(this);
        }

        void TryFireLastFileRemoved()
        {
            LastFileRemoved?.Invoke();
            // Setting -1 clears the variables grid and drops the label from the Variables tab
            // title.
            CurrentDatasetIndex = -1;
            HideVariablesPage();
        }

        public void TryFireLevelChangedEvent()
        {
            // When levels are disallowed, neither the radio buttons nor the LevelChanged and
            // SomethingChanged events are touched.
            if (!AllowLevels)
                return;
            // The old flag value is saved and restored rather than cleared, so nested level
            // changes keep the outer guard in place.
            bool setting = _settingLevelFlag;
            // Setting the radio buttons raises their CheckedChanged handlers. The flag makes those
            // handlers return instead of writing FileLevel again.
            _settingLevelFlag = true;
            if (FileLevel == 1)
            {
                radioButton2.Checked = false;
                radioButton1.Checked = true;
            }
            else
            {
                radioButton1.Checked = false;
                radioButton2.Checked = true;
            }
            _settingLevelFlag = setting;
            // Raised after the radio buttons are already in their final state.
            LevelChanged?.Invoke(FileLevel);
            TryFireSomethingChanged();
        }

        private void TryFireChangesChangedEvent()
        {
            if (!AllowChanges)
                return;
            // Two empty selections are both -1 and are not an error. Only the same chosen file in
            // both boxes is flagged, on the second box.
            bool equalModes = ChangePeriodsSelectBox.SelectedIndex == ChangePeriodsSelectBox2.SelectedIndex;
            bool someSelected =ChangePeriodsSelectBox.SelectedIndex != -1;

            if (equalModes && someSelected)
            {
                string msg = TEXT.GetInterface(IniSection, "ChangesError");
                Control ctrl = ChangePeriodsSelectBox2;
                bool rtl = LanguageManager.CurrentLanguageIsRightToLeft;
                var iconAlignment = rtl ? ErrorIconAlignment.MiddleLeft : ErrorIconAlignment.MiddleRight;
                changesErrorProvider.SetIconAlignment(ctrl, iconAlignment);
                changesErrorProvider.SetError(ctrl, msg);
            }
            else
            {
				// Clear removes the error from every control of this provider. The second period
				// box is the only control it marks.
				changesErrorProvider.Clear();
			}

            ChangesChanged?.Invoke();
            TryFireSomethingChanged();
        }

        private void TryFireSomethingChanged()
        {
            // Copying the delegate first keeps the null check and the call on the same handler
            // list.
            SmthChanged h = SomethingChanged;
            if (h != null)
                h();
        }

        /// <summary>
        /// Grid rows, both period combo boxes and _dc share the same indexes. Each removal deletes
        /// index r from all three to keep them aligned.
        /// </summary>
        private void DcAfterDeleteItem(int r)
        {
            fileList.Rows.RemoveAt(r);

            // If either period referred to the removed file, changes are switched off before the
            // items disappear.
            if (ChangePeriodsSelectBox.SelectedIndex == r | ChangePeriodsSelectBox2.SelectedIndex == r)
            {
                changesCheckBox.Checked = false;
                TryFireChangesChangedEvent();
            }
            // Removing item r moves the later items down by one, which matches the container and
            // the grid.
            ChangePeriodsSelectBox.Items.RemoveAt(r);
            ChangePeriodsSelectBox2.Items.RemoveAt(r);

            // SomethingChanged fires after the combo boxes reflect the removal but before the
            // common variables are recomputed.
            TryFireSomethingChanged();
            // LastFileRemoved fires before the common variables are recomputed, and it resets the
            // current index to -1.
            if (FilesCount == 0)
                TryFireLastFileRemoved();

            // Common variables are recomputed from the remaining files. Then the variables grid
            // and the other controls that list variables are refreshed.
            _dc.RefreshCommonVars();
            LoadVarsIntoVarGrid();
            _dc.RefreshVariablesInControls();

        }

        /// <summary>
        /// A new item is always appended, so its index is FilesCount - 1. The grid row and both
        /// combo items are appended in the same order.
        /// </summary>
        private void DcItemAdded(object sender, EventArgs e)
        {
            // The Dataset column width lets the container format the path text for the column's
            // current width, as in FileListColumnWidthChanged.
            int linkColumnWidth = _datasetColumn.Width;
            int lin = FilesCount - 1;
            string label = _dc[lin].Label;
            string itemText = _dc.GetItemText(lin, linkColumnWidth, fileList);

            fileList.Rows.Add(label, itemText);
            ChangePeriodsSelectBox.Items.Add(label);
            ChangePeriodsSelectBox2.Items.Add(label);
            // During a batch load this reload is skipped because _isLoading is set.
            LoadVarsIntoVarGrid();
            TryFireSomethingChanged();

            // Only the first file selects its label cell and reveals the Variables tab.
            if (FilesCount == 1)
                TryFireFirstFileAdded();
        }

        private void DcCodePageChanged(object sender, EventArgs e)
        {
            ReactToCodepageChange();
        }

        /// <summary>
        /// Runs on every count change. It enables or resets the changes option, updates the buttons
        /// and the context menu, toggles the empty-list hint, and clears the variables grid filter.
        /// </summary>
        private void DcCountChanged(object sender, EventArgs e)
        {
            ChangesReactToFilesChange();
            ButtonsReactToFilesChange();
            LabelsReactToFilesChange();
            fileVariablesGrid.ResetFilter();
        }

        /// <summary>
        /// Keeps all three places that show label r in step after the container changes it.
        /// </summary>
        private void DcItemLabelChanged(int r)
        {
            string label = _dc[r].Label;
            ChangePeriodsSelectBox.Items[r] = label;
            // Re-assigning the current index makes the box show the replaced label text.
            ChangePeriodsSelectBox.SelectedIndex = ChangePeriodsSelectBox.SelectedIndex;
            ChangePeriodsSelectBox2.Items[r] = label;
            ChangePeriodsSelectBox2.SelectedIndex = ChangePeriodsSelectBox2.SelectedIndex;
            fileList[_labelColumn.Index, r].Value = label;
			// The Variables tab title includes the current file's label, so it is refreshed as
			// well.
			UpdateVariablesPageTitle();
            TryFireSomethingChanged();
        }

        private void CreateColumns()
        {
            // The label column can be edited. Valing and Valed commit edits to the container.
            _labelColumn = new DataGridViewTextBoxColumn
            {
                HeaderText = "Label",
                Name = "LabelColumn",
                SortMode = DataGridViewColumnSortMode.NotSortable
            };
            // The path column is read-only. Its text comes from the container's GetItemText.
            _datasetColumn = new DataGridViewTextBoxColumn
            {
                HeaderText = "Dataset",
                Name = "DatasetColumn",
                ReadOnly = true,
                SortMode = DataGridViewColumnSortMode.NotSortable
            };

            fileList.Columns.AddRange(_labelColumn, _datasetColumn);
            // The label column starts 120 pixels wide and the Dataset column fills the remaining
            // width. Neither column shrinks below 60.
            _labelColumn.Width = 120;
			_labelColumn.MinimumWidth = 60;
			_datasetColumn.MinimumWidth = 60;
			_datasetColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

        }

        /// <summary>
        /// Shows the centred hint over the empty grid and a matching hint in the status bar.
        /// </summary>
        private void ShowInitialHints()
        {
            FileListHintLabel.Visible = true;
            AdjustLabelPosition();
            string message = TEXT.GetInterface(IniSection, "const_initialhint");
            SetStatusBarText(message);
        }

        /// <summary>
        /// Does nothing when no progress display is bound.
        /// </summary>
        private void SetStatusBarText(string message)
        {
            if (_progressDisplay == null) return;
            _progressDisplay.StatusLabel.Text = message;
        }

        #endregion

        #region IFileListControl
        /// <summary>
        /// Each tag carries its own leading space, so the parts concatenate directly, for example "
        /// DATAFILE MULTIFILE CHNGS INDLVL".
        /// </summary>
        public string TagsProvider
        {
            get
            {
                // The order is file-count tags, then changes, then level. For example, one file
                // with levels allowed and individual level gives " DATAFILE INDLVL".
                string result = string.Format("{0}{1}{2}",
                                               GetFilesCountTags(),
                                               GetChangesTags(),
                                               GetLevelsTags());
                return result;
            }
        }
		
		/// <summary>
		/// Setting the font applies it to both the variables grid and the file list grid. Reading
		/// it returns the variables grid's font.
		/// </summary>
		public Font GridFont { get { return fileVariablesGrid.GridFont; }
			set { fileVariablesGrid.GridFont = value; fileList.Font = value; } }
		
        public void LocalizeMessages()
        {
            // Any exception in the steps below is logged, and the steps after the failing one are
            // skipped.
            try
            {
                _labelColumn.HeaderCell.Value = TEXT.GetInterface(IniSection, "filelabel_columntitle");
                _datasetColumn.HeaderCell.Value = TEXT.GetInterface(IniSection, "filepath_columntitle");
                // FormLocalizeRecursive runs before the explicit button texts, so the button texts
                // set below take effect last.
                TEXT.FormLocalizeRecursive(this, IniSection);
                SetHintLabelText();

                // The Browse button takes its text from the Browser section, not from this
                // control's section.
                btnBrowse.Text = TEXT.GetInterface("Browser", "BrowseButton");
                AddButton.Text = TEXT.GetInterface(IniSection, "AddButton");
                RemoveButton.Text = TEXT.GetInterface(IniSection, "RemoveButton");
                fileVariablesGrid.Localize();

                LocalizeContextMenu();
                UpdateDatasetsPageTitle();
                UpdateVariablesPageTitle();

                VariableStatistics.ChangeLocalization();
                MultiDatasetVariableStatistics.ChangeLocalization();
            }
            catch (Exception everything)
			{
                Log.WriteException(everything);
            }
        }

        private void SetHintLabelText()
        {
            // Builds the grey two-line hint shown over the empty file list from two localized
            // strings.
            const string Identifier1 = "const_graytext1";
            const string Identifier2 = "const_graytext2";
            string text1 = TEXT.GetInterface(IniSection, Identifier1);
            string text2 = TEXT.GetInterface(IniSection, Identifier2);
            var lbl = FileListHintLabel;
			lbl.Text = text1 + Environment.NewLine + text2;
			// If the hint is wider than the grid, each of the two lines is split at the space
			// nearest its middle. For example, a 30-character line is split near position 15, and
			// a blank line separates the two halves.
			if (lbl.Width > lbl.Parent.Width)
			{
			    var index = UStrings.FindNearestSpacePosition(text1, text1.Length / 2);
			    string text11 = text1.Substring(0,index);
			    string text12 = text1.Substring(index,text1.Length-index);
                var index2 = UStrings.FindNearestSpacePosition(text2, text2.Length / 2);
                string text21 = text2.Substring(0, index2);
                string text22 = text2.Substring(index2, text2.Length - index2);
                
				lbl.Text = 
					text11
				    + Environment.NewLine
				    + text12
				    + Environment.NewLine
				    + Environment.NewLine
				    + text21
				    + Environment.NewLine
				    + text22
				    + Environment.NewLine;
			}
			// Repositions the label because its text, and with it the autosized size, has changed.
			AdjustLabelPosition();
		}

        #endregion

        #region One-purpose functions

        #region File List
        public string[] GetShadowDatasetNames()
        {
            string[] datasets = _dc.GetShadowDatasetNames();
            return datasets;
        }

        public List<string> GetOriginalDatasetNames()
        {
            return _dc.GetOriginalDatasetNames();
        }

        private void TabControl1RightToLeftChanged(object sender, EventArgs e)
        {
			DateTime now = DateTime.Now;
			Trace.WriteLine(now.TimeOfDay + " tabControl1_RightToLeftChanged");
		    // Mirrors the tab layout when right-to-left is switched on, then passes the new
		    // direction to both statistics windows.
		    tabControl1.RightToLeftLayout = this.tabControl1.RightToLeft == System.Windows.Forms.RightToLeft.Yes;
		    VariableStatistics.ChangeRightToLeft(tabControl1.RightToLeft);
			MultiDatasetVariableStatistics.ChangeRightToLeft(tabControl1.RightToLeft);
			Trace.WriteLine(DateTime.Now.TimeOfDay + " DONE: tabControl1_RightToLeftChanged");
		}

		private void TabControl1SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 is the Variables tab while that tab is shown. Any other index focuses the
            // file grid.
            if (1 == tabControl1.SelectedIndex)
            {
                // variables page has been selected
                if (fileVariablesGrid != null)
                    fileVariablesGrid.Focus();

            }
            else
                // Dataset 
                fileList.Focus();
        }

        /// <summary>
        /// Every assignment, even of the same value, reloads the variables grid and refreshes the
        /// Variables tab title.
        /// </summary>
        private int CurrentDatasetIndex
        {
            get { return _currentDatasetIndex; }
            set
            {
                _currentDatasetIndex = value;
                LoadVarsIntoVarGrid();
                UpdateVariablesPageTitle();
            }
        }

        public void SwitchToDatasetsPage()
        {
            tabControl1.SelectedTab = tabPage1;
        }

        public void SwitchToVariablesPage(string collectionID)
        {
            if (tabControl1 == null)
                return;
            // Does nothing while the Variables tab is hidden, which is the case before the first
            // file is added.
            if (VariablesPage.Parent != tabControl1)
                return;
            if (tabControl1.SelectedTab != VariablesPage)
                tabControl1.SelectedTab = VariablesPage;
        }

        void ShowVariablesPage()
        {
            // Parent is null only while the page is removed, so the page is never added twice.
            if (VariablesPage.Parent == null)
                tabControl1.TabPages.Add(VariablesPage);
        }

        void HideVariablesPage()
        {
            // Removing the page from the collection keeps the TabPage and its variables grid alive
            // for ShowVariablesPage.
            tabControl1.TabPages.Remove(VariablesPage);
        }
        #endregion

        #region Handlers

        #region Buttons

        /// <summary>
        /// Context menu entry that always asks for a web address.
        /// </summary>
        void AddWebFileClick(object sender, EventArgs e)
        {
            string newUrl = FileListHelper.AskNewUrlName();
            
            TryAddFile(newUrl);
        }

        private void AddButtonClick(object sender, EventArgs e)
        {
           // Holding Shift while clicking Add asks for a web address instead of a local file.
           string newFile =
                Control.ModifierKeys == Keys.Shift
                    ? FileListHelper.AskNewUrlName()
                    : FileListHelper.AskNewFileName();

            TryAddFile(newFile);
        }

        private void RemoveButtonClick(object sender, EventArgs e)
        {
            // RemoveButton is enabled only while the grid has a current row.
            RemoveItem(CurrentRow());
        }

        private void BtnBrowseClick(object sender, EventArgs e)
        {
			int r = CurrentRow();
			if (r < 0)
				return;
			try
			{
				// Browse is disabled while the data browser is open and re-enabled even if it
				// throws. Open statistics windows are closed first.
				btnBrowse.Enabled = false;
				MultiDatasetVariableStatistics.CloseStatWindows();
				DataBrowserUtility dbutility = new DataBrowserUtility();
				// The browser receives the container, the row, and the module's active filter
				// text. The filter is empty when filtering is off.
				dbutility.BrowseDataset(_dc, r, this.ParentForm, GetFilter());
			}
			finally
			{
				btnBrowse.Enabled = true;
			}
			// Browsing can change the dataset, so the variables grid is reloaded afterwards.
			LoadVarsIntoVarGrid();
        }

        private void OpenContainingFolderClick(object sender,EventArgs e)
                {
                    // Reached from the context menu, where this item is enabled only when the
                    // current file exists on disk.
                    string currentFile = _dc[_currentDatasetIndex].UserVisibleFN;
                    // The path is quoted so explorer selects files whose paths contain spaces.
                    var x = new Process
                                {
                                    StartInfo =
                                        {
                                            FileName = "explorer.exe",
											UseShellExecute=true,
                                            Arguments = @"/Select,""" + currentFile + @""""
                                        }
                                };
                        x.Start();
                }
        #endregion Buttons

        #endregion

        #endregion


        #region State properties - AllowMoteTextBoxes

        /// <summary>
        /// Set only in the constructors. The flags decide which panels show, which tags are
        /// emitted, and how many files CanAddMoreFiles accepts.
        /// </summary>
        private bool AllowMultipleFiles { get; set; }
        private bool AllowChanges { get; set; }
        private bool AllowLevels { get; set; }

        #endregion

        #region IModuleLink

        /// <summary>
        /// " CHNGS" is emitted only when changes are allowed, at least two files exist, the box is
        /// checked, and both periods are chosen and differ.
        /// </summary>
        private string GetChangesTags()
        {

            string result = String.Empty;
            // For example, with files 0 and 1 chosen and the box checked, the result is " CHNGS".
            // Choosing file 0 in both boxes gives an empty string.
            var bothChosen = ChangePeriodsSelectBox.Text != String.Empty && ChangePeriodsSelectBox2.Text != String.Empty;
            var bothSelected = ChangePeriodsSelectBox.SelectedIndex >= 0 && ChangePeriodsSelectBox2.SelectedIndex >= 0;
            var differentFiles = ChangePeriodsSelectBox.SelectedIndex != ChangePeriodsSelectBox2.SelectedIndex;

            if (AllowChanges && FilesCount >= 2 && changesCheckBox.Checked && bothChosen && bothSelected && differentFiles)
                result = " CHNGS";
            return result;
        }

        /// <summary>
        /// For example, three files with multiple files allowed give " DATAFILE MULTIFILE". Zero
        /// files give an empty string.
        /// </summary>
        private string GetFilesCountTags()
        {
            string result = FilesCount > 0 ? " DATAFILE" : String.Empty;
            if (AllowMultipleFiles && FilesCount > 1)
                result += " MULTIFILE";
            return result;
        }

        private string GetLevelsTags()
        {
		    // For example, with levels allowed and household level selected, the tag is " HEAD".
		    if (!AllowLevels)
				return string.Empty;

		    // Levels other than 1 and 2 contribute no tag.
		    switch (FileLevel)
            {
                default :
			        return string.Empty;
                case 1 :
                    return " INDLVL";
                case 2:
                    return " HEAD";
            }
        }

        #region IInputControl 

        /// <summary>
        /// Pushes the configured label code page to the container. A CodePageChanged raised by the
        /// container is handled by ReactToCodepageChange.
        /// </summary>
        public void RefreshTranslationsOfAllDatasets()
        {
            _dc.SetCodePageTo(Configuration.LabelCodePage);
        }

		private void ReactToCodepageChange()
		{
			// Reloads the variables grid, drops cached statistics, closes the multi-dataset
			// statistics windows, and reloads container labels with the configured code page.
			LoadVarsIntoVarGrid();
            StatisticsManager.ClearStatistics();
            MultiDatasetVariableStatistics.CloseStatWindows();
			ContainerManager.ReloadLabels(Configuration.LabelCodePage);
		}

        /// <summary>
        /// Produces "IND" or "HH", a tab, "CHANGES(a-b)" with zero-based file indexes, a tab, then
        /// the container's string. For example, household level comparing files 0 and 1 gives
        /// "HH\tCHANGES(0-1)\t...". "v2\t" is prefixed when any file has data transformations.
        /// </summary>
        public string GetStringValue()
        {
            string p = FileLevel == 1 ? "IND" : "HH";
            string result = p + '\t';

            string ch = string.Empty;
            // With the box checked and files 2 and 0 chosen, the middle part is "CHANGES(2-0)".
            if (changesCheckBox.Checked)
                ch = ChangePeriodsSelectBox.SelectedIndex + "-" + ChangePeriodsSelectBox2.SelectedIndex;
            result = result + "CHANGES(" + ch + ")\t";
            result += _dc.GetStringValue();
            // The prefix goes in front of the level. For example, a transformed list at individual
            // level starts "v2\tIND\t".
            if (_dc.HasDataTransformations())
                result = "v2\t" + result;
            return result;
        }

        /// <summary>
        /// Parses s and adds its files through Post, with their labels and generated-variable
        /// programs. It then restores the changes selection and the level. Returns false at the
        /// first file that fails to load.
        /// </summary>
        public bool SetStringValue(string s, string iniFileName)
        {
            IModule module = null;
            try
            {
                // A failure to find the parent module is ignored. The module stays null, and no
                // messages are posted.
                module = ModulesDispatcher.DetermineParentModuleP(this);
            }
            catch { }


            // An empty string means individual level, no changes and no files.
            if (s == string.Empty) s = "IND\tCHANGES()\t";

            // FileListSettings supplies the file count, labels, paths, programs, changes flag,
            // period indexes and level.
            FileListSettings settings = FileListSettings.GetFromString(s);
            // While loading, the variables grid is not reloaded per file, and ForceChangesOn does
            // nothing. The grid is reloaded once at the end.
            _isLoading = true;
            // Files beyond the single-file limit are skipped without a message.
            for (int i = 0; i < settings.Numfiles; i++)
                if (CanAddMoreFiles())
                {
                    string fileLabel = settings.Labels[i];
                    string filePath = settings.Files[i];
                    string fileProgram = settings.GenerateVariablesPrograms[i];
                    // The ini file name lets Post look for a moved file beside the project file.
                    bool addSucceeded = Post(filePath, fileLabel, iniFileName, fileProgram);
                    if (!addSucceeded)
                    {
                        if (module != null)
                        {
                            string str = TEXT.GetInterface(IniSection, "msg_CouldntAddFile");
                            module.AddMessage(String.Format(str, filePath));
                        }
                        // Stops at the first file that cannot be added. Files already added stay
                        // in the list.
                        _isLoading = false;
                        LoadVarsIntoVarGrid();
                        return false;
                    }
                }

            if (AllowChanges)
            {
                if (settings.Changes)
                {
                    changesCheckBox.Checked = true;
                    // Indexes from the string are zero-based.
                    ChangePeriodsSelectBox.SelectedIndex = settings.Ch1;
                    ChangePeriodsSelectBox2.SelectedIndex = settings.Ch2;
                }
                else
                    changesCheckBox.Checked = false;
                // Validates the restored pair and raises ChangesChanged and SomethingChanged.
                TryFireChangesChangedEvent();
            }
            else
                if (settings.Changes && module != null)
                {
                    string str = TEXT.GetInterface(IniSection, "msg_ChangesNotSupported");
                    module.AddMessage(str);
                }
            // Setting the level raises LevelChanged with the restored value when levels are
            // allowed.
            FileLevel = settings.Level;
            _isLoading = false;
            LoadVarsIntoVarGrid();
            return true;
        }
        /// <summary>
        /// Stores GetStringValue under the single "value" key of the collection's FILES section.
        /// </summary>
        public void WriteToIniFile(string iniFileName, bool writeTempFiles)
        {
            // The section name gets "_" plus the collection id. For example, CollectionId "B"
            // reads and writes "FILES_B", and an empty id uses "FILES".
            string secSuffix = String.IsNullOrEmpty(CollectionId) ? string.Empty : string.Format("_{0}", CollectionId);
            cIni ini = new cIni(iniFileName);
            ini.WriteValue("FILES" + secSuffix, "value", GetStringValue());

            ini.Commit();
        }


        /// <summary>
        /// Clears the list first. A missing key reads as empty and loads no files, individual level
        /// and no changes.
        /// </summary>
        public bool LoadFromIniFileStr(string iniFileName)
        {
            string secSuffix = String.IsNullOrEmpty(CollectionId) ? string.Empty : string.Format("_{0}", CollectionId);
            RemoveAllFiles();
            cIni ini = new cIni(iniFileName);
            string varName = ini.ReadValue("FILES" + secSuffix, "value", string.Empty);
            return SetStringValue(varName, iniFileName);
        }


        /// <summary>
        /// Reads either the single FILES value or the per-item UFILES layout, depending on which is
        /// present.
        /// </summary>
        public bool LoadFromIniFile(string iniFileName)
        {
            string secSuffix = String.IsNullOrEmpty(CollectionId) ? string.Empty : string.Format("_{0}", CollectionId);
            cIni ini = new cIni(iniFileName);
            // The single-value FILES entry takes precedence. The UFILES, LONGFILES and LABELS
            // layout below is read only when it is absent or empty.
            if (ini.ReadValue("FILES" + secSuffix, "value", string.Empty) != string.Empty)
                return LoadFromIniFileStr(iniFileName);
            string fileInputsSec = Configuration.Const_File_Inputs_Section;
            RemoveAllFiles();
            cIni ini2 = new cIni(iniFileName);
            _isLoading = true;
            // A missing count reads as "0", which adds no files.
            string itemCount = ini2.ReadValue("UFILES" + secSuffix, "n_items", "0");
            // A count that is not a whole number makes Convert.ToInt32 throw.
            int min = Convert.ToInt32(itemCount);
            // Items are numbered from one. With n_items "2", the keys read are Item1 and Item2.
            for (int l = 1; l <= min; l++)
                if (CanAddMoreFiles())
                {
                    string item = string.Format("Item{0}", l);
                    string fileName = ini2.ReadValue("UFILES" + secSuffix, item, "");
                    // A LONGFILES entry replaces the UFILES name for the same item when present.
                    fileName = ini2.ReadValue("LONGFILES" + secSuffix, item, fileName);
                    string label = ini2.ReadValue("LABELS" + secSuffix, item, "");
                    bool addSucceeded = Post(fileName, label, iniFileName);
                    if (!addSucceeded)
                    {
						// The failure is reported to the module found by this control's tag.
						IModule module = ModulesDispatcher.GetModuleInstanceByTagP(_pModuleTag);
                        module.AddMessage(string.Format("Failed to add dataset: {0}", fileName));
                        _isLoading = false;
                        LoadVarsIntoVarGrid();
                        return false;
                    }
                }
            // Only the value "1" turns changes on. A missing key reads as "0".
            if (ini2.ReadValue(fileInputsSec + secSuffix, "CHNGS", "0") == "1")
            {
                changesCheckBox.Checked = true;
                // A missing CHNG1 or CHNG2 defaults to "1", which is index 0.
                string chng1s = ini2.ReadValue(fileInputsSec + secSuffix, "CHNG1", "1");
                string chng2s = ini2.ReadValue(fileInputsSec + secSuffix, "CHNG2", "1");
                // CHNG1 and CHNG2 are one-based here, unlike the zero-based CHANGES(a-b). For
                // example, "1" and "2" select indexes 0 and 1.
                Int32 chng1i = Convert.ToInt32(chng1s);
                Int32 chng2i = Convert.ToInt32(chng2s);
                ChangePeriodsSelectBox.SelectedIndex = chng1i - 1;
                ChangePeriodsSelectBox2.SelectedIndex = chng2i - 1;
            }
            else
                changesCheckBox.Checked = false;
            TryFireChangesChangedEvent();
            string key = ini2.ReadValue(fileInputsSec + secSuffix, "INDLVL", "1");
            // Any INDLVL value other than "1" means household level.
            FileLevel = key == "1" ? 1 : 2;
            TryFireLevelChangedEvent();
            _isLoading = false;
            LoadVarsIntoVarGrid();
            return true;
        }
        #endregion

        #region Control
        private void FileListSizeChanged(object sender, EventArgs e)
        {
            AdjustLabelPosition();
        }

        /// <summary>
        /// Centres the hint label in the grid through UControls.
        /// </summary>
        private void AdjustLabelPosition()
        {
            var lbl = FileListHintLabel;
            UControls.CenterControlInParent(lbl);
            // Keeps the hint at least 24 pixels from the top when the grid is too short to centre
            // it with that margin.
            if ((lbl.Parent.Height - lbl.Height) / 2 < 24)
                lbl.Top = 24;
        }
        # endregion

        #region File list grid
        private void FileListColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            try
            {
                // Only a Dataset column resize re-renders the path text to fit the new width. Any
                // exception here is ignored.
                if (e.Column.Index == _datasetColumn.Index)
                {
                    for (int i = 0; i < _dc.Count; i++)
                    {
                        string text = _dc.GetItemText(i, _datasetColumn.Width,fileList);
                        fileList[_datasetColumn.Index, i].Value = text;
                    }
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// A click outside any row, on a header or empty area, commits a pending label edit.
        /// </summary>
        private void FileListMouseDown(object sender, MouseEventArgs e)
        {
            // HitTest gives RowIndex -1 for column headers and for the empty area below the rows.
            DataGridView.HitTestInfo info = fileList.HitTest(e.X, e.Y);
            if (info.RowIndex != -1)
                return;
            if (!fileList.IsCurrentCellInEditMode)
                return;
            fileList.EndEdit();
        }

        /// <summary>
        /// The grid's own row removal is cancelled because DcAfterDeleteItem already removes the
        /// row. Letting both run would delete two rows.
        /// </summary>
        private void FileListUserDeletingRow(object sender,DataGridViewRowCancelEventArgs e)
        {
            RemoveItem(e.Row.Index);
            e.Cancel = true;
        }

        private void FileListDragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Dropped web links are read from the Unicode text format, not the file-drop list.
                if (e.Data.GetDataPresent("UniformResourceLocator"))
                {
                    // The address text goes to TryAddFile like a local path. Post then skips the
                    // disk checks for it.
                    string newFile = (string)e.Data.GetData(DataFormats.UnicodeText);
                    TryAddFile(newFile);
                }
                else
                {
                    var fileDroppedList = (Array)e.Data.GetData(DataFormats.FileDrop);
                    if (fileDroppedList != null)
                        foreach (string newFile in fileDroppedList)
                            if (CanAddMoreFiles())
                                TryAddFile(newFile);
                            else
                            {
                                MessageBox.Show("Can't add more files");
                                break;
                            }
                }

                // to bring cursor to last file in list
                int r = fileList.RowCount - 1;
                PositionCursorTo(r, _datasetColumn.Index);
            }
            catch (Exception ex)
            {
                // Errors are only traced, so the list stays as it was after the last successful
                // add.
                Trace.WriteLine("Error in DragDrop function: " + ex.Message);
            }
        }

        private void PositionCursorTo(int r, int c)
        {
            // Ignores a negative row or column, as happens when the list is empty.
            if (r>=0 && c >= 0)
            fileList.CurrentCell = fileList[c, r];
        }

        private void FileListDragEnter(object sender, DragEventArgs e)
        {
			bool dropAllowed = e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent("UniformResourceLocator");
            // Copy is offered for file drops and web links. Anything else is refused.
            e.Effect = dropAllowed ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void FileListCurrentCellChanged(object sender, EventArgs e)
        {
            if (fileList.CurrentRow != null)
            {
                btnBrowse.Enabled = true;
                RemoveButton.Enabled = true;
                int r = fileList.CurrentRow.Index;
                // Selecting a row switches the variables grid to that dataset.
                CurrentDatasetIndex = r;
                // The status bar shows the container's description of the selected file.
                SetStatusBarText(_dc.FileDescription(r));
            }
            else
            {
                btnBrowse.Enabled = false;
                RemoveButton.Enabled = false;
                SetStatusBarText("");
            }
            // ContainerManager is notified on every current-cell change, including when no row is
            // current.
            ContainerManager.CurrentContainerIsChanged();
        }

        private void FileListCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != _datasetColumn.Index)
                return;
            btnBrowse.PerformClick();
        }

        private void FileListCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " CellValidating");
            int c = e.ColumnIndex;
            int r = e.RowIndex;
            object v = e.FormattedValue;
                // Validating passes the formatted value, which is the text being committed.
                Valing(r, c, v);
        }

        private void FileListCellValidated(object sender, DataGridViewCellEventArgs e)
        {
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " CellValidated");
            int r = e.RowIndex;
            int c = e.ColumnIndex;
            Valed(r,c);
        }

        private void FileListCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " CellEndEdit");
            int r = e.RowIndex;
            int c = e.ColumnIndex;
            // EndEdit passes the value stored in the cell, so Valing runs again after the edit
            // completes.
            object v = fileList[c, r].Value;
            Valing(r, c, v);
        }

		private void Valing(int r, int c, object v)
		{
            Trace.Write(DateTime.Now.ToLongTimeString() + " Valing ");
            // Restores the row's default background before the label check.
            fileList.Rows[r].DefaultCellStyle.BackColor = SystemColors.Window;
            if (c != _labelColumn.Index)
            {
                Trace.WriteLine("");
                return;
            }
            // The value is trimmed, so a label made only of spaces counts as blank.
            string nv = OurValue(v);
			string ipl = TEXT.GetInterface(IniSection, "const_labelprompt");
		    string label;
            // A blank label, or one still showing the prompt text, is replaced by the default
            // numbered label for its row.
            if (nv == "" || nv == ipl)
            {
                label = ImputeLabelForRowR(r);
                Trace.WriteLine(nv + "-->" + label);
                _dc.SetItemLabel(r, label);
                nv = label;
            }
            else
                Trace.WriteLine("");
            IVelnotroFile d = _dc[r];
            // Stores a typed label only when it differs from the container's current label.
            if (d != null && nv != d.Label)
                _dc.SetItemLabel(r, nv);
        }

        private void Valed(int r, int c)
        {
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " Valed");
            // Writes the label cell's trimmed value to the container. The blank-label rule in
            // Valing does not apply here.
            if (c != _labelColumn.Index)
                return;
            // Commits the label only while the cell is still in edit mode.
            if (!fileList.IsCurrentCellInEditMode)
                return;
            DataGridViewCell cell = fileList[c, r];
            string k = OurValue(cell.Value);
            _dc.SetItemLabel(r, k);
        }
        #endregion

        #region File List Side Effects

        private void ChangesReactToFilesChange()
        {
            // With changes allowed, the checkbox can be used only with two or more files. Falling
            // below two files also unchecks it.
            if (AllowChanges)
            {
                if (FilesCount > 1)
                    changesCheckBox.Enabled = true;
                else
                {
                    changesCheckBox.Enabled = false;
                    changesCheckBox.Checked = false;
                }
            }
            // With exactly two files and _dc.LastFileOperation set, the period comparison is
            // switched on.
            if (FilesCount == 2 && _dc.LastFileOperation)
                ForceChangesOn();
        }

        private void ForceChangesOn()
        {
            // A project being loaded keeps its own saved changes setting.
            if (AllowChanges && !_isLoading)
                changesCheckBox.Checked = true;
        }

        private void LabelsReactToFilesChange()
        {
            // The hint reappears whenever the list becomes empty.
            if (FilesCount == 0)
                ShowInitialHints();
            else
                FileListHintLabel.Visible = false;
        }

        #endregion

        #region Variables Grid

        private void GenerateNewVar()
        {
            // Adds a variable to the dataset at _currentDatasetIndex through the current module.
            // On success, the grid is reloaded for the selected row and SomethingChanged is
            // raised.
            IModuleExt ModuleWW = ModulesDispatcher.GetCurrentModule();
            bool success = FileListHelper.AddVariable(ModuleWW, _dc, _currentDatasetIndex);
            if (!success)
                return;
            DisplayVariablesOfSelectedFile();
            TryFireSomethingChanged();
        }

        private void LocalizeContextMenu()
        {
            // Items without a Name are skipped. Each other item takes its text from the
            // FILELIST_MENU section, keyed by its Name.
            foreach (
                MenuItem mi in ContextMenu.MenuItems)
            {
                string s = mi.Name;
                if (String.IsNullOrEmpty(s))
                    continue;
                string newText = TEXT.GetInterface("FILELIST_MENU", s);
                mi.Text = newText;
            }
        }

        private void CreateContextMenu()
        {
            // Builds a fresh menu on each call. The Name values are the keys that
            // ContextMenu_Popup uses to find items.
            ContextMenu = new ContextMenu();
            MenuItem mi = ContextMenu.MenuItems.Add("Add file...", AddButtonClick);
            mi.Name = "ADDFILE";
            mi = ContextMenu.MenuItems.Add("Add web file...", AddWebFileClick);
            mi.Name = "ADDWEBFILE";
            mi = ContextMenu.MenuItems.Add("Remove file from list", RemoveButtonClick);
            mi.Name = "RMVFILE";
            mi = ContextMenu.MenuItems.Add("Open containing folder...", OpenContainingFolderClick);
            mi.Name = "OPENFOLDER";
            LocalizeContextMenu();
            ContextMenu.Popup += this.ContextMenu_Popup;
        }

		void ContextMenu_Popup(object sender, EventArgs e)
        {
            // Add items follow CanAddMoreFiles. Open-folder is enabled only when the current entry
            // is an existing local file.
            ContextMenu.MenuItems["ADDFILE"].Enabled = CanAddMoreFiles();
            ContextMenu.MenuItems["ADDWEBFILE"].Enabled = CanAddMoreFiles();
            if (FilesCount > 0)
            {
                var currentfile = _dc[CurrentDatasetIndex].UserVisibleFN;
                ContextMenu.MenuItems["OPENFOLDER"].Enabled = System.IO.File.Exists(currentfile);
            }
            else
            {
                // With no files, Remove and Open folder are disabled. With files, the items keep
                // the enabled state they were created with, apart from the existence check on Open
                // folder.
                ContextMenu.MenuItems["RMVFILE"].Enabled = false;
                ContextMenu.MenuItems["OPENFOLDER"].Enabled = false;
            }
        }

        #endregion

        #region Vars Grid Side Effects

		private void ButtonsReactToFilesChange()
		{
			// Add follows CanAddMoreFiles. Remove and Browse need both a file and a current row.
			AddButton.Enabled = CanAddMoreFiles();
			// The context menu is rebuilt on every file count change and relocalized each time.
			CreateContextMenu();
			if (fileList.CurrentRow != null)
			{
				bool filesContained = FilesCount > 0;
				bool cellSelected = fileList.CurrentRow.Index >= 0;
				bool anyFileSelected = filesContained && cellSelected;
				RemoveButton.Enabled = anyFileSelected;
				btnBrowse.Enabled = anyFileSelected;
			}
			else
			{
				RemoveButton.Enabled = false;
				btnBrowse.Enabled = false;
			}
		}

        /// <summary>
        /// Null becomes an empty string. Other values are trimmed.
        /// </summary>
        private string OurValue(object value)
        {
            if (value == null)
                return string.Empty;
            
            string result = value.ToString();
            return result.Trim();
        }

        private void UpdateVariablesPageTitle()
        {
            if (VariablesPage == null)
                return;

            // The title has the form "word | label", where word is the localized text. With no
            // files or no current row, only the word is shown.
            string varsGridTabTitle = TEXT.GetInterface(IniSection, "const_variables");
            if ((_dc != null) && (_dc.Count > 0))
            {
                var r = CurrentRow();
                if (r >= 0)
                {
                    string fileLabel = _dc[r].Label;
                    varsGridTabTitle = string.Format("{0} | {1}", varsGridTabTitle, fileLabel);
                }
            }
            VariablesPage.Text = varsGridTabTitle;

        }

        private void UpdateDatasetsPageTitle()
        {
            // For example, CollectionId "B" adds ": B" after the localized tab text. An empty id
            // leaves the text unchanged.
            string datasetTabText = TEXT.GetInterface(IniSection, "tabPage1");
            string title = String.IsNullOrEmpty(CollectionId) ? datasetTabText : datasetTabText + ": " + CollectionId;
            tabPage1.Text = title;
        }

        private void DisplayVariablesOfSelectedFile()
        {
            int r = CurrentRow();
            // -1 means no dataset is selected and clears the variables grid.
            CurrentDatasetIndex = r >= 0 ? r : -1;

        }

        public void LoadVarsIntoVarGrid()
        {
            // Skipped during project loading. The page title is still refreshed.
            if (!_isLoading)
            {
                // Asks the variables grid to show the dataset at CurrentDatasetIndex.
                Trace.WriteLine("Loading variables " + CurrentDatasetIndex);
				fileVariablesGrid.LoadVarsIntoVarGrid(this.CurrentDatasetIndex);
            }
            UpdateVariablesPageTitle();
        }
        #endregion

        #region One-Purpose Functions

        private bool CanAddMoreFiles()
        {
            // The first file is always allowed. Further files only when the module allows multiple
            // files.
            bool result = FilesCount == 0 | AllowMultipleFiles;
            return result;
        }

        private bool Post(string fileName, string label, string projectIniFileName)
        {
            // Forwards an empty program string.
            return Post(fileName, label, projectIniFileName, string.Empty);
        }

        /// <summary>
        /// Adds one dataset and reports success. A local path that does not exist is retried in the
        /// project file's folder. The enclosing form is disabled while the worker loads the file.
        /// Returns false when more files are not allowed, the file is missing, or the worker
        /// returns no file.
        /// </summary>
        private bool Post(string fileName, string label, string projectIniFileName, string generatedVariablesProgram)
        {
            if (!CanAddMoreFiles())
                return false;
            // Web files skip the existence checks. Only local paths are probed on disk.
            if (!fileName.IsWebFile())
            {
                // A stale path from a moved project is looked up beside the project file. For
                // example, project C:\p\proj.ini and missing D:\old\a.dta become C:\p\a.dta.
                if (!string.IsNullOrEmpty(projectIniFileName))
                {
                    string path = Path.GetDirectoryName(projectIniFileName);
                    if (!File.Exists(fileName))
                    {
                        fileName = string.Format("{0}{1}{2}", path, Path.DirectorySeparatorChar, Path.GetFileName(fileName));
                    }
                }
                if (!File.Exists(fileName))
                    return false;
            }
			// Requires the control to sit inside a Form. The loop climbs Parent until it reaches
			// one.
			Control control = this.Parent;
            while (!control.GetType().IsSubclassOf(typeof(Form)))
                control = control.Parent;
			// The form's previous Enabled state is restored in finally, so a form that was already
			// disabled stays disabled after a failed load.
			bool savedEnabled = control.Enabled;
			try
			{
                Cursor = Cursors.WaitCursor;
				control.Enabled = false;

                // The worker receives the module tag, the shared progress display and the
                // collection id.
                var worker = new FileWorker(_pModuleTag, _progressDisplay,_dc.CollectionID);
			    // FilesCount is passed as the position the new file will take, which is the last
			    // index.
			    _newVelnotroFile = worker.Addddd(fileName, label, FilesCount);


				_newFileCreatedFlag = _newVelnotroFile != null;
                if (_newFileCreatedFlag)
                {
                    // Generated-variable program lines are tab-separated. They are applied before
                    // _dc.Add, so the ItemAdded handlers already see the created variables.
                    if (generatedVariablesProgram != null)
                    {
                        _newVelnotroFile.GenerateVariablesProgram.AddRange(new List<string>(generatedVariablesProgram.Split('\t')));
                        _newVelnotroFile.CreateVars();
                    }
					// The container's ItemAdded and CountChanged handlers then create the grid row
					// and combo items.
					_dc.Add(_newVelnotroFile);
                    // Open multi-dataset statistics windows are closed after each successful add.
                    MultiDatasetVariableStatistics.CloseStatWindows();
                }
                else if (worker.X == null || worker.X.GetType() != typeof (SPSSFileLockedException))
                {
                    string s = TEXT.GetInterface(IniSection, "LoadingError");
                    string message = string.Format(s, fileName);

                    // While a project is loading, errors go to the module's message list instead
                    // of a modal box, so a batch load is not interrupted per file.
                    if (_isLoading)
                    {
                        var module = ModulesDispatcher.GetModuleInstanceByTagP(_pModuleTag);
                        module.AddMessage(message, VelnotroColorItem.Error);
                    }
                    else
                    {
                        var title = TEXT.GetInterface("OPTIONS_FORM", "word_error");
                        if (worker.X != null)
                            message += "\r\n" + worker.X.Message;
                        MessageBox.Show(message, title,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // Runs whether or not the file was created.
                _dc.RefreshVariablesInControls();
			}
			finally
			{
				control.Enabled = savedEnabled;
				Cursor = Cursors.Default;
			}
			// Checked after finally so the form is re-enabled and the cursor reset before
			// returning.
			if (!_newFileCreatedFlag)
				return false;
			string messageBase = TEXT.GetInterface(IniSection, "const_addedfile");
			// The status message is the localized prefix followed directly by the path.
			string message2 = messageBase + fileName;
			SetStatusBarText(message2);
			return true;
		}

		private void TryAddFile(string newFile)
        { 
			// A file already in the list is not added again. The cursor moves to its existing row
			// instead.
			if (!_dc.IsNotInTheListYet(newFile))
			{
				// For a duplicate, GetDatasetIndex finds its row, and the cursor moves to that
				// row's Dataset cell.
				var i = _dc.GetDatasetIndex(newFile);
				PositionCursorTo(i, this._datasetColumn.Index);
				return;
			}

			// Local files must pass the container's acceptability check. Web files skip it.
			if (!newFile.IsWebFile() && !_dc.IsAcceptableFile(newFile))
				return;

            // FileChecker is optional. When it is set, it can veto the file.
            if (FileChecker != null && !FileChecker.MayAddFile(newFile))
				return;
            // The default label numbers the new row from one. With two files present it is the
            // label root plus "3".
            string label = ImputeLabelForRowR(FilesCount);
            if (Post(newFile, label, string.Empty))
            {
                // Opens the new row's label for editing only after a successful add.
                GoEditLastLabel();
            }
        }

        /// <summary>
        /// Null by default, which means TryAddFile makes no extra check.
        /// </summary>
        public IFileChecker FileChecker { get; set; }

        /// <summary>
        /// Row r gets the label root followed by r + 1. For example, row 0 gets root plus "1".
        /// </summary>
        private static string ImputeLabelForRowR(int r)
        {
            string empty = TEXT.GetInterface(IniSection, "const_defaultlabelroot");
            string appendix = (r + 1).ToString();
            string label = empty + appendix;
            return label;
        }

        private void GoEditLastLabel()
        {
            // Focuses the grid and opens the last row's label cell for editing with its text
            // selected.
            if (fileList.RowCount <= 0)
                return;
            fileList.Focus();
            int c = _labelColumn.Index;
            int r = fileList.RowCount - 1;
            fileList.CurrentCell = fileList[c, r];
            fileList.BeginEdit(true);
        }

        /// <summary>
        /// Callers must pass an index in 0..FilesCount-1. Anything else, including -1 when no row
        /// is current, throws. Row and combo cleanup happens in DcAfterDeleteItem.
        /// </summary>
        private void RemoveItem(int index)
        {
            if (index >= FilesCount | index < 0)
            {
                string s = string.Format("Invalid index {0} in FileList.RemoveItem() out of range", index);
                throw new Exception(s);
            }
            // DcAfterDeleteItem, subscribed in SetupDC, then removes the grid row and the combo
            // items.
            _dc.RemoveAt(index);
        }

        private void RemoveAllFiles()
        {
            // A label edit in progress is cancelled first so it is not committed into a row that
            // is being removed.
            DataGridViewCell c = fileList.CurrentCell;
            if ((c != null) && c.IsInEditMode)
                fileList.CancelEdit();
            // Always removes index 0, because each removal shifts the remaining files down by one.
            while (FilesCount > 0)
                RemoveItem(0);
        }

        #endregion

        #region Level Handlers
        private void RadioButton1CheckedChanged(object sender, EventArgs e)
        {
            if (!AllowLevels)
                return;
            // Ignore the CheckedChanged raised by TryFireLevelChangedEvent itself.
            if (_settingLevelFlag)
                return;
            // Writes level 1 when the user picks this button.
            FileLevel = 1;
        }

        private void RadioButton2CheckedChanged(object sender, EventArgs e)
        {
            if (!AllowLevels)
                return;
            if (_settingLevelFlag)
                return;
            // Writes level 2 under the same guards as RadioButton1CheckedChanged.
            FileLevel = 2;
        }

        #endregion

        #region Changes Handlers



        private void CheckBox1CheckedChanged(object sender, EventArgs e)
        {
            // Showing the boxes raises VisibleChanged, which lets the combo handlers preselect
            // files 0 and 1 before ChangesChanged fires.
            ChangePeriodsSelectBox.Visible = changesCheckBox.Checked;
            ChangePeriodsSelectBox2.Visible = changesCheckBox.Checked;
            SomeChangesOptionsChanged(sender, e);
        }

        private void SomeChangesOptionsChanged(object sender, EventArgs e)
        {
            TryFireChangesChangedEvent();
        }

        /// <summary>
        /// Defaults the first period to file 0 once the box becomes usable with nothing selected.
        /// It is wired to both EnabledChanged and VisibleChanged.
        /// </summary>
        private void ComboBox1EnabledChanged(object sender, EventArgs e)
        {
            ComboBox cb = ChangePeriodsSelectBox;
            if (!cb.Enabled || !cb.Visible || cb.SelectedIndex != -1)
                return;
            if (cb.Items.Count <= 0)
                return;
            cb.SelectedIndex = 0;
        }

        /// <summary>
        /// Defaults the second period to file 1, only when at least two files exist, so the pair
        /// starts out different.
        /// </summary>
        private void ComboBox2EnabledChanged(object sender, EventArgs e)
        {
            ComboBox cb = ChangePeriodsSelectBox2;
            if (!cb.Enabled || !cb.Visible || cb.SelectedIndex != -1)
                return;
            if (cb.Items.Count <= 1)
                return;
            cb.SelectedIndex = 1;
        }
        #endregion

        #region Hints
        private void GenericMouseEnter(object sender, EventArgs e)
        {
            // Maps the sender to a hint key. An unrecognized sender clears the status text.
            string hintId = string.Empty;
            if (sender == AddButton)
                hintId = "HINT_AddButton";
            if (sender == RemoveButton)
                hintId = "HINT_RemoveButton";
			
            if (sender == radioButton1)
				hintId = "HINT_radioButton1";
			
            if (sender == radioButton2)
				hintId = "HINT_radioButton2";
			
            if (sender == btnBrowse)
				hintId = "HINT_btnBrowse";
			
            if (sender == changesCheckBox)
				hintId = "HINT_checkBox1";
			
            string message = string.Empty;
			if (hintId != string.Empty)
				message = TEXT.GetInterface(IniSection, hintId);
            SetStatusBarText(message);
        }

        private void ButtonGotFocus(object sender, System.EventArgs e)
        {
            // Keyboard focus shows the same hint as hovering.
            GenericMouseEnter(sender, e);
        }

        private void GenericMouseLeave(object sender, EventArgs e)
        {
			// Also wired to the control's own Leave event.
			SetStatusBarText(string.Empty);
		}

		#endregion

		#endregion

		#region Var Grid Handlers

		private void FileVariablesGrid1VariableDoubleClicked(object sender, DataGridViewCellEventArgs e)
		{
		}

		#region Full/Short Path to Datasets

		/// <summary>
		/// Switching between full and short paths rebuilds every grid row.
		/// </summary>
		public bool ShowFullPaths
		{
			get
			{
				return _dc.ShowFullPaths;
			}
			set
			{
				_dc.ShowFullPaths = value;
				RefreshFilesListGridContent();
			}
		}

		private void RefreshFilesListGridContent()
		{
			int columnWidth = _datasetColumn.Width;
			// The grid is rebuilt from _dc so row indexes match container indexes again.
			this.fileList.Rows.Clear();
			for (int i = 0; i <FilesCount; i++)
			{
				string label = _dc[i].Label;
				string itemText = _dc.GetItemText(i, columnWidth, fileList);
				int rowIndex = fileList.Rows.Add(label, itemText);
				// Row headers get one-based numbers. For example, row 0 shows "1".
				fileList.Rows[rowIndex].HeaderCell.Value = (rowIndex + 1).ToString();
			}
		}

		#endregion
		#endregion

		#region FileList


		private void FileListLeave(object sender, EventArgs e)
		{
			Trace.WriteLine("---LEAVE---");
		}
		#region var grid
		private void fileVariablesGrid_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && !e.Alt && !e.Shift)
			{
				switch (e.KeyCode)
				{
					case Keys.I:
						string s = fileVariablesGrid.SelectedVar;
						if (s != null && _dc.IsCommonVar(s))
						{
							ShowVariableStats(s);
						}
						// The key press is consumed even when no statistics are shown.
						e.SuppressKeyPress = true;
						e.Handled = true;
						break;
				}
			}
		}
		#endregion
		#endregion

		#region Designer

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button RemoveButton;
        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.ComboBox ChangePeriodsSelectBox2;
        private System.Windows.Forms.ComboBox ChangePeriodsSelectBox;
        private System.Windows.Forms.CheckBox changesCheckBox;
        private System.Windows.Forms.Panel LevelsPanel;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label FileListHintLabel;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage VariablesPage;
        private System.Windows.Forms.DataGridView fileList;
        private System.Windows.Forms.ContextMenuStrip popupEncoding;
        private System.Windows.Forms.ToolStripMenuItem aToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vToolStripMenuItem;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ErrorProvider changesErrorProvider;
        /// <summary>
        /// Variables grid on the Variables tab. It is connected to the container in
        /// SetUpFileListControl.
        /// </summary>
        private FileVariablesGridMenu fileVariablesGrid;

		/// <summary>
		/// components owns the error provider and the encoding popup menu, so both are disposed
		/// here.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Datasets tab holds the levels panel at the top, the grid and buttons in the middle,
        /// and the changes panel at the bottom. Both period boxes are drop-down lists.
        /// SelectedIndexChanged and TextChanged on each box run SomeChangesOptionsChanged, and
        /// EnabledChanged and VisibleChanged run the default-selection handlers. The grid disallows
        /// user-added rows, so its rows come only from code.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.ChangePeriodsSelectBox2 = new System.Windows.Forms.ComboBox();
			this.changesCheckBox = new System.Windows.Forms.CheckBox();
			this.ChangePeriodsSelectBox = new System.Windows.Forms.ComboBox();
			this.RemoveButton = new System.Windows.Forms.Button();
			this.AddButton = new System.Windows.Forms.Button();
			this.LevelsPanel = new System.Windows.Forms.Panel();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.panel3 = new System.Windows.Forms.Panel();
			this.FileListHintLabel = new System.Windows.Forms.Label();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.fileList = new System.Windows.Forms.DataGridView();
			this.panel4 = new System.Windows.Forms.Panel();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.VariablesPage = new System.Windows.Forms.TabPage();
			this.fileVariablesGrid = new VelnoTro.Lib.FileControls.FileVariablesGridMenu();
			this.popupEncoding = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.aToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.vToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.changesErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.panel1.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.LevelsPanel.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.panel3.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fileList)).BeginInit();
			this.panel4.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.VariablesPage.SuspendLayout();
			this.popupEncoding.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.changesErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.tableLayoutPanel3);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(3, 281);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(522, 28);
			this.panel1.TabIndex = 13;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel3.ColumnCount = 4;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 89F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 103F));
			this.tableLayoutPanel3.Controls.Add(this.ChangePeriodsSelectBox2, 3, 0);
			this.tableLayoutPanel3.Controls.Add(this.changesCheckBox, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.ChangePeriodsSelectBox, 2, 0);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 1;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(522, 28);
			this.tableLayoutPanel3.TabIndex = 23;
			// 
			// ChangePeriodsSelectBox2
			// 
			this.ChangePeriodsSelectBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ChangePeriodsSelectBox2.FormattingEnabled = true;
			this.ChangePeriodsSelectBox2.Location = new System.Drawing.Point(422, 3);
			this.ChangePeriodsSelectBox2.Margin = new System.Windows.Forms.Padding(3, 3, 16, 3);
			this.ChangePeriodsSelectBox2.Name = "comboBox2";
			this.ChangePeriodsSelectBox2.Size = new System.Drawing.Size(80, 21);
			this.ChangePeriodsSelectBox2.TabIndex = 10;
			this.ChangePeriodsSelectBox2.SelectedIndexChanged += new System.EventHandler(this.SomeChangesOptionsChanged);
			this.ChangePeriodsSelectBox2.EnabledChanged += new System.EventHandler(this.ComboBox2EnabledChanged);
			this.ChangePeriodsSelectBox2.TextChanged += new System.EventHandler(this.SomeChangesOptionsChanged);
			this.ChangePeriodsSelectBox2.VisibleChanged += new System.EventHandler(this.ComboBox2EnabledChanged);
			// 
			// changesCheckBox
			// 
			this.changesCheckBox.AutoSize = true;
			this.changesCheckBox.Location = new System.Drawing.Point(123, 3);
			this.changesCheckBox.Name = "checkBox1";
			this.changesCheckBox.Size = new System.Drawing.Size(178, 17);
			this.changesCheckBox.TabIndex = 7;
			this.changesCheckBox.Text = "Show changes between periods";
			this.changesCheckBox.UseVisualStyleBackColor = true;
			this.changesCheckBox.CheckedChanged += new System.EventHandler(this.CheckBox1CheckedChanged);
			this.changesCheckBox.MouseEnter += new System.EventHandler(this.GenericMouseEnter);
			this.changesCheckBox.MouseLeave += new System.EventHandler(this.GenericMouseLeave);
			// 
			// ChangePeriodsSelectBox
			// 
			this.ChangePeriodsSelectBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ChangePeriodsSelectBox.FormattingEnabled = true;
			this.ChangePeriodsSelectBox.Location = new System.Drawing.Point(333, 3);
			this.ChangePeriodsSelectBox.Name = "comboBox1";
			this.ChangePeriodsSelectBox.Size = new System.Drawing.Size(80, 21);
			this.ChangePeriodsSelectBox.TabIndex = 8;
			this.ChangePeriodsSelectBox.SelectedIndexChanged += new System.EventHandler(this.SomeChangesOptionsChanged);
			this.ChangePeriodsSelectBox.EnabledChanged += new System.EventHandler(this.ComboBox1EnabledChanged);
			this.ChangePeriodsSelectBox.TextChanged += new System.EventHandler(this.SomeChangesOptionsChanged);
			this.ChangePeriodsSelectBox.VisibleChanged += new System.EventHandler(this.ComboBox1EnabledChanged);
			// 
			// RemoveButton
			// 
			this.RemoveButton.Location = new System.Drawing.Point(4, 34);
			this.RemoveButton.Name = "RemoveButton";
			this.RemoveButton.Size = new System.Drawing.Size(96, 25);
			this.RemoveButton.TabIndex = 14;
			this.RemoveButton.Text = "Remove";
			this.RemoveButton.UseVisualStyleBackColor = true;
			this.RemoveButton.Click += new System.EventHandler(this.RemoveButtonClick);
			this.RemoveButton.GotFocus += new System.EventHandler(this.ButtonGotFocus);
			this.RemoveButton.MouseEnter += new System.EventHandler(this.GenericMouseEnter);
			this.RemoveButton.MouseLeave += new System.EventHandler(this.GenericMouseLeave);
			// 
			// AddButton
			// 
			this.AddButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.AddButton.Location = new System.Drawing.Point(5, 3);
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(95, 25);
			this.AddButton.TabIndex = 13;
			this.AddButton.Text = "Add...";
			this.AddButton.UseVisualStyleBackColor = true;
			this.AddButton.Click += new System.EventHandler(this.AddButtonClick);
			this.AddButton.GotFocus += new System.EventHandler(this.ButtonGotFocus);
			this.AddButton.MouseEnter += new System.EventHandler(this.GenericMouseEnter);
			this.AddButton.MouseLeave += new System.EventHandler(this.GenericMouseLeave);
			// 
			// LevelsPanel
			// 
			this.LevelsPanel.Controls.Add(this.tableLayoutPanel4);
			this.LevelsPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.LevelsPanel.Location = new System.Drawing.Point(3, 3);
			this.LevelsPanel.Name = "LevelsPanel";
			this.LevelsPanel.Size = new System.Drawing.Size(522, 28);
			this.LevelsPanel.TabIndex = 16;
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel4.ColumnCount = 3;
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel4.Controls.Add(this.radioButton2, 2, 0);
			this.tableLayoutPanel4.Controls.Add(this.radioButton1, 1, 0);
			this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 1;
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel4.Size = new System.Drawing.Size(522, 28);
			this.tableLayoutPanel4.TabIndex = 23;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radioButton2.Location = new System.Drawing.Point(324, 3);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(195, 22);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = "Household Level";
			this.radioButton2.UseVisualStyleBackColor = true;
			this.radioButton2.CheckedChanged += new System.EventHandler(this.RadioButton2CheckedChanged);
			this.radioButton2.MouseEnter += new System.EventHandler(this.GenericMouseEnter);
			this.radioButton2.MouseLeave += new System.EventHandler(this.GenericMouseLeave);
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = true;
			this.radioButton1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radioButton1.Location = new System.Drawing.Point(123, 3);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(195, 22);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "Individual Level";
			this.radioButton1.UseVisualStyleBackColor = true;
			this.radioButton1.CheckedChanged += new System.EventHandler(this.RadioButton1CheckedChanged);
			this.radioButton1.MouseEnter += new System.EventHandler(this.GenericMouseEnter);
			this.radioButton1.MouseLeave += new System.EventHandler(this.GenericMouseLeave);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.FileListHintLabel);
			this.panel3.Controls.Add(this.tableLayoutPanel5);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(3, 31);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(522, 250);
			this.panel3.TabIndex = 18;
			// 
			// FileListHintLabel
			// 
			this.FileListHintLabel.AutoSize = true;
			this.FileListHintLabel.BackColor = System.Drawing.Color.Transparent;
			this.FileListHintLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FileListHintLabel.ForeColor = System.Drawing.Color.DarkGray;
			this.FileListHintLabel.Location = new System.Drawing.Point(164, 100);
			this.FileListHintLabel.Name = "FileListHintLabel";
			this.FileListHintLabel.Size = new System.Drawing.Size(311, 20);
			this.FileListHintLabel.TabIndex = 20;
			this.FileListHintLabel.Text = "1. Add Stata or SPSS dataset(s) here";
			// 
			// tableLayoutPanel5
			// 
			this.tableLayoutPanel5.ColumnCount = 2;
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel5.Controls.Add(this.fileList, 1, 0);
			this.tableLayoutPanel5.Controls.Add(this.panel4, 0, 0);
			this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			this.tableLayoutPanel5.RowCount = 1;
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel5.Size = new System.Drawing.Size(522, 250);
			this.tableLayoutPanel5.TabIndex = 23;
			// 
			// fileList
			// 
			this.fileList.AllowDrop = true;
			this.fileList.AllowUserToAddRows = false;
			this.fileList.AllowUserToResizeRows = false;
			this.fileList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.fileList.BackgroundColor = System.Drawing.SystemColors.Window;
			this.fileList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.fileList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.fileList.Location = new System.Drawing.Point(113, 3);
			this.fileList.MultiSelect = false;
			this.fileList.Name = "fileList";
			this.fileList.RowHeadersVisible = false;
			this.fileList.RowHeadersWidth = 21;
			this.fileList.Size = new System.Drawing.Size(406, 244);
			this.fileList.TabIndex = 21;
			this.fileList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.FileListCellDoubleClick);
			this.fileList.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.FileListCellEndEdit);
			this.fileList.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.FileListCellValidated);
			this.fileList.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.FileListCellValidating);
			this.fileList.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.FileListColumnWidthChanged);
			this.fileList.CurrentCellChanged += new System.EventHandler(this.FileListCurrentCellChanged);
			this.fileList.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.FileListUserDeletingRow);
			this.fileList.SizeChanged += new System.EventHandler(this.FileListSizeChanged);
			this.fileList.DragDrop += new System.Windows.Forms.DragEventHandler(this.FileListDragDrop);
			this.fileList.DragEnter += new System.Windows.Forms.DragEventHandler(this.FileListDragEnter);
			this.fileList.Leave += new System.EventHandler(this.FileListLeave);
			this.fileList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FileListMouseDown);
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.Color.Transparent;
			this.panel4.Controls.Add(this.AddButton);
			this.panel4.Controls.Add(this.RemoveButton);
			this.panel4.Controls.Add(this.btnBrowse);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(3, 3);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(104, 244);
			this.panel4.TabIndex = 22;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(5, 65);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(94, 25);
			this.btnBrowse.TabIndex = 19;
			this.btnBrowse.Text = "Browse";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.BtnBrowseClick);
			this.btnBrowse.GotFocus += new System.EventHandler(this.ButtonGotFocus);
			this.btnBrowse.MouseEnter += new System.EventHandler(this.GenericMouseEnter);
			this.btnBrowse.MouseLeave += new System.EventHandler(this.GenericMouseLeave);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.VariablesPage);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(536, 338);
			this.tabControl1.TabIndex = 19;
			this.tabControl1.RightToLeftChanged += new System.EventHandler(this.TabControl1RightToLeftChanged);
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.TabControl1SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.panel3);
			this.tabPage1.Controls.Add(this.LevelsPanel);
			this.tabPage1.Controls.Add(this.panel1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(528, 312);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Datasets";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// VariablesPage
			// 
			this.VariablesPage.Controls.Add(this.fileVariablesGrid);
			this.VariablesPage.Location = new System.Drawing.Point(4, 22);
			this.VariablesPage.Name = "VariablesPage";
			this.VariablesPage.Padding = new System.Windows.Forms.Padding(3);
			this.VariablesPage.Size = new System.Drawing.Size(528, 312);
			this.VariablesPage.TabIndex = 1;
			this.VariablesPage.Text = "Variables";
			this.VariablesPage.UseVisualStyleBackColor = true;
			// 
			// fileVariablesGrid
			// 
			this.fileVariablesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fileVariablesGrid.GridFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fileVariablesGrid.Location = new System.Drawing.Point(3, 3);
			this.fileVariablesGrid.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.fileVariablesGrid.Name = "fileVariablesGrid";
			this.fileVariablesGrid.Size = new System.Drawing.Size(522, 306);
			this.fileVariablesGrid.TabIndex = 1;
			this.fileVariablesGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fileVariablesGrid_KeyDown);
			// 
			// popupEncoding
			// 
			this.popupEncoding.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aToolStripMenuItem,
            this.bToolStripMenuItem,
            this.vToolStripMenuItem});
			this.popupEncoding.Name = "contextMenuStrip1";
			this.popupEncoding.Size = new System.Drawing.Size(82, 70);
			// 
			// aToolStripMenuItem
			// 
			this.aToolStripMenuItem.Name = "aToolStripMenuItem";
			this.aToolStripMenuItem.Size = new System.Drawing.Size(81, 22);
			this.aToolStripMenuItem.Text = "a";
			// 
			// bToolStripMenuItem
			// 
			this.bToolStripMenuItem.Name = "bToolStripMenuItem";
			this.bToolStripMenuItem.Size = new System.Drawing.Size(81, 22);
			this.bToolStripMenuItem.Text = "b";
			// 
			// vToolStripMenuItem
			// 
			this.vToolStripMenuItem.Name = "vToolStripMenuItem";
			this.vToolStripMenuItem.Size = new System.Drawing.Size(81, 22);
			this.vToolStripMenuItem.Text = "v";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 100);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// changesErrorProvider
			// 
			this.changesErrorProvider.ContainerControl = this;
			// 
			// FileListControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MinimumSize = new System.Drawing.Size(300, 110);
			this.Name = "FileListControl";
			this.Size = new System.Drawing.Size(536, 338);
			this.Leave += new System.EventHandler(this.GenericMouseLeave);
			this.panel1.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.LevelsPanel.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.tableLayoutPanel5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fileList)).EndInit();
			this.panel4.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.VariablesPage.ResumeLayout(false);
			this.popupEncoding.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.changesErrorProvider)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        #region Progress & "Stop" button
        /// <summary>
        /// Progress callback handed to each StatsProcessor.
        /// </summary>
        private bool container_Progress(DSContainer.Core.Container container, int percent)
        {
            ProgressValue = percent;
            // DoEvents lets the Esc key reach mainForm_KeyDown while a long computation is
            // running.
            Application.DoEvents();
            // The stop request is consumed once. Returns false on the first progress call after
            // Esc, and true otherwise.
            if (_stopFlag)
            {
                _stopFlag = false;
                return false;
            }
            else
                return true;
        }
        private bool ProgressVisible
        {
            // Without a progress display the bar reads as hidden with value 0, and writes are
            // ignored.
            get { return _progressDisplay !=null && _progressDisplay.ProgressBar.Visible; }
            set {
                if (_progressDisplay != null)
                    _progressDisplay.ProgressBar.Visible = value; }
		}

        /// <summary>
        /// Writes go straight to the ProgressBar, whose Value setter rejects numbers outside its
        /// Minimum and Maximum.
        /// </summary>
        private int ProgressValue
        {
            get {
                return _progressDisplay !=null ? _progressDisplay.ProgressBar.Value : 0; }
            set { if (_progressDisplay != null)
                _progressDisplay.ProgressBar.Value = value; }
        }

        /// <summary>
        /// Subscribes this control's hotkeys to the main form's KeyDown.
        /// </summary>
        private void AttachEscHandler()
		{
		    IMainForm main = Configuration.MainFormReference;
		    // KeyPreview lets the main form see Esc and Insert before the focused child control.
		    // Requires Configuration.MainFormReference to be set, unlike BindProgressAndStatus,
		    // which tolerates null.
		    main.KeyPreview = true;
			main.KeyDown += mainForm_KeyDown;
		} 
        #endregion

		#region Hotkeys
        /// <summary>
        /// Set by Esc. It is cleared at the start of ShowVariableStats and when container_Progress
        /// consumes it.
        /// </summary>
        private bool _stopFlag;

        HotkeyManager _formKeys;

        /// <summary>
        /// Built on first use with the Esc and Insert bindings.
        /// </summary>
        HotkeyManager FormKeys
        {
            get
            {
                if (_formKeys == null)
                {
                    _formKeys = new HotkeyManager();
                    // Esc only raises _stopFlag. container_Progress acts on it at the next
                    // progress callback.
                    _formKeys.Add(Keys.Escape, () => { _stopFlag = true; });
                    // Insert adds a variable, just as a request from the variables grid does.
                    _formKeys.Add(Keys.Insert, () => { GenerateNewVar(); });
                }
                return _formKeys;
            }
        }

        /// <summary>
        /// Receives every key the main form previews, not only keys pressed inside this control.
        /// </summary>
        private void mainForm_KeyDown(object sender, KeyEventArgs e)
        {
            FormKeys.ProcessEvent(sender, e);
        }
        #endregion

        #region Methods for processing filter data and browser behaviour

        /// <summary>
        /// Returns the trimmed filter text when the module's filter checkbox input is "1", and an
        /// empty string otherwise.
        /// </summary>
        private string GetFilter() 
        {
			IInputControl filterControl = GetFilterControl();
            if (filterControl != null)
                return filterControl.StringValue.Trim();
        	return "";
        }

        private IInputControl GetFilterControl()
        {
            var filterIndicatorControl =
                InputsDispatcher.GetControlByTag(_pModuleTag, Configuration.FilterCheckBoxTag);
            if (filterIndicatorControl == null)
                return null;
            // The filter text is used only when the module's filter checkbox input reads "1".
            // Otherwise no filter is applied.
            if ("1" == filterIndicatorControl.StringValue)
            {
                var filterControl = InputsDispatcher.GetControlByTag(_pModuleTag, Configuration.FilterTextTag);
                return filterControl;
            }
            return null;
        }

        /// <summary>
        /// Applies a code page chosen in the data browser to the whole container.
        /// </summary>
        private void BrowserCodePageChanged(int newCodePage, DSContainer.Core.Container newContainer)
        {
			_dc.SetCodePageTo(newCodePage);
        }



		/// <summary>
		/// Recomputes every open multi-dataset window and every open single-file variable window,
		/// using the filter that GetFilter reads from the module's inputs.
		/// </summary>
		public void Filter_Change( string newFilter)
        {
            string currentFilter = GetFilter();

			foreach (string v in MultiDatasetVariableStatistics.OpenedVars)
            {
				ProcessMultiDSVarStatsDisplaying(v);
            }

            foreach (KeyValuePair < string, List <string>> kvp  in VariableStatistics.OpenedFileVars )
            {
                foreach (string fileVar in kvp.Value)
                {
                    // Open single-file statistics are keyed by file name. The index is looked up
                    // again for each variable.
                    IVelnotroFile fileInfo = _dc[_dc.GetDatasetIndex(kvp.Key)];
                    ProcessSingleVarStatsDisplaying(fileVar, fileInfo);
                }
                
            }

        }
	    #endregion

        #region Displaying statistics
		/// <summary>
		/// Computes and shows statistics for one variable, either across all files or for the
		/// single listed file.
		/// </summary>
		private void ShowVariableStats(string varName)
        {
            // A visible progress bar means a computation is already running, so a second one is
            // not started.
            if (ProgressVisible)
                return;
            // Clears any Esc pressed earlier so it cannot cancel this new computation.
            _stopFlag = false;

            // Any row count other than one, including zero, takes the multi-dataset path.
            if (fileList.Rows.Count != 1)
                ProcessMultiDSVarStatsDisplaying(varName);
            else
            {
                var r = CurrentRow();

                if (r < 0)
                    return;
                IVelnotroFile fileInfo = _dc[r];
                ProcessSingleVarStatsDisplaying(varName, fileInfo);
            }
            // Hidden once the chosen path returns, whether the computation finished or was stopped
            // through Esc.
            ProgressVisible = false;
        }


		/// <summary>
		/// Returns the error text from the calculation. The window opens only when statistics were
		/// produced, and the errors are passed to it.
		/// </summary>
		private string ProcessMultiDSVarStatsDisplaying(string varName)
		{
			string errors;
			StatsProcessor multiDSstats = new StatsProcessor(varName, GetFilter(), 
				container_Progress);
			
			DatasetVarStatInfo[] statistics = multiDSstats.CalculateMultidatasetStatistics(_dc, out errors);
			if (statistics != null)
				MultiDatasetVariableStatistics.ShowStatistics(this.FindForm(), varName, statistics, errors);
			return errors;
		}

        

        /// <summary>
        /// The statistics read both the visible file name and the shadow copy, and they are shown
        /// under the visible name.
        /// </summary>
        private string ProcessSingleVarStatsDisplaying(string varName, IVelnotroFile fileInfo) 
        {
            StatsProcessor stats = new StatsProcessor(varName, GetFilter(), 
                container_Progress);
			string errors;
			bool okToDoWithWholeDataset;
            var vInfo = stats.GetFilteredStats(fileInfo.UserVisibleFN, fileInfo.ShadowCopyFN, 
						out errors, out okToDoWithWholeDataset);
            if (vInfo != null)
                VariableStatistics.ShowStatistics(this.FindForm(), fileInfo.UserVisibleFN,
                    vInfo, errors);
            return errors;
        }
        #endregion


		/// <summary>
		/// The explicit IFileListControl.Enabled maps straight to Control.Enabled.
		/// </summary>
		bool IFileListControl.Enabled
		{
			get { return Enabled; } set { Enabled = value; }
		}
	}
}
