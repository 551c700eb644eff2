/*
 * Turns the module prototype's data-source tags into file selector controls, places them in the
 * first cell of the common layout panel, and wires their events into the module. Construction sets
 * the active module, then builds and positions the selectors with ModuleIsLoading raised, then
 * subscribes. Every selector's SomethingChanged feeds FieldEventGeneric, while only the first
 * selector drives the first-file, level, change and variable-list handlers that update feasibility
 * and re-raise LevelChanged and ChangesChanged. Localization, enabling, tags, generation, saving
 * and loading fan out to each selector in list order. A portable project zips the project file
 * together with renamed dataset copies.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core;
using VelnoTro.Controls;
using VelnoTro.Lib.FileControls;
using VelnoTro.Modules.CustomTabs;
using VelnoTro.Local;
using VelnoTro.Utils;
using WeifenLuo.WinFormsUI.Docking;

namespace VelnoTro.Modules.Common {
    public abstract class DataCommonM : CommonM, IFileChecker, IModule {
        private TableLayoutPanel _filesPanel;

        /// <summary>
        /// Filled in the constructor: list selectors first, in tag order, then at most one
        /// single-file selector.
        /// </summary>
        protected List<IFileListControl> FileSelectors;

        #region Ini Field Events Via INI Files

        public event LevChanged LevelChanged;

        public event ChngChanged ChangesChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// ThisModuleProto may be null, which gives empty tag strings and no selectors.
        /// </summary>
        public DataCommonM() {
            InputsDispatcher.SetActiveModule(this);

            string lst = GetModuleDataSourceTags();
            string lstSingle = GetModuleDataSourceSingleTags();

            ModuleInfo.ModuleIsLoading = true;

            InitializeFileSelectors(lst, lstSingle);

            PositionFileSelectorsAsTabs();

            DoSubscriptions();

            ModuleInfo.ModuleIsLoading = false;
        }

        private string GetModuleDataSourceTags() {
            IModuleProto proto = ThisModuleProto;
            return proto == null ? String.Empty : proto.DataSources;
        }

        private string GetModuleDataSourceSingleTags() {
            IModuleProto proto = ThisModuleProto;
            return proto == null ? String.Empty : proto.DataSourcesSingle;
        }

        /// <summary>
        /// Example: DataSources "A B" and DataSourcesSingle "C" give two FileListControls and one
        /// FileInputControl. Split() splits on whitespace, so two adjacent spaces produce an empty
        /// id and a default-constructed list. The whole single string, unsplit, becomes one
        /// control's CollectionId.
        /// </summary>
        private void InitializeFileSelectors(string tagsList, string tagsListSingle) {
            FileSelectors = new List<IFileListControl>();

            if (!String.IsNullOrEmpty(tagsList)) {
                foreach (string collectionID in tagsList.Split()) {
                    FileListControl filesList = CreateFilesList(collectionID);

                    // Each selector gets this module as its IFileChecker.
                    filesList.FileChecker = this;

                    FileSelectors.Add(filesList);
                }
            }

            if (!String.IsNullOrEmpty(tagsListSingle)) {
                var filesListSingle = new FileInputControl {
                    Dock = DockStyle.Fill,
                    CollectionId = tagsListSingle
                };

                filesListSingle.FileChecker = this;

                FileSelectors.Add(filesListSingle);
            }
        }

        /// <summary>
        /// Not called by the constructor, which uses PositionFileSelectorsAsTabs instead.
        /// </summary>
        private void PositionFileSelectors() {
            _filesPanel = new TableLayoutPanel {
                RowCount = FileSelectors.Count,
                ColumnCount = 1,
                Dock = DockStyle.Fill
            };

            float pRow = 100.0f/_filesPanel.RowCount;

            int i = 0;

            foreach (var flsControl in FileSelectors) {
                _filesPanel.RowStyles.Add(new RowStyle(SizeType.Percent, pRow));

                _filesPanel.Controls.Add((Control) flsControl, i, 0);

                i++;
            }

            CommonLayoutPanel.Controls.Add(_filesPanel, 0, 0);
        }

        /// <summary>
        /// A single selector goes straight into cell (0,0). Otherwise, including when there are
        /// zero selectors, a one-row table holds a DockPanel in which each selector is a
        /// non-closable document tab titled by its CollectionId.
        /// </summary>
        private void PositionFileSelectorsAsTabs() {
            if (FileSelectors.Count == 1) {
                CommonLayoutPanel.Controls.Add((Control) FileSelectors[0], 0, 0);
                return;
            }

            _filesPanel = new TableLayoutPanel {
                RowCount = FileSelectors.Count,
                ColumnCount = 1,
                Dock = DockStyle.Fill,
                Margin = new Padding(0),
            };

            var dp = new DockPanel {
                Dock = DockStyle.Fill,
                Margin = new Padding(0),
                DocumentStyle = DocumentStyle.DockingWindow,
                Theme = new PlainTheme(),
            };

            _filesPanel.Controls.Add(dp);

            _filesPanel.RowCount = 1;

            foreach (var flsControl in FileSelectors) {
                var control = (Control)flsControl;

                var dc = new DockContent {
                    Text = flsControl.CollectionId,
                    CloseButtonVisible = false,
                    Controls = {
                        control
                    },
                };

                dc.Show(dp, DockState.Document);
            }

            CommonLayoutPanel.Controls.Add(_filesPanel, 0, 0);
        }

        private static FileListControl CreateFilesList(string collectionID) {
            // _EMPTY in the tag list maps to an empty collection id, which takes the parameterless
            // constructor; any other id uses the overload with three false arguments.
            if (collectionID == "_EMPTY") {
                collectionID = String.Empty;
            }

            var res = String.IsNullOrEmpty(collectionID)
                ? new FileListControl()
                : new FileListControl(false, false, false);

            res.BackColor = Color.Transparent;
            res.CollectionId = collectionID;
            res.Dock = DockStyle.Fill;
            res.GridFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            res.Margin = new Padding(0);
            res.ShowFullPaths = true;
            res.TabIndex = 0;

            return res;
        }

        private void DoSubscriptions() {
            SubscribeMainFileList();

            foreach (var flsControl in FileSelectors) {
                // Every selector change raises FieldEventGeneric with an empty reason tag.
                flsControl.SomethingChanged += FieldEventGenericAdapter;
            }
        }

        private void FieldEventGenericAdapter() {
            FieldEventGeneric(String.Empty);
        }

        /// <summary>
        /// Only the first selector drives the first-file event, and only a FileListControl also
        /// level, change and variable-list events.
        /// </summary>
        private void SubscribeMainFileList() {
            if (FileSelectors.Count == 0) {
                return;
            }

            var single = FileSelectors[0] as FileInputControl;

            if (single != null) {
                single.FirstFileAdded += FileListControl1FirstFileAdded;
            }

            var result = FileSelectors[0] as FileListControl;

            if (result == null) {
                return;
            }

            result.FirstFileAdded += FileListControl1FirstFileAdded;
            result.RefreshVarLists += FileListControl1RefreshVarLists;
            result.LevelChanged += FileListControl1LevelChanged;
            result.ChangesChanged += FileListControl1ChangesChanged;
        }

        #endregion

        public override void DoModuleCustomization() {}

        #region Localize

        public override void LocalizeModule() {
            base.LocalizeModule();

            LocalizeFileSelectors();
        }

        private void LocalizeFileSelectors() {
            foreach (IFileListControl flsControl in FileSelectors) {
                flsControl.LocalizeMessages();
            }
        }

        public void RefreshTranslationsOfAllDatasets() {
            foreach (IFileListControl flsControl in FileSelectors) {
                flsControl.RefreshTranslationsOfAllDatasets();
            }
        }

        #endregion

        /// <summary>
        /// A selector's CollectionId may hold several whitespace-separated ids. Every selector
        /// listing collectionID exactly switches to its variables page, and nothing happens unless
        /// SwitchingPermitted.
        /// </summary>
        public void TryShowVariablesList(string collectionID) {
            if (!SwitchingPermitted) {
                return;
            }

            foreach (var flsControl in FileSelectors) {
                if (flsControl == null) {
                    continue;
                }

                var ids = new List<string>(flsControl.CollectionId.Split());

                if (!ids.Contains(collectionID)) {
                    continue;
                }

                flsControl.SwitchToVariablesPage(collectionID);
            }
        }

        /// <summary>
        /// Returns null when there are no selectors; only the first selector's shadow names are
        /// returned.
        /// </summary>
        public string[] GetShadowDatasetNames() {
            if (FileSelectors.Count < 1) {
                return null;
            }

            return FileSelectors[0].GetShadowDatasetNames();
        }

        /// <summary>
        /// Concatenates each selector's names in selector order.
        /// </summary>
        public List<string> GetOriginalDatasetNames() {
            var activeDTAs = new List<string>();

            foreach (var item in FileSelectors) {
                activeDTAs.AddRange(item.GetOriginalDatasetNames());
            }

            return activeDTAs;
        }

        /// <summary>
        /// The candidate is lowercased before the exact Contains check; true means no selector
        /// already lists it.
        /// </summary>
        public bool MayAddFile(string filename) {
            var activeDTAs = GetOriginalDatasetNames();

            return !activeDTAs.Contains(filename.ToLower());
        }

        #region Module Integration

        /// <summary>
        /// Before generating, every selector returns to its datasets page.
        /// </summary>
        protected override void BeforeGenerate() {
            base.BeforeGenerate();

            foreach (var control in FileSelectors) {
                control.SwitchToDatasetsPage();
            }
        }

        #endregion

        #region Tag Handling For File Selectors

        /// <summary>
        /// Appends each selector's TagsProvider with one separating space, trimming as it goes. For
        /// example, base "" with providers "A" and "B" gives " A", then "A B", and the final Trim
        /// leaves "A B".
        /// </summary>
        public override string GetModuleTags() {
            string strBase = base.GetModuleTags();

            foreach (var control in FileSelectors) {
                strBase = strBase.Trim() + ' ' + control.TagsProvider.Trim();
            }

            return strBase.Trim();
        }

        public override void DisableControls() {
            base.DisableControls();

            foreach (var control in FileSelectors) {
                control.Enabled = false;
            }
        }

        public override void EnableControls() {
            base.EnableControls();

            foreach (var control in FileSelectors) {
                control.Enabled = true;
            }
        }

        #endregion

        /// <summary>
        /// Feasibility is updated before subscribers hear the new level. The handler is copied to a
        /// local so that one removed between the check and the call can't leave a null invocation.
        /// </summary>
        private void FileListControl1LevelChanged(int newLevel) {
            UpdateFeasibility("FileListControl1LevelChanged");

            var lc = LevelChanged;

            if (lc != null) {
                lc(newLevel);
            }
        }

        /// <summary>
        /// As a project's datasets do when loaded, the level is told to the inputs it switches.
        /// </summary>
        protected override void ResetResponseExt() {
            base.ResetResponseExt();
            // Only a FileListControl in first place re-fires its level.
            var list = FileSelectors.Count > 0 ? FileSelectors[0] as FileListControl : null;
            if (list != null) list.TryFireLevelChangedEvent();
        }

        private void FileListControl1ChangesChanged() {
            UpdateFeasibility("FileListControl1ChangesChanged");

            var cc = ChangesChanged;

            if (cc != null) {
                cc();
            }
        }

        private void FileListControl1RefreshVarLists(FileListControl flc) {
            UpdateFeasibility("FileListControl1RefreshVarLists");
        }

        /// <summary>
        /// Once data exists, the inputs tab is enabled and feasibility is re-checked.
        /// </summary>
        private void FileListControl1FirstFileAdded(FileListControl flc) {
            EnableInputsTab(Controls);

            TC.StartWorking();

            UpdateFeasibility("FileListControl1FirstFileAdded");
        }

        /// <summary>
        /// Builds a temp folder "velnotro" with project.velnotro and copies of each shadow dataset named
        /// dataset1.dta, dataset2.dta, and so on, rewrites the FILES entry to those relative names,
        /// zips the folder to fileName and deletes the temp folder.
        /// </summary>
        public void SaveToPortableProjectFile(string fileName) {
            char sep = Path.DirectorySeparatorChar;
            string somePath = UFile.MyGetNewTempFolderName("APP");
            Directory.CreateDirectory(somePath);

            //VelnoTro\
            string folder = somePath + sep + "velnotro";
            Directory.CreateDirectory(folder);

            //VelnoTro\project.velnotro
            string projectIniFileName = folder + sep + "project.velnotro";
            SaveToProjectIniFile(projectIniFileName);

            // Names are paired by position: the i-th shadow dataset replaces the i-th FILES entry.
            // With two datasets, entries 0 and 1 become dataset1.dta and dataset2.dta.
            string[] datasets = GetShadowDatasetNames();
            var ini = new cIni(projectIniFileName);
            string filesValue = ini.ReadValue("FILES", "value", "");
            FileListSettings fls = FileListSettings.GetFromString(filesValue);

            for (int i = 0; i < datasets.Length; i++) {
                string dtaFileName = "dataset" + (i + 1) + ".dta";
                //VelnoTro\dataset1.dta
                string newName = folder + sep + dtaFileName;
                File.Copy(datasets[i], newName);

                fls.Files[i] = dtaFileName;
            }

            // Committed before zipping so the archive holds the rewritten file list.
            ini.WriteValue("FILES", "value", fls.ToString());
            ini.Commit();

            var fz = new FastZip();

            // Recurses into the folder with no file filter, so the archive holds the project file
            // and every dataset copy.
            fz.CreateZip(fileName, folder, true, null);

            // Deletes the temp root recursively, which also removes the velnotro folder inside it.
            Directory.Delete(somePath, true);
        }

        #region Save and load to project file

        /// <summary>
        /// Portable saving asks each selector to write its list in portable form.
        /// </summary>
        private void SaveFilesList(string iniFileName, IniFileType iniType) {
            bool makePortable = iniType == IniFileType.Portable;

            foreach (var control in FileSelectors) {
                control.WriteToIniFile(iniFileName, makePortable);
            }
        }

        /// <summary>
        /// Base settings are written first, then each selector's file list into the same ini file.
        /// </summary>
        protected override void SaveToIniFile(string iniFileName, IniFileType iniType) {
            base.SaveToIniFile(iniFileName, iniType);

            SaveFilesList(iniFileName, iniType);
        }

        /// <summary>
        /// Every selector loads even after a failure, since LoadFromIniFile runs before the
        /// &amp;&amp; is evaluated. The result is true only if the base and all selectors succeed.
        /// </summary>
        public override bool LoadStage1(string iniFileName) {
            bool loaded = base.LoadStage1(iniFileName);

            foreach (var control in FileSelectors) {
                bool fileloaded = control.LoadFromIniFile(iniFileName);

                loaded = loaded && fileloaded;
            }

            return loaded;
        }

        #endregion

        #region Font

        /// <summary>
        /// The string is parsed by the Font TypeConverter, then rebuilt with the given GDI
        /// character set; a null parse leaves the fonts unchanged. All selectors share the one new
        /// Font instance.
        /// </summary>
        public void SetFont(string font, byte gdiCharSet) {
            var tc = TypeDescriptor.GetConverter(typeof (Font));

            var gridFont = (Font)tc.ConvertFromString(font);

            if (gridFont == null) {
                return;
            }

            var newFont = new Font(gridFont.FontFamily, gridFont.Size, gridFont.Style, gridFont.Unit, gdiCharSet);

            SetFileSelectorsFont(newFont);
        }

        private void SetFileSelectorsFont(Font f) {
            foreach (var control in FileSelectors) {
                control.GridFont = f;
            }
        }

        #endregion

        /// <summary>
        /// The explicit IModule members forward to the inherited Location, Size and TabIndex.
        /// </summary>
        Point IModule.Location {
            get { return Location; }
            set { Location = value; }
        }

        Size IModule.Size {
            get { return Size; }
            set { Size = value; }
        }

        int IModule.TabIndex {
            get { return TabIndex; }
            set { TabIndex = value; }
        }
    }
}
