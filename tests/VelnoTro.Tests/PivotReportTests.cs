/*
 * Runs the pivot report end to end on files laid out in a temporary session. The constructor
 * points the configuration at the temporary root and creates the session's Modules/pov/Work and
 * ADAM/pov folders. It writes the language strings, the style INI, the module tree and titles, the
 * job file, the table templates, the substitutions and labels, and the tab-separated data files.
 * Each test then writes TempOutput.ini, the list of finished tables, sometimes after replacing one
 * of those files. RunPivot reads the job file into settings, runs the batch and opens the output
 * workbook with EPPlus. Dispose clears the INI cache and the static settings, then deletes the
 * tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using PivotLibrary.Communication;
using PivotLibrary.Export;
using PivotLibrary.Ini;
using PivotLibrary.Settings;
using VelnoTro;
using VelnoTro.Config;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// The pivot report (PivotLibrary): the files a run leaves in Modules\pov\Work, read by
    /// SettingsCollector.GetSettings and written by MatrixExportProvider.ProcessBatch as
    /// VelnoTro_Worker.RunPivot calls them; the workbook is read back with EPPlus.
    /// </summary>
    public class PivotReportTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "pivot-" + Guid.NewGuid().ToString("N"));
        private readonly string _session;
        private readonly string _work;
        private readonly string _adam;
        /// <summary>
        /// Warnings and errors both land in Errors, so Assert.Empty on it means the run reported
        /// neither.
        /// </summary>
        private readonly Messages _messages = new Messages();

        private class Messages : ICommunicationProvider
        {
            public readonly List<string> Errors = new List<string>();
            public void WriteInfo(string message) { }
            public void WriteError(string message) { Errors.Add(message); }
            public void WriteWarn(string message) { Errors.Add(message); }
            public void WritePivot(string message) { }
        }

        public PivotReportTests()
        {
            // The root itself becomes the session path, so its ADO and INI folders exist before
            // the session is first read.
            Directory.CreateDirectory(Path.Combine(_root, "ADO"));
            Directory.CreateDirectory(Path.Combine(_root, "INI"));
            Directory.CreateDirectory(Path.Combine(_root, "config", "VELNOTRO"));
            ForgetSettingsAndSession();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_root, "config"));
            Configuration.WriteStringValue("APPLICATIONS", "VELNOTRO_session", _root);
            Configuration.CommitIniSettings();
            // The folder is read back from VelnoTro_Session without its trailing separator, so the
            // Work and ADAM paths built here match the ones the run uses.
            _session = VelnoTro_Session.SessionFolder.TrimEnd(Path.DirectorySeparatorChar);
            _work = Path.Combine(_session, "Modules", "pov", "Work");
            _adam = Path.Combine(_session, "ADAM", "pov");
            Directory.CreateDirectory(_work);
            Directory.CreateDirectory(Path.Combine(_adam, "INI"));
            Directory.CreateDirectory(Path.Combine(_session, "INI"));
            // Every release language needs its session files, or the language check shows a message box.
            foreach (string lang in VelnoTro.Local.LanguageManager.GetReleaseLanguages().Split())
                foreach (string file in new[] { "interface_", "fields_", "strings_" })
                    if (!File.Exists(Path.Combine(_session, "INI", file + lang + ".ini")))
                        Write(Path.Combine(_session, "INI", file + lang + ".ini"), "");

            // Shared by the session and the module. TOC_SHEET and ERRORS_SHEET give the sheet
            // names "Contents" and "Messages" that the tests look up.
            string strings = "[STRINGS]\r\nTOC_SHEET=Contents\r\nTOC_TIP=Go to table\r\nTOC_CPUTIME=Time\r\nTOC_TIME=Total time\r\nTOTAL=Total\r\nERRORS_SHEET=Messages\r\nERRORS_TITLE=Messages of the run\r\n";
            Write(Path.Combine(_session, "INI", "Strings_ENG.ini"), strings);
            // The TITLE rule makes table titles bold, and CELL precision 0.0 shows 11.25 as
            // "11.3".
            Write(Path.Combine(_session, "INI", "Default_Style.ini"), "[TITLE]\r\nBOLD=1\r\n[CELL]\r\nPRECISION=0.0\r\n");
            Write(Path.Combine(_adam, "INI", "Strings_ENG.ini"), strings);
            Write(Path.Combine(_adam, "INI", "Fields_ENG.ini"), "");
            // The tree lists t1 and t2 under the POV root, and velnotro_ENG gives each table a
            // title and a sheet name.
            Write(Path.Combine(_adam, "INI", "VelnoTro_Tree.ini"), "[POV_TREE]\r\nROOT=t1 t2\r\n");
            Write(Path.Combine(_adam, "INI", "velnotro_ENG.ini"), "[POV_t1]\r\ntitle=Poverty by region\r\nsheet=T1\r\n[POV_t2]\r\ntitle=Poverty by sex\r\nsheet=T2\r\n");
            // The grapher is looked for in the module assembly beside the session's ADAM files.
            File.Copy(typeof(Out.MatrixCell).Assembly.Location, Path.Combine(_adam, "VelnoTro.Modules.pov.dll"), true);

            // The options select ENG, xlsx output and Default_Style.ini; the job file names this
            // file by its full path.
            Write(Path.Combine(_root, "velnotro.ini"), "[OPTIONS]\r\nLanguage3=ENG\r\nOutputExt=xlsx\r\nDefaultStyle=Default_Style.ini\r\n");
            Write(Path.Combine(_work, "JobFile.ini"), "[HEADER]\r\nmodule=pov\r\nOptionsFileLong=" + Path.Combine(_root, "velnotro.ini") + "\r\npipe_name=VELNOTRO1\r\n[INPUTS]\r\nSE=0\r\n");
            // The work folder's language file adds note1 to t1, which the test expects under the
            // table in A7.
            Write(Path.Combine(_work, "VelnoTro_ENG.ini"), "[POV_t1]\r\nnote1=Source: test survey\r\n");
            Write(Path.Combine(_work, "VelnoTro_Tables.ini"),
                "[OUTPUT_SHEETS]\r\nSHEET1={0}\r\nSHEET1_SWITCH=1\r\n[POV_t1]\r\ncontent={(region); (sex|); (mean)}\r\n!CELL.BGCOLOR=#FFFF00\r\n[POV_t2]\r\ncontent={(sex); (ONE); (mean)}\r\n");
            Write(Path.Combine(_work, "PivotSubst.ini"), "[SUBST_VARS]\r\nregion=region\r\n[VVVTOC_TITLE]\r\nmessage=ZZZTOC_SHEET\r\n");
            // Region codes 1 and 2 are shown as North and South, and the region variable is headed
            // "Region".
            Write(Path.Combine(_work, "PivotLabels.txt"), "region\t1\tNorth\r\nregion\t2\tSouth\r\n");
            Write(Path.Combine(_work, "PivotVarLabels.ini"), "[VAR_LABELS]\r\nregion=Region\r\n");
            Write(Path.Combine(_work, "POV_t1.txt"),
                "region\tsex\tmean\r\n1\tmale\t10.5\r\n1\tfemale\t11.25\r\n1\t*\t10.9\r\n2\tmale\t#\r\n2\tfemale\t20\r\n2\t*\t20\r\n");
            Write(Path.Combine(_work, "POV_t2.txt"), "sex\tONE\tmean\r\nmale\t1\t3\r\nfemale\t1\t4\r\n");
        }

        public void Dispose()
        {
            IniFileManager.Clear();
            ForgetSettingsAndSession();
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// The settings file and the session folder are fixed for the process on first use; this
        /// test sets its own and lets later tests set theirs.
        /// </summary>
        internal static void ForgetSettingsAndSession()
        {
            // Null for the settings and the session and a reset folder make the next read rebuild
            // them from the current XDG_CONFIG_HOME.
            const BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic;
            typeof(Configuration).GetField("configIni", flags).SetValue(null, null);
            typeof(Configuration).GetField("_appdatafolder", flags).SetValue(null, "");
            typeof(VelnoTro_Session).GetField("_SingleSession", flags).SetValue(null, null);
        }

        private static void Write(string file, string text)
        {
            File.WriteAllText(file, text);
        }

        private void TableList(string text)
        {
            Write(Path.Combine(_work, "TempOutput.ini"), text);
        }

        private ExcelPackage RunPivot()
        {
            // GetSettings starts from JobFile.ini, and ProcessBatch writes the workbook at
            // OutputName. The assert message carries the path, and the caller disposes of the
            // package.
            PivotSettings settings = SettingsCollector.GetSettings(Path.Combine(_work, "JobFile.ini"));
            var provider = new MatrixExportProvider(settings, _messages);
            provider.ProcessBatch();
            Assert.True(File.Exists(provider.OutputName), provider.OutputName);
            return new ExcelPackage(new FileInfo(provider.OutputName));
        }

        private static Dictionary<string, string> Texts(ExcelWorksheet sheet)
        {
            var texts = new Dictionary<string, string>();
            foreach (var cell in sheet.Cells[sheet.Dimension.Address])
                if (cell.Value != null)
                    texts[cell.Address] = Convert.ToString(cell.Value, System.Globalization.CultureInfo.InvariantCulture);
            return texts;
        }

        [Fact]
        public void TableListAndDataFileBecomeATableSheetAndContents()
        {
            // TableTime 1.5 is expected in the contents row's fourth column, D4.
            TableList("[POV_t1]\r\nResultCode=0\r\ntype=1\r\nfile1=POV_t1.txt\r\nTableTime=1.5\r\n");

            using (var package = RunPivot())
            {
                Assert.Empty(_messages.Errors);
                var sheet = package.Workbook.Worksheets["T1"];
                Assert.NotNull(sheet);
                Assert.Equal("Poverty by region", sheet.Cells["A1"].Text);
                // The sex columns come out female then male, with the total column last.
                Assert.Equal(new[] { "female", "male", "Total" }, new[] { sheet.Cells["B2"].Text, sheet.Cells["C2"].Text, sheet.Cells["D2"].Text });
                Assert.Equal("Region", sheet.Cells["A3"].Text);
                // Values are written as numbers, not text, with the "*" row's mean 10.9 under
                // Total.
                Assert.Equal(new object[] { "North", 11.25, 10.5, 10.9 }, new[] { sheet.Cells["A4"].Value, sheet.Cells["B4"].Value, sheet.Cells["C4"].Value, sheet.Cells["D4"].Value });
                Assert.Equal("South", sheet.Cells["A5"].Text);
                Assert.Null(sheet.Cells["C5"].Value); // "#" in the data file: no data
                Assert.Equal("Source: test survey", sheet.Cells["A7"].Text);
                // Styles: the style INI's title and cell rules, the template's own cell fill.
                Assert.True(sheet.Cells["A1"].Style.Font.Bold);
                Assert.Equal("11.3", sheet.Cells["B4"].Text);
                Assert.Equal("FFFFFF00", sheet.Cells["B4"].Style.Fill.BackgroundColor.Rgb);

                var contents = package.Workbook.Worksheets["Contents"];
                // The contents sheet has its title in A1 and lists tables from row 4, with the
                // sheet name, the linked title and the time.
                Assert.Equal("Contents", contents.Cells["A1"].Text);
                Assert.Null(contents.Cells["A1"].Comment); // the module has no CMT_TOC_POV string
                Assert.Equal("T1", contents.Cells["A4"].Text);
                Assert.Equal("Poverty by region", contents.Cells["B4"].Text);
                Assert.Equal("'T1'!A1", ((ExcelHyperLink)contents.Cells["B4"].Hyperlink).ReferenceAddress);
                Assert.Equal(1.5, contents.Cells["D4"].Value);
            }
        }

        [Fact]
        public void TableWithNonZeroResultCodeIsLeftOut()
        {
            // t2's ResultCode 2 keeps it off the workbook. The CMT_TOC_POV string appended to the
            // module strings becomes the comment on the contents title.
            TableList("[POV_t1]\r\nResultCode=0\r\nfile1=POV_t1.txt\r\n[POV_t2]\r\nResultCode=2\r\nfile1=POV_t2.txt\r\n");
            File.AppendAllText(Path.Combine(_adam, "INI", "Strings_ENG.ini"), "CMT_TOC_POV=Poverty tables\r\n");

            using (var package = RunPivot())
            {
                Assert.Equal(new[] { "Contents", "T1" }, package.Workbook.Worksheets.Select(s => s.Name).ToArray());
                var contents = package.Workbook.Worksheets["Contents"];
                Assert.Equal("T1", contents.Cells["A4"].Text);
                Assert.Null(contents.Cells["A5"].Value);
                Assert.Equal("Poverty tables", contents.Cells["A1"].Comment.Text);
            }
        }

        [Fact]
        public void HeaderWithoutTotalMarkerDropsTheTotalRowsOfTheData()
        {
            Write(Path.Combine(_work, "VelnoTro_Tables.ini"),
                "[OUTPUT_SHEETS]\r\nSHEET1={0}\r\nSHEET1_SWITCH=1\r\n[POV_t1]\r\ncontent={(region); (sex); (mean)}\r\n");
            TableList("[POV_t1]\r\nResultCode=0\r\nfile1=POV_t1.txt\r\n");

            using (var package = RunPivot())
            {
                var sheet = package.Workbook.Worksheets["T1"];
                Assert.Equal(new[] { "female", "male" }, new[] { sheet.Cells["B2"].Text, sheet.Cells["C2"].Text });
                // With the Total column gone, column D stays empty in both the header and the data
                // rows.
                Assert.Null(sheet.Cells["D2"].Value);
                Assert.Null(sheet.Cells["D4"].Value);
            }
        }

        [Fact]
        public void NotificationsFileBecomesTheMessagesSheetWithARedTabOnError()
        {
            Write(Path.Combine(_work, "notifications.ini"),
                "[MSG1]\r\ntype=WARNING\r\ncol1=Few observations\r\ncol2=region 2\r\n[MSG2]\r\ntype=ERROR\r\ncol1=Weights missing\r\n");
            // The NOTIFICATIONS section names the messages file, and the sheet order expected is
            // Contents, Messages, then T1.
            TableList("[NOTIFICATIONS]\r\nfile1=notifications.ini\r\ntype=0\r\n[POV_t1]\r\nResultCode=0\r\nfile1=POV_t1.txt\r\n");

            using (var package = RunPivot())
            {
                Assert.Equal(new[] { "Contents", "Messages", "T1" }, package.Workbook.Worksheets.Select(s => s.Name).ToArray());
                var sheet = package.Workbook.Worksheets["Messages"];
                Assert.Equal("Messages of the run", sheet.Cells["A1"].Text);
                Assert.Equal(new[] { "Few observations", "region 2" }, new[] { sheet.Cells["A2"].Text, sheet.Cells["B2"].Text });
                Assert.Equal("Weights missing", sheet.Cells["A3"].Text);
                Assert.Equal(System.Drawing.Color.FromArgb(255, 255, 0, 0).ToArgb(), sheet.TabColor.ToArgb());
            }
        }

        [Fact]
        public void GraphTableLandsAsPicturesOnItsSheet()
        {
            // The tree now lists t1 and g1, and the work language file titles only g1, placing it
            // on the sheet Charts.
            Write(Path.Combine(_adam, "INI", "VelnoTro_Tree.ini"), "[POV_TREE]\r\nROOT=t1 g1\r\n");
            Write(Path.Combine(_work, "VelnoTro_ENG.ini"), "[POV_g1]\r\nsheet=Charts\r\ntitle=Poverty charts\r\n");
            foreach (string name in new[] { "g1a.png", "g1b.png" })
                using (var bitmap = new System.Drawing.Bitmap(40, 30))
                    bitmap.Save(Path.Combine(_work, name), System.Drawing.Imaging.ImageFormat.Png);
            // g1 has type=2 and files_n=2, and its two file keys name the PNGs that become the
            // pictures on its sheet.
            TableList("[POV_t1]\r\nResultCode=0\r\nfile1=POV_t1.txt\r\n[POV_g1]\r\nResultCode=0\r\ntype=2\r\nfiles_n=2\r\nfile1=g1a.png\r\nfile2=g1b.png\r\n");

            using (var package = RunPivot())
            {
                Assert.Empty(_messages.Errors);
                var sheet = package.Workbook.Worksheets["Charts"];
                Assert.Equal("Poverty charts", sheet.Cells["A1"].Text);
                Assert.Equal(2, sheet.Drawings.Count(d => d is OfficeOpenXml.Drawing.ExcelPicture));
            }
        }
    }
}
