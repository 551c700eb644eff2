using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DSContainer.Browser;
using DSContainer.Core;
using DSContainer.Core.Variables;
using Moq;
using VelnoTro.Config;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Lib.Data;
using VelnoTro.Lib.FileControls;
using VelnoTro.Utils;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// The module data pane (007 FileListControl) on two small .dta files made by the test: the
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

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "pane_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            InputControlsTests.CloseSession();
            Configuration.MainFormReference = null;
            FileWorker.RegisterModulesDispatcher(null);
            FileListControl.RegisterModulesDispatcher(null);
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        private string MakeDataset(string name, params string[] vars)
        {
            var c = new Container();
            foreach (string v in vars) c.AddVariable(VariableType.Double, v);
            for (int i = 0; i < 3; i++)
            {
                c.AddRow();
                foreach (string v in vars) c.SetValue(v, i, (double)i);
            }
            string path = Path.Combine(_folder, name);
            ContainerFacade.Save(c, path);
            return path;
        }

        private static string FileList(string level, params string[] labelsAndFiles)
        {
            string s = level + "\tCHANGES()";
            foreach (string item in labelsAndFiles) s += "\t" + UFormat.UUEncode(item);
            return s;
        }

        /// <summary>
        /// A module "pane" working in the test folder, as the dispatcher and the main form give it.
        /// </summary>
        private IModule SetUpModule()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "Work"));
            IModule module = InputControlsTests.ActivateModule("pane", "");
            Mock.Get(module).Setup(m => m.ModuleInfo.WorkFolder).Returns(Path.Combine(_folder, "Work") + Path.DirectorySeparatorChar);
            var dispatcher = new Mock<IModulesDispatcher>();
            dispatcher.Setup(d => d.GetModuleInstanceByTagP("pane")).Returns(module);
            dispatcher.Setup(d => d.ModuleTagToIndexP(It.IsAny<string>())).Returns(-1);
            FileWorker.RegisterModulesDispatcher(dispatcher.Object);
            FileListControl.RegisterModulesDispatcher(dispatcher.Object);
            var main = new Mock<IMainForm>();
            main.Setup(m => m.ProgDisplay.StatusLabel).Returns(new ToolStripStatusLabel());
            main.Setup(m => m.ProgDisplay.ProgressBar).Returns(new ToolStripProgressBar());
            Configuration.MainFormReference = main.Object;
            return module;
        }

        /// <summary>
        /// Does the action once on the window of type T when it is open (while the code under test
        /// waits in ShowDialog).
        /// </summary>
        private static void OnceOpen<T>(Action<T> action) where T : Form
        {
            EventHandler idle = null;
            idle = (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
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

            string round1 = MakeDataset("round1.dta", "hhid", "age", "sex");
            string round2 = MakeDataset("round2.dta", "hhid", "age", "income");
            string project = Path.Combine(_folder, "project.velnotro");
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
                Assert.Equal(new[] { "hhid", "age" }, VariablesDispatcher.GetCollection("pane", "").GiveVariablesList());
                Assert.Equal(new[] { "hhid", "age", "sex" }, pane.FirstCoreData.GetAllVariables().Select(v => v.VarName));

                string written = Path.Combine(_folder, "written.velnotro");
                pane.WriteToIniFile(written, false);
                Assert.Equal(list, new cIni(written).ReadValue("FILES", "value", ""));
            }

            // Removing the first file (the pane's remove button calls RemoveAt; under Mono the
            // pane's grid moves its current row past the end while the row goes, so the container
            // is driven here as the pane drives it).
            var dc = new DatasetsContainer();
            dc.Add(new TVelnotroFile(round1, Path.Combine(_folder, "Work", "s1.dta"), "Round 1", null));
            dc.Add(new TVelnotroFile(round2, Path.Combine(_folder, "Work", "s2.dta"), "Round 2", null));
            Assert.False(dc.IsCommonVar("income"));
            dc.RemoveAt(0);
            dc.RefreshCommonVars();
            dc.RefreshVariablesInControls();
            Assert.Equal(1, dc.Count);
            Assert.Equal("Round 2", dc[0].Label);
            Assert.True(dc.IsCommonVar("income"));
            Assert.Equal(new[] { "hhid", "age", "income" }, VariablesDispatcher.GetCollection("pane", "").GiveVariablesList());
        }

        [Fact]
        public void AFileThatIsNoDatasetLeavesTheFileLineItsDataset()
        {
            SetUpModule();
            string good = MakeDataset("hh.dta", "hhid", "age");
            string bad = Path.Combine(_folder, "notes.dta");
            File.WriteAllText(bad, "not a dataset");
            var line = new FileLineControl { LevelTag = "HH" };
            line.PostFile(good);

            line.PostFile(bad);

            Assert.Equal(good, line.EFileName);
            Assert.Equal(new[] { "hhid", "age" }, ContainerFacade.LoadHeader(line.DC[0].ShadowCopyFN, 1252).VarNames);
        }

        [Fact]
        public void TheFileDescriptionCountsTheRowsOfTheFile()
        {
            SetUpModule();
            var dc = new DatasetsContainer();
            dc.Add(new TVelnotroFile(MakeDataset("hh.dta", "hhid", "age"), Path.Combine(_folder, "Work", "s.dta"), "HH", null));

            Assert.EndsWith("(3 obs, 2 vars)", dc.FileDescription(0));
        }

        [Fact]
        public void ValueLabelsEditedInTheBrowserAreInTheWorkingCopyAfterItCloses()
        {
            SetUpModule();
            var dc = new DatasetsContainer();
            dc.Add(new TVelnotroFile(MakeDataset("hh.dta", "sex"), Path.Combine(_folder, "Work", "s.dta"), "HH", null));
            // As the browser's label editor stores an edit, then the user closes the browser.
            OnceOpen<DataBrowser>(browser =>
            {
                browser.Container.SetValueLabelsName("sex", "sex");
                browser.Container.ValueLabels["sex"] = new Dictionary<int, string> { { 1, "male" } };
                browser.Close();
            });

            new DataBrowserUtility().BrowseDataset(dc, 0, null, "");

            Assert.Equal("male", ContainerFacade.Load(dc[0].ShadowCopyFN, 1252).ValueLabels["sex"][1]);
        }

        [Fact]
        public void TheAddVariableWindowOpens()
        {
            IModule module = SetUpModule();
            var dc = new DatasetsContainer();
            dc.Add(new TVelnotroFile(MakeDataset("hh.dta", "age"), Path.Combine(_folder, "Work", "s.dta"), "HH", null));
            bool opened = false;
            OnceOpen<AddNewVar>(form => { opened = true; form.Close(); });

            typeof(GenerateProcessor).GetMethod("InitiateGeneration", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { module, dc, 0 });

            Assert.True(opened);
        }
    }
}
