using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using DSContainer.Core;
using DSContainer.Core.Storage;
using DSContainer.Core.Variables;
using Moq;
using OfficeOpenXml;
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
    /// Generate: the files the Stata engine (VelnoTro's ComputingEngines) writes for a module's job, and
    /// the batch job file the program is started with.
    /// </summary>
    public class GenerateTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "gen_" + Guid.NewGuid().ToString("N"));
        private bool _sessionSet;

        public void Dispose()
        {
            // The texts the module list read from this session are not kept for other tests; they
            // are dropped while the session is still set, as touching them may first load them.
            if (_sessionSet)
            {
                typeof(VelnoTro.Local.TEXT).GetField("_singletonInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                PivotReportTests.ForgetSettingsAndSession();
            }
            try { Directory.Delete(_root, true); } catch (IOException) { }
        }

        /// <summary>
        /// The test's own settings folder (with Prologue.do), session (every release language) and
        /// program folder, whose ADAM archive only lets the module list start; the module dispatcher
        /// the engine asks for the current module reads it afresh.
        /// </summary>
        private string SetUpSession()
        {
            _sessionSet = true;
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
                zip.PutNextEntry(new ZipEntry("INI/tables_eng.ini"));
                byte[] b = Encoding.ASCII.GetBytes("[MODULE]\r\nNAME=Generate test\r\n");
                zip.Write(b, 0, b.Length);
            }
            ModulesListProvider.RefreshModuleEntries();
            var splash = new Mock<ISplashForm>();
            splash.Setup(s => s.Bar).Returns(new ProgressBar());
            Configuration.SplashProgress = splash.Object;
            typeof(ModulesDispatcher).GetField("_enabledModulesCache", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            typeof(ModulesProtoFactory).TypeInitializer.Invoke(null, null);
            typeof(ModulesDispatcher).TypeInitializer.Invoke(null, null);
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
            cIni.DropFromCache(fields);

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
                Configuration.SplashProgress = null;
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

            // A testing file suppresses standard errors, with or without its own SuppressSE key.
            string testing = Path.Combine(_root, "test.ini");
            File.WriteAllText(testing, "[TESTING]\r\nTestIni=" + project + "\r\nOutputCopy=" + output + "\r\n");
            Assert.True(VelnotroBatchJob.GetJobFromFile(new[] { testing }).SuppressSE);
        }

        /// <summary>
        /// A graph table in a batch run with the Stata stand-in: the stand-in writes the data file
        /// the module's Grapher reads, so the report holds the chart with its data sheet (the
        /// cumulative share of the tax by rank of consumption).
        /// </summary>
        [Fact]
        public void BatchRunWithTheStataStandInDrawsAGraphTableFromTheComputedData()
        {
            string data = Path.Combine(_root, "hh.dta");
            Directory.CreateDirectory(Path.Combine(_root, "config", "VELNOTRO"));
            ContainerTypeBuilder.SetSessionFolder(_root);
            WriteDta(data, new[] { "cons", "tax" }, new double[] { 300, 20 }, new double[] { 100, 10 }, new double[] { 400, 40 }, new double[] { 200, 30 });
            string project = Path.Combine(_root, "fin.velnotro");
            File.WriteAllText(project, "[HEADER]\r\nmodule=finhealth\r\n[INPUTS]\r\nTOTCONS=cons\r\nTAX=tax\r\n"
                + "[FILES]\r\nvalue=" + UFormat.UUEncode("Households") + "\t" + UFormat.UUEncode(data) + "\r\n");
            string output = Path.Combine(_root, "fin.xlsx");
            RunBatch(project, output, "g161");
            using (var report = new ExcelPackage(new FileInfo(output)))
            {
                var sheets = report.Workbook.Worksheets;
                Assert.Single(sheets["g161"].Drawings.OfType<OfficeOpenXml.Drawing.Chart.ExcelChart>());
                // p = 0.5 in row 52: the two lowest consumers (100 and 200) pay 10 + 30 of 100.
                Assert.Equal(0.5, Convert.ToDouble(sheets["g161_DATA"].Cells["B52"].Value));
                Assert.Equal(0.4, Convert.ToDouble(sheets["g161_DATA"].Cells["C52"].Value), 12);
            }
        }

        /// <summary>
        /// Social protection's overlap diagram in a batch run with the Stata stand-in: the programme
        /// rows name their kind and benefit variable, and the circles show the shares of households
        /// each set of kinds pays, computed from the dataset; the poverty reduction counts a
        /// household without any benefit too.
        /// </summary>
        [Fact]
        public void BatchRunDrawsTheProgrammeOverlapsOfSocialProtectionFromTheDataset()
        {
            string data = Path.Combine(_root, "hh.dta");
            Directory.CreateDirectory(Path.Combine(_root, "config", "VELNOTRO"));
            ContainerTypeBuilder.SetSessionFolder(_root);
            // A pension (social insurance) and cash aid (social assistance): one household gets
            // both, two the pension only (one of them, at 200, would be poor without it), one
            // neither (both missing).
            double none = DSContainer.Calculators.StataDouble.MissingValue;
            WriteDta(data, new[] { "hhid", "urban", "welfare", "line", "size", "pension", "cash" }, new double[] { 1, 1, 100, 150, 4, 20, 10 },
                new double[] { 2, 0, 200, 150, 3, 60, 0 }, new double[] { 3, 1, 120, 150, 5, 25, 0 }, new double[] { 4, 0, 300, 150, 2, none, none });
            string project = Path.Combine(_root, "sp.velnotro");
            File.WriteAllText(project, "[HEADER]\r\nmodule=sp\r\n[INPUTS]\r\nHHID=hhid\r\nURBAN=urban\r\nWATYPE=NMONWA\r\nWELAGG=welfare\r\n"
                + "RG_PLINETYP=ABS\r\nPLINE=line\r\nHHSZ=size\r\nLBFT=" + B64("INDSI") + "," + B64("pension") + "\\" + B64("HHSA") + "," + B64("cash") + "\r\n"
                + "[FILES]\r\nvalue=" + UFormat.UUEncode("Households") + "\t" + UFormat.UUEncode(data) + "\r\n");
            string output = Path.Combine(_root, "sp.xlsx");
            RunBatch(project, output, "graph2 graph3");
            using (var report = new ExcelPackage(new FileInfo(output)))
            {
                // In drawing order: SI and SA, LM and SA, SI and LM, all three, SA only, SI only, LM only, none.
                Assert.Equal(new[] { "25.00%", "0.00%", "0.00%", "0.00%", "0.00%", "50.00%", "0.00%", "25.00%" },
                    report.Workbook.Worksheets["graph2"].Drawings.OfType<OfficeOpenXml.Drawing.ExcelShape>().Select(d => d.Text).Where(t => t.EndsWith("%")).ToArray());
                // One household of four would be poor without the pension, none without the cash.
                Assert.Equal(new[] { 25.0, 0 }, new[] { "B2", "B3" }.Select(c => Convert.ToDouble(report.Workbook.Worksheets["graph3_DATA"].Cells[c].Value)));
            }
        }

        /// <summary>
        /// A custom table of a poverty project in a batch run with the Stata stand-in: its report
        /// sheet is the module's custom_table sheet, headed by the title the user gave it.
        /// </summary>
        [Fact]
        public void BatchRunWritesACustomTableUnderItsTitle()
        {
            string data = Path.Combine(_root, "hh.dta");
            Directory.CreateDirectory(Path.Combine(_root, "config", "VELNOTRO"));
            ContainerTypeBuilder.SetSessionFolder(_root);
            WriteDta(data, new[] { "wa", "region" }, new double[] { 100, 1 }, new double[] { 300, 2 });
            var table = new VelnoTro.Core.Tables.VelnotroTableProperties
                { Name = "1custom_table", CustomFlag = true, CustomTitle = "Welfare by region", CustomSettings = "CUSTROW=region|CUSTFUNC=mean" };
            string project = Path.Combine(_root, "pov.velnotro");
            File.WriteAllText(project, "[HEADER]\r\nmodule=poverty\r\n[INPUTS]\r\nCUSTOUT=wa\r\nCUSTMEAN=1\r\n[CUSTOM_TABS]\r\nnItems=1\r\ntable0=" + table.ToString64()
                + "\r\n[FILES]\r\nvalue=" + UFormat.UUEncode("Households") + "\t" + UFormat.UUEncode(data) + "\r\n");
            string output = Path.Combine(_root, "pov.xlsx");
            RunBatch(project, output, "1custom_table");
            using (var report = new ExcelPackage(new FileInfo(output)))
                Assert.Equal("Welfare by region", report.Workbook.Worksheets["custom_table"].Cells["A1"].Text);
        }

        /// <summary>
        /// The program run as a user starts a batch job (VelnoTro.exe job.ini) with the Stata
        /// stand-in as its engine; it must exit with 0 and leave the report.
        /// </summary>
        private void RunBatch(string project, string output, string tables)
        {
            string batch = Path.Combine(_root, "job.ini");
            File.WriteAllText(batch, "[VELNOTRO_BATCH]\r\nProject=" + project + "\r\nOutput=" + output + "\r\nTablesList=" + tables + "\r\n");
            File.WriteAllText(Path.Combine(_root, "config", "VELNOTRO", "velnotro.ini"), "[APPLICATIONS]\r\nStata=" + Built("stubs", "stata", "bin", "Debug", "stata.exe")
                + "\r\n[REGISTRATION]\r\nEmail=batch@example.org\r\n[OPTIONS]\r\nOptions_flag=1\r\nLanguage3=ENG\r\n");
            var start = new ProcessStartInfo("mono", "\"" + Built("ProductA", "VelnoTro", "bin", "Debug", "VelnoTro.exe") + "\" \"" + batch + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(_root, "config");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process program = Process.Start(start))
                Assert.True(program.WaitForExit(180000) && program.ExitCode == 0);

            Assert.True(File.Exists(output), "no report");
        }

        private static void WriteDta(string file, string[] names, params double[][] rows)
        {
            var data = new Container();
            foreach (string name in names) data.AddVariable(VariableType.Double, name);
            foreach (double[] row in rows)
            {
                int i = data.AddRow();
                for (int j = 0; j < names.Length; j++) data.SetValue(names[j], i, row[j]);
            }
            ContainerFacade.Save(data, file);
        }

        internal static string Built(params string[] path)
        {
            string repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
            return Path.Combine(repo, Path.Combine(path));
        }

        /// <summary>
        /// The program as a user starts it for a batch run (VelnoTro.exe job.ini), with the Stata
        /// stand-in as its engine: the worker turns what the engine wrote into table statuses and
        /// the report holds the computed tables; the table whose input names a missing variable is
        /// left out and the others still land.
        /// </summary>
        [Fact]
        public void BatchRunWithTheStataStandInWritesTheComputedTablesIntoTheReport()
        {
            string data = Path.Combine(_root, "data");
            Directory.CreateDirectory(data);
            Directory.CreateDirectory(Path.Combine(_root, "config", "VELNOTRO"));
            ContainerTypeBuilder.SetSessionFolder(_root);
            WriteDta(Path.Combine(data, "hh.dta"), new[] { "hhid", "region", "income" },
                new double[] { 1, 1, 100 }, new double[] { 2, 1, 300 }, new double[] { 3, 2, 50 });
            WriteDta(Path.Combine(data, "lv.dta"), new[] { "hhid", "animal", "herd", "sold" },
                new double[] { 1, 1, 4, 1 }, new double[] { 1, 2, 6, 0 }, new double[] { 2, 1, 5, 3 }, new double[] { 3, 1, 2, 2 });
            string project = Path.Combine(_root, "herds.velnotro");
            File.WriteAllText(project, "[HEADER]\r\nmodule=livestock\r\n[INPUTS]\r\nHHID=hhid\r\nWA=income\r\nREGION=region\r\n"
                + "HHID_LVSTK=hhid\r\nLVSTKID=animal\r\nLVSTKCURR=herd\r\nLVSTKSOLD=sold\r\nLVSTKBORN=born\r\n"
                + "[FILES_HH]\r\nvalue=" + UFormat.UUEncode("Households") + "\t" + UFormat.UUEncode(Path.Combine(data, "hh.dta")) + "\r\n"
                + "[FILES_LVSTK]\r\nvalue=" + UFormat.UUEncode("Herds") + "\t" + UFormat.UUEncode(Path.Combine(data, "lv.dta")) + "\r\n");
            string output = Path.Combine(_root, "herds.xlsx");
            string batch = Path.Combine(_root, "job.ini");
            File.WriteAllText(batch, "[VELNOTRO_BATCH]\r\nProject=" + project + "\r\nOutput=" + output + "\r\nTablesList=table_2_1 table_10_4 table_11_4\r\nWorkCopy=" + Path.Combine(_root, "work") + "\r\n");
            File.WriteAllText(Path.Combine(_root, "config", "VELNOTRO", "velnotro.ini"),
                "[APPLICATIONS]\r\nStata=" + Built("stubs", "stata", "bin", "Debug", "stata.exe")
                + "\r\n[REGISTRATION]\r\nEmail=batch@example.org\r\n[OPTIONS]\r\nOptions_flag=1\r\nLanguage3=ENG\r\n");

            var start = new ProcessStartInfo("mono", "\"" + Built("ProductA", "VelnoTro", "bin", "Debug", "VelnoTro.exe") + "\" \"" + batch + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(_root, "config");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // A session of a program that still runs (this one) stays when the batch run cleans up.
            string running = UFile.MyGetNewTempFolderName("SESSION");
            using (Process program = Process.Start(start))
            {
                string log = program.StandardOutput.ReadToEnd() + program.StandardError.ReadToEnd();
                Assert.True(program.WaitForExit(180000), log);
                Assert.True(0 == program.ExitCode, "exit code " + program.ExitCode + ": " + log);
                string notes = Path.Combine(_root, "work", "notifications.txt");
                Assert.True(File.Exists(output), "no report: " + log + (File.Exists(notes) ? File.ReadAllText(notes) : ""));
            }
            Assert.True(Directory.Exists(running));
            Directory.Delete(running);

            using (var report = new ExcelPackage(new FileInfo(output)))
            {
                var sheets = report.Workbook.Worksheets;
                Assert.Contains(sheets, w => w.Cells["A1"].Text.StartsWith("Table 2.1"));
                ExcelWorksheet sold = sheets.Single(w => w.Cells["A1"].Text.StartsWith("Table 10.4"));
                // Animals sold by livestock type: type 1 sold 1, 3 and 2, type 2 sold none.
                Func<string, string[]> row = label => Enumerable.Range(1, sold.Dimension.End.Row)
                    .Where(r => sold.Cells[r, 1].Text == label)
                    .Select(r => Enumerable.Range(2, 4).Select(c => Convert.ToString(sold.Cells[r, c].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray()).Single();
                Assert.Equal(new[] { "3", "2", "1", "3" }, row("1"));
                Assert.Equal(new[] { "1", "0", "0", "0" }, row("2"));
                Assert.Equal(new[] { "4", "1.5", "0", "3" }, row("Total"));
                Assert.DoesNotContain(sheets, w => w.Cells["A1"].Text.StartsWith("Table 11.4"));
                // The messages of the run reach the report's messages sheet.
                ExcelWorksheet messages = sheets["Messages"];
                Assert.Contains(Enumerable.Range(2, messages.Dimension.End.Row - 1), r => messages.Cells[r, 1].Text.Contains("observations"));
            }
        }
    }
}
