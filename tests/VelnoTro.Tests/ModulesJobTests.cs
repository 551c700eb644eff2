/*
 * Integration tests for the modules layer, run against a throwaway installation under the temp
 * folder. The constructor writes session and config folders, commits settings, compiles a small
 * module from C# source, packs it with its INI files into .adam zip archives in the program's ADAM
 * folder, and hands the program mocked splash and main-form objects. Each test then switches the
 * ModulesDispatcher to a module (jobmod, the filemod variant, or the built rbf archive) and drives
 * its inputs, table tree, project and job files, batch mode, stop file and named-pipe channel.
 * Loaded modules, cached texts and registered inputs are process-wide statics, so helpers reset
 * them by reflection, in an order that matters because touching the dispatcher loads modules.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.CSharp;
using Moq;
using VelnoTro.Config;
using VelnoTro.Controls;
using VelnoTro.Core.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core.Tables;
using VelnoTro.Library;
using VelnoTro.Modules;
using VelnoTro.Modules.Common;
using VelnoTro.Modules.Manager;
using VelnoTro.Utils;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// A module made by the test (supplier, input tabs, validator, as a real module has them) is
    /// packed into ADAM/jobmod.adam and goes the program's way: found, unpacked, loaded, its ini
    /// files merged, its page created by the modules dispatcher; then tables, job file and the
    /// computation channel are used through the module.
    /// </summary>
    public class ModulesJobTests : IDisposable
    {
        /// <summary>
        /// Compiled once per tag: CompileModule replaces every "jobmod" with the tag, so the
        /// namespace and the ModuleProtoCore name follow it, while JobmodValidator keeps its name
        /// because the replace is case-sensitive. SwitchToFileModule swaps the DataSources
        /// initializer by exact text, so that substring must stay as written. No input here carries
        /// WEIGHT, and with only AREA set the tests expect t2 to stay infeasible. ZONE sits at
        /// (600, 300), beyond the inputs column, for the scroll test.
        /// </summary>
        private const string ModuleSource = @"
using System.Windows.Forms;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Library;
using VelnoTro.Modules;

namespace VelnoTro.Modules.Jobmod {
    public class VelnotroModuleDefinitionSupplier : IVelnotroModuleDefinitionSupplier {
        IVelnotroModuleDefinition IVelnotroModuleDefinitionSupplier.GetVelnotroModuleDefinition() {
            return new ModuleTriplet {
                InputsType = typeof(InputTabs),
                ProtoCore = new ModuleProtoCore(""jobmod"") { AllowFREQ = true, AllowSE = true, DataSources = ""HH IND"" },
                TablesValidator = new JobmodValidator()
            };
        }
    }

    public class JobmodValidator : ValidationBuilder.TablesValidator {
        public override bool IsTableFeasible(string tableName) {
            if (tableName == ""t1"") return Val(""AREA"");
            if (tableName == ""t2"") return Val(""AREA"") && Val(""WEIGHT"");
            if (tableName == ""custom_table"") return Val(""CUSTOMT"");
            return false;
        }
    }

    public class InputTabs : BaseInputTabs, IInputTabs {
        private readonly TabControl _tabs = new TabControl();
        private readonly TextboxInput _area = new TextboxInput { TagVelnotro = ""AREA"" };
        private readonly TextboxInput _zone = new TextboxInput { TagVelnotro = ""ZONE"", Location = new System.Drawing.Point(600, 300) };
        public InputTabs() {
            var page = new TabPage(""Inputs"");
            page.Controls.Add(_area);
            page.Controls.Add(_zone);
            _tabs.TabPages.Add(page);
        }
        // As the modules switch an input by another: a zone is of an area.
        protected override void ParentModule_AfterLoad(object sender, System.EventArgs e) {
            _zone.Enabled = _area.StringValue != """";
        }
        public TabControl InputPages { get { return _tabs; } }
        public void Localize() { }
    }
}";

        /// <summary>
        /// Unique per test, because xUnit makes a new instance for each test; it holds session,
        /// config, program folders and the compiled DLLs, and Dispose deletes it recursively.
        /// </summary>
        private readonly string _root;
        /// <summary>
        /// The mocked IntegrateModuleToMainForm adds each module page here, so tests can check
        /// SelectedTab, and ShowModulePage docks it into a real window.
        /// </summary>
        private readonly TabControl _modulesTabs = new TabControl();
        /// <summary>
        /// Collects the Tools menu items a module hands to IntegrateCustomTabMenuItem; it is never
        /// cleared, so items of every load in a test pile up and tests pick the newest by Tag.
        /// </summary>
        private readonly List<ToolStripMenuItem> _customTabItems = new List<ToolStripMenuItem>();

        /// <summary>
        /// The order is required: session files and settings first, then the text cache is reset,
        /// then archives go into the program folder (whose path comes from HomeDir), then host
        /// mocks, and the module reload comes last.
        /// </summary>
        public ModulesJobTests()
        {
            // Format "N" gives 32 hex digits without dashes, so each test gets its own folder
            // name.
            _root = Path.Combine(Path.GetTempPath(), "jobmod_" + Guid.NewGuid().ToString("N"));
            string ini = Path.Combine(_root, "session", "INI");
            Directory.CreateDirectory(ini);
            Directory.CreateDirectory(Path.Combine(_root, "session", "ADO"));
            Directory.CreateDirectory(Path.Combine(_root, "config", "VELNOTRO"));
            // The language list is split on whitespace; each language gets four empty INI files,
            // so two languages give eight files.
            foreach (string lang in VelnoTro.Local.LanguageManager.GetReleaseLanguages().Split())
                foreach (string file in new[] { "interface_", "fields_", "strings_", "velnotro_" })
                    File.WriteAllText(Path.Combine(ini, file + lang + ".ini"), "");
            // The language-neutral INI files, also empty, so the session finds each one it opens.
            foreach (string file in new[] { "velnotro_tree.ini", "velnotro_tables.ini", "velnotro_graphs.ini", "velnotro_fields0.ini" })
                File.WriteAllText(Path.Combine(ini, file), "");
            // Overwrites the empty English strings file written by the loop above, so it must come
            // after it; the job test looks for this message text.
            File.WriteAllText(Path.Combine(ini, "strings_ENG.ini"), "[STRINGS]\r\nNO_TABLES_SELECTED=No table is selected\r\n");
            // Drops settings and session other test classes left before new values are written.
            PivotReportTests.ForgetSettingsAndSession();
            // Points the per-user configuration location into the test's folder, which holds the
            // VELNOTRO folder made above.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_root, "config"));
            Configuration.WriteStringValue("APPLICATIONS", "VELNOTRO_session", Path.Combine(_root, "session"));
            Configuration.WriteStringValue("VELNOTRO", "HomeDir", Path.Combine(_root, "program"));
            // offmod is named as switched off, so although its archive is in ADAM the first test
            // expects GetModuleIndex("offmod") to be -1.
            Configuration.WriteStringValue("MODULES", "SwitchedOff", "offmod");
            // Settings are committed before anything reads them; FileInProgramDirectory below
            // depends on HomeDir.
            Configuration.CommitIniSettings();
            // Texts cached from an earlier session would otherwise be reused.
            ForgetTexts();

            // The ADAM folder under the program directory, where module archives are looked for.
            string adam = Configuration.FileInProgramDirectory("ADAM" + Path.DirectorySeparatorChar);
            Directory.CreateDirectory(adam);
            // offmod exists only to show that a switched-off module is left out.
            using (var zip = new ZipOutputStream(File.Create(Path.Combine(adam, "offmod.adam"))))
            {
                // The entry name has the same VelnoTro.Modules.<tag>.dll pattern as the file
                // CompileModule writes.
                Put(zip, "VelnoTro.Modules.offmod.dll", File.ReadAllBytes(CompileModule("offmod")));
                Put(zip, "INI/tables_ENG.ini", Encoding.ASCII.GetBytes("[MODULE]\r\nNAME=Switched-off module\r\n"));
            }
            using (var zip = new ZipOutputStream(File.Create(Path.Combine(adam, "jobmod.adam"))))
            {
                Put(zip, "VelnoTro.Modules.jobmod.dll", File.ReadAllBytes(CompileModule("jobmod")));
                // The [MODULE] NAME plus one section per table, named module tag, underscore,
                // table name.
                Put(zip, "INI/tables_ENG.ini", Encoding.ASCII.GetBytes(
                    "[MODULE]\r\nNAME=Job module\r\n[jobmod_t1]\r\ntitle=Households by area\r\n[jobmod_t2]\r\ntitle=Weighted households\r\n"));
                // ROOT lists t1 then t2, the order the first test expects in module.Tables.
                Put(zip, "INI/tree.ini", Encoding.ASCII.GetBytes("[jobmod_TREE]\r\nROOT=t1 t2\r\n"));
                Put(zip, "INI/Fields_ENG.ini", Encoding.ASCII.GetBytes("[AREA]\r\nlabel=Area\r\n[ZONE]\r\nlabel=Zone\r\n"));
            }

            // The program's host: splash (progress while modules load) and main form (the tab
            // holder the module page joins).
            var splash = new Mock<ISplashForm>();
            // A real ProgressBar so loading code can set progress on it; SetupProperty makes
            // StatusText2 keep whatever is assigned.
            splash.SetupGet(s => s.Bar).Returns(new ProgressBar());
            splash.SetupProperty(s => s.StatusText2);
            Configuration.SplashProgress = splash.Object;
            var mainForm = new Mock<IMainForm>();
            mainForm.SetupGet(f => f.ModulesTabHolder).Returns(_modulesTabs);
            // Moq builds the ProgDisplay mock itself for these recursive setups; both return real
            // strip controls.
            mainForm.SetupGet(f => f.ProgDisplay.StatusLabel).Returns(new ToolStripStatusLabel());
            mainForm.SetupGet(f => f.ProgDisplay.ProgressBar).Returns(new ToolStripProgressBar());
            // Does what the main form would: a menu item for the module and its page added to the
            // tab holder; the first page added to an empty TabControl becomes its SelectedTab,
            // which the first test checks.
            mainForm.Setup(f => f.IntegrateModuleToMainForm(It.IsAny<IModule>()))
                .Callback<IModule>(m => { m.MenuItem = new ToolStripMenuItem(); _modulesTabs.TabPages.Add(m.Page); });
            // The list's Add is passed as the callback, so every item handed over lands in
            // _customTabItems.
            mainForm.Setup(f => f.IntegrateCustomTabMenuItem(It.IsAny<ToolStripMenuItem>())).Callback<ToolStripMenuItem>(_customTabItems.Add);
            Configuration.MainFormReference = mainForm.Object;

            // Last, so the next touch of the dispatcher loads from the archives just written under
            // the settings just committed.
            ForgetLoadedModules();
        }

        /// <summary>
        /// Page, worker and registered inputs go first, while the dispatcher statics still hold
        /// them; then host references, tab holder, texts and settings; the folder is deleted last.
        /// </summary>
        public void Dispose()
        {
            ForgetModulePage();
            Configuration.MainFormReference = null;
            Configuration.SplashProgress = null;
            _modulesTabs.Dispose();
            ForgetTexts();
            PivotReportTests.ForgetSettingsAndSession();
            // Recursive delete takes the compiled DLLs and archives with it.
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// The interface texts are cached from the session on first use; the next user reads its own.
        /// </summary>
        internal static void ForgetTexts()
        {
            // Setting the private static _singletonInstance of TEXT to null makes the next use
            // build it again from the current session; if the field were renamed GetField would
            // return null and SetValue would throw.
            typeof(VelnoTro.Local.TEXT).GetField("_singletonInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        /// <summary>
        /// The modules are loaded once per process, on first use of the factory; the test loads
        /// its own again.
        /// </summary>
        private static void ForgetLoadedModules()
        {
            // The module list first: the first touch of the dispatcher loads the modules.
            ModulesListProvider.RefreshModuleEntries();
            // Clearing _enabledModulesCache makes the enabled list be built again from the ADAM
            // folder and the SwitchedOff setting.
            typeof(ModulesDispatcher).GetField("_enabledModulesCache", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // Invoking a type initializer reruns the static constructor and static field
            // initializers of an already initialised type, putting its statics back to their first
            // state.
            typeof(ModulesProtoFactory).TypeInitializer.Invoke(null, null);
            typeof(ModulesDispatcher).TypeInitializer.Invoke(null, null);
            // Also clears the current module, worker and inputs left by a page of the previous
            // load.
            ForgetModulePage();
        }

        /// <summary>
        /// Without this, a new page's inputs would share tags with the old page's still-registered
        /// ones, and GetControlByTag could return the old control.
        /// </summary>
        private static void ForgetModulePage()
        {
            ModulesDispatcher.CurrentModule = null;
            // Removes the mock worker the batch test registers.
            ModulesDispatcher.RegisterWorker(null);
            // Inputs stay registered for the process; those of an earlier page of the module go.
            object dispatcher = typeof(InputsDispatcher).GetField("_i", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            if (dispatcher == null) return;
            // _subscribers is the ArrayList of every registered input control.
            var inputs = (System.Collections.ArrayList) typeof(InputsDispatcher).GetField("_subscribers", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dispatcher);
            // ToList copies first, so removing from the ArrayList does not break the enumeration;
            // inputs without a parent module, and those of modules other than jobmod and filemod,
            // stay.
            foreach (IInputControl c in inputs.Cast<IInputControl>().ToList())
                if (c.AssignedParentModule != null && (c.AssignedParentModule.ModuleInfo.ModuleName == "jobmod" || c.AssignedParentModule.ModuleInfo.ModuleName == "filemod")) inputs.Remove(c);
        }

        /// <summary>
        /// Compiles with the CodeDOM C# provider into _root, referencing three framework assemblies
        /// and the program's three assemblies from the test output folder; any error fails the test
        /// with all messages joined. For tag "offmod" the result is
        /// _root/VelnoTro.Modules.offmod.dll with namespace VelnoTro.Modules.offmod and
        /// ModuleProtoCore("offmod").
        /// </summary>
        private string CompileModule(string tag, string source = ModuleSource)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            var options = new CompilerParameters { OutputAssembly = Path.Combine(_root, "VelnoTro.Modules." + tag + ".dll") };
            options.ReferencedAssemblies.AddRange(new[] { "System.dll", "System.Windows.Forms.dll", "System.Drawing.dll" });
            foreach (string a in new[] { "VelnoTro.Core.dll", "VelnoTro.Controls.dll", "VelnoTro.Modules.dll" })
                options.ReferencedAssemblies.Add(Path.Combine(dir, a));
            using (var provider = new CSharpCodeProvider())
            {
                CompilerResults r = provider.CompileAssemblyFromSource(options, source.Replace("jobmod", tag));
                Assert.False(r.Errors.HasErrors, string.Join("\n", r.Errors.Cast<CompilerError>().Select(e => e.ToString())));
            }
            return options.OutputAssembly;
        }

        /// <summary>
        /// One zip entry: CloseEntry ends it before the next PutNextEntry, and disposing the
        /// ZipOutputStream in the caller's using writes the archive directory and closes the file.
        /// </summary>
        private static void Put(ZipOutputStream zip, string name, byte[] content)
        {
            zip.PutNextEntry(new ZipEntry(name));
            zip.Write(content, 0, content.Length);
            zip.CloseEntry();
        }

        /// <summary>
        /// The cast to CommonM throws if the current module is of another type.
        /// </summary>
        private CommonM SwitchToTestModule()
        {
            // Only the constructor's effect is wanted; the instance is not kept.
            new ModulesDispatcher();
            Assert.True(ModulesDispatcher.SwitchToModuleByModuleTag("jobmod"));
            return (CommonM) ModulesDispatcher.CurrentModule;
        }

        /// <summary>
        /// The module again as "filemod", its datasets on a single-file selector (as livestock's)
        /// and a custom-tables group in its tree.
        /// </summary>
        private CommonM SwitchToFileModule()
        {
            // Written during the test, after the constructor's load, which is why the modules are
            // reloaded below.
            string adam = Configuration.FileInProgramDirectory("ADAM" + Path.DirectorySeparatorChar);
            using (var zip = new ZipOutputStream(File.Create(Path.Combine(adam, "filemod.adam"))))
            {
                // filemod gets no multi-file sources and one single-file source HH; if the
                // searched text did not match exactly, Replace would return the source unchanged
                // and filemod would keep HH IND.
                string source = ModuleSource.Replace(@"DataSources = ""HH IND""", @"DataSources = """", DataSourcesSingle = ""HH""");
                Put(zip, "VelnoTro.Modules.filemod.dll", File.ReadAllBytes(CompileModule("filemod", source)));
                Put(zip, "INI/tables_ENG.ini", Encoding.ASCII.GetBytes("[MODULE]\r\nNAME=File module\r\n"));
                // ROOT holds t1 and the @CUSTOM group, which lists custom_table; the validator
                // makes custom_table feasible on CUSTOMT.
                Put(zip, "INI/tree.ini", Encoding.ASCII.GetBytes("[filemod_TREE]\r\nROOT=t1 @CUSTOM\r\nCUSTOM=custom_table\r\n"));
            }
            ForgetLoadedModules();
            new ModulesDispatcher();
            Assert.True(ModulesDispatcher.SwitchToModuleByModuleTag("filemod"));
            return (CommonM) ModulesDispatcher.CurrentModule;
        }

        /// <summary>
        /// RBF as the build packs it, with the session's INI files as shipped.
        /// </summary>
        private CommonM SwitchToBuiltRbf()
        {
            // Shipped INI files replace the empty ones before texts and modules are reset, so both
            // read them; File.Copy without overwrite throws if rbf.adam is already there, which a
            // fresh _root rules out.
            UseShippedSessionFiles();
            File.Copy(GenerateTests.Built("ProductA", "VelnoTro", "bin", "Debug", "ADAM", "rbf.adam"),
                Configuration.FileInProgramDirectory("ADAM" + Path.DirectorySeparatorChar + "rbf.adam"));
            ForgetTexts();
            ForgetLoadedModules();
            new ModulesDispatcher();
            Assert.True(ModulesDispatcher.SwitchToModuleByModuleTag("rbf"));
            return (CommonM) ModulesDispatcher.CurrentModule;
        }

        /// <summary>
        /// The module page in a window of the program's size.
        /// </summary>
        private Form ShowModulePage()
        {
            // 1200 by 800, the size the layout and scroll tests measure against.
            var form = new Form { Size = new Size(1200, 800) };
            // Docking fills the form, so the module page takes the window's size.
            _modulesTabs.Dock = DockStyle.Fill;
            form.Controls.Add(_modulesTabs);
            form.Show();
            // Runs pending layout and paint messages before the caller measures anything.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// The session's INI files as the program ships them, in place of the test's empty ones.
        /// </summary>
        private void UseShippedSessionFiles()
        {
            // Overwrite is true because the constructor has already written empty files under the
            // same names.
            foreach (string file in Directory.GetFiles(GenerateTests.Built("ProductA", "VelnoTro", "session", "INI")))
                File.Copy(file, Path.Combine(_root, "session", "INI", Path.GetFileName(file)), true);
        }

        /// <summary>
        /// Depth-first and lazy: each child comes before its own descendants.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
        }

        /// <summary>
        /// The controller's messages as strings, so tests can look for a text.
        /// </summary>
        private static IEnumerable<string> Messages(TablesController tc)
        {
            return tc.Model.Messages.Messages.Select(m => m.ToString());
        }

        [Fact]
        public void ModulePageShowsTheTreeOfItsTables_FeasibilityFollowsTheInputs_SelectionCounts()
        {
            // Module t1 needs AREA, so it starts infeasible; once AREA is set, t1 becomes feasible
            // while t2 still lacks WEIGHT.
            CommonM module = SwitchToTestModule();
            var tc = (TablesController) module.TablesProcessor;

            Assert.Same(module.Page, _modulesTabs.SelectedTab);
            Assert.Equal(-1, ModulesProtoFactory.GetModuleIndex("offmod"));
            Assert.Equal(new[] { "t1", "t2" }, module.Tables.Select(t => t.TableProperties.Name));
            Assert.False(module.Tables.First().Feasible);

            InputsDispatcher.GetControlByTag("jobmod", "AREA").SetStringValue("north");
            IVelnotroTable t1 = tc.TableByTag(module.Tables, "t1");
            IVelnotroTable t2 = tc.TableByTag(module.Tables, "t2");
            Assert.True(t1.Feasible);
            Assert.False(t2.Feasible);

            // Ticking the root ticks the subtree, yet only the feasible t1 ends selected: 1
            // selected, 1 feasible, 2 in all.
            tc.TrySelectNode(tc.Model.TablesHierarchy, true);
            TableTreeStats stats = tc.GiveStats(module.Tables);
            Assert.Equal(1, stats.Selected);
            Assert.Equal(1, stats.Feasible);
            Assert.Equal(2, stats.Total);
            Assert.True(t1.Selected);
        }

        /// <summary>
        /// With the shipped interface and field texts, no caption or label of the module page, of
        /// the pages its Tools items show, or of those items is left as a "#key#" marker ("##" is
        /// an unnamed control, which has no key).
        /// </summary>
        [Fact]
        public void ModulePageAndItsToolsItemsHaveTheirEnglishTexts()
        {
            // Shipped files are copied before texts and modules are reset, so the page is built
            // with real captions.
            UseShippedSessionFiles();
            var items = new List<ToolStripMenuItem>();
            // Mock.Get returns the Moq mock behind the main form; this newer setup wins over the
            // constructor's, so items go to the local list.
            Mock.Get(Configuration.MainFormReference).Setup(f => f.IntegrateCustomTabMenuItem(It.IsAny<ToolStripMenuItem>()))
                .Callback<ToolStripMenuItem>(items.Add);
            ForgetTexts();
            ForgetLoadedModules();

            CommonM module = SwitchToTestModule();
            // Clicking each item shows its page, so those pages' captions are read too.
            items.ForEach(i => i.PerformClick());

            // Declared null first so the lambda can call itself on each child.
            Func<Control, IEnumerable<string>> texts = null;
            texts = c => new[] { c.Text }.Concat(c.Controls.Cast<Control>().SelectMany(texts));
            var markers = items.Select(i => i.Text).Concat(texts(module.Page))
                .Where(t => t.Length > 2 && !VelnoTro.Local.TEXT.IsValidTranslation(t));
            // Four Tools items for this module.
            Assert.Equal(4, items.Count);
            Assert.Empty(markers);
        }

        [Fact]
        public void JobFileHoldsHeaderInputsFilesAndSelectedTables_AJobWithoutTablesIsRefused()
        {
            CommonM module = SwitchToTestModule();
            var tc = (TablesController) module.TablesProcessor;
            InputsDispatcher.GetControlByTag("jobmod", "AREA").SetStringValue("north");
            // Only t1 is ticked; with AREA set it is feasible.
            tc.TrySelectNode(tc.GetNodeForTable("t1"), true);

            // PrepareJobFile comes before SaveToJobIniFile wherever these tests write a job.
            module.ModuleInfo.PrepareJobFile();
            module.SaveToJobIniFile();

            var job = new cIni(module.ModuleInfo.FN_Job);
            Assert.Equal("jobmod", job.ReadValue("HEADER", "module"));
            // \\.\pipe\ is the Windows form of a local named-pipe path.
            Assert.StartsWith(@"\\.\pipe\VELNOTRO", job.ReadValue("HEADER", "pipe_name"));
            Assert.Equal(Configuration.ConfigFileName(), job.ReadValue("HEADER", "OptionsFileLong"));
            Assert.Equal(module.ModuleInfo.FN_Output, job.ReadValue("CONFIG_FILES", "OutputFile"));
            Assert.Equal("north", job.ReadValue("INPUTS", "AREA"));
            // One FILES_ section per data source in DataSources "HH IND".
            Assert.NotNull(job.ReadKeys("FILES_HH"));
            Assert.NotNull(job.ReadKeys("FILES_IND"));
            Assert.Equal("1", job.ReadValue("SELECTED_TABLES", "n_items"));
            Assert.Equal("t1", job.ReadValue("SELECTED_TABLES", "item1"));
            Assert.True(module.InspectJobFile());

            tc.TrySelectNode(tc.GetNodeForTable("t1"), false);
            module.SaveToJobIniFile();
            // With no table ticked the job is refused and the message comes from the
            // strings_ENG.ini written in the constructor.
            Assert.False(module.InspectJobFile());
            Assert.Contains("No table is selected", Messages(tc));
        }

        [Fact]
        public void ProjectFileKeepsModuleAndInputs_LoadingItRestoresThemAndNamesTheProject()
        {
            CommonM module = SwitchToTestModule();
            IInputControl area = InputsDispatcher.GetControlByTag("jobmod", "AREA");
            area.SetStringValue("north");
            string project = Path.Combine(_root, "p.velnotro");

            module.SaveToProjectIniFile(project);
            // Cleared, so only the load below can bring "north" back.
            area.SetStringValue("");
            module.LoadFromIniFile(project);

            Assert.Equal("jobmod", new cIni(project).ReadValue("HEADER", "module"));
            Assert.Equal("north", area.StringValue);
            // Save then writes to it without asking a name, and the title shows it.
            Assert.Equal(project, module.ModuleInfo.FN_Project);
            // t1 is feasible again because the restored AREA value reaches the validator.
            Assert.True(((TablesController) module.TablesProcessor).TableByTag(module.Tables, "t1").Feasible);
        }

        [Fact]
        public void AModuleShownFreshStartsAsItsControlsSay()
        {
            CommonM module = SwitchToTestModule();
            // As on a fresh page; the module's ParentModule_AfterLoad disables ZONE because AREA
            // is empty.
            module.EnableInputsTab(null);

            Assert.False(((Control) InputsDispatcher.GetControlByTag("jobmod", "ZONE")).Enabled);
        }

        [Fact]
        public void ResetGivesEachInputItsDefault_DropsTheCustomTables_LeavesTheProjectUnchanged()
        {
            CommonM module = SwitchToFileModule();
            InputsDispatcher.GetControlByTag("filemod", "AREA").SetStringValue("north");
            // RECMISS and MV_GRID are not in the module's source; they come with the common module
            // pages.
            InputsDispatcher.GetControlByTag("filemod", "RECMISS").SetStringValue("1");
            InputsDispatcher.GetControlByTag("filemod", "MV_GRID").SetStringValue("YWdl,OTk=");
            module.AddCustomTable("Households by zone", "");

            module.ResetModule();

            Assert.Equal("", InputsDispatcher.GetControlByTag("filemod", "AREA").StringValue);
            // The default of RECMISS is "0", not empty.
            Assert.Equal("0", InputsDispatcher.GetControlByTag("filemod", "RECMISS").StringValue);
            Assert.Equal("", InputsDispatcher.GetControlByTag("filemod", "MV_GRID").StringValue);
            Assert.DoesNotContain(module.Tables, t => t.TableProperties.CustomFlag);
            // Resetting does not count as a change to the project.
            Assert.False(module.ModuleInfo.ChangedSettings);
        }

        [Fact]
        public void OpeningAProjectShowsOnlyItsOwnCustomTables()
        {
            CommonM module = SwitchToFileModule();
            string with = Path.Combine(_root, "with.velnotro"), without = Path.Combine(_root, "without.velnotro");
            module.SaveToProjectIniFile(without);
            module.AddCustomTable("Households by zone", "");
            module.SaveToProjectIniFile(with);

            // The same project opened over itself must not add its custom table again: after the
            // last "with" one is shown.
            foreach (string project in new[] { with, without, with, with })
                module.LoadFromIniFile(project);
            int shown = module.Tables.Count(t => t.TableProperties.CustomFlag);
            // A project without custom tables removes the one shown.
            module.LoadFromIniFile(without);

            Assert.Equal(1, shown);
            Assert.DoesNotContain(module.Tables, t => t.TableProperties.CustomFlag);
        }

        /// <summary>
        /// A project's custom table opened over the same one is decided and takes its tick; Delete
        /// on a custom table removes it once the user confirms; with the ticked tables computed,
        /// Generate goes on again (the report is made from them).
        /// </summary>
        [Fact]
        public void AReopenedCustomTableIsTicked_DeleteRemovesACustomTable_ComputedTicksGenerateAgain()
        {
            CommonM module = SwitchToFileModule();
            var tc = (TablesController) module.TablesProcessor;
            string project = Path.Combine(_root, "custom.velnotro");
            module.AddCustomTable("Households by zone", "");
            module.SaveToProjectIniFile(project);
            module.LoadFromIniFile(project);
            // Single throws if reopening the project duplicated its custom table.
            string kept = module.Tables.Single(t => t.TableProperties.CustomFlag).TableProperties.Name;
            tc.TrySelectNode(tc.GetNodeForTable(kept), true);
            module.AddCustomTable("Households by area", "");
            // The last table is the one just added; selecting its node makes Delete act on it.
            var node = (TreeNode) tc.GetNodeForTable(module.Tables.Last().TableProperties.Name).RepresentationNode;
            node.TreeView.SelectedNode = node;

            using (var timer = new System.Windows.Forms.Timer { Interval = 300 })
            {
                // The user confirms the removal.
                timer.Tick += (s, e) =>
                {
                    // The Windows Forms timer ticks on the UI thread, and a modal form runs its
                    // own message loop, so the tick fires while the confirmation waits.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (box != null) box.DialogResult = DialogResult.Yes;
                };
                timer.Start();
                // OnKeyDown is protected, so it is invoked by reflection to raise KeyDown as a
                // Delete key press would.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(node.TreeView, new object[] { new KeyEventArgs(Keys.Delete) });
            }
            // Marks the kept table computed, so the job with only computed tables ticked must
            // still be accepted.
            tc.SetTableStatusByTag(kept, TableStatus.TabStatusSuccess);
            module.ModuleInfo.PrepareJobFile();
            module.SaveToJobIniFile();

            IVelnotroTable custom = module.Tables.Single(t => t.TableProperties.CustomFlag);
            Assert.Equal(kept, custom.TableProperties.Name);
            Assert.True(custom.Selected);
            Assert.True(module.InspectJobFile());
        }

        [Fact]
        public void AChangedInputSendsAComputedTableToTheNextJobAgain()
        {
            CommonM module = SwitchToTestModule();
            var tc = (TablesController) module.TablesProcessor;
            IInputControl area = InputsDispatcher.GetControlByTag("jobmod", "AREA");
            area.SetStringValue("north");
            tc.TrySelectNode(tc.GetNodeForTable("t1"), true);
            // t1 counts as computed before the input changes.
            tc.SetTableStatusByTag("t1", TableStatus.TabStatusSuccess);

            area.SetStringValue("south");
            module.ModuleInfo.PrepareJobFile();
            module.SaveToJobIniFile();

            // The change to AREA sends t1 to the next job although it had succeeded.
            Assert.Equal("t1", new cIni(module.ModuleInfo.FN_Job).ReadValue("SELECTED_TABLES", "item1"));
        }

        [Fact]
        public void ARecodeEnteredInTheMissingValuesGridMarksTheProjectChangedAndGoesToTheJob()
        {
            CommonM module = SwitchToTestModule();
            var recode = (Control) InputsDispatcher.GetControlByTag("jobmod", "RECMISS");
            ((IInputControl) recode).SetStringValue("1");
            // The recode grid is the single DataGridView beside RECMISS in the same parent.
            DataGridView grid = recode.Parent.Controls.OfType<DataGridView>().Single();
            // Reset here so the assertion below sees only the grid edit.
            module.ModuleInfo.ChangedSettings = false;

            grid.Rows.Add("age", "");
            grid.Rows[0].Cells[1].Value = "99";
            Assert.True(module.ModuleInfo.ChangedSettings);
            module.ModuleInfo.PrepareJobFile();
            module.SaveToJobIniFile();

            var job = new cIni(module.ModuleInfo.FN_Job);
            Assert.Equal("1", job.ReadValue("INPUTS", "RECMISS"));
            // The grid's one row goes to the job in the same encoded form the reset test writes.
            Assert.Equal("YWdl,OTk=", job.ReadValue("INPUTS", "MV_GRID"));
        }

        [Fact]
        public void BatchJobLoadsTheProjectSelectsItsTablesAndGeneratesWithItsSettings()
        {
            CommonM module = SwitchToTestModule();
            InputsDispatcher.GetControlByTag("jobmod", "AREA").SetStringValue("north");
            string project = Path.Combine(_root, "p.velnotro");
            module.SaveToProjectIniFile(project);
            // Cleared, so AREA in the job can only come from the project the batch loads.
            InputsDispatcher.GetControlByTag("jobmod", "AREA").SetStringValue("");
            string batchFile = Path.Combine(_root, "batch.ini");
            // An empty [TESTING]: VelnotroBatchJob (VelnoTro.Core) fails on a file without that section.
            File.WriteAllText(batchFile, "[VELNOTRO_BATCH]\r\nProject=" + project + "\r\nTablesList=t1 t2\r\nSuppressSE=1\r\n[TESTING]\r\n");
            // Stands in for the computation run; it only writes the job file, which the assertions
            // read.
            var worker = new Mock<IVelnotroWorker>();
            worker.Setup(w => w.DoEverything()).Callback(() =>
            {
                module.ModuleInfo.PrepareJobFile();
                module.SaveToJobIniFile();
            });
            ModulesDispatcher.RegisterWorker(worker.Object);

            ModulesDispatcher.WorkInBatchMode(VelnotroBatchJob.GetJobFromFile(new[] { batchFile }));

            var job = new cIni(module.ModuleInfo.FN_Job);
            Assert.Equal("north", job.ReadValue("INPUTS", "AREA"));
            // FREQ is on because the module allows it; SE is off because of SuppressSE=1.
            Assert.Equal("1", job.ReadValue("INPUTS", "FREQ"));
            Assert.Equal("0", job.ReadValue("INPUTS", "SE"));
            // TablesList names t1 and t2, but only the feasible t1 is selected.
            Assert.Equal("1", job.ReadValue("SELECTED_TABLES", "n_items"));
            Assert.Equal("t1", job.ReadValue("SELECTED_TABLES", "item1"));
        }

        [Fact]
        public void WhileGeneratingTheButtonStopsTheRunThroughTheStopFile_CleanUpRemovesIt()
        {
            CommonM module = SwitchToTestModule();
            var tc = (TablesController) module.TablesProcessor;
            InputsDispatcher.GetControlByTag("jobmod", "AREA").SetStringValue("north");
            tc.TrySelectNode(tc.GetNodeForTable("t1"), true);

            // Disabling the controls puts the module in its busy state, in which the Generate
            // button stops the run.
            module.DisableControls();
            Assert.True(module.IsBusy);
            tc.GButtonClicked();
            Assert.True(File.Exists(module.ModuleInfo.FN_StopSignal));

            // Cleanup removes the stop file and EnableControls ends the busy state.
            module.DoCleanUp();
            module.EnableControls();
            Assert.False(File.Exists(module.ModuleInfo.FN_StopSignal));
            Assert.False(module.IsBusy);
            // The selection is unchanged, so the button can start the next run.
            Assert.True(tc.View.GenerateTablesBtn.Enabled);
        }

        [Fact]
        public void ChannelSetsTableStatusesAndMessages_TheTerminalMessageEndsListening()
        {
            CommonM module = SwitchToTestModule();
            var tc = (TablesController) module.TablesProcessor;
            InputsDispatcher.GetControlByTag("jobmod", "AREA").SetStringValue("north");
            tc.TrySelectNode(tc.GetNodeForTable("t1"), true);
            module.ModuleInfo.PrepareJobFile();
            module.SaveToJobIniFile();
            string pipe = new cIni(module.ModuleInfo.FN_Job).ReadValue("HEADER", "pipe_name");
            // NamedPipeClientStream wants the bare name: "\\.\pipe\NAME" gives "NAME", the text
            // after the last backslash.
            pipe = pipe.Substring(pipe.LastIndexOf('\\') + 1);
            // One result code per table; the test expects t1 to end as success with 0 despite its
            // ERROR line, and t2 failed with 3.
            File.WriteAllText(Path.Combine(module.ModuleInfo.WorkFolder, "TablesList.velnotro"), "[JOBMOD_t1]\r\nResultCode=0\r\n[JOBMOD_t2]\r\nResultCode=3\r\n");

            bool lateClientServed = false;
            // Plays the computation process: it sends table progress, a timestamped error message
            // and the terminal message through the pipe.
            var engine = new Thread(() =>
            {
                using (var client = new NamedPipeClientStream(".", pipe, PipeDirection.Out))
                {
                    // Waits up to 10 seconds for the listener.
                    client.Connect(10000);
                    byte[] b = Encoding.UTF8.GetBytes("TABLE t1\n14/12/2026#10:00:00 ERROR \"t1: no weights\"\nDONE t1\nTABLE t2\nDONE t2\nSTATA_FINISHED\n");
                    client.Write(b, 0, b.Length);
                    client.Flush();
                }
                // After the terminal message nobody listens any more.
                Thread.Sleep(1000);
                // With no server Connect throws after 500 ms, so lateClientServed stays false.
                using (var late = new NamedPipeClientStream(".", pipe, PipeDirection.Out))
                    try { late.Connect(500); lateClientServed = true; }
                    catch (Exception) { }
            });
            engine.Start();
            // Runs on the test thread; the test expects the engine thread to have ended by the
            // time this returns.
            module.ListenForClients(engine);

            Assert.False(engine.IsAlive);
            Assert.False(lateClientServed);
            Assert.Equal(TableStatus.TabStatusSuccess, tc.TableByTag(module.Tables, "t1").Status);
            Assert.Equal(TableStatus.TabStatusFailed, tc.TableByTag(module.Tables, "t2").Status);
            Assert.Contains("t1: no weights", Messages(tc));
        }

        [Fact]
        public void FirstDatasetOfAProjectOnASingleFileSelectorUnlocksTheInputs()
        {
            CommonM module = SwitchToFileModule();
            var area = (Control) InputsDispatcher.GetControlByTag("filemod", "AREA");
            // Inputs stay locked until a dataset is present.
            Assert.False(area.Enabled);
            string project = Path.Combine(_root, "p.velnotro");
            var ini = new cIni(project);
            // The FILES_HH value is the encoded label, a tab, and the encoded path of a dataset
            // with the variable hhid.
            ini.WriteValue("FILES_HH", "value", UFormat.UUEncode("Households") + "\t" + UFormat.UUEncode(DataPaneTests.MakeDataset(_root, "hh.dta", "hhid")));
            ini.Commit();

            module.LoadFromIniFile(project);

            Assert.True(area.Enabled);
        }

        [Fact]
        public void AnInputBeyondTheInputsColumnScrollsIntoView()
        {
            SwitchToTestModule();
            using (ShowModulePage())
            {
                var zone = (Control) InputsDispatcher.GetControlByTag("jobmod", "ZONE");
                // A TabPage is a ScrollableControl; at the window's size ZONE lies outside its
                // client area.
                var page = (ScrollableControl) zone.Parent;
                Assert.False(page.ClientRectangle.Contains(zone.Bounds));

                page.ScrollControlIntoView(zone);

                Assert.True(page.ClientRectangle.Contains(zone.Bounds));
            }
        }

        [Fact]
        public void TreeNodesTakeThePaletteColoursOfTheirState()
        {
            CommonM module = SwitchToTestModule();
            var tc = (TablesController) module.TablesProcessor;
            InputsDispatcher.GetControlByTag("jobmod", "AREA").SetStringValue("north");
            // With AREA set, t1 shows the feasible colours.
            var node = (TreeNode) tc.GetNodeForTable("t1").RepresentationNode;
            Assert.Equal(AColor.Table_Feasible_FG, node.ForeColor);
            Assert.Equal(AColor.Table_Feasible_BG, node.BackColor);

            tc.SetTableStatusByTag("t1", TableStatus.TabStatusSuccess);

            // A succeeded table takes the OK foreground colour.
            Assert.Equal(AColor.Table_OK_FG, node.ForeColor);
        }

        [Fact]
        public void DoubleClickOnATableShowsItsPreviewPicture()
        {
            CommonM module = SwitchToTestModule();
            var tc = (TablesController) module.TablesProcessor;
            // Previews are looked for as <table>.png in png_previews under the module's ADAM
            // folder of the session.
            string previews = Path.Combine(VelnoTro_Session.SessionFolder, "ADAM", "jobmod", "png_previews");
            Directory.CreateDirectory(previews);
            using (var picture = new Bitmap(40, 30)) picture.Save(Path.Combine(previews, "t1.png"), ImageFormat.Png);
            var node = (TreeNode) tc.GetNodeForTable("t1").RepresentationNode;
            // Stays Empty if the preview window never opens, and the assertion then fails.
            Size shown = Size.Empty;

            using (var timer = new System.Windows.Forms.Timer { Interval = 300 })
            {
                // Closes the preview window, which waits for the user.
                timer.Tick += (s, e) =>
                {
                    Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    // Ticks before the window opens return here, and the timer keeps ticking.
                    if (window == null) return;
                    PictureBox box = window.Controls.OfType<PictureBox>().FirstOrDefault();
                    if (box != null) shown = box.Image.Size;
                    window.Close();
                };
                timer.Start();
                // OnNodeMouseDoubleClick is protected, so it is invoked by reflection as a left
                // double-click on the node.
                typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(node.TreeView, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
            }

            Assert.Equal(new Size(40, 30), shown);
        }

        [Fact]
        public void TabsShownFromTheMenu_TheMissingValuesGridFillsItsPage_TheCustomTableFieldsAddATable()
        {
            CommonM module = SwitchToFileModule();
            // As the first dataset does.
            module.EnableInputsTab(null);
            using (ShowModulePage())
            {
                // AREA sits on a TabPage inside the inputs TabControl, two parents up.
                var tabs = (TabControl) ((Control) InputsDispatcher.GetControlByTag("filemod", "AREA")).Parent.Parent;
                // Last picks the item of the newest load, since _customTabItems keeps those of
                // earlier loads.
                _customTabItems.Last(i => (string) i.Tag == "MENU_TLS_MISSPAGE").PerformClick();
                Application.DoEvents();
                TabPage missing = tabs.SelectedTab;
                // The grid reaches down to 30 pixels above the bottom of its page.
                Assert.Equal(missing.Height - 30, missing.Controls.OfType<DataGridView>().Single().Bottom);

                _customTabItems.Last(i => (string) i.Tag == "MENU_TLS_CUSTPAGE").PerformClick();
                var title = (Control) InputsDispatcher.GetControlByTag("filemod", "CUSTTITLE");
                Assert.True(title.Enabled);
                ((IInputControl) title).SetStringValue("Households by zone");
                // The custom-table page has a single button, which adds the table.
                tabs.SelectedTab.Controls.OfType<Button>().Single().PerformClick();
            }

            IVelnotroTable added = module.Tables.Single(t => t.TableProperties.CustomTitle == "Households by zone");
            // Decided as the module's custom_table, on the CUSTOMT its presence gives.
            Assert.EndsWith("custom_table", added.TableProperties.Name);
            Assert.True(added.Feasible);
        }

        /// <summary>
        /// The survey page's stages grid has the shipped columns, and the setting a module hands
        /// it (edu's DHS button: units hv021, strata hv022, no finite population) goes to the job.
        /// </summary>
        [Fact]
        public void TheSurveySettingOfAModuleFillsTheSamplingStagesAndReachesTheJob()
        {
            UseShippedSessionFiles();
            ForgetTexts();
            ForgetLoadedModules();
            CommonM module = SwitchToTestModule();

            ((IModuleExt) module).SetSurveySettings(new VelnoTro.Core.StataSurveySetting
                { UnitsVars = new[] { "aHYwMjE=" }, StrataVars = new[] { "aHYwMjI=" }, FinpopVars = new[] { "" } });

            var stages = (Control) InputsDispatcher.GetControlByTag("jobmod", "SVYSTRAT");
            // Column captions come from the shipped texts copied above.
            Assert.Equal(new[] { "Sampling units", "Strata", "Finite population" },
                Descendants(stages).OfType<DataGridView>().Single().Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            module.ModuleInfo.PrepareJobFile();
            module.SaveToJobIniFile();
            var job = new cIni(module.ModuleInfo.FN_Job);
            Assert.Equal("1", job.ReadValue("INPUTS", "UseSVY"));
            // Units, strata and finite population are joined by commas, so the empty third value
            // leaves a trailing comma: "x", "y" and "" give "x,y,".
            Assert.Equal("aHYwMjE=,aHYwMjI=,", job.ReadValue("INPUTS", "SVYSTRAT"));
        }

        /// <summary>
        /// RBF as built: its width button widens the inputs column by 200 and narrows it again.
        /// </summary>
        [Fact]
        public void RbfWidthButtonTogglesTheInputsColumnWidth()
        {
            CommonM module = SwitchToBuiltRbf();
            module.EnableInputsTab(null);
            using (ShowModulePage())
            {
                // The width button is found by name anywhere inside the module.
                Button width = Descendants(module).OfType<Button>().Single(b => b.Name == "widthBtn");
                ((TabControl) width.Parent.Parent.Parent).SelectedTab = (TabPage) width.Parent.Parent;
                // The first column of the module's single TableLayoutPanel is the inputs column.
                ColumnStyle inputs = module.Controls.OfType<TableLayoutPanel>().Single().ColumnStyles[0];
                Assert.Equal(700, inputs.Width);

                width.PerformClick();
                // Each click adds or takes back 200: 700, then 900, then 700.
                Assert.Equal(900, inputs.Width);
                width.PerformClick();
                Assert.Equal(700, inputs.Width);
            }
        }

        /// <summary>
        /// RBF as built, with a dataset on each of two of its lines: the facility ID of the
        /// facilities page lists the variables of the facility data, not those of the quantity data.
        /// </summary>
        [Fact]
        public void RbfVariableInputListsTheVariablesOfTheDatasetOfItsPage()
        {
            CommonM module = SwitchToBuiltRbf();
            string project = Path.Combine(_root, "rbf.velnotro");
            var ini = new cIni(project);
            // The facility data has facid and region; the quantity data has ifacid and visits.
            ini.WriteValue("FILES_FACIL", "value", UFormat.UUEncode("Facilities") + "\t" + UFormat.UUEncode(DataPaneTests.MakeDataset(_root, "facil.dta", "facid", "region")));
            ini.WriteValue("FILES_INDIC", "value", UFormat.UUEncode("Quantities") + "\t" + UFormat.UUEncode(DataPaneTests.MakeDataset(_root, "indic.dta", "ifacid", "visits")));
            ini.Commit();

            module.LoadFromIniFile(project);

            InputVarCombo facid = Descendants(module).OfType<InputVarCombo>().Single(c => c.TagVelnotro == "FACID");
            // The combo lists only the facility dataset's variables, in their order.
            Assert.Equal(new[] { "facid", "region" }, Descendants(facid).OfType<VarComponent>().Single().Vlist.GiveVariablesList());
        }
    }
}
