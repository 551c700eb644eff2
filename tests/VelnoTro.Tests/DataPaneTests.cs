using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DSContainer.Browser;
using DSContainer.Calculators;
using DSContainer.Core;
using DSContainer.Core.Variables;
using Moq;
using VelnoTro.Config;
using VelnoTro.Core;
using VelnoTro.Core.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Lib.Data;
using VelnoTro.Lib.FileControls;
using VelnoTro.Utils;
using UpdateSite;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// The module data pane (VelnoTro.Lib's FileListControl) on two small .dta files made by the test: the
    /// project INI's file list puts them in the pane, their common variables reach the module's
    /// variable inputs, and the pane writes the list back as it read it.
    /// </summary>
    public class DataPaneTests : IDisposable
    {
        /// <summary>
        /// The pane looks for the program's own form, a class derived from Form.
        /// </summary>
        private class ModuleForm : Form
        {
        }

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder under the
        /// temp path, and Dispose removes it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "pane_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Undoes the static registrations made by SetUpModule. A folder delete that fails with
        /// IOException is ignored, so leftover files cannot fail a test that already passed.
        /// </summary>
        public void Dispose()
        {
            InputControlsTests.CloseSession();
            Configuration.MainFormReference = null;
            FileWorker.RegisterModulesDispatcher(null);
            FileListControl.RegisterModulesDispatcher(null);
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Every variable is a double, and row i holds the value i in every column: row 0 is all 0,
        /// row 1 all 1, row 2 all 2. That gives the three observations counted in
        /// TheFileDescriptionCountsTheRowsOfTheFile.
        /// </summary>
        internal static string MakeDataset(string folder, string name, params string[] vars)
        {
            var c = new Container();
            foreach (string v in vars) c.AddVariable(VariableType.Double, v);
            for (int i = 0; i < 3; i++)
            {
                c.AddRow();
                foreach (string v in vars) c.SetValue(v, i, (double)i);
            }
            string path = Path.Combine(folder, name);
            ContainerFacade.Save(c, path);
            return path;
        }

        /// <summary>
        /// Builds the tab-separated value of the INI's FILES entry: the level, then CHANGES(), then
        /// each label and file UU-encoded in the order given. For example, FileList("HH", "Round
        /// 1", p) gives "HH", a tab, "CHANGES()", then the encoded "Round 1" and the encoded p,
        /// each after a tab.
        /// </summary>
        private static string FileList(string level, params string[] labelsAndFiles)
        {
            string s = level + "\tCHANGES()";
            foreach (string item in labelsAndFiles) s += "\t" + UFormat.UUEncode(item);
            return s;
        }

        /// <summary>
        /// The pane's module with its work folder below the test's folder, the main form's status
        /// bar, and the Stata stand-in as the engine the converters run.
        /// </summary>
        private IModule SetUpModule()
        {
            // The Work folder must exist before the module reports it as its work folder. The
            // mocked WorkFolder ends in a separator, and later tests name working copies such as
            // Work/s.dta below it.
            Directory.CreateDirectory(Path.Combine(_folder, "Work"));
            IModule module = InputControlsTests.ActivateModule("pane", "");
            // Mock.Get only works because ActivateModule hands back a Moq mock; the setup
            // overrides its ModuleInfo.WorkFolder.
            Mock.Get(module).Setup(m => m.ModuleInfo.WorkFolder).Returns(Path.Combine(_folder, "Work") + Path.DirectorySeparatorChar);
            var dispatcher = new Mock<IModulesDispatcher>();
            dispatcher.Setup(d => d.GetModuleInstanceByTagP("pane")).Returns(module);
            // Every module tag maps to index -1 here; only the tag "pane" resolves to the module.
            dispatcher.Setup(d => d.ModuleTagToIndexP(It.IsAny<string>())).Returns(-1);
            FileWorker.RegisterModulesDispatcher(dispatcher.Object);
            FileListControl.RegisterModulesDispatcher(dispatcher.Object);
            var main = new Mock<IMainForm>();
            main.Setup(m => m.ProgDisplay.StatusLabel).Returns(new ToolStripStatusLabel());
            main.Setup(m => m.ProgDisplay.ProgressBar).Returns(new ToolStripProgressBar());
            Configuration.MainFormReference = main.Object;
            Configuration.WriteStringValue("APPLICATIONS", "Stata", GenerateTests.Built("stubs", "stata", "bin", "Debug", "stata.exe"));
            Configuration.CommitIniSettings();
            return module;
        }

        /// <summary>
        /// Does the action once on the window of type T when it is open (while the code under test
        /// waits in ShowDialog).
        /// </summary>
        private static void OnceOpen<T>(Action<T> action) where T : Form
        {
            // The handler is held in a variable so that it can unsubscribe itself. It is removed
            // before the action runs, so the action runs once even if it raises more idle events
            // while closing the form. It must be registered before the blocking call, because that
            // call only returns after the window closes.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                // Idle can fire before the form is shown; such calls return and wait for the next
                // idle event.
                if (form == null || !form.Visible) return;
                Application.Idle -= idle;
                action(form);
            };
            Application.Idle += idle;
        }

        [Fact]
        public void TwoDatasetsFromTheProjectFileListGiveTheirCommonVariablesAndWriteBackTheSameList()
        {
            SetUpModule();
            string round1 = MakeDataset(_folder, "round1.dta", "hhid", "age", "sex");
            string round2 = MakeDataset(_folder, "round2.dta", "hhid", "age", "income");
            string project = Path.Combine(_folder, "project.velnotro");
            // The same string is compared with what the pane writes back at the end of the test.
            string list = FileList("HH", "Round 1", round1, "Round 2", round2);
            var ini = new cIni(project);
            ini.WriteValue("FILES", "value", list);
            ini.Commit();

            var pane = new FileListControl(true, true, true);
            using (var form = new ModuleForm())
            {
                form.Controls.Add(pane);
                form.CreateControl();

                Assert.True(pane.LoadFromIniFile(project));
                Assert.Equal(new[] { round1, round2 }, pane.GetOriginalDatasetNames());
                // The module's variable collection holds only the variables both files share, in
                // the first file's order. round1 {hhid, age, sex} and round2 {hhid, age, income}
                // give {hhid, age}.
                Assert.Equal(new[] { "hhid", "age" }, VariablesDispatcher.GetCollection("pane", "").GiveVariablesList());
                // FirstCoreData still lists all variables of the first file, including sex, which
                // is not common.
                Assert.Equal(new[] { "hhid", "age", "sex" }, pane.FirstCoreData.GetAllVariables().Select(v => v.VarName));

                string written = Path.Combine(_folder, "written.velnotro");
                pane.WriteToIniFile(written, false);
                // The write-back must reproduce the read value exactly, including the level,
                // CHANGES() and the encoding of each item.
                Assert.Equal(list, new cIni(written).ReadValue("FILES", "value", ""));
            }

            // Removing the first file (the pane's remove button calls RemoveAt; under Mono the
            // pane's grid moves its current row past the end while the row goes, so the container
            // is driven here as the pane drives it).
            var dc = new DatasetsContainer();
            dc.Add(new TVelnotroFile(round1, Path.Combine(_folder, "Work", "s1.dta"), "Round 1", null));
            dc.Add(new TVelnotroFile(round2, Path.Combine(_folder, "Work", "s2.dta"), "Round 2", null));
            // Before the removal, income is only in round 2, so it is not common.
            Assert.False(dc.IsCommonVar("income"));
            dc.RemoveAt(0);
            // Both refresh calls follow RemoveAt. The assertions below check that, with only round
            // 2 left, all of its variables (income among them) are common and reach the "pane"
            // collection.
            dc.RefreshCommonVars();
            dc.RefreshVariablesInControls();
            Assert.Equal(1, dc.Count);
            Assert.Equal("Round 2", dc[0].Label);
            Assert.True(dc.IsCommonVar("income"));
            Assert.Equal(new[] { "hhid", "age", "income" }, VariablesDispatcher.GetCollection("pane", "").GiveVariablesList());
        }

        [Fact]
        public void AProjectWhoseSecondFileIsMissingKeepsTheFirstAndShowsItsVariables()
        {
            SetUpModule();
            string round1 = MakeDataset(_folder, "round1.dta", "hhid", "age", "sex");
            string project = Path.Combine(_folder, "project.velnotro");
            var ini = new cIni(project);
            ini.WriteValue("FILES", "value", FileList("HH", "Round 1", round1, "Round 2", Path.Combine(_folder, "gone.dta")));
            ini.Commit();

            var pane = new FileListControl(true, true, true);
            using (var form = new ModuleForm())
            {
                form.Controls.Add(pane);
                form.CreateControl();

                // With the second file missing, loading reports false, yet the first file stays in
                // the list.
                Assert.False(pane.LoadFromIniFile(project));
                Assert.Equal(new[] { round1 }, pane.GetOriginalDatasetNames());
                // Reads the private fields fileVariablesGrid and VariablesGridA by name. If either
                // is renamed, GetField gives null and the test fails with a null reference at run
                // time, not at compile time.
                var vars = (FileVariablesGrid) typeof(FileListControl).GetField("fileVariablesGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane);
                var grid = (DataGridView) typeof(FileVariablesGrid).GetField("VariablesGridA", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(vars);
                // The first cell of each row holds a variable name. The grid shows all three of
                // round1's variables, because no second file narrows them.
                Assert.Equal(new[] { "hhid", "age", "sex" }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[0].Value)));
            }
        }

        [Fact]
        public void AFileListWithAGenerateProgramReadsBackAsItIsWritten()
        {
            var fls = new FileListSettings
            {
                Level = 2,
                Labels = new[] { "Round 1", "Round 2" },
                Files = new[] { "/data/round1.dta", "/data/round2.dta" },
                GenerateVariablesPrograms = new[] { "gen x = age + 1", "" },
            };

            FileListSettings back = FileListSettings.GetFromString(fls.ToString());

            Assert.Equal(2, back.Level);
            Assert.Equal(fls.Labels, back.Labels);
            Assert.Equal(fls.Files, back.Files);
            Assert.Equal(fls.GenerateVariablesPrograms, back.GenerateVariablesPrograms);
        }

        [Fact]
        public void AFileThatIsNoDatasetLeavesTheFileLineItsDataset()
        {
            SetUpModule();
            string good = MakeDataset(_folder, "hh.dta", "hhid", "age");
            string bad = Path.Combine(_folder, "notes.dta");
            File.WriteAllText(bad, "not a dataset");
            var line = new FileLineControl { LevelTag = "HH" };
            line.PostFile(good);

            // The file is text, not a dataset. Posting it after the good file must leave the
            // line's file name and working copy as they were.
            line.PostFile(bad);

            Assert.Equal(good, line.EFileName);
            // The working copy is read back from disk, with 1252 as the code page argument, to
            // check it still has the good file's variables.
            Assert.Equal(new[] { "hhid", "age" }, ContainerFacade.LoadHeader(line.DC[0].ShadowCopyFN, 1252).VarNames);

            // A module data folder that cannot be made fails the same way, and the worker tells why.
            string dataFolder = Path.Combine(_folder, "Work", "Data");
            // Directory.Delete throws if the folder is missing, so this step relies on the earlier
            // PostFile having made Work/Data. A plain file with the same name then blocks the
            // folder from being made again.
            Directory.Delete(dataFolder, true);
            File.WriteAllText(dataFolder, "");
            var worker = new FileWorker("pane", null, line.DC.CollectionID);
            Assert.Null(worker.Addddd(good, "hh", 0));
            // IsAssignableFrom accepts IOException or any exception derived from it held in X.
            Assert.IsAssignableFrom<IOException>(worker.X);
        }

        [Fact]
        public void TheFileDescriptionCountsTheRowsOfTheFile()
        {
            SetUpModule();
            var dc = new DatasetsContainer();
            dc.Add(new TVelnotroFile(MakeDataset(_folder, "hh.dta", "hhid", "age"), Path.Combine(_folder, "Work", "s.dta"), "HH", null));

            // "3 obs" comes from MakeDataset's three rows, and "2 vars" from hhid and age.
            Assert.EndsWith("(3 obs, 2 vars)", dc.FileDescription(0));
        }

        [Fact]
        public void ValueLabelsEditedInTheBrowserAreInTheWorkingCopyAfterItCloses()
        {
            SetUpModule();
            var dc = new DatasetsContainer();
            dc.Add(new TVelnotroFile(MakeDataset(_folder, "hh.dta", "sex"), Path.Combine(_folder, "Work", "s.dta"), "HH", null));
            // As the browser's label editor stores an edit, then the user closes the browser.
            OnceOpen<DataBrowser>(browser =>
            {
                browser.Container.SetValueLabelsName("sex", "sex");
                browser.Container.ValueLabels["sex"] = new Dictionary<int, string> { { 1, "male" } };
                browser.Close();
            });

            new DataBrowserUtility().BrowseDataset(dc, 0, null, "");

            // Loading the working copy from disk, not the browser's container, shows that closing
            // the browser saved the edit.
            Assert.Equal("male", ContainerFacade.Load(dc[0].ShadowCopyFN, 1252).ValueLabels["sex"][1]);
        }

        [Fact]
        public void TheAddVariableWindowOpens()
        {
            IModule module = SetUpModule();
            var dc = new DatasetsContainer();
            dc.Add(new TVelnotroFile(MakeDataset(_folder, "hh.dta", "age"), Path.Combine(_folder, "Work", "s.dta"), "HH", null));
            bool opened = false;
            OnceOpen<AddNewVar>(form => { opened = true; form.Close(); });

            // InitiateGeneration is private and static, so it is invoked by reflection with the
            // module, the dataset list and index 0. It returns only after the AddNewVar window
            // that OnceOpen closes has been shown, so opened is already set when the assertion
            // runs.
            typeof(GenerateProcessor).GetMethod("InitiateGeneration", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { module, dc, 0 });

            Assert.True(opened);
        }

        /// <summary>
        /// The pane's Add... (and drag and drop) path for a file, and the dataset it then holds as
        /// its working copy.
        /// </summary>
        private static Container AddFile(FileListControl pane, string file)
        {
            // The file is added through the private TryAddFile method. The pane must then hold
            // exactly this one file, and its working copy is loaded from disk with code page 1252.
            typeof(FileListControl).GetMethod("TryAddFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pane, new object[] { file });
            Assert.Equal(new[] { file }, pane.GetOriginalDatasetNames());
            return ContainerFacade.Load(((IVelnotroFile)pane.FirstCoreData).ShadowCopyFN, 1252);
        }

        /// <summary>
        /// A bytecode-compressed SPSS system file written here: numeric age (labelled) and string
        /// town (A8), three cases, the last with age system-missing and a blank town.
        /// </summary>
        [Fact]
        public void AnSpssFileIsConvertedByTheEngineAndLoadedWithItsVariablesAndValues()
        {
            SetUpModule();
            string sav = Path.Combine(_folder, "people.sav");
            // Pads a string with spaces to a fixed byte width. For example, text("age", 8) gives
            // "age" followed by five spaces, 8 bytes in all.
            Func<string, int, byte[]> text = (t, n) => Encoding.ASCII.GetBytes(t.PadRight(n));
            using (var w = new BinaryWriter(File.Create(sav)))
            {
                w.Write(text("$FL2", 64));
                foreach (int x in new[] { 2, 2, 1, 0, 3 }) w.Write(x);
                w.Write(100.0);
                w.Write(new byte[84]);
                w.Write(2); w.Write(0); w.Write(1); w.Write(0); w.Write(0); w.Write(0); w.Write(text("age", 8)); w.Write(12); w.Write(text("Age in years", 12));
                w.Write(2); w.Write(8); w.Write(0); w.Write(0); w.Write(0); w.Write(0); w.Write(text("town", 8));
                w.Write(999); w.Write(0);
                w.Write(new byte[] { 130, 253, 253, 253, 255, 254, 252, 0 });
                w.Write(text("Rome", 8)); w.Write(41.5); w.Write(text("Oslo", 8));
            }
            using (var form = new ModuleForm())
            {
                var pane = new FileListControl(true, true, true);
                form.Controls.Add(pane);
                form.CreateControl();
                Container data = AddFile(pane, sav);
                Assert.Equal(new[] { "age", "town" }, data.VarNames);
                Assert.Equal("Age in years", data.GetVarLabel("age"));
                // The system-missing age arrives as StataDouble.MissingValue, and the blank town
                // as an empty string.
                Assert.Equal(new[] { 30, 41.5, StataDouble.MissingValue }, Enumerable.Range(0, 3).Select(i => data.GetValueAsNumeric("age", i)));
                Assert.Equal(new[] { "Rome", "Oslo", "" }, Enumerable.Range(0, 3).Select(i => data.GetValueAsString("town", i)));
            }
        }

        [Fact]
        public void ATabDelimitedTextFileIsConvertedByTheEngineWithANumericAndAStringColumn()
        {
            SetUpModule();
            string txt = Path.Combine(_folder, "towns.txt");
            // The 3.5 in hhid keeps that column numeric but not integral. The words in region make
            // it a string column.
            File.WriteAllText(txt, "hhid\tregion\n1\tNorth\n2\tSouth\n3.5\tEast\n");
            using (var form = new ModuleForm())
            {
                var pane = new FileListControl(true, true, true);
                form.Controls.Add(pane);
                form.CreateControl();
                Container data = AddFile(pane, txt);
                Assert.Equal(VariableType.String, data.GetVarType("region"));
                Assert.Equal(new[] { 1, 2, 3.5 }, Enumerable.Range(0, 3).Select(i => data.GetValueAsNumeric("hhid", i)));
                Assert.Equal(new[] { "North", "South", "East" }, Enumerable.Range(0, 3).Select(i => data.GetValueAsString("region", i)));
            }
        }

        /// <summary>
        /// A project's web dataset is downloaded from the update-site stand-in, which serves the
        /// files of a folder; an address it has no file for leaves the pane as it was and tells
        /// the module.
        /// </summary>
        [Fact]
        public void AWebDatasetIsDownloadedBeforeItsWorkingCopyIsMade()
        {
            IModule module = SetUpModule();
            MakeDataset(_folder, "round1.dta", "hhid", "age");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string url = "http://127.0.0.1:" + port + "/data/round1.dta";
            using (var site = new UpdateSiteServer(_folder, port, 0))
            using (var form = new ModuleForm())
            {
                site.Start();
                var pane = new FileListControl(true, true, true);
                form.Controls.Add(pane);
                form.CreateControl();
                // The first address has a file behind it, so setting the list succeeds and the
                // pane holds the downloaded dataset's variables.
                Assert.True(pane.SetStringValue(FileList("HH", "Round 1", url), string.Empty));
                Assert.Equal(new[] { "hhid", "age" }, pane.FirstCoreData.GetAllVariables().Select(v => v.VarName));

                // Replacing round1 with none in the address gives one with no file. The call then
                // returns false, the list keeps the first address, and the module receives an
                // error message.
                Assert.False(pane.SetStringValue(FileList("HH", "Round 2", url.Replace("round1", "none")), string.Empty));
                Assert.Equal(new[] { url }, pane.GetOriginalDatasetNames());
                Mock.Get(module).Verify(m => m.AddMessage(It.IsAny<string>(), VelnotroColorItem.Error));
            }
        }
    }
}
