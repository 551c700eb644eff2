using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ValidationBuilder;
using VelnoTro.Config;
using VelnoTro.Controls;
using VelnoTro.Core;
using VelnoTro.Core.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core.Tables;
using VelnoTro.Library.TablesRelated;
using VelnoTro.Local;
using MessagesGrid;
using VelnoTro.Utils;

namespace VelnoTro.Modules.Common {
    /// <summary>
    /// Shows the preview of a custom table from its settings (ROWTOT, CUSTROW, ...).
    /// </summary>
    public interface IUserTablePreview {
        void ShowPreview(Dictionary<string, string> previewData);
    }

    /// <summary>
    /// Module screen between the core (page, tags, debug mode) and the data pane: lays out the
    /// inputs tab control beside the tables view (RHS), forwards Generate/Stop of the tables
    /// controller, writes and checks the job file, and serves the computation channel (a named
    /// pipe) while the engine runs.
    /// </summary>
    public abstract class CommonM : CommonCoreM {
        /// <summary>
        /// Messages written during a run, one INI section each (type and col1, as the report's
        /// messages sheet reads them); DoPivot hands it on to the report as [NOTIFICATIONS].
        /// </summary>
        public static string NotificationsFile = string.Empty;
        private static int _notificationsCount;

        protected TableLayoutPanel CommonLayoutPanel;
        protected TabControl ModuleInputTabs;
        protected IRHSControl Irhs;
        protected TablesController TC;
        protected IUserTablePreview UserTablePreview;

        private RHS_Alternative _rhs;
        private ITablesValidator _validator;
        private bool _stopRequested;

        public event EventHandler Generate;
        public event EventHandler AfterLoad;
        public event EventHandler AtCleanUp;
        public event EventHandler BeforeExecuteJob;

        public bool SwitchingPermitted { get; set; }

        protected CommonM() {
            SwitchingPermitted = true;
            CommonLayoutPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            CommonLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 400));
            CommonLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            CommonLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 30));
            CommonLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 70));
            ModuleInputTabs = new TabControl { Dock = DockStyle.Fill, Enabled = false };
            CommonLayoutPanel.Controls.Add(ModuleInputTabs, 0, 1);

            _rhs = new RHS_Alternative();
            TC = new TablesController();
            TC.SetTablesController(_rhs.GetView(), ThisModuleProto);
            Irhs = _rhs.GetView();
            // The tables window is a form (its dock panel needs one); it is shown inside the
            // layout as a child control, so it cannot be an MDI container.
            _rhs.IsMdiContainer = false;
            _rhs.TopLevel = false;
            _rhs.FormBorderStyle = FormBorderStyle.None;
            _rhs.Dock = DockStyle.Fill;
            CommonLayoutPanel.Controls.Add(_rhs, 1, 0);
            CommonLayoutPanel.SetRowSpan(_rhs, 2);
            _rhs.Show();

            TC.GenerateTables += OnGenerateTables;
            TC.Stop += OnStop;
            TC.SetStatus += SetStatusText;

            Dock = DockStyle.Fill;
            Controls.Add(CommonLayoutPanel);
        }

        #region Generate and Stop

        protected virtual void BeforeGenerate() { }

        /// <summary>
        /// The Generate button of the tables view: the module raises Generate, which the
        /// dispatcher hands to the worker.
        /// </summary>
        private void OnGenerateTables() {
            BeforeGenerate();
            _stopRequested = false;
            var g = Generate;
            if (g != null) g(this, EventArgs.Empty);
        }

        /// <summary>
        /// The same button while generating: leaves the stop signal that the engine polls
        /// between tables.
        /// </summary>
        private void OnStop() {
            _stopRequested = true;
            File.WriteAllText(ModuleInfo.FN_StopSignal, "STOP");
        }

        #endregion

        #region Inputs

        public void IntegrateTabIntoModule(TabControl inputPages) {
            while (inputPages.TabPages.Count > 0) {
                TabPage p = inputPages.TabPages[0];
                inputPages.TabPages.Remove(p);
                // A page wider or taller than the inputs column scrolls to its inputs; docked
                // layouts keep the size they were designed at.
                p.AutoScroll = true;
                p.AutoScrollMinSize = p.Size;
                ModuleInputTabs.TabPages.Add(p);
            }
        }

        public void EnableInputsTab(Control.ControlCollection controls) {
            ModuleInputTabs.Enabled = true;
        }

        public virtual void FieldEventGeneric(string reasonTag) {
            // Changed datasets or inputs make earlier results outdated, as the FREQ and SE options do.
            TC.ForgetAllTables(false);
            if (ModuleInfo.ModuleIsLoading) return;
            ModuleInfo.ChangedSettings = true;
            UpdateFeasibility(reasonTag);
        }

        public void CancelErrorForInput(string inputTag) {
            TC.CancelErrorForInput(inputTag);
        }

        public virtual void DisableControls() {
            ModuleInputTabs.Enabled = false;
            // Generating: the Generate button becomes the Stop button.
            TC.State = VelnoTro_TablesControl_States.AT_Generating;
        }

        public virtual void EnableControls() {
            ModuleInputTabs.Enabled = true;
            TC.State = VelnoTro_TablesControl_States.AT_ReadyForGenerate;
        }

        public bool IsBusy {
            get { return TC.State == VelnoTro_TablesControl_States.AT_Generating; }
        }

        #endregion

        #region Tables

        public IEnumerable<IVelnotroTable> Tables {
            get { return TC.Model.Tables; }
        }

        public ITablesProcessor TablesProcessor {
            get { return TC; }
        }

        public void SetTablesValidator(ITablesValidator validator) {
            _validator = validator;
        }

        /// <summary>
        /// Also CUSTOMT while the tree holds a custom table added on the Custom table page.
        /// </summary>
        public override string GetModuleTags() {
            string tags = base.GetModuleTags();
            return TC.Model.Tables.Exists(t => t.TableProperties.CustomFlag) ? (tags + " CUSTOMT").Trim() : tags;
        }

        protected override void ValidationNeeded(string tags) {
            TC.ValidateTables(_validator, tags);
        }

        public virtual void DoModuleCustomization() { }

        /// <summary>
        /// A user-defined table joins the tree's custom group and is validated at once.
        /// </summary>
        public void AddCustomTable(string title, string settings) {
            TC.AddCustomNode(title, settings);
            UpdateFeasibility("CUSTOM_T_ADDED");
        }

        protected virtual void ResetResponseExt() { }

        /// <summary>
        /// The inputs as a project that names none of them loads them (each takes its default),
        /// with no custom tables, as a fresh module starts.
        /// </summary>
        public void ResetModule() {
            ResetResponseExt();
            TC.ResetControl(ThisModuleProto);
            TC.RemoveAllCustomNodes();
            ClearMessagesGrid();
            // A file never written reads as empty.
            LoadInputs(new cIni(Path.Combine(ModuleInfo.WorkFolder, "no_inputs.ini")), true, "RESET");
        }

        public void UserResetModule() {
            if (!ConfirmClear()) ResetModule();
        }

        /// <summary>
        /// True when the user keeps the module's changed inputs, which cancels what would clear
        /// them (a reset, closing the program); unchanged inputs are cleared without a question.
        /// </summary>
        public bool ConfirmClear() {
            if (Configuration.BatchMode || !ModuleInfo.ChangedSettings) return false;
            return MessageBox.Show(TEXT.GetString("ZZZCONFIRM_CLEAR", ThisModuleProto.ModuleTag), ModuleInfo.ModuleName,
                MessageBoxButtons.YesNo) != DialogResult.Yes;
        }

        #endregion

        #region Project files

        public virtual bool LoadStage1(string iniFileName) {
            TC.LoadCustomTablesList(iniFileName);
            return true;
        }

        public void LoadFromIniFile(string iniFileName) {
            ModuleInfo.FN_Project = iniFileName;
            ModuleInfo.ModuleIsLoading = true;
            LoadInputs(new cIni(iniFileName), LoadStage1(iniFileName), "LOAD");
        }

        /// <summary>
        /// A missing key gives the input its default. Then AfterLoad, whose handlers set the
        /// inputs that another control switches on or off.
        /// </summary>
        private void LoadInputs(cIni ini, bool ok, string reasonTag) {
            ModuleInfo.ModuleIsLoading = true;
            InputsDispatcher.LoadModuleInputsFromFile(ThisModuleProto.ModuleTag, ini);
            ModuleInfo.ModuleIsLoading = false;
            // Unchanged as loaded; the title shows the project's name.
            ModuleInfo.ChangedSettings = false;
            if (!ok) return;
            UpdateFeasibility(reasonTag);
            var a = AfterLoad;
            if (a != null) a(this, EventArgs.Empty);
        }

        public void UserLoadFromIniFile(string iniFileName) {
            LoadFromIniFile(iniFileName);
        }

        /// <summary>
        /// The project file: files, inputs, custom tables and the header, whose module name the
        /// loader and batch jobs check.
        /// </summary>
        public void SaveToProjectIniFile(string fileName) {
            SaveToIniFile(fileName, IniFileType.ProjectFile);
            SaveInputs(fileName, false);
            TC.SaveCustomTablesList(fileName);
            ((TModuleInfo) ModuleInfo).SaveToIniFile(fileName, IniFileType.ProjectFile);
        }

        /// <summary>
        /// The job file: files, inputs (multi-variable inputs also item by item), selected tables,
        /// custom tabs, and last the header (module info), whose batch settings overrule SE/FREQ.
        /// </summary>
        public void SaveToJobIniFile() {
            SaveToIniFile(ModuleInfo.FN_Job, IniFileType.JobFile);
            SaveInputs(ModuleInfo.FN_Job, true);
            TC.Save2IniFile(ModuleInfo.FN_Job);
            TC.SaveCustomTablesList(ModuleInfo.FN_Job);
            ((TModuleInfo) ModuleInfo).SaveToIniFile(ModuleInfo.FN_Job, IniFileType.Main);
        }

        private void SaveInputs(string fileName, bool lists) {
            cIni ini = new cIni(fileName);
            InputsDispatcher.SaveModuleInputsToFile(ThisModuleProto.ModuleTag, ini);
            if (lists) InputsDispatcher.CreateLists(ini, ThisModuleProto.ModuleTag);
            ini.Commit();
        }

        /// <summary>
        /// A job with no selected table is refused with a message; selected tables computed before
        /// are not in the job but go to the report again.
        /// </summary>
        public bool InspectJobFile() {
            if (TC.GiveStats(TC.Model.Tables).Selected == 0) {
                AddMessage(TEXT.GetString("ZZZNO_TABLES_SELECTED", ThisModuleProto.ModuleTag), VelnotroColorItem.velnotroRed);
                return false;
            }
            var b = BeforeExecuteJob;
            if (b != null) b(this, EventArgs.Empty);
            return true;
        }

        #endregion

        #region Messages

        public void AddMessage(string messageText) {
            AddMessage(messageText, Color.Black);
        }

        public void AddMessage(string messageText, VelnotroColorItem colorItem) {
            // The grid tells messages by kind, not colour: red and error items make errors, orange a warning.
            MessageType kind = colorItem == VelnotroColorItem.velnotroRed || colorItem == VelnotroColorItem.Error || colorItem == VelnotroColorItem.OutputError
                ? MessageType.Error : colorItem == VelnotroColorItem.Orange ? MessageType.Warning : MessageType.Note;
            AddMessage(messageText, kind);
        }

        public void AddMessage(string messageText, Color messageColor) {
            AddMessage(messageText, messageColor.ToArgb() == Color.Red.ToArgb() ? MessageType.Error : MessageType.Note);
        }

        private void AddMessage(string messageText, MessageType kind) {
            TC.PublishMessage(new MessageDescriptor(kind, messageText));
            if (NotificationsFile != string.Empty)
                File.AppendAllText(NotificationsFile, string.Format("[MESSAGE{0}]{3}type={1}{3}col1={2}{3}",
                    ++_notificationsCount, kind.ToString().ToUpperInvariant(), messageText.Replace("\r", " ").Replace("\n", " "), Environment.NewLine));
        }

        public void ClearMessagesGrid() {
            TC.ClearMessagesGrid();
            NotificationsFile = Path.Combine(ModuleInfo.WorkFolder, "notifications.txt");
            if (File.Exists(NotificationsFile)) File.Delete(NotificationsFile);
            _notificationsCount = 0;
        }

        /// <summary>
        /// Keeps the messages of the run beside the output, named after it.
        /// </summary>
        public void CopyMessagesFile() {
            if (!File.Exists(NotificationsFile)) return;
            UFile.TryCopyOverwrite(NotificationsFile, ModuleInfo.FN_Output + "_messages.txt");
        }

        public void SetStatusText(string statusText) {
            Configuration.MainFormReference.SetStatusText(statusText);
        }

        #endregion

        #region Computation channel

        private string PipeName() {
            string full = new cIni(ModuleInfo.FN_Job).ReadValue("HEADER", "pipe_name", "");
            return full.Substring(full.LastIndexOf('\\') + 1);
        }

        /// <summary>
        /// Serves the pipe named in the job file while the engine thread runs. Byte mode, one
        /// UTF-8 line per message:
        ///   TABLE tag       the engine starts a table (status Current);
        ///   DONE tag        the table is finished: ResultCode of [MODULE_tag] in
        ///                   Work/TablesList.velnotro gives Success (0) or Failed;
        ///   dd/MM/yyyy#HH:mm:ss WRITE|ERROR|PIVOT "text"   a message for the grid (ERROR in red);
        ///   STATA_FINISHED  the engine has finished: listening ends.
        /// Several clients may connect one after another.
        /// </summary>
        public void ListenForClients(Thread engineThread) {
            Thread.Sleep(Configuration.Const_ListenInitialDelay);
            string name = PipeName();
            bool finished = false;
            while (!finished && engineThread.IsAlive) {
                using (var server = new NamedPipeServerStream(name, PipeDirection.In, 1,
                    PipeTransmissionMode.Byte, PipeOptions.Asynchronous)) {
                    IAsyncResult ar = server.BeginWaitForConnection(null, null);
                    while (!ar.IsCompleted && engineThread.IsAlive) {
                        Application.DoEvents();
                        ar.AsyncWaitHandle.WaitOne(100);
                    }
                    if (!ar.IsCompleted) break;
                    server.EndWaitForConnection(ar);
                    using (var reader = new StreamReader(server, Encoding.UTF8)) {
                        string line;
                        while ((line = reader.ReadLine()) != null) {
                            if (HandlePipeLine(line)) { finished = true; break; }
                            Application.DoEvents();
                        }
                    }
                }
            }
            while (engineThread.IsAlive) { Application.DoEvents(); Thread.Sleep(50); }
            Thread.Sleep(Configuration.Const_ListenFinalDelay);
        }

        /// <summary>
        /// One line of the channel; true on the terminal message.
        /// </summary>
        protected bool HandlePipeLine(string line) {
            line = line.Trim();
            if (line == Configuration.Const_StataFinishedMessage) return true;
            if (line.StartsWith("TABLE ")) {
                IVelnotroTable t = TC.TableByTag(Tables, line.Substring(6).Trim());
                if (t != null) TC.SetTableStatusByTag(t.TableProperties.Name, TableStatus.TabStatusCurrent);
                return false;
            }
            if (line.StartsWith("DONE ")) {
                string tag = line.Substring(5).Trim();
                IVelnotroTable t = TC.TableByTag(Tables, tag);
                if (t == null) return false;
                cIni list = new cIni(Path.Combine(ModuleInfo.WorkFolder, "TablesList.velnotro"));
                string code = list.ReadValue(ModuleInfo.ModuleName.ToUpper() + "_" + tag.ToUpper(), "ResultCode", "");
                TC.SetTableStatusByTag(tag, code == "0" ? TableStatus.TabStatusSuccess : TableStatus.TabStatusFailed);
                TC.RefreshStatus();
                return false;
            }
            int sp = line.IndexOf(' ');
            int q = line.IndexOf('"');
            if (sp > 0 && q > sp) {
                string kind = line.Substring(sp + 1, q - sp - 1).Trim();
                string text = line.Substring(q).Trim('"');
                AddMessage(text, kind == "ERROR" ? VelnotroColorItem.velnotroRed : VelnotroColorItem.velnotroBlue);
            }
            else if (line.Length > 0) AddMessage(line);
            return false;
        }

        /// <summary>
        /// Called by the engine thread when it ends, so that the listener stops even if the
        /// engine never sent the terminal message.
        /// </summary>
        public void SendTerminalMessageToPipe() {
            try {
                using (var client = new NamedPipeClientStream(".", PipeName(), PipeDirection.Out)) {
                    client.Connect(1000);
                    byte[] b = Encoding.UTF8.GetBytes(Configuration.Const_StataFinishedMessage + "\n");
                    client.Write(b, 0, b.Length);
                    client.Flush();
                }
            }
            catch (TimeoutException) { }
            catch (IOException) { }
        }

        public void DoCleanUp() {
            if (File.Exists(ModuleInfo.FN_StopSignal)) File.Delete(ModuleInfo.FN_StopSignal);
            var a = AtCleanUp;
            if (a != null) a(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Batch run: loads the batch's project, selects its tables (all feasible ones when it
        /// lists none) and generates without asking (OpenOutput is skipped in batch mode); the
        /// report, the job file and the work folder are then copied where the batch says.
        /// </summary>
        public void WorkInBatchMode(VelnotroBatchJob batch) {
            // The job file and the worker take the batch's settings from the module info.
            var info = (TModuleInfo) ModuleInfo;
            info.BatchMode = true;
            info.SuppressSE = batch.SuppressSE;
            info.TestJobFilesOnly = batch.TestJobFilesOnly;
            info.FN_Testing = batch.TestingFile ?? string.Empty;
            LoadFromIniFile(batch.ProjectFile);
            if (string.IsNullOrEmpty(batch.TablesList)) TC.SelectAllTables(Tables);
            else TC.SelectSomeTables(Tables, batch.TablesList);
            OnGenerateTables();
            if (!string.IsNullOrEmpty(batch.JobCopy)) UFile.TryCopyOverwrite(ModuleInfo.FN_Job, batch.JobCopy);
            if (!string.IsNullOrEmpty(batch.OutputCopy) && File.Exists(ModuleInfo.FN_Output))
                UFile.TryCopyOverwrite(ModuleInfo.FN_Output, batch.OutputCopy);
            if (!string.IsNullOrEmpty(batch.ModuleFolderCopy))
                UFile.CopyDirectory(new DirectoryInfo(ModuleInfo.WorkFolder), Directory.CreateDirectory(batch.ModuleFolderCopy));
        }
    }
}
