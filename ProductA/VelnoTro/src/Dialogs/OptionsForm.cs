/*
 * Edits the program's settings in a dialog and stores them in the configuration. InteractWithUser
 * loads the current values into the controls, shows the form modally and, on OK only, writes every
 * value back and commits the settings file. The static helpers run at start-up:
 * SetOptionsAtFirstRun fills in missing application paths by automatic search before showing the
 * dialog, and SetupDefaultPivotEngineIfNecessary supplies the output engine. SafeSearch turns any
 * failure of a search into an empty path, which every caller treats as not found.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Local;
using VelnoTro.Utils;

namespace VelnoTro.Dialogs
{
    /// <summary>
    /// The program's settings: interface language (OPTIONS/Language3), the Stata executable
    /// (APPLICATIONS/Stata), the report viewer (APPLICATIONS/UseDefaultReporter, Excel), loading
    /// the last project at module start (OPTIONS/LoadLastIni), the module question at start
    /// (DIALOGS/DontAskModule) and closing child processes on exit (OPTIONS/ClearChildProcs).
    /// </summary>
    public class OptionsForm : Form
    {
        private const string IniSection = "OPTIONS_FORM";
        /// <summary>
        /// These are used only when OPTIONS/OutputEngine is empty, and then they are written as a
        /// pair.
        /// </summary>
        private const string DefaultOutputEngine = "OutSpreadsheetGear";
        private const string DefaultOutputExt = "xls";

        private Label LblLanguage;
        private ComboBox LanguageCB;
        private Label LblStata;
        private TextBox StataTB;
        private Button BtnStataBrowse;
        private Button BtnStataSearch;
        private CheckBox DefaultReporterCB;
        private Label LblExcel;
        private TextBox ExcelTB;
        private Button BtnExcelBrowse;
        private CheckBox LoadLastCB;
        private CheckBox DontAskModuleCB;
        private CheckBox ClearChildCB;
        private Button BtnOK;
        private Button BtnCancel;

        public OptionsForm()
        {
            InitializeComponent();
            LanguageManager.AdjustFormRightToLeft(this);
            // Control texts come from this form's section, so controls given no caption in
            // InitializeComponent still get one.
            TEXT.FormLocalizeRecursive(this, IniSection);
        }

        /// <summary>
        /// Shows the settings; OK stores them and writes the settings file.
        /// </summary>
        public void InteractWithUser()
        {
            // Reloading before every showing makes the form reflect the current settings and drops
            // edits left from a cancelled showing.
            LoadSettings();
            if (ShowDialog() == DialogResult.OK)
            {
                SaveSettings();
                Configuration.CommitIniSettings();
            }
        }

        /// <summary>
        /// First start: finds Stata and the spreadsheet program where they are not set yet, lets
        /// the user check the settings, and marks the first-run setup as done.
        /// </summary>
        public static void SetOptionsAtFirstRun(SplashForm s)
        {
            // A path that is already set is kept, and a failed search stores an empty string.
            if (Configuration.ReadStringValue("APPLICATIONS", "Stata", string.Empty) == string.Empty)
                Configuration.WriteStringValue("APPLICATIONS", "Stata", SafeSearch(ApplicationSearch.AutoStataPath));
            if (Configuration.ReadStringValue("APPLICATIONS", "Excel", string.Empty) == string.Empty)
                Configuration.WriteStringValue("APPLICATIONS", "Excel", SafeSearch(ApplicationSearch.AutoExcelPath));

            s.Hide();
            using (var f = new OptionsForm { StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = true })
                f.InteractWithUser();
            s.Show();
            s.Refresh();

            // The flag and the searched paths are committed whether the user pressed OK or Cancel.
            Configuration.WriteStringValue("OPTIONS", "Options_flag", "1");
            Configuration.CommitIniSettings();
        }

        /// <summary>
        /// The report writer reads OPTIONS/OutputEngine and OutputExt; they are set to the
        /// default engine when missing.
        /// </summary>
        public static void SetupDefaultPivotEngineIfNecessary()
        {
            // Only a missing engine triggers the defaults, so an engine that is already set keeps
            // whatever OutputExt is stored. These values are written but not committed here.
            if (Configuration.ReadStringValue("OPTIONS", "OutputEngine", string.Empty) == string.Empty)
            {
                Configuration.WriteStringValue("OPTIONS", "OutputEngine", DefaultOutputEngine);
                Configuration.WriteStringValue("OPTIONS", "OutputExt", DefaultOutputExt);
            }
        }

        private static string SafeSearch(Func<string> search)
        {
            try
            {
                // An exception of any type from the search becomes an empty path.
                return search();
            }
            catch
            {
                return string.Empty;
            }
        }

        private void LoadSettings()
        {
            // Clearing first stops the languages from piling up when the form is shown more than
            // once.
            LanguageCB.Items.Clear();
            LanguageCB.Items.AddRange(LanguageManager.GetAllLanguagesNames());
            // A name that is not among the items leaves the combo box with no selection.
            LanguageCB.SelectedItem = LanguageManager.GetLanguageNameByTag(Configuration.GetVelnoTroLanguage());
            StataTB.Text = Configuration.ReadStringValue("APPLICATIONS", "Stata", string.Empty);
            ExcelTB.Text = Configuration.ReadStringValue("APPLICATIONS", "Excel", string.Empty);
            // Defaults for missing keys: the default reporter and loading the last project are on,
            // and the module question and clearing child processes are off.
            DefaultReporterCB.Checked = Configuration.ReadBoolValue("APPLICATIONS", "UseDefaultReporter", true);
            LoadLastCB.Checked = Configuration.ReadBoolValue("OPTIONS", "LoadLastIni", true);
            DontAskModuleCB.Checked = Configuration.ReadBoolValue("DIALOGS", "DontAskModule", false);
            ClearChildCB.Checked = Configuration.ReadBoolValue("OPTIONS", "ClearChildProcs", false);
            // Called directly so the Excel controls match the check box even when its value did
            // not change and no CheckedChanged was raised.
            RefreshExcelEnabled();
        }

        private void SaveSettings()
        {
            // With no selection, Convert.ToString gives an empty string. Only a lookup result
            // other than "???" replaces the stored language.
            string lang = LanguageManager.GetLanguageTagByName(Convert.ToString(LanguageCB.SelectedItem));
            if (lang != "???")
                Configuration.WriteStringValue("OPTIONS", "Language3", lang);
            // Paths are trimmed, and the Excel path is saved even while its box is disabled.
            Configuration.WriteStringValue("APPLICATIONS", "Stata", StataTB.Text.Trim());
            Configuration.WriteStringValue("APPLICATIONS", "Excel", ExcelTB.Text.Trim());
            Configuration.WriteStringValue("APPLICATIONS", "UseDefaultReporter", DefaultReporterCB.Checked ? "1" : "0");
            Configuration.WriteStringValue("OPTIONS", "LoadLastIni", LoadLastCB.Checked ? "1" : "0");
            Configuration.WriteStringValue("DIALOGS", "DontAskModule", DontAskModuleCB.Checked ? "1" : "0");
            Configuration.WriteStringValue("OPTIONS", "ClearChildProcs", ClearChildCB.Checked ? "1" : "0");
        }

        private void RefreshExcelEnabled()
        {
            // The Excel path is editable only when the default report viewer is not used.
            ExcelTB.Enabled = !DefaultReporterCB.Checked;
            BtnExcelBrowse.Enabled = !DefaultReporterCB.Checked;
        }

        private static void BrowseFor(TextBox tb)
        {
            using (var dlg = new OpenFileDialog())
            {
                // The dialog starts at the current file only if that file exists, and Cancel
                // leaves the text as it was.
                if (File.Exists(tb.Text))
                {
                    dlg.InitialDirectory = Path.GetDirectoryName(tb.Text);
                    dlg.FileName = Path.GetFileName(tb.Text);
                }
                if (dlg.ShowDialog() == DialogResult.OK)
                    tb.Text = dlg.FileName;
            }
        }

        private void BtnStataBrowse_Click(object sender, EventArgs e)
        {
            BrowseFor(StataTB);
        }

        private void BtnStataSearch_Click(object sender, EventArgs e)
        {
            string found = SafeSearch(ApplicationSearch.AutoStataPath);
            // An empty result, from no match or a failed search, keeps the current path and shows
            // the not-found message.
            if (found != string.Empty)
                StataTB.Text = found;
            else
                MessageBox.Show(Configuration.Error_StataNotFound, Text);
        }

        private void BtnExcelBrowse_Click(object sender, EventArgs e)
        {
            BrowseFor(ExcelTB);
        }

        private void InitializeComponent()
        {
            LblLanguage = new Label();
            LanguageCB = new ComboBox();
            LblStata = new Label();
            StataTB = new TextBox();
            BtnStataBrowse = new Button();
            BtnStataSearch = new Button();
            DefaultReporterCB = new CheckBox();
            LblExcel = new Label();
            ExcelTB = new TextBox();
            BtnExcelBrowse = new Button();
            LoadLastCB = new CheckBox();
            DontAskModuleCB = new CheckBox();
            ClearChildCB = new CheckBox();
            BtnOK = new Button();
            BtnCancel = new Button();
            SuspendLayout();
            // 
            // LblLanguage
            // 
            LblLanguage.Location = new Point(12, 15);
            LblLanguage.Name = "LblLanguage";
            LblLanguage.Size = new Size(120, 18);
            // 
            // LanguageCB
            // 
            LanguageCB.DropDownStyle = ComboBoxStyle.DropDownList;
            LanguageCB.Location = new Point(140, 12);
            LanguageCB.Name = "LanguageCB";
            LanguageCB.Size = new Size(250, 21);
            LanguageCB.TabIndex = 0;
            // 
            // LblStata
            // 
            LblStata.Location = new Point(12, 48);
            LblStata.Name = "LblStata";
            LblStata.Size = new Size(120, 18);
            // 
            // StataTB
            // 
            StataTB.Location = new Point(140, 45);
            StataTB.Name = "StataTB";
            StataTB.Size = new Size(250, 20);
            StataTB.TabIndex = 1;
            // 
            // BtnStataBrowse
            // 
            BtnStataBrowse.Location = new Point(396, 44);
            BtnStataBrowse.Name = "BtnStataBrowse";
            BtnStataBrowse.Size = new Size(80, 22);
            BtnStataBrowse.TabIndex = 2;
            BtnStataBrowse.UseVisualStyleBackColor = true;
            BtnStataBrowse.Click += BtnStataBrowse_Click;
            // 
            // BtnStataSearch
            // 
            BtnStataSearch.Location = new Point(482, 44);
            BtnStataSearch.Name = "BtnStataSearch";
            BtnStataSearch.Size = new Size(80, 22);
            BtnStataSearch.TabIndex = 3;
            BtnStataSearch.UseVisualStyleBackColor = true;
            BtnStataSearch.Click += BtnStataSearch_Click;
            // 
            // DefaultReporterCB
            // 
            DefaultReporterCB.Location = new Point(12, 78);
            DefaultReporterCB.Name = "DefaultReporterCB";
            DefaultReporterCB.Size = new Size(460, 22);
            DefaultReporterCB.TabIndex = 4;
            DefaultReporterCB.CheckedChanged += (s, e) => RefreshExcelEnabled();
            // 
            // LblExcel
            // 
            LblExcel.Location = new Point(12, 111);
            LblExcel.Name = "LblExcel";
            LblExcel.Size = new Size(120, 18);
            // 
            // ExcelTB
            // 
            ExcelTB.Location = new Point(140, 108);
            ExcelTB.Name = "ExcelTB";
            ExcelTB.Size = new Size(250, 20);
            ExcelTB.TabIndex = 5;
            // 
            // BtnExcelBrowse
            // 
            BtnExcelBrowse.Location = new Point(396, 107);
            BtnExcelBrowse.Name = "BtnExcelBrowse";
            BtnExcelBrowse.Size = new Size(80, 22);
            BtnExcelBrowse.TabIndex = 6;
            BtnExcelBrowse.UseVisualStyleBackColor = true;
            BtnExcelBrowse.Click += BtnExcelBrowse_Click;
            // 
            // LoadLastCB
            // 
            LoadLastCB.Location = new Point(12, 140);
            LoadLastCB.Name = "LoadLastCB";
            LoadLastCB.Size = new Size(460, 22);
            LoadLastCB.TabIndex = 7;
            // 
            // DontAskModuleCB
            // 
            DontAskModuleCB.Location = new Point(12, 166);
            DontAskModuleCB.Name = "DontAskModuleCB";
            DontAskModuleCB.Size = new Size(460, 22);
            DontAskModuleCB.TabIndex = 8;
            // 
            // ClearChildCB
            // 
            ClearChildCB.Location = new Point(12, 192);
            ClearChildCB.Name = "ClearChildCB";
            ClearChildCB.Size = new Size(460, 22);
            ClearChildCB.TabIndex = 9;
            // 
            // BtnOK
            // 
            BtnOK.DialogResult = DialogResult.OK;
            BtnOK.Location = new Point(396, 226);
            BtnOK.Name = "BtnOK";
            BtnOK.Size = new Size(80, 24);
            BtnOK.TabIndex = 10;
            BtnOK.UseVisualStyleBackColor = true;
            // 
            // BtnCancel
            // 
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnCancel.Location = new Point(482, 226);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Size = new Size(80, 24);
            BtnCancel.TabIndex = 11;
            BtnCancel.UseVisualStyleBackColor = true;
            // 
            // OptionsForm
            // 
            AcceptButton = BtnOK;
            CancelButton = BtnCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(574, 262);
            Controls.Add(BtnCancel);
            Controls.Add(BtnOK);
            Controls.Add(ClearChildCB);
            Controls.Add(DontAskModuleCB);
            Controls.Add(LoadLastCB);
            Controls.Add(BtnExcelBrowse);
            Controls.Add(ExcelTB);
            Controls.Add(LblExcel);
            Controls.Add(DefaultReporterCB);
            Controls.Add(BtnStataSearch);
            Controls.Add(BtnStataBrowse);
            Controls.Add(StataTB);
            Controls.Add(LblStata);
            Controls.Add(LanguageCB);
            Controls.Add(LblLanguage);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OptionsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
