/*
 * Extends the data module with an input-tab set that is created by reflection, optional
 * missing-value, survey, filter and custom-table pages, and keyboard snapshots of the input tabs.
 * IntegrateTabIntoModule must run first. It sizes the input column, instantiates the inputs type,
 * hands that type's TabControl to the base, hooks F3/F11 and then creates whichever extra pages
 * the module prototype allows. After that, localization, reset, visibility and menu updates fan
 * out to the pages that GetCustomPages collects. Field events refresh the attributes and, when a
 * custom-table page exists, rebuild the preview dictionary from the tagged inputs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Modules.CustomTabs;
using VelnoTro.Local;
using VelnoTro.Utils;
using VelnoTro.Controls;

namespace VelnoTro.Modules.Common {
    public abstract class CommonMExt : DataCommonM, IModuleExt, IFullModule, IUserReadyModule, IModule {
        /// <summary>
        /// Optional pages, each left null when the module prototype disallows it; every fan-out
        /// reaches them through GetCustomPages, so null pages are skipped.
        /// </summary>
        protected IModuleCustomTab MvPage, SvyPage, FilterPage, CustomPage;
        /// <summary>
        /// Input tab set created by IntegrateModuleInputs; it stays null until then, or when the
        /// inputs type doesn't implement IInputTabs.
        /// </summary>
        private IInputTabs _moduleInputTabs;

        /// <summary>
        /// Runs last in IntegrateTabIntoModule, so the pages attach to the input TabControl that
        /// has already been integrated. Each file selector implementing IFilterChangeHandler is
        /// subscribed to the filter page's FilterChanged, so filter edits reach the file lists
        /// directly.
        /// </summary>
        private void CreateAdditionalModulePages() {
            IModuleProto proto = ThisModuleProto;
            TabControl inputPages = ModuleInputTabs;

            if (proto.AllowMissingValues) {
                MvPage = new MissingValuesTabPage(this, inputPages); //mv
            }

            if (proto.AllowSurveySettings) {
                SvyPage = new TabPageSvy(this, inputPages); //svy
            }

            if (proto.AllowFilter) {
                var filterPage = new FilterTabPage(this, inputPages); //filter

                FilterPage = filterPage;

                foreach (var flsControl in FileSelectors) {
                    var filterChangeHandler = flsControl as IFilterChangeHandler;

                    if (filterChangeHandler != null) {
                        filterPage.FilterChanged += filterChangeHandler.Filter_Change;
                    }
                }
            }

            if (proto.AllowCustomTables) {
                CustomPage = new CustomTablePage(this, inputPages); //Custom
            }
        }

        private void LocalizeCustomTabs() {
            foreach (var moduleCustomTab in GetCustomPages()) {
                moduleCustomTab.Localize();
            }
        }

        private void ResetCustomTabs() {
            foreach (var moduleCustomTab in GetCustomPages()) {
                moduleCustomTab.ResetStatus();
            }
        }

        /// <summary>
        /// Builds a fresh list on each call in the fixed order missing values, survey, filter,
        /// custom, skipping nulls. Before the pages exist the list is empty, so localize and reset
        /// do nothing.
        /// </summary>
        private IEnumerable<IModuleCustomTab> GetCustomPages() {
            var list = new List<IModuleCustomTab>();

            if (MvPage != null) {
                list.Add(MvPage);
            }

            if (SvyPage != null) {
                list.Add(SvyPage);
            }

            if (FilterPage != null) {
                list.Add(FilterPage);
            }

            if (CustomPage != null) {
                list.Add(CustomPage);
            }

            return list;
        }

        /// <summary>
        /// The three preview methods do nothing while Irhs is null.
        /// </summary>
        public void ShowCustomTablePreview() {
            if (Irhs != null) {
                Irhs.ShowCustomTablePreviewPage();
            }
        }

        public void HideCustomTablePreview() {
            if (Irhs != null) {
                Irhs.HideCustomTablePreviewPage();
            }
        }

        public void SwitchToCustomTablePreview() {
            if (Irhs != null) {
                Irhs.SwitchToCustomTablePreviewPage();
            }
        }

        /// <summary>
        /// Does nothing for modules whose prototype disallows custom tables, and the built data is
        /// dropped when UserTablePreview is null.
        /// </summary>
        public void VisualizeCustomTable() {
            if (!ThisModuleProto.AllowCustomTables) {
                return;
            }

            Dictionary<string,string> dasatToPreview = CreatePreviewData();

            if (UserTablePreview != null) {
                UserTablePreview.ShowPreview(dasatToPreview);
            }
        }

        /// <summary>
        /// Collects StringValue for each of the five tags whose control exists for this module,
        /// skipping missing ones. It then adds one extra entry keyed by the CUSTFUNC value itself,
        /// holding that value's display text from TEXT. With all five controls present the result
        /// holds six entries.
        /// </summary>
        private Dictionary<string, string> CreatePreviewData() {
            string mtag = ThisModuleProto.ModuleTag;
            var previewData = new Dictionary<string, string>();
            // Split() with no arguments splits on whitespace, giving the five tag names.
            var tags = "ROWTOT CUSTROW COLTOT CUSTCOL CUSTFUNC".Split();

            foreach (string tag in tags) {
                IInputControl inputControl = InputsDispatcher.GetControlByTag(mtag, tag);

                if (inputControl == null) {
                    continue;
                }

                var val = inputControl.StringValue;

                previewData.Add(tag, val);
            }

            string strFunction = InputsDispatcher.GetControlByTag(mtag, "CUSTFUNC").StringValue;
            string strFunctionVisible = TEXT.GetProperFieldAttribute("CUSTFUNC", strFunction, ThisModuleProto.ModuleTag);

            previewData.Add(strFunction, strFunctionVisible);

            return previewData;
        }

        public override void DoModuleCustomization() {
            LocalizeCustomTabs();
        }

        /// <summary>
        /// The base is localized first, then the input tabs if they have been integrated, then the
        /// optional pages.
        /// </summary>
        public override void LocalizeModule() {
            base.LocalizeModule();

            if (_moduleInputTabs != null) {
                _moduleInputTabs.Localize();
            }

            LocalizeCustomTabs();
        }

        /// <summary>
        /// Base attributes are updated before each optional page recomputes its visibility from
        /// them.
        /// </summary>
        public override void UpdateModuleAttributes() {
            base.UpdateModuleAttributes();

            foreach (var moduleCustomTab in GetCustomPages()) {
                moduleCustomTab.UpdateVisibility();
            }
        }

        /// <summary>
        /// Menu items that toggle the optional pages are shown only while this module is the
        /// current one.
        /// </summary>
        public void UpdateModuleCustomPagesMenuItems(bool isCurrentModule) {
            foreach (var customTab in GetCustomPages()) {
                customTab.ControllingMenuItem.Visible = isCurrentModule;
            }
        }

        /// <summary>
        /// The base reset runs first, which also re-fires the first file list's level event; then
        /// each optional page resets its status.
        /// </summary>
        protected override void ResetResponseExt() {
            base.ResetResponseExt();

            ResetCustomTabs();
        }

        /// <summary>
        /// Reads an optional public static int VelnotroInputTabWidth from the inputs type;
        /// non-positive values, non-int values and read errors leave the column width unchanged.
        /// </summary>
        private void SetOptionalInputTabsWidth(IVelnotroModuleDefinition moduleDefinition) {
            Type inputsType = moduleDefinition.InputsType;
            PropertyInfo tabWidthProperty = inputsType.GetProperty("VelnotroInputTabWidth", BindingFlags.Static | BindingFlags.Public);

            if (tabWidthProperty == null) {
                return;
            }

            try {
                var tabWidth = (int)tabWidthProperty.GetValue(null, null);
                
                if (tabWidth > 0) {
                    CommonLayoutPanel.ColumnStyles[0].Width = tabWidth;
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Order matters here. The width is applied before layout, the base receives the TabControl
        /// before the key handler is attached to it, and the optional pages are built last on top
        /// of it.
        /// </summary>
        public void IntegrateTabIntoModule(IVelnotroModuleDefinition moduleDefinition) {
            SetOptionalInputTabsWidth(moduleDefinition);

            Type inputsType = moduleDefinition.InputsType;
            TabControl inputPages = IntegrateModuleInputs(inputsType);

            base.IntegrateTabIntoModule(inputPages);

            inputPages.KeyDown += new KeyEventHandler(p_KeyDown);

            CreateAdditionalModulePages();
        }

        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor on the type. If the
        /// instance isn't an IInputTabs, null is returned and handed on to the base. The parent
        /// module is set before Localize runs.
        /// </summary>
        private TabControl IntegrateModuleInputs(Type type) {
            if (type == null) {
                throw new ArgumentException("Module inputs type can't be null");
            }
            
            TabControl result = null;
            object inputObject = Activator.CreateInstance(type);
            var ext = inputObject as IInputTabs;

            if (ext != null) {
                ext.SetParentModule(this);
                ext.Localize();
                result = ext.InputPages;
            }

            _moduleInputTabs = ext;

            return result;
        }

        /// <summary>
        /// F3 alone shows the input tabs enlarged. Shift+F3 shows a grid image with
        /// ceil(sqrt(TabCount)) columns, so 5 tabs give ceil(2.24) = 3. Every other F3 or F11
        /// combination copies an image to the clipboard: by default with headers in two columns.
        /// Ctrl drops the headers, Shift uses one column, and Alt adds the per-tab delay.
        /// </summary>
        private void p_KeyDown(object sender, KeyEventArgs e) {
            if (sender != ModuleInputTabs) {
                return;
            }

            if (e.KeyCode != Keys.F11 && e.KeyCode != Keys.F3) {
                return;
            }

            // The current modifier state is read from ModifierKeys, not from e.
            Keys k = ModifierKeys;

            if (ModuleInputTabs.TabCount == 0) {
                return;
            }

            if (e.KeyCode == Keys.F3) {
                switch (k) {
                    case Keys.None: {
                        UControls.ViewControlLarge(ModuleInputTabs);
                        return;
                    }
                    case Keys.Shift: {
                        int cols = (int) Math.Ceiling(Math.Sqrt(ModuleInputTabs.TabCount));

                        Bitmap bmpH = GetInputTabsBitmap(true, cols, false);
                        UControls.ViewBitmapLarge(bmpH);

                        return;
                    }
                }
            }

            bool header = true;
            int columns = 2;
            bool rstat = false;

            // This switch matches exact combinations only, so Alt together with Ctrl or Shift
            // keeps the headers and two columns and only enables the delay.
            switch (k) {
                case Keys.Control: {
                    header = false;

                    break;
                }
                case Keys.Shift: {
                    columns = 1;

                    break;
                }
                case (Keys.Shift | Keys.Control): {
                    header = false;
                    columns = 1;

                    break;
                }
            }

            switch (k) {
                case Keys.Alt:
                case (Keys.Control | Keys.Alt):
                case (Keys.Shift | Keys.Alt):
                case (Keys.Shift | Keys.Control | Keys.Alt):
                    rstat = true;
                    break;
            }

            Bitmap bmp = GetInputTabsBitmap(header, columns, rstat);

            Clipboard.SetImage(bmp);

            MessageBox.Show("Copied to Clipboard.");
        }

        /// <summary>
        /// Lays the tabs out row by row in a grid of cols columns, selecting each tab in turn so it
        /// renders as the visible page; the last tab stays selected afterwards.
        /// </summary>
        public Bitmap GetInputTabsBitmap(bool header, int cols, bool needDelay) {
            TabControl tabRes = ModuleInputTabs;
            int tabsCount = ModuleInputTabs.TabCount;
            // With a single tab the image is one column wide, whatever cols is.
            int cc = (tabsCount > 1) ? cols : 1;
            // The row count rounds up: 5 tabs in 2 columns give 2 rows plus 1 for the remainder, 3
            // rows.
            int rc = tabsCount/cols;

            if (tabsCount%cols != 0) {
                rc++;
            }

            // With headers the whole TabControl is drawn; otherwise only the page area is drawn,
            // sized from the first page.
            Size sz = header ? tabRes.Size : tabRes.TabPages[0].Size;

            // height holds the horizontal cell step (control width plus 20) and width holds the
            // vertical step, leaving room for the 10-pixel offset used when drawing.
            int height = sz.Width + 20;
            int width = sz.Height + 20;

            var res = new Bitmap(height * cc, width * rc);

            Graphics g = Graphics.FromImage(res);

            g.Clear(Color.White);

            int cs = 0;

            for (int i = 0; i < tabsCount; i++) {
                tabRes.SelectedIndex = i;

                // Pumps messages and waits one second so the newly selected page can paint before
                // it is captured.
                if (needDelay) {
                    Application.DoEvents();
                    Thread.Sleep(1000);
                    Application.DoEvents();
                }

                // cs cycles through 0..cols-1 for the column while i/cols gives the row; with cols
                // 2, tab 3 lands at column 1, row 1.
                int l = cs*height;
                int t = (i/cols)*width;
                var rc2 = new Rectangle(l + 10, t + 10, l + height + 10, t + width + 10);

                if (header) {
                    tabRes.DrawToBitmap(res, rc2);
                }
                else {
                    tabRes.TabPages[i].DrawToBitmap(res, rc2);
                }

                cs++;

                if (cs >= cols) {
                    cs = 0;
                }
            }

            return res;
        }

        /// <summary>
        /// While the module is loading, only the base handling runs.
        /// </summary>
        public override void FieldEventGeneric(string reason_tag) {
            base.FieldEventGeneric(reason_tag);

            if (ModuleInfo.ModuleIsLoading) {
                return;
            }

            UpdateModuleAttributes();

            if (CustomPage != null) {
                VisualizeCustomTable();
            }
        }

        #region Survey Settings

        public void SetSurveySettings(StataSurveySetting s) {
            // CreateAdditionalModulePages assigns SvyPage a TabPageSvy, which this cast relies on.
            if (SvyPage != null) {
                ((TabPageSvy)SvyPage).SetSurveySettings(s);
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
