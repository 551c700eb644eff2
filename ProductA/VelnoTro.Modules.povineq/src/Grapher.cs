/*
 * Turns tabular result files into line, bar and area charts through SpreadsheetGear. Each
 * POVINEQ_* entry point, or the private builder it delegates to, loads a container from
 * task.workfolder + task.tableCode + ".dta", copies selected variables into a new worksheet named
 * after task.sheet plus "_DATA", and then adds charts to task.sheet whose series point at cell
 * ranges of that data sheet. Most graphs draw a total chart and, for urban and rural, either
 * always or only when their columns hold data, placing each chart in a rectangle from a
 * FrameManager built on task.formatting after its orientation is set. The data sheet must be
 * filled before the charts are bound, and it is what every entry point returns.
 */
using VelnoTro.Local;
using VelnoTro.Lib;
using DSContainer;
using DSContainer.Core;
using DSContainer.Core.Interfaces;
using Out;
using Out.Editable;
using SpreadsheetGear;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Shapes;
using System;
using System.Drawing;
using System.Globalization;

namespace VelnoTro.Modules.Povineq
{
    /// <summary>
    /// Static chart builders. Every graph follows the same two-step pattern: a POVINEQ_* or core
    /// method lays the data out in column blocks on a fresh sheet, and a PutOne* helper binds one
    /// chart to one block by its starting column.
    /// </summary>
    class Grapher
    {
        #region Localization helpers

        /// <summary>
        /// Module key passed with every localization lookup, so all ZZZ* text keys are resolved in
        /// this module's string table.
        /// </summary>
        const String ModuleTag = "povineq";

        /// <summary>
        /// Looks up a localized text for entry under ModuleTag; axis titles, chart titles and unit
        /// suffixes all come through here.
        /// </summary>
        static string GetString(string entry)
        {
            return TEXT.GetString(entry, ModuleTag);
        }

        #endregion

        #region Other helpers

        /// <summary>
        /// Key passed to PaletteManager.GetPalette; the series loops index the returned array by
        /// year number, so it must hold at least as many colours as there are years, plus one for
        /// the helpers that start at index 1.
        /// </summary>
        const string PaletteName = "rainbow";

        /// <summary>
        /// Builds a "Year n" label with invariant digits, for example 3 gives "Year 3".
        /// </summary>
        static string GetDataLabel(int index)
        {
            return "Year " + index.ToString(GraphCulture);
        }

        /// <summary>
        /// Invariant culture, used when turning year numbers into variable-name suffixes so that
        /// "y" + 1 + "t" always reads "y1t" regardless of the machine's locale.
        /// </summary>
        static CultureInfo GraphCulture
        {
            get
            {
                return CultureInfo.InvariantCulture;
            }
        }

        /// <summary>
        /// Fetches the palette afresh on each access; each chart helper reads it once into a local
        /// before its series loop.
        /// </summary>
        static SpreadsheetGear.Color[] GraphPalette
        {
            get
            {
                return PaletteManager.GetPalette(PaletteName);
            }
        }
        
        /// <summary>
        /// Writes every row of one container variable down a single sheet column: container row k
        /// goes to sheet row row + k. With row 1 and a three-row container, cells (1,col), (2,col)
        /// and (3,col) are filled, leaving row 0 free for the header label.
        /// </summary>
        static void EmitDataVector(IWorksheet sheet, int row, int col, IContainer container, string varname)
        {
            for (int i = 0; i < container.Count; ++i)
            {
                sheet.Cells[row + i, col].Value = container[varname, i];
            }
        }

        /// <summary>
        /// Treats any value at or above the threshold as a missing-value code; everything below it,
        /// including negatives, counts as present.
        /// </summary>
        static bool IsNotMissing(double value)
        {
            return value < 8.98846567431158e+307;
        }

        // The version of this C# module is not parametrized so far.
        // If this module was changed, increment the version number in the following method.
        static private string GetGrapherInfo()
        {
            return "v1.0";
        }

        #endregion

        #region Income graph

        /// <summary>
        /// Generalized-mean graph: x values from variable "a" and one y{n}t/u/r series per year,
        /// drawn in three charts for total, urban and rural. The data sheet holds three blocks of
        /// num_years + 1 columns; with two years the total block is columns 0–2, urban 3–5 and
        /// rural 6–8, each with the x column first.
        /// </summary>
        static IWorksheet POVINEQ_ggenmean(IGraphTask task)
        {
            task.formatting.PortraitOrientation = true;

            // Related to the original PUT_3_GRAPHS(...)
            FrameManager fm = new FrameManager { Formatting = task.formatting };

            // One container per graph; tableCode selects the file, and GraphConsts.CodePage
            // decides how its text is decoded.
            Container c = ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);
            // Number of year variables matching the mask; the loop below then reads y1t up to yNt,
            // plus the matching u and r variables.
            int num_years = GraphUtils.VarCountByMask(c, "y{0}t");

            // New sheet that only holds chart source data; the charts on task.sheet refer to it by
            // range, so it must stay in the workbook.
            IWorksheet shd = task.sheet.Workbook.Worksheets.Add();
            shd.Name = task.sheet.Name + "_DATA";

            // Because the "a" writes sit inside the year loop, they rewrite the same cells on each
            // pass, and when no year variables exist the x columns stay empty.
            for (int i = 1; i <= num_years; ++i)
            {
                EmitDataVector(shd, 1, 0, c, "a");
                EmitDataVector(shd, 1, num_years + 1, c, "a");
                EmitDataVector(shd, 1, 2 * (num_years + 1), c, "a");

                // Invariant text of the year number, used as the middle of variable names such as
                // y2t.
                string j = i.ToString(GraphCulture);
                string varlabel = c.GetVarLabel("y" + j + "t");
                varlabel = task.Localizer.Decode(varlabel);
                // Row 0 carries the decoded total label for all three regions; the chart helpers
                // later read it back as the series name.
                shd.Cells[0, i].Value = varlabel;
                shd.Cells[0, i + 1 + num_years].Value = varlabel;
                shd.Cells[0, i + 2 + 2 * num_years].Value = varlabel;
                // Year i lands at column i in the total block, i + 1 + num_years in urban and i +
                // 2 + 2·num_years in rural, so each block starts with its x column followed by the
                // years in order.
                EmitDataVector(shd, 1, i, c, "y" + j + "t");
                EmitDataVector(shd, 1, i + 1 + num_years, c, "y" + j + "u");
                EmitDataVector(shd, 1, i + 2 + 2 * num_years, c, "y" + j + "r");
            }

            // The unit divisor is read from the first row only; for example a value of 1000
            // selects the text key "ZZZMULT1000", whose text is appended to the axis title.
            double mult = c.GetValueAsNumeric("div_y", 0);
            string multl = GetString("ZZZMULT" + mult.ToString(CultureInfo.InvariantCulture));
            string yAxisTitle = GetString("ZZZWELF_AGG") + multl;

            // Block start columns 0, num_years + 1 and 2·num_years + 2 match the layout written
            // above; the title is set afterwards because the helper only enables it.
            IChart chart1 = PutOneGraphGenmean(task.sheet, shd, fm.TotalFrame, 0, num_years, yAxisTitle);
            chart1.ChartTitle.Text = GetString("ZZZTOTAL");

            IChart chart2 = PutOneGraphGenmean(task.sheet, shd, fm.UrbanFrame, num_years + 1, num_years, yAxisTitle);
            chart2.ChartTitle.Text = GetString("ZZZURBAN");

            IChart chart3 = PutOneGraphGenmean(task.sheet, shd, fm.RuralFrame, 2 * num_years + 2, num_years, yAxisTitle);
            chart3.ChartTitle.Text = GetString("ZZZRURAL");

            return shd;
        }

        /// <summary>
        /// Adds one line chart to sheet in frame r, bound to the block starting at column: the x
        /// column there and nYears value columns after it, rows 1 to 101. Returns the chart so the
        /// caller can set its title.
        /// </summary>
        private static IChart PutOneGraphGenmean(IWorksheet sheet, IWorksheet shd, Rectangle r, int column, int nYears, string yAxisTitle)
        {
            // AddChart takes position and size from the frame rectangle, so the FrameManager
            // decides the layout.
            IChart chart = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height).Chart;

            chart.ChartType = ChartType.Line;

            // Creates the initial series from the block; only rows 1 to 101 are covered, so up to
            // 101 observations are plotted and any further rows on the data sheet are left out of
            // the chart.
            chart.SetSourceData(shd.Cells[1, column,  101 , column + nYears], RowCol.Columns);
            chart.HasTitle = true;
            chart.ChartTitle.Font.Size = 10;

            chart.HasLegend = true;
            chart.Legend.Position = LegendPosition.Bottom;

            // Value axis gets grid lines in the shared grid colour and the caller's title, which
            // already carries the unit suffix.
            IAxis Axis1 = chart.Axes[AxisType.Value];  // Excel.XlAxisType.xlValue
            Axis1.MajorGridlines.Format.Line.Visible = true;
            Axis1.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
            Axis1.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
            Axis1.HasTitle = true;
            Axis1.AxisTitle.Text = yAxisTitle;

            // The parameter axis is fixed to −5…5 in steps of 1, with "α" substituted into the
            // localized message through its {0} placeholder.
            IAxis Axis0 = chart.Axes[AxisType.Category]; // Excel.XlAxisType.xlCategory
            Axis0.HasTitle = true;
            Axis0.AxisTitle.Text = string.Format(GetString("ZZZPARAMETERMSG"), "α");
            Axis0.MinimumScale = -5;
            Axis0.MaximumScale = 5;
            Axis0.MajorUnit = 1;

            ISeriesCollection scs = chart.SeriesCollection;
            SpreadsheetGear.Color[] palette = GraphPalette;

            // Rebinds each series created by SetSourceData; this relies on that call having
            // produced at least nYears series, since series i − 1 is fetched by index.
            for (int i = 1; i <= nYears; ++i)
            {
                // Series are zero-based while block columns for years start at offset 1, hence i −
                // 1 here and column + i below.
                ISeries s = scs[i - 1];

                s.Values = shd.Cells[1, column + i, 101, column + i];
                s.XValues = shd.Cells[1, column, 101, column];

                // Year i takes palette entry i − 1, so the first year uses the first colour.
                s.Format.Line.ForeColor.RGB = palette[i - 1];
                s.Format.Fill.ForeColor.RGB = palette[i - 1];
                s.Format.Line.Weight = 1.0;
                s.Format.Line.Visible = true;
                s.MarkerStyle = MarkerStyle.None; // Excel.XlMarkerStyle.xlMarkerStyleNone

                // The name comes from the header row written by the caller, so every header cell
                // in the block must hold a value for ToString to succeed.
                s.Name = shd.Cells[0, column + i, 0, column + i].Value.ToString();
            }

            // Makes the value axis cross at −5, the left end of the fixed scale; it is done after
            // the series are bound.
            Axis0.Crosses = AxisCrosses.Custom;
            Axis0.CrossesAt = -5;

            return chart;
        }

        #endregion

        #region Growth of Income Graph

        /// <summary>
        /// Growth version of the generalized mean: a single series per region, so the data sheet
        /// holds three two-column pairs, columns 0–1 total, 2–3 urban and 4–5 rural, each x then y,
        /// with no header row.
        /// </summary>
        static IWorksheet POVINEQ_ggenmean_growth(IGraphTask task)
        {
            task.formatting.PortraitOrientation = true;

            // Related to the original PUT_3_GRAPHS(...)
            FrameManager fm = new FrameManager { Formatting = task.formatting };

            // Unlike the year-based graphs, the variable names here carry no year number: yt, yu
            // and yr.
            Container c = ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);

            IWorksheet shd = task.sheet.Workbook.Worksheets.Add();
            shd.Name = task.sheet.Name + "_DATA";

            // x columns at 0, 2 and 4 match the block starts passed to the chart helper below.
            EmitDataVector(shd, 1, 0, c, "a");
            EmitDataVector(shd, 1, 2, c, "a");
            EmitDataVector(shd, 1, 4, c, "a");
            // Each region's values go one column to the right of its x column, which is where the
            // helper looks with nYears = 1.
            EmitDataVector(shd, 1, 1, c, "yt");
            EmitDataVector(shd, 1, 3, c, "yu");
            EmitDataVector(shd, 1, 5, c, "yr");

            // nYears is passed as 1 so the helper binds exactly one series per chart.
            IChart chart1 = PutOneGraphGgenmean_growth(task.sheet, shd, fm.TotalFrame, 0, 1);
            chart1.ChartTitle.Text = GetString("ZZZTOTAL");

            IChart chart2 = PutOneGraphGgenmean_growth(task.sheet, shd, fm.UrbanFrame, 2, 1);
            chart2.ChartTitle.Text = GetString("ZZZURBAN");

            IChart chart3 = PutOneGraphGgenmean_growth(task.sheet, shd, fm.RuralFrame, 4, 1);
            chart3.ChartTitle.Text = GetString("ZZZRURAL");

            return shd;
        }

        /// <summary>
        /// Same layout as PutOneGraphGenmean but without a legend or series names; the value axis
        /// always carries the annual growth-rate title.
        /// </summary>
        private static IChart PutOneGraphGgenmean_growth(IWorksheet sheet, IWorksheet shd, Rectangle r, int column, int nYears)
        {
            IChart chart = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height).Chart;

            chart.ChartType = ChartType.Line;

            // With nYears = 1 the source range is two columns wide, x plus one value column, rows
            // 1 to 101.
            chart.SetSourceData(shd.Cells[1, column, 101, column + nYears], RowCol.Columns);
            chart.HasTitle = true;
            chart.ChartTitle.Font.Size = 10;

            // No legend because each chart has one series and the data sheet has no header labels
            // for it.
            chart.HasLegend = false;

            IAxis Axis1 = chart.Axes[AxisType.Value];
            Axis1.MajorGridlines.Format.Line.Visible = true;
            Axis1.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
            Axis1.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
            Axis1.HasTitle = true;
            Axis1.AxisTitle.Text = GetString("ZZZANN_GR_RATE");

            IAxis Axis0 = chart.Axes[AxisType.Category];
            Axis0.HasTitle = true;
            Axis0.AxisTitle.Text = string.Format(GetString("ZZZPARAMETERMSG"), "α");
            Axis0.MinimumScale = -5;
            Axis0.MaximumScale = 5;
            Axis0.MajorUnit = 1;

            ISeriesCollection scs = chart.SeriesCollection;
            SpreadsheetGear.Color[] palette = GraphPalette;

            // Runs once for the usual nYears of 1, rebinding the first series to the value column
            // and the x column explicitly.
            for (int i = 1; i <= nYears; ++i)
            {
                ISeries s = scs[i - 1];

                s.Values = shd.Cells[1, column + i, 101, column + i];
                s.XValues = shd.Cells[1, column, 101, column];

                s.Format.Line.ForeColor.RGB = palette[i - 1];
                s.Format.Fill.ForeColor.RGB = palette[i - 1];
                s.Format.Line.Weight = 1.0;
                s.Format.Line.Visible = true;
                s.MarkerStyle = MarkerStyle.None; // Excel.XlMarkerStyle.xlMarkerStyleNone
            }

            Axis0.Crosses = AxisCrosses.Custom;
            Axis0.CrossesAt = -5;

            return chart;
        }

        #endregion

        #region Generalized Lorenz graph

        /// <summary>
        /// Generalized Lorenz curve: the same three-block layout as the generalized mean, but with
        /// population share "p" as the x column and a Lorenz-specific y-axis title.
        /// </summary>
        static IWorksheet POVINEQ_gglorenz(IGraphTask task)
        {
            task.formatting.PortraitOrientation = true;

            // Related to the original PUT_3_GRAPHS(...)
            FrameManager fm = new FrameManager { Formatting = task.formatting };

            Container c = ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);
            // Year count taken from the total variables; urban and rural are read for the same
            // years.
            int num_years = GraphUtils.VarCountByMask(c, "y{0}t");

            IWorksheet shd = task.sheet.Workbook.Worksheets.Add();
            shd.Name = task.sheet.Name + "_DATA";

            // As in the generalized-mean builder, the "p" columns are rewritten on each pass and
            // stay empty when there are no years.
            for (int i = 1; i <= num_years; ++i)
            {
                EmitDataVector(shd, 1, 0, c, "p");
                EmitDataVector(shd, 1, num_years + 1, c, "p");
                EmitDataVector(shd, 1, 2 * (num_years + 1), c, "p");

                string j = i.ToString(GraphCulture);
                string varlabel = c.GetVarLabel("y" + j + "t");
                varlabel = task.Localizer.Decode(varlabel);
                shd.Cells[0, i].Value = varlabel;
                shd.Cells[0, i + 1 + num_years].Value = varlabel;
                shd.Cells[0, i + 2 + 2 * num_years].Value = varlabel;
                EmitDataVector(shd, 1, i, c, "y" + j + "t");
                EmitDataVector(shd, 1, i + 1 + num_years, c, "y" + j + "u");
                EmitDataVector(shd, 1, i + 2 + 2 * num_years, c, "y" + j + "r");
            }

            double mult = c.GetValueAsNumeric("div_y", 0);
            string multl = GetString("ZZZMULT" + mult.ToString(CultureInfo.InvariantCulture));
            // Title text plus the unit suffix chosen by div_y from the first data row.
            string yAxisTitle = GetString("ZZZGEN_LORENZ_CURVE") + multl;

            // Charts are always drawn for all three regions, whether or not the urban and rural
            // columns hold data.
            IChart chart1 = PutOneGraphGLorenz(task.sheet, shd, fm.TotalFrame, 0, num_years, yAxisTitle);
            chart1.ChartTitle.Text = GetString("ZZZTOTAL");

            IChart chart2 = PutOneGraphGLorenz(task.sheet, shd, fm.UrbanFrame, num_years + 1, num_years, yAxisTitle);
            chart2.ChartTitle.Text = GetString("ZZZURBAN");

            IChart chart3 = PutOneGraphGLorenz(task.sheet, shd, fm.RuralFrame, 2 * num_years + 2, num_years, yAxisTitle);
            chart3.ChartTitle.Text = GetString("ZZZRURAL");

            return shd;
        }

        /// <summary>
        /// One generalized Lorenz chart: x from the block's first column, one line per year, and a
        /// category axis capped at 1 with 0.2 steps for a cumulative share.
        /// </summary>
        private static IChart PutOneGraphGLorenz(IWorksheet sheet, IWorksheet shd, Rectangle r, int column, int nYears, string yAxisTitle)
        {
            IShape shape = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height);
            IChart chart = shape.Chart;

            chart.ChartType = ChartType.Line;

            // Initial series come from rows 1 to 101 of the block; the loop below rebinds them one
            // by one.
            chart.SetSourceData(shd.Cells[1, column, 101, column + nYears], RowCol.Columns);
            chart.HasTitle = true;
            chart.ChartTitle.Font.Size = 10;

            chart.HasLegend = true;
            chart.Legend.Position = LegendPosition.Bottom;

            IAxis Axis1 = chart.Axes[AxisType.Value]; // Excel.XlAxisType.xlValue
            Axis1.MajorGridlines.Format.Line.Visible = true;
            Axis1.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
            Axis1.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
            Axis1.HasTitle = true;
            Axis1.AxisTitle.Text = yAxisTitle;

            // Only the maximum is fixed, so the minimum is left to the library's automatic
            // scaling.
            IAxis Axis0 = chart.Axes[AxisType.Category]; // Excel.XlAxisType.xlCategory
            Axis0.HasTitle = true;
            Axis0.AxisTitle.Text = GetString("ZZZCUMUL_PROP");
            Axis0.MaximumScale = 1;
            Axis0.MajorUnit = 0.2;

            ISeriesCollection scs = chart.SeriesCollection;
            SpreadsheetGear.Color[] palette = GraphPalette;

            // Palette entry i − 1 per year, and names read from header row 0 of the block.
            for (int i = 1; i <= nYears; ++i)
            {
                ISeries s = scs[i - 1];
                s.Values = shd.Cells[1, column + i, 101, column + i];
                s.XValues = shd.Cells[1, column, 101, column];

                s.Format.Line.ForeColor.RGB = palette[i - 1];
                s.Format.Fill.ForeColor.RGB = palette[i - 1];
                s.Format.Line.Weight = 1.0;
                s.Format.Line.Visible = true;
                s.MarkerStyle = MarkerStyle.None; // Excel.XlMarkerStyle.xlMarkerStyleNone

                s.Name = shd.Cells[0, column + i, 0, column + i].Value.ToString();
            }

            return chart;
        }

        #endregion

        #region Growth of Generalized Lorenz graph

        /// <summary>
        /// Growth of the generalized Lorenz curve, with two-column x/y pairs per region as in the
        /// generalized-mean growth graph, but with the first container row removed before copying.
        /// </summary>
        static IWorksheet POVINEQ_glorenz_growth(IGraphTask task)
        {
            task.formatting.PortraitOrientation = true;

            // Related to the original PUT_3_GRAPHS(...)
            FrameManager fm = new FrameManager { Formatting = task.formatting };

            Container c = ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);
            // Drops row 0 of the loaded data, so the first remaining observation lands on sheet
            // row 1 and the dropped row appears in no chart.
            c.DropRow(0);

            IWorksheet shd = task.sheet.Workbook.Worksheets.Add();
            shd.Name = task.sheet.Name + "_DATA";

            // "p" goes to columns 0, 2 and 4, and yt, yu and yr to the column right after each.
            EmitDataVector(shd, 1, 0, c, "p");
            EmitDataVector(shd, 1, 2, c, "p");
            EmitDataVector(shd, 1, 4, c, "p");
            EmitDataVector(shd, 1, 1, c, "yt");
            EmitDataVector(shd, 1, 3, c, "yu");
            EmitDataVector(shd, 1, 5, c, "yr");

            // Block starts 0, 2 and 4 with a single series each.
            IChart chart1 = PutOneGraphglorenz_growth(task.sheet, shd, fm.TotalFrame, 0, 1);
            chart1.ChartTitle.Text = GetString("ZZZTOTAL");

            IChart chart2 = PutOneGraphglorenz_growth(task.sheet, shd, fm.UrbanFrame, 2, 1);
            chart2.ChartTitle.Text = GetString("ZZZURBAN");

            IChart chart3 = PutOneGraphglorenz_growth(task.sheet, shd, fm.RuralFrame, 4, 1);
            chart3.ChartTitle.Text = GetString("ZZZRURAL");

            return shd;
        }

        /// <summary>
        /// Single-series growth chart over cumulative share: no legend, growth-rate value title,
        /// and a category maximum of 1.
        /// </summary>
        private static IChart PutOneGraphglorenz_growth(IWorksheet sheet, IWorksheet shd, Rectangle r, int column, int nYears)
        {
            IChart chart = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height).Chart;

            chart.ChartType = ChartType.Line;

            chart.SetSourceData(shd.Cells[1, column, 101, column + nYears], RowCol.Columns);
            chart.HasTitle = true;
            chart.ChartTitle.Font.Size = 10;

            // Legend hidden since there is one unnamed series.
            chart.HasLegend = false;

            IAxis Axis1 = chart.Axes[AxisType.Value]; // Excel.XlAxisType.xlValue
            Axis1.MajorGridlines.Format.Line.Visible = true;
            Axis1.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
            Axis1.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
            Axis1.HasTitle = true;
            Axis1.AxisTitle.Text = GetString("ZZZANN_GR_RATE");

            IAxis Axis0 = chart.Axes[AxisType.Category]; // Excel.XlAxisType.xlCategory
            Axis0.HasTitle = true;
            Axis0.AxisTitle.Text = GetString("ZZZCUMUL_PROP");
            // Shares run up to 1, so ticks every 0.2 give six labels from 0 to 1.
            Axis0.MaximumScale = 1;
            Axis0.MajorUnit = 0.2;

            ISeriesCollection scs = chart.SeriesCollection;
            SpreadsheetGear.Color[] palette = GraphPalette;

            for (int i = 1; i <= nYears; ++i)
            {
                ISeries s = scs[i - 1]; 
                
                s.Values = shd.Cells[1, column + i, 101, column + i];
                s.XValues = shd.Cells[1, column, 101, column];

                s.Format.Line.ForeColor.RGB = palette[i - 1];
                s.Format.Fill.ForeColor.RGB = palette[i - 1];
                s.Format.Line.Weight = 1.0;
                s.Format.Line.Visible = true;
                s.MarkerStyle = MarkerStyle.None; // Excel.XlMarkerStyle.xlMarkerStyleNone
            }

            return chart;
        }

        #endregion

        #region Growth incidence curve

        /// <summary>
        /// Entry point kept separate from its builder; the growth incidence curve is built by
        /// GrowthIncidence.
        /// </summary>
        static IWorksheet POVINEQ_ggicurve(IGraphTask task)
        {
            return GrowthIncidence(task);
        }

        #endregion

        #region Poverty Incidence graph

        /// <summary>
        /// Delegates to GraphIncidence, which draws the cumulative distribution per year.
        /// </summary>
        static IWorksheet POVINEQ_gpovinc(IGraphTask task)
        {
            return GraphIncidence(task);
        }

        #endregion


        #region Total deficit / Total severity

        /// <summary>
        /// Deficit and severity share one builder; only the localized value-axis title differs.
        /// </summary>
        static IWorksheet POVINEQ_gpovdef(IGraphTask task)
        {
            return SeverityDeficitCore(task, GetString("ZZZTOT_DEFICIT"));
        }

        /// <summary>
        /// Same data layout and charts as the deficit graph, with the severity title.
        /// </summary>
        static IWorksheet POVINEQ_gpovsev(IGraphTask task)
        {
            return SeverityDeficitCore(task, GetString("ZZZTOT_SEVERITY"));
        }

        #endregion

        #region Density graph

        /// <summary>
        /// Delegates to DensityGraph, which adds median marker lines to each density curve.
        /// </summary>
        static IWorksheet POVINEQ_gdensity(IGraphTask task)
        {
            return DensityGraph(task);
        }

        #endregion

        #region Lorenz

        /// <summary>
        /// Delegates to LorenzCurve, which also adds an equality diagonal.
        /// </summary>
        static IWorksheet POVINEQ_glorenz(IGraphTask task)
        {
            return LorenzCurve(task);
        }

        #endregion

        #region Pyramid

        /// <summary>
        /// Delegates to PyramidChart, which draws one age pyramid per numbered file.
        /// </summary>
        static IWorksheet POVINEQ_gpyramid(IGraphTask task)
        {
            return PyramidChart(task);
        }

        #endregion
        
        #region Income quantiles

        // Used by POVINEQ_gquantiles
        static void POVINEQ_gquantiles_axes_customizer(IChart c, string vAxisLabel)
        {
            // Applied by POVINEQ_gquantiles after each chart is created, because
            // PutOneGraphPercentileQuantiles leaves both axes at their defaults.
            IAxis Axis1 = c.Axes[AxisType.Value]; // Excel.XlAxisType.xlValue
            Axis1.MajorGridlines.Format.Line.Visible = true;
            Axis1.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
            Axis1.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
            Axis1.HasTitle = true;
            Axis1.AxisTitle.Text = vAxisLabel;

            IAxis Axis0 = c.Axes[AxisType.Category]; // Excel.XlAxisType.xlCategory
            Axis0.HasTitle = true;
            Axis0.AxisTitle.Text = GetString("ZZZEXP_PTILES");
            // The percentile axis is capped at 1, so quantile positions are expected as shares
            // rather than percents.
            Axis0.MaximumScale = 1;
            Axis0.MajorUnit = 0.2;
        }

        /// <summary>
        /// Income quantile graph: "q" as the x column and one series per year in three blocks of
        /// num_years + 1 columns, laid out like the generalized-mean sheet.
        /// </summary>
        static IWorksheet POVINEQ_gquantiles(IGraphTask task)
        {
            task.formatting.PortraitOrientation = true;

            // Related to the original PUT_3_GRAPHS(...)
            FrameManager fm = new FrameManager { Formatting = task.formatting };

            Container c = ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);
            // Urban and rural variables are read for every year without checking for missing
            // values.
            int num_years = GraphUtils.VarCountByMask(c, "y{0}t");

            IWorksheet shd = task.sheet.Workbook.Worksheets.Add();
            shd.Name = task.sheet.Name + "_DATA";

            // Here the x columns are written once, before the year loop, at the three block
            // starts.
            EmitDataVector(shd, 1, 0, c, "q");
            EmitDataVector(shd, 1, num_years + 1, c, "q");
            EmitDataVector(shd, 1, 2 * (num_years + 1), c, "q");

            // Labels and values land at i, i + 1 + num_years and i + 2 + 2·num_years, matching the
            // block starts used below.
            for (int i = 1; i <= num_years; ++i)
            {
                string j = i.ToString(GraphCulture);
                string varlabel = c.GetVarLabel("y" + j + "t");
                varlabel = task.Localizer.Decode(varlabel);
                shd.Cells[0, i].Value = varlabel;
                shd.Cells[0, i + 1 + num_years].Value = varlabel;
                shd.Cells[0, i + 2 + 2 * num_years].Value = varlabel;
                EmitDataVector(shd, 1, i, c, "y" + j + "t");
                EmitDataVector(shd, 1, i + 1 + num_years, c, "y" + j + "u");
                EmitDataVector(shd, 1, i + 2 + 2 * num_years, c, "y" + j + "r");
            }

            // Unit suffix from div_y in row 0, the same way as in the other mean-type graphs.
            double mult = c.GetValueAsNumeric("div_y", 0);
            string multl = GetString("ZZZMULT" + mult.ToString(CultureInfo.InvariantCulture));
            string yAxisTitle = GetString("ZZZQUANTILES") + multl;

            // Chart creation and axis setup are split: the chart helper sets series and legend,
            // then the customizer adds the titles and scale.
            IChart chart1 = PutOneGraphPercentileQuantiles(task.sheet, shd, fm.TotalFrame, 0, num_years);
            chart1.ChartTitle.Text = GetString("ZZZTOTAL");
            // Must run after the chart exists; it overwrites the value-axis title with the
            // quantile title and unit suffix.
            POVINEQ_gquantiles_axes_customizer(chart1, yAxisTitle);

            IChart chart2 = PutOneGraphPercentileQuantiles(task.sheet, shd, fm.UrbanFrame, num_years + 1, num_years);
            chart2.ChartTitle.Text = GetString("ZZZURBAN");
            POVINEQ_gquantiles_axes_customizer(chart2, yAxisTitle);

            IChart chart3 = PutOneGraphPercentileQuantiles(task.sheet, shd, fm.RuralFrame, 2 * (num_years + 1), num_years);
            chart3.ChartTitle.Text = GetString("ZZZRURAL");
            POVINEQ_gquantiles_axes_customizer(chart3, yAxisTitle);

            return shd;
        }

        /// <summary>
        /// Binds one quantile chart: x from column, then nYears value columns, rows 1 to 101, with
        /// a bottom legend named from the header row. Axes are configured by the caller.
        /// </summary>
        private static IChart PutOneGraphPercentileQuantiles(IWorksheet sheet, IWorksheet shd, Rectangle r, int column, int nYears)
        {
            IChart chart = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height).Chart;

            chart.ChartType = ChartType.Line; // Equivalent to Excel.XlChartType.xlLine;

            // Source range spans nYears + 1 columns; the loop then reassigns each series' values
            // and x values.
            chart.SetSourceData(shd.Cells[1, column, 101, column + nYears], RowCol.Columns);
            chart.HasTitle = true;
            chart.ChartTitle.Font.Size = 10;

            chart.HasLegend = true;
            chart.Legend.Position = LegendPosition.Bottom;

            ISeriesCollection scs = chart.SeriesCollection;
            SpreadsheetGear.Color[] palette = GraphPalette;

            // Series i − 1 is taken by index, so SetSourceData must have created at least nYears
            // series.
            for (int i = 1; i <= nYears; ++i)
            {
                ISeries s = scs[i - 1];
                s.Values = shd.Cells[1, column + i, 101, column + i];
                s.XValues = shd.Cells[1, column, 101, column];

                s.Format.Line.ForeColor.RGB = palette[i - 1];
                s.Format.Fill.ForeColor.RGB = palette[i - 1];
                s.Format.Line.Weight = 1.0;
                s.Format.Line.Visible = true;
                s.MarkerStyle = MarkerStyle.None; // Excel.XlMarkerStyle.xlMarkerStyleNone.

                // Header row 0 of this block supplies the legend text for each year.
                s.Name = shd.Cells[0, column + i, 0, column + i].Value.ToString();
            }

            return chart;
        }

        #endregion

        #region Total Deficit of severity - Implemented by povineq.bas function 'POVINEQ_GPOVDEF' and 'POVINEQ_GPOVSEV'

        /// <summary>
        /// Largest numeric value of varname over all rows, starting from row 0, so a column of all
        /// negatives returns its largest negative and not zero.
        /// </summary>
        static double GetVarMax(Container data, string varname)
        {
            // Seeding with row 0 means the loop's first comparison is against itself and changes
            // nothing.
            double result = data.GetValueAsNumeric(varname, 0);

            // Missing-value codes are not filtered, so a missing code present in the column would
            // become the maximum.
            for (int i = 0; i < data.Count; ++i)
            {
                double current = data.GetValueAsNumeric(varname, i);
                if (current > result)
                {
                    result = current;
                }
            }

            return result;
        }

        static bool ColumnNotMissing(Container c, string varname)
        {
            return IsNotMissing(c.GetValueAsNumeric(varname, 1));
        }

        /// <summary>
        /// Shared builder for deficit and severity curves. Each region uses 2·num_years columns: x
        /// values for every year, then y values for every year. With two years, total x is columns
        /// 1–2 and y 3–4, urban x 5–6 and y 7–8, rural x 9–10 and y 11–12; column 0 is not written.
        /// </summary>
        static IWorksheet SeverityDeficitCore(IGraphTask task, string axisLabelTag)
        {
            Container c = ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);
            // Year count comes from the y-total variables, while labels are read from the matching
            // x variables.
            int num_years = GraphUtils.VarCountByMask(c, "y{0}t");
            IWorksheet shd = task.sheet.Workbook.Worksheets.Add();
            shd.Name = task.sheet.Name + "_DATA";

            // Set when any year has urban or rural data; they decide which charts are drawn and
            // which frames are used.
            bool has_urban = false;
            bool has_rural = false;

            // For each year the presence test looks at row 1 of the y variable, and the matching x
            // and y columns are written only when it passes.
            for (int i = 1; i <= num_years; ++i)
            {
                string si = i.ToString(GraphCulture);
                string labelx = c.GetVarLabel("x" + si + "t");
                labelx = task.Localizer.Decode(labelx);
                // Labels go above the x columns of all three regions, since PutOneGraphSevDef
                // names each series from the cell above its x column.
                shd.Cells[0, i].Value = labelx;
                shd.Cells[0, i + 2 * num_years].Value = labelx;
                shd.Cells[0, i + 4 * num_years].Value = labelx;

                // When the total y value in row 1 is missing, both total columns for that year
                // stay empty but the chart still refers to them.
                if (IsNotMissing(c.GetValueAsNumeric("y" + si + "t", 1)))
                {
                    // Total x for year i at column i, its y at i + num_years.
                    EmitDataVector(shd, 1, i, c, "x" + si + "t");
                    EmitDataVector(shd, 1, i + num_years, c, "y" + si + "t");
                }

                // Urban x at i + 2·num_years and y at i + 3·num_years; one present year is enough
                // to draw the urban chart.
                if (IsNotMissing(c.GetValueAsNumeric("y" + si + "u", 1)))
                {
                    EmitDataVector(shd, 1, i + 2 * num_years, c, "x" + si + "u");
                    EmitDataVector(shd, 1, i + 3 * num_years, c, "y" + si + "u");
                    has_urban = true;
                }

                if (IsNotMissing(c.GetValueAsNumeric("y" + si + "r", 1)))
                {
                    EmitDataVector(shd, 1, i + 4 * num_years, c, "x" + si + "r");
                    EmitDataVector(shd, 1, i + 5 * num_years, c, "y" + si + "r");
                    has_rural = true;
                }
            }

            // Both divisors come from row 0; the x suffix goes on the category axis inside the
            // helper, the y suffix on the value-axis title here.
            double divx = c.GetValueAsNumeric("div_x", 0);
            double divy = c.GetValueAsNumeric("div_y", 0);
            string multx = GetString("ZZZMULT" + divx.ToString(CultureInfo.InvariantCulture));
            string multy = GetString("ZZZMULT" + divy.ToString(CultureInfo.InvariantCulture));
            // axisLabelTag is already localized by the caller, so only the unit suffix is added.
            string yAxisTitle = axisLabelTag + multy;

            // Orientation is set before the FrameManager is created from the same formatting
            // object.
            task.formatting.PortraitOrientation = true;

            // Related to the original PUT_3_GRAPHS(...)
            FrameManager fm = new FrameManager { Formatting = task.formatting };

            // With both urban and rural present, the standard three frames are used; otherwise
            // total goes to the top frame and whichever single region exists goes to the bottom
            // frame, so the two bottom choices never collide.
            Rectangle topFrame = (has_urban && has_rural ? fm.TotalFrame : fm.TopFrame);
            Rectangle middleFrame = has_urban && has_rural ? fm.UrbanFrame : fm.BottomFrame;
            Rectangle bottomFrame = (has_urban && has_rural ? fm.RuralFrame : fm.BottomFrame);

            // Block start 0 means the helper reads x at 1…n and y at n + 1…2n, matching the layout
            // above.
            IChart chart1 = PutOneGraphSevDef(task.sheet, shd, topFrame, 0, num_years, multx);
            chart1.ChartTitle.Text = GetString("ZZZTOTAL");
            // The value-axis title is set here because the helper only turns the title on.
            chart1.Axes[AxisType.Value].AxisTitle.Text = yAxisTitle;

            // Urban block starts at 2·num_years, so its x columns are 2n + 1…3n and its y columns
            // 3n + 1…4n.
            if (has_urban)
            {
                // When only urban exists, middleFrame is the bottom frame.
                IChart chart2 = PutOneGraphSevDef(task.sheet, shd, middleFrame, 2 * num_years, num_years, multx);
                chart2.ChartTitle.Text = GetString("ZZZURBAN");
                chart2.Axes[AxisType.Value].AxisTitle.Text = yAxisTitle;
            }

            if (has_rural)
            {
                IChart chart3 = PutOneGraphSevDef(task.sheet, shd, bottomFrame, 4 * num_years, num_years, multx);
                chart3.ChartTitle.Text = GetString("ZZZRURAL");
                chart3.Axes[AxisType.Value].AxisTitle.Text = yAxisTitle;
            }

            return shd;
        }

        /// <summary>
        /// Builds a chart from paired columns: for year i, x values are at column + i and y values
        /// at column + nYears + i, rows 1 to 101. Series are added one by one rather than through
        /// SetSourceData.
        /// </summary>
        private static IChart PutOneGraphSevDef(IWorksheet sheet, IWorksheet shd, Rectangle r, int column, int nYears, string xSfx)
        {
            IChart chart = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height).Chart;

            chart.ChartType = ChartType.Line;

            SpreadsheetGear.Color[] palette = GraphPalette;

            // Adds exactly nYears series, one per year, so there are no leftover automatic series
            // to rebind.
            for (int i = 1; i <= nYears; ++i)
            {
                // A new empty series each pass; x and y are assigned from separate column runs
                // below.
                ISeries s = chart.SeriesCollection.Add();
                // The x column also holds the series name in row 0, written by
                // SeverityDeficitCore.
                s.XValues = shd.Cells[1, column + i,  101, column + i];
                s.Values = shd.Cells[1, column + nYears + i, 101, column + nYears + i];
                
                // Year i takes palette entry i, so these series start at the second palette colour
                // and the palette needs nYears + 1 entries.
                s.Format.Line.ForeColor.RGB = palette[i];
                s.Format.Fill.ForeColor.RGB = palette[i];
                s.Format.Line.Weight = 1.0;
                s.Format.Line.Visible = true;
                s.MarkerStyle = MarkerStyle.None; // Excel.XlMarkerStyle.xlMarkerStyleNone

                // Header of the x column; it must hold a value for ToString to succeed.
                string name = shd.Cells[0, column + i, 0, column + i].Value.ToString();
                s.Name = name;

                // Only the second year's line is dotted, which sets it apart from the first; any
                // later years stay solid.
                if (i == 2)
                {
                    s.Format.Line.DashStyle = LineDashStyle.SquareDot; // = XlLineStyle.xlDot;
                }
            }

            chart.HasTitle = true;
            chart.ChartTitle.Font.Size = 10;

            chart.HasLegend = true;
            chart.Legend.Position = LegendPosition.Bottom; // Excel.XlLegendPosition.xlLegendPositionBottom
            // Small legend text so labels for several years fit under the chart.
            chart.Legend.Font.Size = 6;


            // The title is switched on with no text; SeverityDeficitCore fills it with the deficit
            // or severity label and unit suffix.
            IAxis Axis1 = chart.Axes[AxisType.Value];
            Axis1.MajorGridlines.Format.Line.Visible = true;
            Axis1.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
            Axis1.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
            Axis1.HasTitle = true;

            IAxis Axis0 = chart.Axes[AxisType.Category];
            Axis0.HasTitle = true;
            // xSfx is the unit suffix built from div_x by the caller.
            Axis0.AxisTitle.Text = GetString("ZZZWELF_AGG") + xSfx;

            return chart;
        }

        #endregion

        #region Pyramid

        /// <summary>
        /// Draws one age pyramid from its own file: total and poor counts per age group, right side
        /// positive and left side negated. Nine data-sheet columns starting at column are used per
        /// pyramid, with data from row 0 since there is no header row.
        /// </summary>
        private static void Pyramid(IWorksheet sheet, IWorksheet shd, IFormatOptions formatting, int index, int column,
                                    string filename, ILocalizerV localizer)
        {
            FrameManager fm = new FrameManager { Formatting = formatting };
            // Frame index selects this pyramid's place in the grid; the second argument is passed
            // through as 2.
            Rectangle r = fm.GraphFrameN(index, 2);

            // Each pyramid file is loaded separately, unlike the other graphs which share one
            // container.
            Container c = ContainerFacade.Load(filename, GraphConsts.CodePage);

            int num_rows = c.Count;
            double[] percentageUrbanBottom = new double[num_rows];
            double[] percentageRuralBottom = new double[num_rows];
            // Largest total on either side, starting from 0, so both sides of every row share the
            // same bound.
            double axisMaximum = 0;

            // First pass computes the poor share per side and the overall maximum before anything
            // is written.
            for (int i = 0; i < num_rows; ++i)
            {
                // Poor count over total count times 100, for example 30 poor out of 120 gives 25.
                // A zero total yields an infinite or NaN double rather than an exception.
                percentageUrbanBottom[i] = (c.GetValueAsNumeric("right_p", i) / 
                                            c.GetValueAsNumeric("right_t", i)) * 100;
                percentageRuralBottom[i] = (c.GetValueAsNumeric("left_p", i) /
                                            c.GetValueAsNumeric("left_t", i)) * 100;
                // Both sides feed one maximum, so with right totals {40, 90} and left totals {50,
                // 70} it ends at 90.
                if (axisMaximum < c.GetValueAsNumeric("right_t", i))
                {
                    axisMaximum = c.GetValueAsNumeric("right_t", i);
                }
                if (axisMaximum < c.GetValueAsNumeric("left_t", i))
                {
                    axisMaximum = c.GetValueAsNumeric("left_t", i);
                }
            }

            // Second pass writes one sheet row per age group in the same order as the container.
            for (int i = 0; i < num_rows; ++i)
            {
                double agegr = c.GetValueAsNumeric("agegr", i);
                // Labels span the five years below the stored value, for example agegr 25 gives
                // "20-25".
                double agegrLow = agegr - 5;

                // The bounds are formatted as doubles with the current culture.
                string label = string.Format("{0}-{1}", agegrLow, agegr);
                // Stored as a string formula so the cell shows the text rather than having "20-25"
                // parsed as a number or date.
                shd.Cells[i, column + 0].Value = "=\"" + label + "\"";
                shd.Cells[i, column + 1].Value = c.GetValueAsNumeric("right_t", i);
                // Left-side counts are negated so their bars extend left of zero; the "0;0" axis
                // format below shows them without a sign.
                shd.Cells[i, column + 2].Value = -c.GetValueAsNumeric("left_t", i);
                shd.Cells[i, column + 3].Value = c.GetValueAsNumeric("right_p", i);
                shd.Cells[i, column + 4].Value = -c.GetValueAsNumeric("left_p", i);
                // Poor share on the right, in percent.
                shd.Cells[i, column + 5].Value = percentageUrbanBottom[i];
                shd.Cells[i, column + 6].Value = percentageRuralBottom[i];
                // Both signs of the shared maximum are stored, which gives a symmetric pair of
                // bounds.
                shd.Cells[i, column + 7].Value = axisMaximum;
                shd.Cells[i, column + 8].Value = -axisMaximum;
            }

            // Clustered bar chart, so age groups run along the vertical category axis and counts
            // horizontally.
            var chart = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height).Chart;
            chart.ChartType = ChartType.BarClustered;

            // Source is columns 1 to 4 only: right total, left total, right poor, left poor. The
            // label column is bound separately below as category values.
            IRange data = shd.Cells[0, column + 1, num_rows - 1, column + 4];
            chart.SetSourceData(data, RowCol.Columns);

            // The four series come in source column order, and the names follow that order.
            var scs = chart.SeriesCollection;
            scs[0].Name = GetString("ZZZALL_MALES");
            scs[1].Name = GetString("ZZZALL_FEMAL");
            scs[2].Name = GetString("ZZZPOOR_MALES");
            scs[3].Name = GetString("ZZZPOOR_FEMAL");

            // Full overlap and no gap make each poor bar sit on top of the total bar for the same
            // side instead of beside it.
            chart.ChartGroups[0].Overlap = 100;
            chart.ChartGroups[0].GapWidth = 0;

            // Same format for positive and negative numbers, so the negated left values read as
            // positive counts.
            chart.Axes[AxisType.Value].TickLabels.NumberFormat = "0;0";
            chart.HasTitle = true;
            // If reading or decoding the agegr label throws, the exception is swallowed and the
            // chart keeps an empty title.
            try
            {
                chart.ChartTitle.Text = localizer.Decode(c.GetVarLabel("agegr"));
            }
            catch
            {
            }

            // Category labels come from the label column, assigned through the first series.
            scs[0].XValues = shd.Cells[0,  column, num_rows - 1, column];
            var s1 = scs[0].Format;
            // All four series share one outline colour; totals use dark fills and poor counts
            // light fills for each side.
            s1.Line.ForeColor.RGB = PaletteManager.ContrastColor;
            s1.Line.Visible = true;
            s1.Fill.ForeColor.RGB = PaletteManager.MalesDark;

            var s2 = scs[1].Format;
            s2.Line.ForeColor.RGB = PaletteManager.ContrastColor;
            s2.Line.Visible = true;
            s2.Fill.ForeColor.RGB = PaletteManager.FemalesDark;

            var s3 = scs[2].Format;
            s3.Line.ForeColor.RGB = PaletteManager.ContrastColor;
            s3.Line.Visible = true;
            s3.Fill.ForeColor.RGB = PaletteManager.MalesLight;

            var s4 = scs[3].Format;
            s4.Line.ForeColor.RGB = PaletteManager.ContrastColor;
            s4.Line.Visible = true;
            s4.Fill.ForeColor.RGB = PaletteManager.FemalesLight;

            // The legend is not docked to a side of the chart.
            chart.Legend.Position = LegendPosition.NotDocked;

            var Axis1 = chart.Axes[AxisType.Value];

            var Axis0 = chart.Axes[AxisType.Category];

            Axis1.HasTitle = true;
            Axis1.AxisTitle.Text = GetString("ZZZSHARE_TOT");
            Axis1.AxisTitle.Font.Size = 6;
            Axis1.TickLabels.Font.Size = 6;
            
            Axis0.HasTitle = true;
            Axis0.AxisTitle.Text = GetString("ZZZAGE_YRS");
            Axis0.AxisTitle.Font.Size = 6;
            Axis0.TickLabels.Font.Size = 6;
        }

        /// <summary>
        /// Age pyramids, one per file named tableCode + "_y" + n + ".dta" for n from 1, all placed
        /// on a landscape page with their data side by side on one data sheet.
        /// </summary>
        static IWorksheet PyramidChart(IGraphTask task)
        {
            // The only builder that sets landscape orientation; it is set before any FrameManager
            // is built in Pyramid.
            task.formatting.PortraitOrientation = false;

            // Counts the numbered files in the work folder; with none, the data sheet is still
            // added and returned empty.
            int nFiles = GraphUtils.FileCountByMask(task.workfolder, task.tableCode + "_y{0}.dta");
            IWorksheet shd = task.sheet.Workbook.Worksheets.Add();
            shd.Name = task.sheet.Name + "_DATA";

            // Pyramids are numbered from 1, matching the file numbers and the frame index.
            for (int i = 1; i <= nFiles; ++i)
            {
                // For example tableCode "T" and i = 2 give "T_y2.dta" under the work folder.
                string FileName = string.Format(task.tableCode + "_y{0}.dta", i.ToString(GraphCulture));
                FileName = task.workfolder + FileName;

                // Nine columns per file: file 1 at column 0, file 2 at 9, file 3 at 18.
                Pyramid(task.sheet, shd, task.formatting, i, (i - 1) * 9, FileName, task.Localizer);
            }

            return shd;
        }

        #endregion

        #region Total Poverty Incidence Graph

        /// <summary>
        /// Cumulative distribution per year: the population share "p" is the value axis and each
        /// year's x variable the category axis. Three blocks of num_years + 1 columns, "p" first,
        /// like the generalized-mean layout.
        /// </summary>
        private static IWorksheet GraphIncidence(IGraphTask task)
        {
            Container c = ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);
            // Year count here comes from the x variables, not from y.
            int num_years = GraphUtils.VarCountByMask(c, "x{0}t");
            IWorksheet shd = task.sheet.Workbook.Worksheets.Add();
            
            shd.Name = task.sheet.Name + "_DATA";
            // The "p" column is written for all three regions before any presence test, so it
            // exists even for regions that are not drawn.
            EmitDataVector(shd, 1, 0, c, "p");
            EmitDataVector(shd, 1, num_years + 1, c, "p");
            EmitDataVector(shd, 1, 2 * (num_years + 1), c, "p");

            bool has_urban = false;
            bool has_rural = false;
            // Presence is tested on row 1 of each x variable itself; missing columns stay empty.
            for (int i = 1; i <= num_years; i++)
            {
                string si = i.ToString(GraphCulture);
                string labelx = c.GetVarLabel("x" + si + "t");
                labelx = task.Localizer.Decode(labelx);
                shd.Cells[0, i].Value = labelx;
                shd.Cells[0, i + 1 + num_years].Value = labelx;
                shd.Cells[0, i + 2 + 2 * num_years].Value = labelx;

                // Total data is written only when present, but the total chart is drawn
                // regardless.
                if (IsNotMissing(c.GetValueAsNumeric("x" + si + "t", 1)))
                {
                    EmitDataVector(shd, 1, i, c, "x" + si + "t");
                }
                if (IsNotMissing(c.GetValueAsNumeric("x" + si + "u", 1)))
                {
                    EmitDataVector(shd, 1, i + 1 + num_years, c, "x" + si + "u");
                    has_urban = true;
                }
                if (IsNotMissing(c.GetValueAsNumeric("x" + si + "r", 1)))
                {
                    EmitDataVector(shd, 1, i + 2 + 2 * num_years, c, "x" + si + "r");
                    has_rural = true;
                }
            }

            // Unit suffix from div_x in row 0, shown on the category axis where the x values are
            // plotted.
            double divx = c.GetValueAsNumeric("div_x", 0);
            string multx = GetString("ZZZMULT" + divx.ToString(CultureInfo.InvariantCulture));

            // Orientation is set before the FrameManager is created from the same formatting.
            task.formatting.PortraitOrientation = true;

            // Related to POVINEQ_gpovinc using 3_GRAPH_FRAME(INST, shName, AREA, Graph_Height_Total, Graph_Height_Subgroup)
            FrameManager fm = new FrameManager { Formatting = task.formatting };

            // Three region frames when both urban and rural exist; otherwise top and bottom, and
            // since the two bottom choices are the same frame, only one of them is drawn.
            Rectangle topFrame = has_urban && has_rural ? fm.TotalFrame : fm.TopFrame;
            Rectangle bottomFrame = has_urban && has_rural ? fm.UrbanFrame : fm.BottomFrame;
            Rectangle middleFrame = has_urban && has_rural ? fm.RuralFrame : fm.BottomFrame;

            // Block starts 0, num_years + 1 and 2·num_years + 2 match the layout written above.
            IChart chart1 = PutOneGraphIncidence(task.sheet, shd, topFrame, 0, num_years, multx);
            chart1.ChartTitle.Text = GetString("ZZZTOTAL");

            // Urban uses the frame named bottomFrame, which is the urban frame when all three are
            // drawn.
            if (has_urban)
            {
                IChart chart2 = PutOneGraphIncidence(task.sheet, shd, bottomFrame, num_years + 1, num_years, multx);
                chart2.ChartTitle.Text = GetString("ZZZURBAN");
            }

            if (has_rural)
            {
                IChart chart3 = PutOneGraphIncidence(task.sheet, shd, middleFrame, num_years * 2 + 2, num_years, multx);
                chart3.ChartTitle.Text = GetString("ZZZRURAL");
            }

            return shd;
        }

        /// <summary>
        /// One cumulative-distribution chart: each year's x column is the category axis and the
        /// shared first column of the block is the value, capped at 1.
        /// </summary>
        private static IChart PutOneGraphIncidence(IWorksheet sheet, IWorksheet shd, Rectangle r, int column, int nYears, string xSfx)
        {
            IChart chart = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height).Chart;

            chart.ChartType = ChartType.Line;

            // Creates the initial series from rows 1 to 101; their values and x values are swapped
            // in the loop below.
            chart.SetSourceData(shd.Cells[1, column, 101, column + nYears], RowCol.Columns);
            chart.HasTitle = true;
            chart.ChartTitle.Font.Size = 10;

            chart.HasLegend = true;
            chart.Legend.Position = LegendPosition.Bottom;
            chart.Legend.Font.Size = 6;

            IAxis Axis1 = chart.Axes[AxisType.Value];
            Axis1.MajorGridlines.Format.Line.Visible = true;
            Axis1.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
            Axis1.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
            // Shares are plotted on the value axis, so it is fixed at a maximum of 1 with 0.2
            // steps.
            Axis1.MaximumScale = 1;
            Axis1.MajorUnit = 0.2;
            Axis1.HasTitle = true;
            Axis1.AxisTitle.Text = GetString("ZZZCUMUL_DIST");

            IAxis Axis0 = chart.Axes[AxisType.Category];
            Axis0.HasTitle = true;
            Axis0.AxisTitle.Text = GetString("ZZZWELF_AGG") + xSfx;

            ISeriesCollection scs = chart.SeriesCollection;

            SpreadsheetGear.Color[] palette = GraphPalette;

            // Series i − 1 is reused from SetSourceData, so at least nYears series must exist
            // there.
            for (int i = 1; i <= nYears; ++i)
            {
                ISeries s = scs[i - 1];
                // Here the year column becomes the x values and the shared column the values, the
                // reverse of the other line helpers.
                s.XValues = shd.Cells[1, column + i, 101, column + i];
                s.Values = shd.Cells[1, column, 101, column];

                // Palette entry i, so the first palette colour is skipped and nYears + 1 colours
                // are needed.
                s.Format.Line.ForeColor.RGB = palette[i];
                s.Format.Fill.ForeColor.RGB = palette[i];
                s.Format.Line.Weight = 1.0;
                s.Format.Line.Visible = true;
                s.MarkerStyle = MarkerStyle.None; // Excel.XlMarkerStyle.xlMarkerStyleNone;

                string name = shd.Cells[0, column + i, 0, column + i].Value.ToString();
                s.Name = name;

                if (i == 2)
                {
                    s.Format.Line.DashStyle = LineDashStyle.SquareDot; // Excel.XlLineStyle.xlDot;
                }
            }

            return chart;
        }
        #endregion

        #region Lorenz Curve

        /// <summary>
        /// Lorenz curves with an equality line. Each region uses num_years + 2 columns: "p", one
        /// column per year, then a copy of "p" that serves as the diagonal. With two years, total
        /// is 0–3, urban 4–7 and rural 8–11.
        /// </summary>
        private static IWorksheet LorenzCurve(IGraphTask task)
        {
            Container c = ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);
            // Year count comes from the total variables; urban and rural columns are tested per
            // year.
            int num_years = GraphUtils.VarCountByMask(c, "y{0}t");
            IWorksheet shd = task.sheet.Workbook.Worksheets.Add();
            shd.Name = task.sheet.Name + "_DATA";

            // Header labels above each year's column in all three blocks; the "p" and copy columns
            // get none.
            for (int i = 1; i <= num_years; ++i)
            {
                string si = i.ToString(GraphCulture);
                string labelyt = c.GetVarLabel("y" + si + "t");
                labelyt = task.Localizer.Decode(labelyt);
                // Positions i, i + 2 + num_years and i + 4 + 2·num_years are year i in the total,
                // urban and rural blocks.
                shd.Cells[0, i].Value = labelyt;
                shd.Cells[0, i + 2 + num_years].Value = labelyt;
                shd.Cells[0, i + 4 + 2 * num_years].Value = labelyt;
            }

            bool has_urban = false;
            bool has_rural = false;

            // Copy columns folowing 'c' and add extra rows for graph edges notation
            for (int j = 0; j < c.Count; ++j)
            {
                // Row j + 1 of the sheet holds container row j; "p" opens the total block.
                shd.Cells[j + 1, 0].Value = c.GetValueAsNumeric("p", j);
                for (int i = 1; i <= num_years; ++i)
                {
                    // Total values are copied for every year without a presence test.
                    shd.Cells[j + 1, i].Value = c["y" + i.ToString(GraphCulture) + "t", j];
                }

                // NOTE: This extra position is for left (0,0)
                shd.Cells[j + 1, num_years + 2].Value = c.GetValueAsNumeric("p", j);
                // The presence test reads row 1 of the urban variable, so it gives the same answer
                // on every row j; it could be taken out of the row loop without changing the
                // result.
                for (int i = 1; i <= num_years; ++i)
                {
                    string si = i.ToString(CultureInfo.InvariantCulture);
                    // A year whose urban row-1 value is missing leaves its column empty, yet the
                    // urban chart still binds that column if another year set has_urban.
                    if (IsNotMissing(c.GetValueAsNumeric("y" + si + "u", 1)))
                    {
                        shd.Cells[j + 1, i + 2 + num_years].Value = c["y" + i.ToString(GraphCulture) + "u", j];
                        has_urban = true;
                    }
                }

                // NOTE: 'num_years*2+4': This extra coulumn is to let the first column (the 'p') to be a dupe. for generating one extra point with (0,0)
                shd.Cells[j + 1, 2 * num_years + 4].Value = c.GetValueAsNumeric("p", j);
                // Rural values go to columns i + 4 + 2·num_years, after the rural "p" column at
                // 2·num_years + 4.
                for (int i = 1; i <= num_years; ++i)
                {
                    string si = i.ToString(CultureInfo.InvariantCulture);
                    // Same row-1 test as urban, repeated for each row j.
                    if (IsNotMissing(c.GetValueAsNumeric("y" + si + "r", 1)))
                    {
                        shd.Cells[j + 1, i + 4 + 2 * num_years].Value = c["y" + i.ToString(GraphCulture) + "r", j];
                        has_rural = true;
                    }
                }
            }

            // Copies each block's "p" column into its last column, so the equality series plots p
            // against p, a straight diagonal.
            for (int j = 0; j < c.Count; ++j)
            {
                // Totals: column num_years + 1 gets the value of column 0.
                shd.Cells[j + 1, num_years + 1].Value = shd.Cells[j + 1, 0].Value;
                shd.Cells[j + 1, 2 * num_years + 3].Value = shd.Cells[j + 1, num_years + 2].Value;
                shd.Cells[j + 1, 3 * num_years + 5].Value = shd.Cells[j + 1, 2 * (num_years + 2)].Value;
            }

            // Portrait when at most one of urban and rural exists; landscape for a full set of
            // three charts.
            task.formatting.PortraitOrientation = !has_urban || !has_rural;

            FrameManager fm = new FrameManager { Formatting = task.formatting };

            // With all three regions, frames come from a grid (GraphFrame11, 21, 22) instead of
            // the stacked total/urban/rural frames.
            Rectangle topFrame = (has_urban && has_rural) ? fm.GraphFrame11 : fm.TopFrame;
            Rectangle bottomFrame = (has_urban && has_rural) ? fm.GraphFrame21 : fm.BottomFrame;
            Rectangle middleFrame = (has_urban && has_rural) ? fm.GraphFrame22 : fm.BottomFrame;

            // Block starts 0, num_years + 2 and 2·num_years + 4 match the layout above.
            IChart chart1 = PutOneGraphLorenz(task.sheet, shd, topFrame, 0, num_years);
            chart1.ChartTitle.Text = GetString("ZZZTOTAL");

            if (has_urban)
            {
                // Urban uses the frame named bottomFrame, which is GraphFrame21 when all three are
                // drawn.
                IChart chart2 = PutOneGraphLorenz(task.sheet, shd, bottomFrame, num_years + 2, num_years);
                chart2.ChartTitle.Text = GetString("ZZZURBAN");
            }

            if (has_rural)
            {
                IChart chart3 = PutOneGraphLorenz(task.sheet, shd, middleFrame, num_years * 2 + 4, num_years);
                chart3.ChartTitle.Text = GetString("ZZZRURAL");
            }

            return shd;
        }

        /// <summary>
        /// One Lorenz chart on a square plot: one line per year, plus an equality series bound to
        /// the copy of "p" at the end of the block. Both axes run to 1 in steps of 0.2.
        /// </summary>
        private static IChart PutOneGraphLorenz(IWorksheet sheet, IWorksheet shd, Rectangle r, int column, int nYears)
        {
            IShape shape = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height);
            IChart chart = shape.Chart;

            chart.ChartType = ChartType.Line;

            // The range spans the "p" column and the years; the equality column beyond it is added
            // separately below.
            chart.SetSourceData(shd.Cells[1, column, 101, column + nYears], RowCol.Columns);
            chart.HasTitle = true;
            chart.ChartTitle.Font.Size = 10;

            chart.HasLegend = true;
            chart.Legend.Position = LegendPosition.Bottom; // Excel.XlLegendPosition.xlLegendPositionBottom 
            chart.Legend.Font.Size = 6;

            IAxis Axis1 = chart.Axes[AxisType.Value];
            Axis1.MajorGridlines.Format.Line.Visible = true;
            Axis1.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
            Axis1.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
            // Both axes are shares, so both are capped at 1.
            Axis1.MaximumScale = 1;
            Axis1.MajorUnit = 0.2;
            Axis1.HasTitle = true;
            Axis1.AxisTitle.Text = GetString("ZZZLORENZ_CURVE");
            Axis1.AxisTitle.Font.Size = 6;
            Axis1.TickLabels.Font.Size = 6;

            IAxis Axis0 = chart.Axes[AxisType.Category];
            // Matching the value axis keeps the diagonal at 45 degrees once the shape is made
            // square.
            Axis0.MaximumScale = 1;
            Axis0.MajorUnit = 0.2;
            Axis0.HasTitle = true;
            Axis0.AxisTitle.Text = GetString("ZZZCUMUL_PROP");
            Axis0.AxisTitle.Font.Size = 6;
            Axis0.TickLabels.Font.Size = 6;

            ISeriesCollection scs = chart.SeriesCollection;
            SpreadsheetGear.Color[] palette = GraphPalette;

            // Series i − 1 from SetSourceData is rebound to year column column + i, over the "p"
            // column.
            for (int i = 1; i <= nYears; ++i)
            {
                ISeries s = scs[i - 1];
                // Rows 1 to 101 only, so longer data is cut at 101 points.
                s.Values = shd.Cells[1, column + i, 101, column + i];
                s.XValues = shd.Cells[1, column, 101, column];

                s.Format.Line.ForeColor.RGB = palette[i];
                s.Format.Fill.ForeColor.RGB = palette[i];
                s.Format.Line.Weight = 1.0;
                s.Format.Line.Visible = true;
                s.MarkerStyle = MarkerStyle.None; // Excel.XlMarkerStyle.xlMarkerStyleNone;

                string name = shd.Cells[0, column + i, 0, column + i].Value.ToString();
                s.Name = name;

                if (i == 2)
                {
                    s.Format.Line.DashStyle = LineDashStyle.SquareDot; // Excel.XlLineStyle.xlDot
                }
            }

            // A new series added after the year series, so it comes last in the legend.
            ISeries equality = scs.Add();
            // Column column + nYears + 1 is the duplicate "p" written by LorenzCurve; plotting it
            // against "p" gives the diagonal.
            equality.Values = shd.Cells[1, column + nYears + 1, 101, column + nYears + 1];
            equality.XValues = shd.Cells[1, column, 101, column];

            // The year series start at palette entry 1, which leaves entry 0 for the equality
            // line.
            SpreadsheetGear.Color firstColor = palette[0];
            equality.Format.Line.ForeColor.RGB = firstColor;
            equality.Format.Fill.ForeColor.RGB = firstColor;
            equality.Format.Line.Weight = 1.0;
            equality.Format.Line.Visible = true;
            equality.MarkerStyle = MarkerStyle.None; // Excel.XlMarkerStyle.xlMarkerStyleNone
            equality.Name = GetString("ZZZEQUALITY");
            // Squares the chart shape so equal units on both axes look equal.
            GraphLayoutUtils.MakeSquare(shape);
            // The plot-area border takes the value axis's line colour and weight, drawing a frame
            // that matches the axis.
            chart.PlotArea.Format.Line.ForeColor.RGB = chart.Axes[AxisType.Value].Format.Line.ForeColor.RGB;
            chart.PlotArea.Format.Line.Weight = chart.Axes[AxisType.Value].Format.Line.Weight;

            chart.PlotArea.Format.Line.Visible = true;

            return chart;
        }

        #endregion

        #region Growth incidence curve (and Growth incidence deciles). Belongs to povgrowth.bas

        /// <summary>
        /// Growth incidence curve with a confidence band. Each region uses five columns: "q", the
        /// lower bound cil_*, then del_* twice, leaving the fifth column empty. Total is 0–3, urban
        /// 5–8 and rural 10–13.
        /// </summary>
        private static IWorksheet GrowthIncidence(IGraphTask task)
        {
            Container c = ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);
            IWorksheet shd = task.sheet.Workbook.Worksheets.Add();
            shd.Name = task.sheet.Name + "_DATA";

            bool has_urban = false;
            bool has_rural = false;

            // "q" is the shared x column for the total block.
            EmitDataVector(shd, 1, 0, c, "q");

            // Lower bound first, then the same del column twice, so the stacked areas below build
            // the band.
            EmitDataVector(shd, 1, 1, c, "cil_yt");
            EmitDataVector(shd, 1, 2, c, "del_yt");
            EmitDataVector(shd, 1, 3, c, "del_yt");

            // Urban is drawn only when row 1 of "yu" is below the missing threshold.
            if (IsNotMissing(c.GetValueAsNumeric("yu", 1)))
            {
                // The urban block repeats the x column at 5 so the chart helper can treat each
                // block alike.
                EmitDataVector(shd, 1, 5, c, "q");
                EmitDataVector(shd, 1, 6, c, "cil_yu");
                EmitDataVector(shd, 1, 7, c, "del_yu");
                EmitDataVector(shd, 1, 8, c, "del_yu");
                has_urban = true;
            }

            // Rural block at columns 10–13, tested on row 1 of "yr".
            if (IsNotMissing(c.GetValueAsNumeric("yr", 1)))
            {
                EmitDataVector(shd, 1, 10, c, "q");
                EmitDataVector(shd, 1, 11, c, "cil_yr");
                EmitDataVector(shd, 1, 12, c, "del_yr");
                EmitDataVector(shd, 1, 13, c, "del_yr");
                has_rural = true;
            }

            task.formatting.PortraitOrientation = true;

            // Using 3_GRAPH_FRAME(INST, shName, AREA, Graph_Height_Total, Graph_Height_Subgroup)
            FrameManager fm = new FrameManager { Formatting = task.formatting };

            // Three region frames when both subgroups exist; otherwise total on top and the single
            // subgroup in the bottom frame.
            Rectangle topFrame = (has_urban && has_rural) ? fm.TotalFrame : fm.TopFrame;
            Rectangle bottomFrame = (has_urban && has_rural) ? fm.UrbanFrame : fm.BottomFrame;
            Rectangle middleFrame = (has_urban && has_rural) ? fm.RuralFrame : fm.BottomFrame;

            // Block starts 0, 5 and 10, one per region.
            IChart chart1 = PutOneGgicurve(task.sheet, shd, topFrame, 0, 1);
            chart1.ChartTitle.Text = GetString("ZZZTOTAL");

            if (has_urban)
            {
                IChart chart2 = PutOneGgicurve(task.sheet, shd, bottomFrame, 5, 1);
                chart2.ChartTitle.Text = GetString("ZZZURBAN");
            }

            if (has_rural)
            {
                IChart chart3 = PutOneGgicurve(task.sheet, shd, middleFrame, 10, 1);
                chart3.ChartTitle.Text = GetString("ZZZRURAL");
            }

            return shd;
        }

        /// <summary>
        /// Stacked-area chart over one five-column block: three series from columns column + 1 to
        /// column + 3, against the "q" column. The bottom series is made transparent, so only the
        /// band stacked on top of it is visible.
        /// </summary>
        private static IChart PutOneGgicurve(IWorksheet sheet, IWorksheet shd, Rectangle r, int column, int nYears)
        {
            IChart chart = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height).Chart;

            // Stacking means each series is drawn on top of the previous one: the band starts at
            // the cil value and rises by del twice, for example cil 1.5 and del 0.5 give a band
            // from 1.5 to 2.5.
            chart.ChartType = ChartType.AreaStacked;

            chart.HasTitle = true;
            chart.ChartTitle.Font.Size = 10;

            chart.HasLegend = false;

            IAxis Axis1 = chart.Axes[AxisType.Value];
            // No grid lines, unlike the line charts in this class.
            Axis1.MajorGridlines.Format.Line.Visible = false;
            Axis1.HasTitle = true;
            Axis1.AxisTitle.Text = GetString("ZZZANN_GR_RATE");
            Axis1.TickLabels.Font.Size = 6;

            ISeriesCollection scs = chart.SeriesCollection;

            // Three different data series are referred to -- three for each region (total, urban, rural).
            for (int i = 1; i <= 3; ++i)
            {
                // Three series are added explicitly; SetSourceData is not used here.
                ISeries s2 = scs.Add();
                s2.Values = shd.Cells[1, column + i, 101, column + i];
                s2.XValues = shd.Cells[1, column, 101, column];

                s2.Format.Fill.ForeColor.RGB = Colors.DimGray;
                s2.Format.Line.Weight = 0.1;
                s2.Format.Line.Visible = true;

                s2.MarkerStyle = MarkerStyle.None;
            }

            // The first series, the lower bound, is invisible so the band appears to float above
            // the axis.
            scs[0].Format.Fill.ForeColor.RGB = Colors.Transparent;
            scs[1].Format.Fill.ForeColor.RGB = PaletteManager.ConfidenceColor;
            scs[2].Format.Fill.ForeColor.RGB = PaletteManager.ConfidenceColor;

            IAxis Axis0 = chart.Axes[AxisType.Category];
            // Whole-number tick labels on the percentile axis.
            Axis0.TickLabels.NumberFormat = "0";
            Axis0.HasTitle = true;
            Axis0.AxisTitle.Text = GetString("ZZZEXP_PTILES");

            Axis0.TickLabels.Font.Size = 6;
            Axis0.TickLabels.Orientation = 0; // Excel.XlTickLabelOrientation.xlTickLabelOrientationHorizontal
            // Percentile positions are expected as shares, since the axis ends at 1.
            Axis0.MaximumScale = 1;

            return chart;
        }

        #endregion

        #region Density graph - MIGRATED WITH ALMOST NO MODIFICATIONS

        /// <summary>
        /// Density curves with median markers. Each region uses four runs of num_years columns: x,
        /// density y, median, and median again. Urban starts at 4·num_years and rural at
        /// 8·num_years, so with two years the total uses 1–8, urban 9–16 and rural 17–24.
        /// </summary>
        private static IWorksheet DensityGraph(IGraphTask task)
        {
            Container c = ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);
            // Year count comes from the total density variables.
            int num_years = GraphUtils.VarCountByMask(c, "y{0}t");
            IWorksheet shd = task.sheet.Workbook.Worksheets.Add();
            shd.Name = task.sheet.Name + "_DATA";

            // Highest density per region across all years; it becomes the top of every median line
            // in that region's chart.
            double max1 = 0;
            double max2 = 0;
            double max3 = 0;

            // First pass copies the data and tracks the per-region maxima.
            for (int i = 1; i <= num_years; ++i)
            {
                string si = i.ToString(GraphCulture);
                // Labels sit above the x columns of each region; the chart helper names each
                // series from there.
                string labelx = c.GetVarLabel("x" + si + "t");
                labelx = task.Localizer.Decode(labelx);
                shd.Cells[0, i].Value = labelx;
                shd.Cells[0, i + 4 * num_years].Value = labelx;
                shd.Cells[0,  i + 8 * num_years].Value = labelx;

                // The x column is written only when the y column passes the row-1 test.
                if (ColumnNotMissing(c, "y" + si + "t"))
                {
                    EmitDataVector(shd, 1, i, c, "x" + si + "t");
                }

                // Total density for year i at column i + num_years; its maximum raises max1.
                if (ColumnNotMissing(c, "y" + si + "t"))
                {
                    EmitDataVector(shd, 1, i + num_years, c, "y" + si + "t");
                    // GetVarMax scans the whole column, not only the rows that are plotted.
                    double y = GetVarMax(c, "y" + si + "t");
                    if (y > max1)
                    {
                        max1 = y;
                    }
                }

                // The median variable is copied twice, at i + 2·num_years and i + 3·num_years; the
                // first copy is overwritten in the second pass.
                if (ColumnNotMissing(c, "m" + si + "t"))
                {
                    EmitDataVector(shd, 1, i + 2 * num_years, c, "m" + si + "t");
                }

                if (ColumnNotMissing(c, "m" + si + "t"))
                {
                    EmitDataVector(shd, 1, i + 3 * num_years, c, "m" + si + "t");
                }

                // Urban writes all four runs together, at offsets 4n to 7n.
                if (ColumnNotMissing(c, "y" + si + "u"))
                {
                    EmitDataVector(shd, 1, i + 4 * num_years, c, "x" + si + "u");
                    EmitDataVector(shd, 1, i + 5 * num_years, c, "y" + si + "u");
                    EmitDataVector(shd, 1, i + 6 * num_years, c, "m" + si + "u");
                    EmitDataVector(shd, 1, i + 7 * num_years, c, "m" + si + "u");
                    // Urban maximum across years, used for every urban median line.
                    double y = GetVarMax(c, "y" + si + "u");
                    if (y > max2)
                    {
                        max2 = y;
                    }
                }

                if (ColumnNotMissing(c, "y" + si + "r"))
                {
                    EmitDataVector(shd, 1, i + 8 * num_years, c, "x" + si + "r");
                    EmitDataVector(shd, 1, i + 9 * num_years, c, "y" + si + "r");
                    EmitDataVector(shd, 1, i + 10 * num_years, c, "m" + si + "r");
                    EmitDataVector(shd, 1, i + 11 * num_years, c, "m" + si + "r");
                    double y = GetVarMax(c, "y" + si + "r");
                    if (y > max3)
                    {
                        max3 = y;
                    }
                }
            }

            // Set in the second pass, which decides which charts are drawn.
            bool has_urban = false;
            bool has_rural = false;

            // Second pass turns the first median copy into the line's heights: zeros on rows 1 to
            // 100 and the region's maximum on row 101.
            for (int i = 1; i <= num_years; ++i)
            {
                string si = i.ToString(GraphCulture);
                // Rows 1 to 100 get the text of zero, so the line stays at the bottom until the
                // last point.
                for (int j = 1; j < 101; ++j)
                {
                    shd.Cells[j, i + 2 * num_years].Value = 0.ToString();
                }

                // Row 101 is the last plotted row, so each median line rises from zero to max1 at
                // the median x value. This write also replaces the 101st copied median value.
                shd.Cells[101, i + 2 * num_years].Value = max1;
                // Urban and rural median heights are set only for years whose row-1 density value
                // is present; this is also where has_urban and has_rural are decided.
                if (IsNotMissing(c.GetValueAsNumeric("y" + si + "u", 1)))
                {
                    for (int j = 1; j < 101; ++j)
                    {
                        shd.Cells[j, i + 6 * num_years].Value = 0.ToString();
                    }

                    shd.Cells[101, i + 6 * num_years].Value = max2;
                    has_urban = true;
                }

                if (IsNotMissing(c.GetValueAsNumeric("y" + si + "r", 1)))
                {
                    for (int j = 1; j < 101; ++j)
                    {
                        shd.Cells[j, i + 10 * num_years].Value = 0.ToString();
                    }

                    shd.Cells[101, i + 10 * num_years].Value = max3;
                    has_rural = true;
                }
            }

            // Unit suffix from div_x in row 0 for the density x axis.
            double divx = c.GetValueAsNumeric("div_x", 0);
            string multx = GetString("ZZZMULT" + divx.ToString(CultureInfo.InvariantCulture));

            task.formatting.PortraitOrientation = true;

            FrameManager fm = new FrameManager { Formatting = task.formatting };

            // Three region frames when both subgroups exist; otherwise total on top and the one
            // subgroup in the bottom frame.
            Rectangle topFrame = (has_urban && has_rural) ? fm.TotalFrame : fm.TopFrame;
            Rectangle bottomFrame = (has_urban && has_rural) ? fm.UrbanFrame : fm.BottomFrame;
            Rectangle middleFrame = (has_urban && has_rural) ? fm.RuralFrame : fm.BottomFrame;

            // Block starts 0, 4·num_years and 8·num_years match the layout above.
            IChart chart1 = PutOneGraphDensity(task, shd, topFrame, 0, num_years, multx);
            chart1.ChartTitle.Text = GetString("ZZZTOTAL");

            if (has_urban)
            {
                // Urban is placed in the frame named bottomFrame, the urban frame when all three
                // are drawn.
                IChart chart2 = PutOneGraphDensity(task, shd, bottomFrame, 4 * num_years, num_years, multx);
                chart2.ChartTitle.Text = GetString("ZZZURBAN");
            }

            if (has_rural)
            {
                IChart chart3 = PutOneGraphDensity(task, shd, middleFrame, 8 * num_years, num_years, multx);
                chart3.ChartTitle.Text = GetString("ZZZRURAL");
            }

            return shd;
        }

        /// <summary>
        /// For each year, adds a density series (x at column + i, y at column + nYears + i) and a
        /// median series whose heights come from column + 2·nYears + i and whose x values come from
        /// column + 3·nYears + i. Series alternate density, median, density, median.
        /// </summary>
        private static IChart PutOneGraphDensity(IGraphTask task, IWorksheet shd, Rectangle r, int column, int nYears, string xSfx)
        {
            IWorksheet sh = task.sheet;
            IChart chart = sh.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height).Chart;
            chart.ChartType = ChartType.Line;

            var palette = GraphPalette;

            // Adding main series. These are the ones to plot.
            for (int i = 1; i <= nYears; ++i)
            {
                // Year i takes palette entry i − 1.
                SpreadsheetGear.Color color = palette[i - 1];
                ISeries s1 = chart.SeriesCollection.Add();
                // Rows 1 to 101 for both axes.
                s1.XValues = shd.Cells[1, column + i, 101, column + i];
                s1.Values = shd.Cells[1, column + nYears + i, 101, column + nYears + i];

                s1.Format.Line.ForeColor.RGB = color;
                s1.Format.Fill.ForeColor.RGB = color;
                s1.Format.Line.Weight = 1.0;
                s1.Format.Line.Visible = true;
                s1.MarkerStyle = MarkerStyle.None; // Excel.XlMarkerStyle.xlMarkerStyleNone

                string name = shd.Cells[0, column + i, 0, column + i].Value.ToString();
                s1.Name = name;

                // The task's colorizer styles the line after the explicit palette colour, weight
                // and visibility, so whatever it sets replaces those values.
                task.SeriesColorizer.FormatLine(s1.Format.Line, i);

                // NOTE: Series' with median lines are added secondly
                ISeries s2 = chart.SeriesCollection.Add();
                // Zeros followed by the region maximum, written by DensityGraph's second pass.
                s2.Values = shd.Cells[1, column + 2 * nYears + i, 101, column + 2 * nYears + i]; 
                // Every x value is the copied median, so all points share one x position and the
                // line is vertical.
                s2.XValues = shd.Cells[1, column + 3 * nYears + i, 101, column + 3 * nYears + i];
                s2.MarkerStyle = MarkerStyle.None; // Excel.XlMarkerStyle.xlMarkerStyleNone
                // Reuses the year label with a "Median " prefix for the legend.
                s2.Name = "Median " + name;
                s2.Format.Line.Visible = true;
                task.SeriesColorizer.FormatLine(s2.Format.Line, i);
                // Set after the colorizer call, so this hairline weight wins over any weight it
                // applied.
                s2.Format.Line.Weight = 0.01;
            }

            chart.HasTitle = true;
            chart.ChartTitle.Font.Size = 10;

            chart.HasLegend = true;
            chart.Legend.Position = LegendPosition.Bottom; // Excel.XlLegendPosition.xlLegendPositionBottom
            
            IAxis Axis1 = chart.Axes[AxisType.Value]; // Excel.XlAxisType.xlValue
            Axis1.MajorGridlines.Format.Line.Visible = true;
            Axis1.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
            Axis1.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
            // Grid lines are kept as thin as the median lines.
            Axis1.MajorGridlines.Format.Line.Weight = 0.01;
            Axis1.HasTitle = true;
            Axis1.AxisTitle.Text = GetString("ZZZPROB_DENS_FUNC");
            Axis1.AxisTitle.Font.Size = 6;
            Axis1.TickLabels.Font.Size = 6;

            IAxis Axis0 = chart.Axes[AxisType.Category]; // Excel.XlAxisType.xlCategory
            Axis0.HasTitle = true;
            Axis0.AxisTitle.Text = GetString("ZZZWELF_AGG") + xSfx;
            Axis0.AxisTitle.Font.Size = 6;
            Axis0.TickLabels.Font.Size = 6;

            return chart;
        }

        #endregion

        #region Standard error of generalized mean 

        // Used by POVINEQ_gstdgenmean
        static void POVINEQ_gstdgenmean_axes_customizer(IChart c)
        {
            // Axis setup for the standard-error charts, applied after each chart is created: a
            // growth-rate value title and a fixed −5…5 parameter axis.
            IAxis Axis1 = c.Axes[AxisType.Value];
            Axis1.MajorGridlines.Format.Line.Visible = true;
            Axis1.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
            Axis1.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
            Axis1.HasTitle = true;
            Axis1.AxisTitle.Text = GetString("ZZZANN_GR_RATE");

            IAxis Axis0 = c.Axes[AxisType.Category];
            Axis0.HasTitle = true;
            Axis0.AxisTitle.Text = string.Format(GetString("ZZZPARAMETERMSG"), "α");
            Axis0.MinimumScale = -5;
            Axis0.MaximumScale = 5;
            Axis0.MajorUnit = 1;
            // Value axis crosses at −5, the left end of the fixed range.
            Axis0.Crosses = AxisCrosses.Custom;
            Axis0.CrossesAt = -5;
        }

        /// <summary>
        /// Standard error of the generalized mean: "a" as the x column and one series per year, in
        /// three blocks of num_years + 1 columns for total, urban and rural.
        /// </summary>
        static IWorksheet POVINEQ_gstdgenmean(IGraphTask task)
        {
            task.formatting.PortraitOrientation = true;

            // Related to the original PUT_3_GRAPHS(...)
            FrameManager fm = new FrameManager { Formatting = task.formatting };

            Container c = ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);
            int num_years = GraphUtils.VarCountByMask(c, "y{0}t");

            IWorksheet shd = task.sheet.Workbook.Worksheets.Add();
            shd.Name = task.sheet.Name + "_DATA";

            // x columns written once at the three block starts.
            EmitDataVector(shd, 1, 0, c, "a");
            EmitDataVector(shd, 1, num_years + 1, c, "a");
            EmitDataVector(shd, 1, 2 * (num_years + 1), c, "a");

            // Labels and values land at i, i + 1 + num_years and i + 2 + 2·num_years, the same
            // scheme as the other mean graphs.
            for (int i = 1; i <= num_years; ++i)
            {
                string j = i.ToString(GraphCulture);
                string varlabel = c.GetVarLabel("y" + j + "t");
                varlabel = task.Localizer.Decode(varlabel);
                shd.Cells[0, i].Value = varlabel;
                shd.Cells[0, i + 1 + num_years].Value = varlabel;
                shd.Cells[0, i + 2 + 2 * num_years].Value = varlabel;
                EmitDataVector(shd, 1, i, c, "y" + j + "t");
                EmitDataVector(shd, 1, i + 1 + num_years, c, "y" + j + "u");
                EmitDataVector(shd, 1, i + 2 + 2 * num_years, c, "y" + j + "r");
            }

            // All three charts are drawn without checking whether urban or rural data is present.
            IChart chart1 = PutOneGraphGstdgenmean(task.sheet, shd, fm.TotalFrame, 0, num_years);
            chart1.ChartTitle.Text = GetString("ZZZTOTAL");
            // Sets the axis titles and scale that the chart helper leaves at defaults.
            POVINEQ_gstdgenmean_axes_customizer(chart1);

            IChart chart2 = PutOneGraphGstdgenmean(task.sheet, shd, fm.UrbanFrame, num_years + 1, num_years);
            chart2.ChartTitle.Text = GetString("ZZZURBAN");
            POVINEQ_gstdgenmean_axes_customizer(chart2);

            IChart chart3 = PutOneGraphGstdgenmean(task.sheet, shd, fm.RuralFrame, 2 * (num_years + 1), num_years);
            chart3.ChartTitle.Text = GetString("ZZZRURAL");
            POVINEQ_gstdgenmean_axes_customizer(chart3);

            return shd;
        }

        /// <summary>
        /// One line chart for a block: the "a" column as x and nYears value columns, named from the
        /// header row, with a bottom legend. The axes are configured by the caller.
        /// </summary>
        private static IChart PutOneGraphGstdgenmean(IWorksheet sheet, IWorksheet shd, Rectangle r, int column, int nYears)
        {
            IChart chart = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height).Chart;

            chart.ChartType = ChartType.Line;

            // Rows 1 to 101 of the block form the source; series are rebound individually below.
            chart.SetSourceData(shd.Cells[1, column, 101, column + nYears], RowCol.Columns);
            chart.HasTitle = true;
            chart.ChartTitle.Font.Size = 10;

            chart.HasLegend = true;
            chart.Legend.Position = LegendPosition.Bottom;

            ISeriesCollection scs = chart.SeriesCollection;
            SpreadsheetGear.Color[] palette = GraphPalette;

            // Series i − 1 must already exist from SetSourceData; each takes palette colour i − 1
            // and its header label.
            for (int i = 1; i <= nYears; ++i)
            {
                ISeries s = scs[i - 1];
                s.Values = shd.Cells[1, column + i, 101, column + i];
                s.XValues = shd.Cells[1, column, 101, column];

                s.Format.Line.ForeColor.RGB = palette[i - 1];
                s.Format.Fill.ForeColor.RGB = palette[i - 1];
                s.Format.Line.Weight = 1.0;
                s.Format.Line.Visible = true;
                s.MarkerStyle = MarkerStyle.None; // Excel.XlMarkerStyle.xlMarkerStyleNone

                s.Name = shd.Cells[0, column + i, 0, column + i].Value.ToString();
            }

            return chart;
        }

        #endregion
    }
}
