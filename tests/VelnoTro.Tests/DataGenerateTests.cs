/*
 * Reaches GenerateProcessor's non-public constructor and its GenerateInFiles method by reflection
 * to generate a variable in two saved three-row datasets. A valid expression must add the variable
 * to every working copy and record the generate line in each file; an invalid one must return
 * false and leave the working copies byte for byte unchanged.
 */
using System;
using System.IO;
using System.Reflection;
using DSContainer.Calculators;
using DSContainer.Core;
using DSContainer.Core.Storage;
using DSContainer.Core.Variables;
using Moq;
using VelnoTro.Core.Interfaces;
using VelnoTro.Lib.Data;
using VelnoTro.Lib.FileControls;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// Generating a variable in every file of the data pane, as the Add-variable dialog has
    /// GenerateProcessor do it once the user presses OK (the dialog's delegate).
    /// </summary>
    public class DataGenerateTests : IDisposable
    {
        /// <summary>
        /// Created by the test itself; Dispose ignores an IOException from deleting it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "gen_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Closes the session that ActivateModule opened, before the folder is removed.
            InputControlsTests.CloseSession();
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// Saves a dataset with age 20, 21 and 22 in rows 0 to 2 and wraps it with a separate
        /// _shadow.dta path as its working copy.
        /// </summary>
        private IVelnotroFile MakeFile(string name)
        {
            var c = new Container();
            c.AddVariable(VariableType.Double, "age");
            for (int i = 0; i < 3; i++)
            {
                c.AddRow();
                c.SetValue("age", i, 20.0 + i);
            }
            string path = Path.Combine(_folder, name + ".dta");
            ContainerFacade.Save(c, path);
            return new TVelnotroFile(path, Path.Combine(_folder, name + "_shadow.dta"), name, null);
        }

        private static bool GenerateInFiles(IModule module, DatasetsContainer dc, string varName, string expression)
        {
            // The constructor is non-public and takes (IModule, DatasetsContainer, int); the test
            // passes 0 for the int.
            var processor = typeof(GenerateProcessor).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(IModule), typeof(DatasetsContainer), typeof(int) }, null).Invoke(new object[] { module, dc, 0 });
            // Only the first two files of the container are passed on.
            var files = new IVelnotroFile[] { dc[0], dc[1] };
            // A ProgressStep with a null handler stands for the progress argument.
            return (bool)typeof(GenerateProcessor).GetMethod("GenerateInFiles", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(processor, new object[] { files, new ProgressStep((ProgressEventHandler)null), varName, expression, "" });
        }

        [Fact]
        public void NewVariableGoesIntoEveryFileAndABadExpressionLeavesThemAsTheyWere()
        {
            Directory.CreateDirectory(_folder);
            ContainerTypeBuilder.SetSessionFolder(_folder);
            IModule module = InputControlsTests.ActivateModule("gen", "");
            var dc = new DatasetsContainer();
            dc.Add(MakeFile("r1"));
            dc.Add(MakeFile("r2"));

            Assert.True(GenerateInFiles(module, dc, "age2", "age2 = age * 2"));
            foreach (IVelnotroFile f in dc)
            {
                Assert.True(f.DoesVarExist("age2"));
                // Row 1 holds age 21, so age2 there is 21 × 2 = 42.
                Assert.Equal(42.0, ContainerFacade.Load(f.ShadowCopyFN, 1252).GetValueAsNumeric("age2", 1));
                Assert.Contains("generate age2 = age * 2", f.GenerateVariablesProgram);
            }

            // Snapshot of the first working copy, to show that the failed call writes nothing to
            // it.
            byte[] before = File.ReadAllBytes(dc[0].ShadowCopyFN);
            Assert.False(GenerateInFiles(module, dc, "bad", "bad = age *"));
            Assert.Equal(before, File.ReadAllBytes(dc[0].ShadowCopyFN));
            Assert.False(dc[0].DoesVarExist("bad"));
            // Only the line from the first, successful call is recorded.
            Assert.Single(dc[0].GenerateVariablesProgram);
        }
    }
}
