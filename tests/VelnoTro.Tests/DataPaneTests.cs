using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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

        private static string FileList(string level, params string[] labelsAndFiles)
        {
            string s = level + "\tCHANGES()";
            foreach (string item in labelsAndFiles) s += "\t" + UFormat.UUEncode(item);
            return s;
        }

        [Fact]
        public void TwoDatasetsFromTheProjectFileListGiveTheirCommonVariablesAndWriteBackTheSameList()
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

            string round1 = MakeDataset(_folder, "round1.dta", "hhid", "age", "sex");
            string round2 = MakeDataset(_folder, "round2.dta", "hhid", "age", "income");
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
    }
}
