/*
 * Checks two things for the analysis modules. First, that each module's validator accepts or
 * rejects a table for a given tag list. Second, that each module's Grapher draws the expected
 * charts and shapes. The Grapher is found by name in the module's assembly. It draws into a
 * SpreadsheetGear workbook from a .dta file the test writes first, and the saved workbook is
 * reopened with EPPlus for inspection. The constructor builds a private settings and session tree
 * that the Graphers read their texts through. Data must run before Draw or DrawAll, and DataCell
 * only reads the file that Draw saved.
 */
using System;
using System.IO;
using System.Linq;
using DSContainer.Core;
using DSContainer.Core.Variables;
using OfficeOpenXml;
using OfficeOpenXml.Drawing.Chart;
using Out.Editable;
using Out.Exporter;
using SpreadsheetGear;
using ValidationBuilder;
using VelnoTro.Config;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// The analysis modules with a Grapher (finhealth, gender, health, labor, povineq, rbf, sp):
    /// each module's own validator on tags the test sets, and each Grapher drawing its chart, as
    /// the report export calls it, from a data file the test writes; the chart is in the saved
    /// workbook.
    /// </summary>
    public class GraphModulesTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" form gives each test instance its own temporary tree, so runs never
        /// share a session, a data file or a saved workbook.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "graphs_" + Guid.NewGuid().ToString("N"));
        private readonly string _work;

        /// <summary>
        /// This localizer hands every string back unchanged, so chart headers and labels are the
        /// raw labels the test wrote into the data file.
        /// </summary>
        private class Decoder : ILocalizerV
        {
            public string Decode(string value)
            {
                return value;
            }
        }

        public GraphModulesTests()
        {
            // Graphers read the module strings through TEXT, so the settings and session are the
            // test's own (every release language, or the language check shows a message box).
            string ini = Path.Combine(_root, "session", "INI");
            Directory.CreateDirectory(ini);
            Directory.CreateDirectory(Path.Combine(_root, "session", "ADO"));
            Directory.CreateDirectory(Path.Combine(_root, "config", "VELNOTRO"));
            // Split() with no arguments splits on whitespace. Each release language gets empty
            // interface_, fields_ and strings_ files, so no language check fails on a missing
            // file.
            foreach (string lang in VelnoTro.Local.LanguageManager.GetReleaseLanguages().Split())
                foreach (string file in new[] { "interface_", "fields_", "strings_" })
                    File.WriteAllText(Path.Combine(ini, file + lang + ".ini"), "");
            // Cached settings and session from an earlier test are dropped before the new config
            // home and values are set; otherwise the old ones would stay in force.
            PivotReportTests.ForgetSettingsAndSession();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_root, "config"));
            Configuration.WriteStringValue("APPLICATIONS", "VELNOTRO_session", Path.Combine(_root, "session"));
            Configuration.WriteStringValue("VELNOTRO", "HomeDir", Path.Combine(_root, "program"));
            // The values written above take effect only after this commit, and the Graphers read
            // them later through the session.
            Configuration.CommitIniSettings();
            _work = Path.Combine(_root, "Work");
            Directory.CreateDirectory(_work);
        }

        public void Dispose()
        {
            PivotReportTests.ForgetSettingsAndSession();
            // An IOException from a file still held open is swallowed, so cleanup never fails a
            // test that passed.
            try { Directory.Delete(_root, true); } catch (IOException) { }
        }

        private static bool Feasible(TablesValidator validator, string table, string tags)
        {
            // The tags are a space-separated list and must be set up before the feasibility
            // question is asked.
            validator.SetupHash(tags);
            return validator.IsTableFeasible(table);
        }

        /// <summary>
        /// A data file of the given numeric variables (name, label, values), plus string
        /// variables given as name=value,value.
        /// </summary>
        private void Data(string tableCode, int rows, params object[] vars)
        {
            var c = new Container();
            // Variables come as triples (name, label, values): a string[] makes a string variable
            // and anything else is taken as a Func<int, double>. All columns are declared before
            // any row is added.
            for (int i = 0; i < vars.Length; i += 3)
            {
                var name = (string)vars[i];
                bool text = vars[i + 2] is string[];
                c.AddVariable(text ? VariableType.String : VariableType.Double, name);
                c.SetVarLabel(name, (string)vars[i + 1]);
            }

            for (int r = 0; r < rows; r++)
            {
                c.AddRow();
                for (int i = 0; i < vars.Length; i += 3)
                {
                    var text = vars[i + 2] as string[];
                    // Each row index is looked up in the string array or passed to the function.
                    // For example, Share(10) gives 0 for row 0 and 0.1 for row 1. A string array
                    // shorter than rows throws IndexOutOfRangeException.
                    object value = text != null ? text[r] : ((Func<int, double>)vars[i + 2])(r);
                    c.SetValue((string)vars[i], r, value);
                }
            }

            // The file is named after the table code inside _work, which is the folder DrawAll
            // hands to the Grapher.
            ContainerFacade.Save(c, Path.Combine(_work, tableCode + ".dta"));
        }

        /// <summary>
        /// Draws the table's graph with the module's Grapher into sheet G1 of a new workbook, saves
        /// it and gives back the drawings of G1 as read from the saved file.
        /// </summary>
        private OfficeOpenXml.Drawing.ExcelDrawing[] DrawAll(Type moduleType, string tableCode)
        {
            IWorkbook book = Factory.GetWorkbook();
            IWorksheet sheet = book.Worksheets[0];
            sheet.Name = "G1";
            // Single throws unless the module's assembly holds exactly one type named Grapher.
            Type grapher = moduleType.Assembly.GetTypes().Single(t => t.Name == "Grapher");
            // The folder is passed with a trailing separator, and no options beyond the table code
            // are set.
            GraphsProducer.ExportEditableChart(sheet, new ExportSheetOptions { TableCode = tableCode }, grapher,
                _work + Path.DirectorySeparatorChar, null, new Decoder());
            string file = Path.Combine(_root, tableCode + ".xlsx");
            // Saved under _root as the table code plus .xlsx, the same path DataCell opens
            // afterwards.
            book.SaveAs(file, FileFormat.OpenXMLWorkbook);
            using (var package = new ExcelPackage(new FileInfo(file)))
            {
                // Drawings are read back from the saved file, not from the live workbook, so only
                // what was written to disk counts. The array is built before the package is
                // disposed.
                return package.Workbook.Worksheets["G1"].Drawings.ToArray();
            }
        }

        private ExcelChart[] Draw(Type moduleType, string tableCode)
        {
            // Only charts are kept; shapes such as the ellipses in the overlap diagram drop out
            // here.
            return DrawAll(moduleType, tableCode).OfType<ExcelChart>().ToArray();
        }

        /// <summary>
        /// The value of a cell (zero-based, as the Graphers count) of the graph's data sheet G1_DATA
        /// in the workbook Draw saved.
        /// </summary>
        private object DataCell(string tableCode, int row, int column)
        {
            using (var package = new ExcelPackage(new FileInfo(Path.Combine(_root, tableCode + ".xlsx"))))
            {
                // EPPlus counts cells from 1, hence the +1 on both indexes. For example,
                // DataCell(code, 2, 1) reads cell B3.
                return package.Workbook.Worksheets["G1_DATA"].Cells[row + 1, column + 1].Value;
            }
        }

        private static Func<int, double> Share(double scale)
        {
            // Gives scale × r / 100. With Share(1) over 101 rows the values run 0, 0.01, …, 1.00,
            // and Share(2000) gives 0, 20, 40.
            return r => scale * r / 100.0;
        }

        [Fact]
        public void Finhealth_HouseholdTableNeedsAPaymentSourceAndAHouseholdGrouping()
        {
            var v = new VelnoTro.Modules.Finhealth.FinhealthValidator();
            Assert.True(Feasible(v, "thhc", "DATAFILE TOTCONS OOP REGION"));
            Assert.False(Feasible(v, "thhc", "DATAFILE TOTCONS OOP GENDER"));
        }

        [Fact]
        public void Finhealth_ExpenditureGraphIsAStackedAreaOfTotalAndNonFoodSpending()
        {
            // With 101 rows under one header row, the data fills rows 2 to 102, which is the range
            // the first series is checked against.
            Data("FINHEALTH_g182", 101, "p", "p", Share(1), "totexp", "total", Share(2), "nfexp", "non-food", Share(1));
            ExcelChart chart = Draw(typeof(VelnoTro.Modules.Finhealth.FinhealthValidator), "FINHEALTH_g182").Single();
            Assert.Equal(eChartType.AreaStacked, chart.ChartType);
            Assert.Equal(2, chart.Series.Count);
            Assert.Equal("'G1_DATA'!$B$2:$B$102", chart.Series[0].Series);
        }

        [Fact]
        public void Gender_HouseholdPovertyGraphCountsPovertyAsAGroupingOnlyWithItsLine()
        {
            var v = new VelnoTro.Modules.Gender.GenderValidator();
            Assert.True(Feasible(v, "ghh_pov", "DATAFILE GENDER HEAD HHID WA PLINE"));
            Assert.False(Feasible(v, "ghh_pov", "DATAFILE GENDER HEAD HHID WA"));
        }

        [Fact]
        public void Gender_PopulationGraphStacksTheTwoSharesOverTheGroups()
        {
            // Two rows: labels Urban/Men and Rural/Women, with y1 values 0 and 0.1 and y2 values 0
            // and 0.2.
            Data("GENDER_gpop", 2, "over_lbl1", "", new[] { "Urban", "Rural" }, "over_lbl2", "", new[] { "Men", "Women" },
                "y1", "Poor", Share(10), "y2", "Non-poor", Share(20));
            ExcelChart chart = Draw(typeof(VelnoTro.Modules.Gender.GenderValidator), "GENDER_gpop").Single();
            Assert.Equal(eChartType.ColumnStacked, chart.ChartType);
            Assert.Equal(new[] { "Poor", "Non-poor" }, new[] { chart.Series[0].Header, chart.Series[1].Header });
        }

        [Fact]
        public void Gender_PopulationGraphSeriesLeaveOutTheHeaderRow()
        {
            Data("GENDER_gpop", 2, "over_lbl1", "", new[] { "Urban", "Rural" }, "over_lbl2", "", new[] { "Men", "Women" },
                "y1", "Poor", Share(10), "y2", "Non-poor", Share(20));
            ExcelChart chart = Draw(typeof(VelnoTro.Modules.Gender.GenderValidator), "GENDER_gpop").Single();
            // Two data rows sit in rows 2 and 3, so a series range that starts at row 2 leaves the
            // header out.
            Assert.Equal("'G1_DATA'!$C$2:$C$3", chart.Series[0].Series);
        }

        [Fact]
        public void Health_OutcomeConcentrationNeedsTheHealthOutcome()
        {
            var v = new VelnoTro.Modules.Health.HealthValidator();
            Assert.True(Feasible(v, "gcout", "DATAFILE HHID WA HEALTHOUTCOME"));
            Assert.False(Feasible(v, "gcout", "DATAFILE HHID WA HEALTHUTIL"));
        }

        [Fact]
        public void Health_OutcomeConcentrationDrawsTheEqualityLineAndOneCurvePerYear()
        {
            Data("HEALTH_gcout", 101, "p", "p", Share(1), "s1", "Current", Share(0.5), "s2", "Constant1", Share(0.8));
            ExcelChart chart = Draw(typeof(VelnoTro.Modules.Health.HealthValidator), "HEALTH_gcout").Single();
            Assert.Equal(eChartType.XYScatterLinesNoMarkers, chart.ChartType);
            Assert.Equal(3, chart.Series.Count);
        }

        [Fact]
        public void Labor_DefinedPovertyStatusReplacesTheWelfareAggregateAndLine()
        {
            var v = new VelnoTro.Modules.Labor.LaborValidator();
            // The trailing space lets the extra tags be appended to this list directly.
            const string req = "DATAFILE AGE EMPLOYED UNEMPLOYED URBAN ";
            Assert.False(Feasible(v, "table21a", req + "WA PLINE DEFPOOR"));
            Assert.True(Feasible(v, "table21a", req + "DEFPOOR POORSTATUS"));
        }

        [Fact]
        public void Labor_InputTabsHoldOneInputPerTagTheValidatorReads()
        {
            var tabs = new VelnoTro.Modules.Labor.LaborInputTabs();
            // Walks each tab page's first control's first control and casts every child to
            // AbstractInputContainer. Any other control type throws.
            string[] tags = tabs.InputPages.TabPages.Cast<System.Windows.Forms.TabPage>()
                .SelectMany(p => p.Controls[0].Controls[0].Controls.Cast<System.Windows.Forms.Control>())
                .Select(c => ((VelnoTro.Controls.AbstractInputContainer)c).TagVelnotro).ToArray();
            // The 19 distinct tags are one input per tag; a repeated tag would lower the distinct
            // count.
            Assert.Equal(19, tags.Distinct().Count());
            Assert.Contains("POORSTATUS", tags);
        }

        [Fact]
        public void Labor_StatusPiesGiveOnePiePerYear()
        {
            // Three status rows. y1 runs 0, 20, 40 and y2 runs 0, 30, 60, one pie expected per
            // year column.
            Data("LABOR_gstat_pie", 3, "over_lbl", "", new[] { "Employed", "Unemployed", "Inactive" },
                "y1", "1990", Share(2000), "y2", "2030", Share(3000));
            ExcelChart[] charts = Draw(typeof(VelnoTro.Modules.Labor.LaborValidator), "LABOR_gstat_pie");
            Assert.Equal(2, charts.Length);
            Assert.All(charts, c => Assert.Equal(eChartType.Pie, c.ChartType));
        }

        [Fact]
        public void Labor_WorkCategoryGraphNamesItsStacksByTheCategoryLabels()
        {
            Data("LABOR_gemp_workcat_y1", 2, "over_lbl", "", new[] { "Wage worker", "0-4" },
                "s1", "Urban", Share(20), "s2", "Rural", Share(30));
            ExcelChart chart = Draw(typeof(VelnoTro.Modules.Labor.LaborValidator), "LABOR_gemp_workcat").Single();
            Assert.Equal(new[] { "Wage worker", "0-4" }, new[] { chart.Series[0].Header, chart.Series[1].Header });
        }

        [Fact]
        public void Labor_YearBarsLeaveAMissingShareOut()
        {
            // double.MaxValue is what this test writes for a missing value. Row 0 holds 20 and row
            // 1 holds the missing value.
            double missing = double.MaxValue;
            Data("LABOR_gpov_status", 2, "over_lbl", "", new[] { "2010", "2015" },
                "s1", "Poor", (Func<int, double>)(r => r == 0 ? 20 : missing));
            Draw(typeof(VelnoTro.Modules.Labor.LaborValidator), "LABOR_gpov_status");
            // The share of 20 shows as 0.2, compared to six decimal places, at zero-based data row
            // 2, while zero-based row 1 stays empty.
            Assert.Equal(0.2, (double)DataCell("LABOR_gpov_status", 2, 1), 6);
            Assert.Null(DataCell("LABOR_gpov_status", 1, 1));
        }

        [Fact]
        public void Povineq_LorenzCurveNeedsIndividualLevelOrHouseholdSize()
        {
            var v = new VelnoTro.Modules.PovIneq.PovIneqValidator();
            Assert.True(Feasible(v, "glorenz", "DATAFILE HHSZ WA"));
            Assert.False(Feasible(v, "glorenz", "DATAFILE WA"));
        }

        [Fact]
        public void Povineq_LorenzCurveIsDrawnForTheTotal()
        {
            double missing = double.MaxValue;
            // Urban and rural columns are missing throughout, so only the total column carries
            // values.
            Data("POVINEQ_glorenz", 101, "p", "p", Share(1), "y1t", "2010", Share(0.7),
                "y1u", "2010", (Func<int, double>)(r => missing), "y1r", "2010", (Func<int, double>)(r => missing));
            ExcelChart[] charts = Draw(typeof(VelnoTro.Modules.PovIneq.PovIneqValidator), "POVINEQ_glorenz");
            Assert.NotEmpty(charts);
            Assert.True(charts[0].Series.Count >= 1);
        }

        [Fact]
        public void Rbf_QuantityGraphsNeedAFacilitySeries()
        {
            var v = new VelnoTro.Modules.RBF.RBFValidator();
            // These tags alone lack SERIES, which the second assertion shows makes GRQNA
            // infeasible.
            const string indicators = "DATAFILE INDIC INDICOK FACID NDCTRS.SOME_LIST IFACID DATAYEAR DATAMONTH QNDATAFREQ.NMON";
            Assert.True(Feasible(v, "GRQNA", indicators + " SERIES"));
            Assert.False(Feasible(v, "GRQNA", indicators));
        }

        [Fact]
        public void Rbf_GroupMeansGraphDrawsTheIndicatorOverThePeriods()
        {
            Data("RBF_GRQNA", 2, "over_lbl", "", new[] { "2019", "2020" },
                "y_1_1", "Visits_Q1_North", Share(500), "y_1_2", "Visits_Q1_South", Share(700));
            ExcelChart[] charts = Draw(typeof(VelnoTro.Modules.RBF.RBFValidator), "RBF_GRQNA");
            Assert.NotEmpty(charts);
            Assert.True(charts[0].Series.Count >= 1);
        }

        [Fact]
        public void Rbf_RankingBarsAreNumbers()
        {
            // One period row with the values 5 and 3 for two indicators. The assertions read them
            // back as doubles, so they must be stored as numbers, not text.
            Data("RBF_GRQNG", 1, "over_lbl", "", new[] { "2019" },
                "y_1_1", "Visits_Q1_North", (Func<int, double>)(r => 5), "y_2_1", "Births_Q1_North", (Func<int, double>)(r => 3));
            Draw(typeof(VelnoTro.Modules.RBF.RBFValidator), "RBF_GRQNG");
            Assert.Equal(5.0, DataCell("RBF_GRQNG", 1, 1));
            Assert.Equal(3.0, DataCell("RBF_GRQNG", 2, 1));
        }

        [Fact]
        public void Sp_ConcentrationGraphIsOffWhenTheWeightsAreAdjusted()
        {
            var v = new VelnoTro.Modules.SP.SPValidator();
            const string tags = "DATAFILE HHID URBAN WELAGG NMONWA PLINE ABS LBFT.SOME_LIST HHSZ MONEY";
            Assert.True(Feasible(v, "graph1", tags));
            // The same tags plus ADJW2 turn graph1 off.
            Assert.False(Feasible(v, "graph1", tags + " ADJW2"));
        }

        [Fact]
        public void Sp_ConcentrationGraphDrawsOneChartPerChannel()
        {
            // One welfare column and one transfer column over 101 rows. The first of the four
            // charts is expected to hold three series.
            Data("SP_graph1", 101, "p", "p", Share(1), "wa", "welfare", Share(0.6), "y1t", "Transfers", Share(0.3));
            ExcelChart[] charts = Draw(typeof(VelnoTro.Modules.SP.SPValidator), "SP_graph1");
            Assert.Equal(4, charts.Length);
            Assert.Equal(3, charts[0].Series.Count);
        }

        [Fact]
        public void Sp_OverlapDiagramDrawsThreeCirclesWithTheShareOfEachOverlap()
        {
            // Eight rows holding 10 to 17. Row 4 holds 14, which one shape is expected to show as
            // "14.00%".
            Data("SP_graph2", 8, "shares", "share", (Func<int, double>)(r => 10 + r));
            var shapes = DrawAll(typeof(VelnoTro.Modules.SP.SPValidator), "SP_graph2").OfType<OfficeOpenXml.Drawing.ExcelShape>().ToList();
            // Ellipses are found by the shape style's name.
            Assert.Equal(3, shapes.Count(d => d.Style.ToString() == "Ellipse"));
            Assert.Contains(shapes, d => d.Text == "14.00%");
        }
    }
}
