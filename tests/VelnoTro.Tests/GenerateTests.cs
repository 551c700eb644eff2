using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Moq;
using VelnoTro.Config;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Modules;
using VelnoTro.Modules.Manager;
using VelnoTro.Utils;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// Generate: the files the Stata engine (001 ComputingEngines) writes for a module's job, and
    /// the batch job file the program is started with.
    /// </summary>
    public class GenerateTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "gen_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            PivotReportTests.ForgetSettingsAndSession();
            try { Directory.Delete(_root, true); } catch (IOException) { }
        }

        /// <summary>
        /// The test's own settings folder (with Prologue.do), session (every release language) and
        /// program folder, whose ADAM archive only lets the module list start (the module
        /// dispatcher the engine asks for the current module reads it once per process).
        /// </summary>
        private string SetUpSession()
        {
            string session = Path.Combine(_root, "session");
            Directory.CreateDirectory(Path.Combine(session, "INI"));
            Directory.CreateDirectory(Path.Combine(session, "ADO"));
            Directory.CreateDirectory(Path.Combine(_root, "config", "VELNOTRO"));
            foreach (string lang in VelnoTro.Local.LanguageManager.GetReleaseLanguages().Split())
                foreach (string file in new[] { "interface_", "fields_", "strings_" })
                    File.WriteAllText(Path.Combine(session, "INI", file + lang + ".ini"), "");
            PivotReportTests.ForgetSettingsAndSession();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_root, "config"));
            Configuration.WriteStringValue("APPLICATIONS", "VELNOTRO_session", session);
            Configuration.WriteStringValue("VELNOTRO", "HomeDir", Path.Combine(_root, "program"));
            Configuration.CommitIniSettings();
            File.WriteAllText(Configuration.FileInSettingsFolder("Prologue.do"), "display \"prologue\"");
            string adam = Configuration.FileInProgramDirectory("ADAM" + Path.DirectorySeparatorChar);
            Directory.CreateDirectory(adam);
            using (var zip = new ZipOutputStream(File.Create(Path.Combine(adam, "gentest.adam"))))
            {
                zip.PutNextEntry(new ZipEntry("ini/tables_eng.ini"));
                byte[] b = Encoding.ASCII.GetBytes("[MODULE]\r\nNAME=Generate test\r\n");
                zip.Write(b, 0, b.Length);
            }
            ModulesListProvider.RefreshModuleEntries();
            var splash = new Mock<ISplashForm>();
            splash.Setup(s => s.Bar).Returns(new ProgressBar());
            Configuration.SplashProgress = splash.Object;
            return VelnoTro_Session.SessionFolder.TrimEnd(Path.DirectorySeparatorChar);
        }

        private static string B64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        [Fact]
        public void EngineWritesGridsFileLabelsSubstitutionsMissingsAndMasterDoForTheModuleJob()
        {
            string session = SetUpSession();
            string fields = Path.Combine(session, "ADAM", "gentest", "INI", "velnotro_fields.ini");
            Directory.CreateDirectory(Path.GetDirectoryName(fields));
            File.WriteAllText(fields, "[PRICES]\r\ngrid=1\r\ntag0=NAME\r\ntag1=PRICE\r\n[PRICES.NAME]\r\nUnicode=1\r\n");

            var info = new TModuleInfo("gentest");
            var module = new Mock<IModuleExt>();
            module.Setup(m => m.ModuleInfo).Returns(info);
            module.Setup(m => m.ThisModuleProto).Returns(new ModuleProtoCore("gentest") { DataSources = string.Empty, DataSourcesSingle = "HH" });
            string data = Path.Combine(_root, "data", "hh.dta");
            File.WriteAllText(info.FN_Job,
                "[HEADER]\r\nmodule=gentest\r\n[INPUTS]\r\nPRICES=" + B64("Молоко") + "," + B64("12") + "\\" + B64("") + "," + B64("7")
                + "\r\nRECMISS=1\r\nMV_GRID=" + B64("age inc") + "," + B64("99 <0") + "\r\n"
                + "[FILES_HH]\r\nvalue=IND\tCHANGES()\t" + UFormat.UUEncode("Households") + "\t" + UFormat.UUEncode(data) + "\r\n");
            cIni.DropFromCache(info.FN_Job);
            try
            {
                ModulesDispatcher.CurrentModule = module.Object;
                Type engine = Type.GetType("VelnoTro.ComputingEngines.CE_Stata10, VelnoTro", true);
                object ce = Activator.CreateInstance(engine, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, new object[] { module.Object }, null);
                engine.GetMethod("PrepareJobFileDependencies").Invoke(ce, new object[] { info.FN_Job });
            }
            finally
            {
                ModulesDispatcher.CurrentModule = null;
            }

            cIni.DropFromCache(info.FN_Job);
            var job = new cIni(info.FN_Job);
            var subst = new cIni(Path.Combine(info.WorkFolder, "PivotSubst.ini"));
            // Grid: the Unicode column by reference, the other as it is, an empty cell stays empty.
            Assert.Equal("VVVSTR1", job.ReadValue("PRICES", "NAME0"));
            Assert.Equal("Молоко", subst.ReadValue("VVVSTR1", "message"));
            Assert.Equal(new[] { "12", "", "7" }, new[] { job.ReadValue("PRICES", "PRICE0"), job.ReadValue("PRICES", "NAME1", "none"), job.ReadValue("PRICES", "PRICE1") });
            // File labels and names of the HH source by reference, its level and changes as inputs.
            Assert.Equal("Households", subst.ReadValue(job.ReadValue("LABELS_HH", "item1"), "message"));
            Assert.Equal(data, subst.ReadValue(job.ReadValue("LONGFILES_HH", "item1"), "message"));
            Assert.Equal(new[] { "1", "1", "1", "0" }, new[] { job.ReadValue("LABELS_HH", "n_items"), job.ReadValue("LONGFILES_HH", "n_items"),
                job.ReadValue("INPUTS", "INDLVL_HH"), job.ReadValue("INPUTS", "CHNGS_HH") });
            Assert.Equal("ZZZTOC_TITLE", subst.ReadValue("VVVTOC_TITLE", "message"));

            string missings = File.ReadAllText(Path.Combine(info.WorkFolder, "MissRecode.do"));
            Assert.Contains("replace age=. if (age==99) | (age<0)", missings);
            Assert.Contains("replace inc=. if (inc==99) | (inc<0)", missings);
            string master = File.ReadAllText(Path.Combine(info.WorkFolder, "Master.do"));
            Assert.Contains("global VelnoTro_Session \"" + VelnoTro_Session.SessionFolder + "\"", master);
            Assert.Contains("display \"prologue\"\r\nglobal ModuleName gentest", master);
            Assert.Contains("velnotro_datawork\r\n", master);
            Assert.EndsWith("exit, STATA clear", master);
        }

        [Fact]
        public void BatchFileGivesProjectOutputTablesAndModule_OldOutputIsDeleted_ProjectWithoutModuleGivesNoJob()
        {
            Directory.CreateDirectory(_root);
            string project = Path.Combine(_root, "herds.velnotro");
            string output = Path.Combine(_root, "out.xlsx");
            string batch = Path.Combine(_root, "job.ini");
            File.WriteAllText(project, "[HEADER]\r\nmodule=Livestock\r\n");
            File.WriteAllText(output, "old report");
            File.WriteAllText(batch, "[VELNOTRO_BATCH]\r\nProject=" + project + "\r\nOutput=" + output
                + "\r\nTablesList=table_1_1 table_2_1\r\nSuppressSE=1\r\nWorkCopy=" + Path.Combine(_root, "work") + "\r\n");

            VelnotroBatchJob job = VelnotroBatchJob.GetJobFromFile(new[] { batch });

            Assert.Equal(project, job.ProjectFile);
            Assert.Equal(output, job.OutputCopy);
            Assert.Equal("table_1_1 table_2_1", job.TablesList);
            Assert.Equal("livestock", job.ModuleName);
            Assert.True(job.SuppressSE);
            Assert.Equal(Path.Combine(_root, "work"), job.ModuleFolderCopy);
            Assert.False(File.Exists(output));

            // The project itself as the argument, the output beside it; a project without a module.
            Assert.Equal(output, VelnotroBatchJob.GetJobFromFile(new[] { project, output }).OutputCopy);
            string stranger = Path.Combine(_root, "stranger.ini");
            File.WriteAllText(stranger, "[OTHER]\r\nkey=1\r\n");
            Assert.Null(VelnotroBatchJob.GetJobFromFile(new[] { stranger }));
        }
    }
}
