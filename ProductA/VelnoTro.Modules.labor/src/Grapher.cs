/*
 * Turns labor-module data files, loaded through ContainerFacade, into SpreadsheetGear charts for
 * each graph table. Each table builder takes an IGraphTask, adds a companion worksheet named after
 * the task sheet with "_DATA", copies the loaded values into it, and then places chart shapes on
 * the task sheet whose series point at those companion cells. Multi-year tables count the numbered
 * per-year files in the work folder. Each year gets its own panel position from FrameManager and
 * its own block of companion columns, so the blocks must not overlap. Shared helpers handle
 * missing-value filtering, palette colors, gridline and title styling, and localized text lookup.
 */
namespace VelnoTro.Modules.Labor
{
	using VelnoTro.Controls;
    using VelnoTro.Lib;
    using DSContainer.Core;
    using DSContainer.Core.Interfaces;
    using Out;
    using Out.Editable;
    using SpreadsheetGear;
    using SpreadsheetGear.Charts;
    using SpreadsheetGear.Shapes;
    using System.Drawing;
    using Color = SpreadsheetGear.Color;

    /// <summary>
    /// Holds only static members. The LABOR_* methods are the per-table entry points, and the other
    /// methods are the chart builders and formatting helpers they share.
    /// </summary>
    internal class Grapher
    {

        #region static methods

        /// <summary>
        /// Tag passed with every GetString lookup, so all strings fetched through GetString come
        /// from the labor module's text table.
        /// </summary>
        const string ModuleTag = "labor";
        /// <summary>
        /// Palette key passed to PaletteManager each time GraphPalette is read.
        /// </summary>
        const string PaletteName = "s2color";

        /// <summary>
        /// Looks up an entry in the module's text table. Callers pass both fixed keys and variable
        /// labels read from data files, so those labels act as text keys too.
        /// </summary>
        static string GetString(string entry)
        {
            return VelnoTro.Local.TEXT.GetString(entry, ModuleTag);
        }

        static string GetDataLabel(int index)
        {
            return "Year " + index.ToString(GraphCulture);
        }

        /// <summary>
        /// Invariant culture keeps numeric text, such as the year number put into "_y{0}.dta" or
        /// the divisor appended to a text key, the same on every machine locale.
        /// </summary>
        static System.Globalization.CultureInfo GraphCulture
        {
            get { return System.Globalization.CultureInfo.InvariantCulture; }
        }

        /// <summary>
        /// Fetched from PaletteManager on every access. Bar and column builders color series from
        /// index 1 onward, while the pie builder uses entry 0 for outlines.
        /// </summary>
        static Color[] GraphPalette
        {
            get { return PaletteManager.GetPalette(PaletteName); }
        }

        /// <summary>
        /// Draws the given major gridlines as a 0.1-point line in PaletteManager.GridColor. It is
        /// used for every value axis that shows gridlines.
        /// </summary>
        static void FormatGridLines(IGridlines gridlines)
        {
            gridlines.Format.Line.Weight = 0.1;
            gridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
        }

        /// <summary>
        /// Sets the title font to size 8, larger than the size 6 used for tick labels and legends
        /// elsewhere in this class.
        /// </summary>
        static void FormatTitle(IChartTitle title)
        {
            title.Font.Size = 8;
        }

        static void EmitDataVector(
            IWorksheet sheet,
            int row,
            int col,
            IContainer container,
            string varname)
        {
            for (int r = 0; r < container.Count; r++)
                sheet.Cells[row + r, col].Value = container[varname, r];
        }

        static string GetGrapherInfo()
        {
            return "v1.0";
        }

        /// <summary>
        /// Treats any value of double.MaxValue / 2 or more as missing, and callers then leave the
        /// companion cell empty. For example, 42.5 passes, while double.MaxValue does not.
        /// </summary>
        static bool IsNotMissing(double value)
        {
            return value < double.MaxValue / 2.0;
        }

        /// <summary>
        /// Create one chart per year, with the year panels side by side.
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        static IWorksheet ClusteredPanels(IGraphTask task)
        {
            // landscape orientation
            task.formatting.PortraitOrientation = false;

            // compute the number of years by looking at the data files
            int yearCount = GraphUtils.FileCountByMask(task.workfolder, task.tableCode + "_y{0}.dta");

            // add a data sheet
            IWorksheet shadow = task.sheet.Workbook.Worksheets.Add();
            // Companion data sheet. The year charts reference its cells, and it is returned to the
            // caller once all panels are built.
            shadow.Name = task.sheet.Name + "_DATA";

            // iterate over years
            for (int index = 1; index <= yearCount; index++)
            {
                // Year numbers run from 1 up to the counted number of files, so the per-year files
                // are read as _y1, _y2 and so on up to _yN.
                string filename = string.Format(task.tableCode + "_y{0}.dta", index.ToString(GraphCulture));
                // Plain string concatenation, so workfolder must already end with a path
                // separator.
                filename = task.workfolder + filename;

                // Each year passes its number as the panel position and a block of three companion
                // columns (labels, s1, s2). For example, year 1 uses columns 0–2 and year 2 uses
                // columns 3–5.
                ClusteredChart(
                    task.sheet,
                    shadow,
                    task.formatting,
                    index,
                    (index - 1) * 3,
                    filename,
                    task.Localizer);
            }

            return shadow;
        }

        /// <summary>
        /// Same flow as ClusteredPanels, but each year's panel is drawn by StackedChart as a 100%
        /// stacked column chart. StackedChart also writes three columns, so the same stride of 3
        /// applies.
        /// </summary>
        static IWorksheet StackedPanels(IGraphTask task)
        {
            // landscape orientation
            task.formatting.PortraitOrientation = false;

            // compute the number of years by looking at the data files
            string mask = task.tableCode + "_y{0}.dta";

            // The same mask is used both to count the files and to build each file name, so the
            // two always agree.
            int yearCount = GraphUtils.FileCountByMask(task.workfolder, mask);

            // add a data sheet
            IWorksheet shadow = task.sheet.Workbook.Worksheets.Add();
            shadow.Name = task.sheet.Name + "_DATA";

            // iterate over years
            for (int index = 1; index <= yearCount; index++)
            {
                string filename = string.Format(mask, index.ToString(GraphCulture));
                filename = task.workfolder + filename;

                // Column offset is (index - 1) * 3, so year 3 writes into columns 6–8.
                StackedChart(
                    task.sheet,
                    shadow,
                    task.formatting,
                    index,
                    (index - 1) * 3,
                    filename,
                    task.Localizer);
            }

            return shadow;
        }

        /// <summary>
        /// Draws one clustered horizontal bar chart from a single table file with no year suffix.
        /// Each record becomes one category row and each s1..sN variable one series, and the chart
        /// uses the full frame in portrait orientation.
        /// </summary>
        static IWorksheet BarChartOfYears(IGraphTask task)
        {
            // portrait mode
            task.formatting.PortraitOrientation = true;

            FrameManager frameMgr = new FrameManager();
            frameMgr.Formatting = task.formatting;

            // load data
            var source = ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);

            // number of years
            int yearCount = source.Count;

            // series count
            int seriesCount = GraphUtils.VarCountByMask(source, "s{0}");

            // add a data sheet
            IWorksheet shadow = task.sheet.Workbook.Worksheets.Add();
            shadow.Name = task.sheet.Name + "_DATA";

            // emit series labels
            for (int index = 1; index <= seriesCount; index++)
            {
                // Row 0 holds the series labels in columns 1..seriesCount, and cell (0,0) is left
                // empty above the label column.
                string varname = "s" + index.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // Labels here go through the task localizer, not GetString.
                string label = task.Localizer.Decode(source.GetVarLabel(varname));
                shadow.Cells[0, index].Value = label;
            }

            // emit year labels
            for (int year = 1; year <= yearCount; year++)
            {
                // Rows are filled in reverse record order: with yearCount 3, record 0 goes to row
                // 3 and record 2 to row 1. Each label is written to the same row as its values, so
                // labels and values stay paired.
                shadow.Cells[yearCount + 1 - year, 0].Value = task.Localizer.Decode(source.GetValueAsString("over_lbl", year - 1));

                // emit data values
                for (int series = 1; series <= seriesCount; series++)
                {
                    string varname = "s" + series.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    double value = source.GetValueAsNumeric(varname, year - 1);
                    // Values are divided by 100 to suit the "0%" value-axis format. A source value
                    // of 45 is stored as 0.45 and labelled 45%, and missing values leave the cell
                    // blank.
                    if (IsNotMissing(value))
                        shadow.Cells[yearCount + 1 - year, series].Value = value / 100;
                }
            }

            // setup frame
            Rectangle frame = frameMgr.FullFrame;

            // add chart object
            IShape shape = task.sheet.Shapes.AddChart(frame.Left, frame.Top, frame.Width, frame.Height);
            IChart chartObj = shape.Chart;

            // clustered horizontal bars
            chartObj.ChartType = ChartType.BarClustered;

            // set the data source for the graph
            IRange range = shadow.Cells[0, 0, yearCount, seriesCount];
            // The range covers row 0 to yearCount and column 0 to seriesCount. RowCol.Columns
            // makes each s column one series and each data row one category.
            chartObj.SetSourceData(range, RowCol.Columns);

            // color series
            for (int i = 1; i <= seriesCount; i++)
            {
                ISeriesCollection seriesCol = chartObj.SeriesCollection;
                // Palette entry i colors series i-1, so palette entry 0 is skipped. Any exception
                // inside this block, such as an index past the end of the palette, is swallowed,
                // and that series keeps its default fill.
                try
                {
                    seriesCol[i - 1].Format.Fill.ForeColor.RGB = GraphPalette[i];
                }
                catch 
                {
                }
            }

            // add legend
            chartObj.HasLegend = true;
            // The legend lists the s-variable labels from row 0 on the right of the plot.
            chartObj.Legend.Position = LegendPosition.Right;

            // format
            chartObj.Axes[AxisType.Category].TickLabels.Orientation = 0;
            // Category labels stay horizontal, and value labels show whole percentages of the
            // scaled values.
            chartObj.Axes[AxisType.Value].TickLabels.NumberFormat = "0%";
            FormatGridLines(chartObj.Axes[AxisType.Value].MajorGridlines);

            return shadow;
        }

        /// <summary>
        /// Draws one year's clustered bar panel from a per-year file. Its data goes into three
        /// companion columns starting at column (labels, s1, s2), with headers in row 0 and
        /// categories in rows 1..count.
        /// </summary>
        static void ClusteredChart(
            IWorksheet sheet,
            IWorksheet shadow,
            IFormatOptions formatting,
            int index,
            int column,
            string filename,
            ILocalizerV localizer)
        {
            // instantiate a frame manager
            FrameManager frameMgr = new FrameManager();
            // The frame manager takes the task formatting before the panel rectangle is requested.
            frameMgr.Formatting = formatting;

            // retrieve the frame for the current index
            Rectangle frame = frameMgr.GraphFrameN(index, 2);

            // load data
            var source = ContainerFacade.Load(filename, GraphConsts.CodePage);

            // number of categories
            int count = source.Count;

            // emit headers
            shadow.Cells[0, column].Value = "Category";
            // The labels of s1 and s2 are passed to GetString as keys, so they are translated
            // through the module table.
            shadow.Cells[0, column + 1].Value = GetString(source.GetVarLabel("s1"));
            shadow.Cells[0, column + 2].Value = GetString(source.GetVarLabel("s2"));

            // emit row data
            for (int r = 0; r < count; r++)
            {
                string tag = GetString(source.GetValueAsString("over_lbl", r));
                shadow.Cells[r + 1, column].Value = "=\"" + tag + "\"";

                // Source values are treated as percentages. Dividing by 100 suits the "0%" axis
                // format, so 37 becomes 0.37 and is shown as 37%.
                double factor = 100.0;

                double value = source.GetValueAsNumeric("s1", r);
                // A missing value leaves its cell empty, so that bar is not plotted.
                if (IsNotMissing(value)) shadow.Cells[r + 1, column + 1].Value = value / factor;

                value = source.GetValueAsNumeric("s2", r);
                if (IsNotMissing(value)) shadow.Cells[r + 1, column + 2].Value = value / factor;
            }

            // add chart object
            IShape shape = sheet.Shapes.AddChart(frame.Left, frame.Top, frame.Width, frame.Height);
            IChart chartObj = shape.Chart;

            // chart type
            chartObj.ChartType = ChartType.BarClustered;

            // set the data source for the graph
            IRange range = shadow.Cells[0, column, count, column + 2];
            // The range spans rows 0..count and columns column..column+2. RowCol.Columns makes s1
            // and s2 the two series and the label column the categories.
            chartObj.SetSourceData(range, RowCol.Columns);

            // color series
            var seriesCol = chartObj.SeriesCollection;
            // The s1 and s2 series take palette entries 1 and 2.
            for (int i = 0; i < seriesCol.Count; i++)
                seriesCol[i].Format.Fill.ForeColor.RGB = GraphPalette[i + 1];

            // legend
            chartObj.Legend.Position = LegendPosition.Right;
            chartObj.Legend.Font.Size = 6;

            // format axes
            IAxis axis = chartObj.Axes[AxisType.Value];
            axis.TickLabels.Font.Size = 6;
            // Value-axis steps of 0.2 become 20% gridline steps, given the division by 100 above.
            axis.MajorUnit = 0.2;
            axis.TickLabels.NumberFormat = "0%";
            FormatGridLines(axis.MajorGridlines);

            IAxis axis2 = chartObj.Axes[AxisType.Category];
            axis2.TickLabels.Font.Size = 6;

            // The title is the decoded label of the "over" variable. If the lookup, decoding or
            // title setting throws, the panel is kept without that title and building continues.
            try
            {
                string title = localizer.Decode(source.GetVarLabel("over"));
                chartObj.HasTitle = true;
                chartObj.ChartTitle.Text = title;
                FormatTitle(chartObj.ChartTitle);
            }
            catch
            { }
        }

        /// <summary>
        /// Uses the same three-column layout as ClusteredChart (labels, s1, s2), but writes values
        /// unscaled and draws them as a 100% stacked column chart.
        /// </summary>
        static void StackedChart(
            IWorksheet sheet,
            IWorksheet shadow,
            IFormatOptions formatting,
            int index,
            int column,
            string filename,
            ILocalizerV localizer)
        {
            // instantiate a frame manager
            FrameManager frameMgr = new FrameManager();
            frameMgr.Formatting = formatting;

            // retrieve the frame for the current index
            Rectangle frame = frameMgr.GraphFrameN(index, 2);

            // load data
            var source = ContainerFacade.Load(filename, GraphConsts.CodePage);

            // number of categories
            int count = source.Count;

            // emit headers
            shadow.Cells[0, column].Value = "Category";
            shadow.Cells[0, column + 1].Value = GetString(source.GetVarLabel("s1"));
            shadow.Cells[0, column + 2].Value = GetString(source.GetVarLabel("s2"));

            // emit row data
            for (int r = 0; r < count; r++)
            {
                string tag = GetString(source.GetValueAsString("over_lbl", r));
                shadow.Cells[r + 1, column].Value = "=\"" + tag + "\"";

                double value = source.GetValueAsNumeric("s1", r);
                // No division by 100 here, because the 100%-stacked chart type turns each stack
                // into shares of its own total.
                if (IsNotMissing(value)) shadow.Cells[r + 1, column + 1].Value = value;

                value = source.GetValueAsNumeric("s2", r);
                if (IsNotMissing(value)) shadow.Cells[r + 1, column + 2].Value = value;
            }

            // add chart object
            IShape shape = sheet.Shapes.AddChart(frame.Left, frame.Top, frame.Width, frame.Height);
            IChart chartObj = shape.Chart;

            // chart type
            chartObj.ChartType = ChartType.ColumnStacked100;

            // set the data source for the graph
            IRange range = shadow.Cells[0, column, count, column + 2];
            // RowCol.Rows makes each category row a series and the s1/s2 columns the stacked
            // columns. With 4 categories, each of the two columns is split into 4 segments,
            // colored with palette entries 1..4.
            chartObj.SetSourceData(range, RowCol.Rows);

            // color series
            var seriesCol = chartObj.SeriesCollection;
            for (int i = 0; i < seriesCol.Count; i++)
                seriesCol[i].Format.Fill.ForeColor.RGB = GraphPalette[i + 1];

            // legend
            chartObj.Legend.Position = LegendPosition.Right;
            chartObj.Legend.Font.Size = 6;


            // value axis
            IAxis axis = chartObj.Axes[AxisType.Value];
            axis.TickLabels.Font.Size = 6;
            axis.MajorUnit = 0.2;
            // No number format is set on this axis, unlike the clustered panels.
            FormatGridLines(axis.MajorGridlines);

            // category axis
            IAxis axis2 = chartObj.Axes[AxisType.Category];
            axis2.TickLabels.Font.Size = 6;

            try
            {
                string title = localizer.Decode(source.GetVarLabel("over"));
                chartObj.HasTitle = true;
                chartObj.ChartTitle.Text = title;
                FormatTitle(chartObj.ChartTitle);
            }
            catch
            { }
        }

        #endregion

        #region Grapher methods

        /*********************************************
         * Graph LABOR_ginequality 
         * "Change in Current Labor Income Inequality at the World level"
         ************************
         *   <OverVar role="hor_axis_var">yr</OverVar>
         *   <RowVars role="outcome_var">
         *     <Item>gini</Item>
         *     <Item>d90_d10</Item>
         *     <Item>p90_p10</Item>
         *   </RowVars>
         * </task>
         * */

        static IWorksheet LABOR_ginequality(IGraphTask task)
        {
            // emit in landscape orientation
            task.formatting.PortraitOrientation = false;

            // use a frame manager
            FrameManager frameMgr = new FrameManager();
            frameMgr.Formatting = task.formatting;

            // create a shadow sheet
            IWorksheet shadow = task.sheet.Workbook.Worksheets.Add();
            shadow.Name = task.sheet.Name + "_DATA";

            string filemask = task.tableCode + "_y{0}.dta";
            // The year count comes from the number of files matching the per-year mask in the work
            // folder.
            int yearCount = GraphUtils.FileCountByMask(task.workfolder, filemask);

            // iterate over years
            int index = 0;
            // Each year file becomes one line chart at panel position year. index grows by the
            // column count each LinePanelByYrs call returns, so each year's block starts right of
            // the previous one: with s1..s3, year 1 uses columns 0–3 and year 2 starts at 4.
            for (int year = 1; year <= yearCount; year++)
            {
                string suffix = year.ToString(GraphCulture);
                string filename = string.Format(filemask, suffix);
                // Plain concatenation, so workfolder must end with a path separator.
                filename = task.workfolder + filename;

                // retrieve the data container
                var data = ContainerFacade.Load(filename, GraphConsts.CodePage);

                // retrieve the sector label (we will call it year label in this case)
                string title = task.Localizer.Decode(data.GetVarLabel("over"));

                // retrieve position of panel n for a 2-graph
                Rectangle r = frameMgr.GraphFrameN(year, 2);
                // create the line panel
                index += LinePanelByYrs(task, shadow, data, r, "s{0}", title, index);
            }

            return shadow;
        }

        /*********************************************
         * Graph LABOR_gearn_workcat
         * "Change in Mean Income by Work Category"
         ************************
         *   <OverVar role="hor_axis_var">workcat</OverVar>
         *   <RowVars role="outcome_var">
         *     <Item>yr1990</Item>
         *     <Item>yr2005</Item>
         *   </RowVars>
         * </task>
         */

        static IWorksheet LABOR_gearn_workcat(IGraphTask task)
        {
            // emit in landscape orientation
            task.formatting.PortraitOrientation = false;

            // create a shadow sheet
            IWorksheet shadow = task.sheet.Workbook.Worksheets.Add();
            shadow.Name = task.sheet.Name + "_DATA";

            string filemask = task.tableCode + "_y{0}.dta";
            // The number of years equals the number of matching per-year files.
            int yearCount = GraphUtils.FileCountByMask(task.workfolder, filemask);

            // iterate over years
            int column = 0;
            for (int year = 1; year <= yearCount; year++)
            {
                string suffix = year.ToString(GraphCulture);
                string filename = string.Format(filemask, suffix);
                filename = task.workfolder + filename;

                // retrieve the data container
                var data = ContainerFacade.Load(filename, GraphConsts.CodePage);

                // BuildOneYr draws two panels per year, at positions 2*year-1 and 2*year, and
                // column is advanced by the value it returns.
                column += BuildOneYr(task, shadow, data, year, column);
            }

            return shadow;
        }

        /// <summary>
        /// Draws two line panels from one year's container, one for the s{n}_ag variables and one
        /// for the s{n}_nag variables. It then gives both panels the same value-axis maximum so
        /// their heights compare directly.
        /// </summary>
        static int BuildOneYr(IGraphTask task, IWorksheet shd, Container data, int yr, int c)
        {
            // use a frame manager
            FrameManager frameMgr = new FrameManager();
            frameMgr.Formatting = task.formatting;

            // retrieve the sector label (we will call it year label in this case)
            string title = task.Localizer.Decode(data.GetVarLabel("over"));

            // retrieve position of panel n for a 2-graph
            Rectangle r = frameMgr.GraphFrameN(yr * 2 - 1, 2);
            // create the line panel
            string format = task.Localizer.Decode("ZZZAGYR");
            // Localized format string whose {0} placeholder receives the decoded "over" label.
            string panelTitle = string.Format(format, title);
            // The _ag block starts at c, and c then moves past the columns it used, so the _nag
            // block is written next to it.
            c += LinePanelByYrs(task, shd, data, r, "s{0}_ag", panelTitle, c);
            // The panel just added is the last shape on the sheet. It must be fetched here, before
            // any other shape is added.
            var chart1 = task.sheet.Shapes[task.sheet.Shapes.Count - 1].Chart;

            // retrieve position of panel n for a 2-graph
            r = frameMgr.GraphFrameN(yr * 2, 2);
            // create the line panel
            format = task.Localizer.Decode("ZZZNAGYR");
            panelTitle = string.Format(format, title);
            c += LinePanelByYrs(task, shd, data, r, "s{0}_nag", panelTitle, c);
            var chart2 = task.sheet.Shapes[task.sheet.Shapes.Count - 1].Chart;

            // adjust max scale
            double per1 = chart1.Axes[AxisType.Value].MaximumScale;
            double per2 = chart2.Axes[AxisType.Value].MaximumScale;
            // Both axes take the larger maximum. For example, if one panel tops out at 0.4 and the
            // other at 0.6, both are set to 0.6.
            double per = per1 > per2 ? per1 : per2;
            chart1.Axes[AxisType.Value].MaximumScale = per;
            chart2.Axes[AxisType.Value].MaximumScale = per;
            return c;
        }

        /// <summary>
        /// Writes one block into the companion sheet: category labels from over_lbl in column,
        /// variable s in column + s, and records in rows 1..count, with row 0 left empty. It then
        /// adds a line chart in rectangle r with one series per variable matching varmask, and
        /// returns the number of columns used.
        /// </summary>
        static int LinePanelByYrs(
            IGraphTask task,
            IWorksheet shd,
            Container data,
            Rectangle r,
            string varmask,
            string title,
            int column)
        {
            // the number of series is the number of variables
            //  that fit the name mask.
            int seriesCount = GraphUtils.VarCountByMask(data, varmask);

            // loop on the series
            int count = data.Count;

            // Record y-1 is written to row y, so the first record lands in row 1 and the series
            // ranges below start at row 1.
            for (int y = 1; y <= count; y++)
            {
                shd.Cells[y, column].Value = data.GetValueAsString("over_lbl", y - 1);
                for (int s = 1; s <= seriesCount; s++)
                {
                    string index = s.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    string varname = string.Format(varmask, index);
                    double value = data.GetValueAsNumeric(varname, y - 1);
                    // Missing values stay blank, leaving a gap in that line.
                    if (IsNotMissing(value)) shd.Cells[y, column + s].Value = value;
                }
            }

            IShape shape = task.sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height);
            IChart chartObj = shape.Chart;

            // specify line plot
            chartObj.ChartType = ChartType.Line;

            // add one series per variable
            for (int s = 1; s <= seriesCount; s++)
            {
                string index = s.ToString(System.Globalization.CultureInfo.InvariantCulture);
                string varname = string.Format(varmask, index);

                // All series share the same label column as their x values.
                IRange xRange = shd.Cells[1, column, count, column];
                ISeries seriesObj = chartObj.SeriesCollection.Add();
                seriesObj.XValues = xRange;
                seriesObj.Values = shd.Cells[1, column + s, count, column + s];
                // The variable label is passed to GetString as a key for the series name.
                seriesObj.Name = GetString(data.GetVarLabel(varname));
                // Line color and style are delegated per series number to the task's
                // SeriesColorizer.
                task.SeriesColorizer.FormatLine(seriesObj.Format.Line, s);
            }

            // set the chart to have a title and legend
            chartObj.HasTitle = true;
            chartObj.HasLegend = true;

            // position the chart legend at the bottom of the chart
            chartObj.Legend.Position = LegendPosition.Bottom;

            IAxis axis = chartObj.Axes[AxisType.Value];
            // The bottom of the value axis is fixed at 0, and its top is left to the chart.
            // BuildOneYr reads that maximum back and may raise it.
            axis.MinimumScale = 0.0;
            axis.TickLabels.Font.Size = 6;
            FormatGridLines(axis.MajorGridlines);

            chartObj.ChartTitle.Text = title;
            FormatTitle(chartObj.ChartTitle);

            IAxis axis2 = chartObj.Axes[AxisType.Category];
            axis2.TickLabels.Font.Size = 6;
            axis2.TickLabels.Orientation = 0;
            chartObj.Legend.Font.Size = 6;

            // calculate the new column
            int column2 = seriesCount + 1;
            // One label column plus one per series: with 3 series, the block is 4 columns wide.
            return column2;
        }


        /*********************************************
         * Graph LABOR_geduc_sector
         * "Change in Current Education Composition by Sector at World Level"
         ************************
         *   <OverVar role="hor_axis_var">sector</OverVar>
         *   <RowVars role="outcome_var">
         *     <Item>eduprim</Item>
         *     <Item>edusec</Item>
         *     <Item>eduterc</Item>
         *   </RowVars>
         * </task>
         * */

        static IWorksheet LABOR_geduc_sector(IGraphTask task)
        {
            // emit in landscape orientation
            task.formatting.PortraitOrientation = false;

            // count files
            int yearCount = GraphUtils.FileCountByMask(task.workfolder, task.tableCode + "_y{0}.dta");

            // add a data sheet
            IWorksheet shadow = task.sheet.Workbook.Worksheets.Add();
            shadow.Name = task.sheet.Name + "_DATA";

            // iterate over years
            int column = 0;
            for (int index = 1; index <= yearCount; index++)
            {
                // File names run from _y1 up to the counted number of files.
                string filename = string.Format(task.tableCode + "_y{0}.dta", index.ToString(GraphCulture));
                filename = task.workfolder + filename;

                // column advances by each panel's width, so the year blocks sit side by side
                // without overlapping.
                column += StackedChartH(
                    task.sheet,
                    shadow,
                    task.formatting,
                    index,
                    column,
                    filename,
                    task.Localizer);
            }

            return shadow;
        }

        /// <summary>
        /// Draws one year's 100% stacked horizontal bar panel from a per-year file. It writes
        /// labels in column and variable s in column + s, with headers in row 0 and data in rows
        /// 1..count, and returns how many columns it used.
        /// </summary>
        static int StackedChartH(
            IWorksheet sheet,
            IWorksheet shadow,
            IFormatOptions formatting,
            int index,
            int column,
            string filename,
            ILocalizerV localizer)
        {
            // instantiate a frame manager
            FrameManager frameMgr = new FrameManager();
            frameMgr.Formatting = formatting;

            // retrieve the frame for the current index
            Rectangle frame = frameMgr.GraphFrameN(index, 2);

            // load data
            var source = ContainerFacade.Load(filename, GraphConsts.CodePage);

            // number of categories
            int count = source.Count;

            // how many series?
            int seriescount = GraphUtils.VarCountByMask(source, "s{0}");

            // emit headers and data
            for (int s = 1; s <= seriescount; s++)
            {
                // The labels of the s variables become row-0 headers through GetString.
                shadow.Cells[0, column + s].Value = GetString(source.GetVarLabel("s" + s.ToString()));

                // emit row data
                for (int r = 0; r < count; r++)
                {
                    // The label column is rewritten once per series with the same values. If no s
                    // variables exist, nothing at all is written for this year.
                    string tag = source.GetValueAsString("over_lbl", r);
                    shadow.Cells[r + 1, column].Value = "=\"" + tag + "\"";

                    double value = source.GetValueAsNumeric("s" + s.ToString(System.Globalization.CultureInfo.InvariantCulture), r);
                    // Uses the same missing-value cutoff as IsNotMissing. Values stay unscaled
                    // because the chart stacks each bar to 100% itself.
                    if (value < double.MaxValue / 2.0) shadow.Cells[r + 1, column + s].Value = value;
                }
            }

            // add chart object
            IShape shape = sheet.Shapes.AddChart(frame.Left, frame.Top, frame.Width, frame.Height);
            IChart chartObj = shape.Chart;

            // chart type
            chartObj.ChartType = ChartType.BarStacked100;

            // set the data source for the graph
            IRange range = shadow.Cells[0, column, count, column + seriescount];
            // RowCol.Rows makes each category row a series, so each s variable becomes one bar
            // split among the categories.
            chartObj.SetSourceData(range, RowCol.Rows);

            // color series
            var seriesCol = chartObj.SeriesCollection;
            for (int i = 0; i < seriesCol.Count; i++)
                seriesCol[i].Format.Fill.ForeColor.RGB = GraphPalette[i + 1];

            // legend
            chartObj.Legend.Position = LegendPosition.Bottom;
            chartObj.Legend.Font.Size = 6;


            // value axis
            IAxis axis = chartObj.Axes[AxisType.Value];
            axis.TickLabels.Font.Size = 6;
            FormatGridLines(axis.MajorGridlines);

            // category axis
            IAxis axis2 = chartObj.Axes[AxisType.Category];
            axis2.TickLabels.Font.Size = 6;
            axis2.TickLabels.Orientation = 0;

            // Gridline step of 0.2 on the value axis.
            axis.MajorUnit = 0.2;

            try
            {
                string title = localizer.Decode(source.GetVarLabel("over"));
                chartObj.HasTitle = true;
                chartObj.ChartTitle.Text = title;
                FormatTitle(chartObj.ChartTitle);
            }
            catch
            { }

            // One label column plus one per series. LABOR_geduc_sector adds this to its running
            // column.
            return seriescount + 1;
        }

        /*********************************************
         * Graph LABOR_gempl_prmd
         * "Change in Employment Levels for Prime Age"
         ************************
         *   <OverVar role="hor_axis_var">agegr</OverVar>
         *   <RowVars role="outcome_var">
         *     <Item>right_p</Item>
         *     <Item>left_p</Item>
         *     <Item>right_t</Item>
         *     <Item>left_t</Item>
         *   </RowVars>
         * </task>
         * */

        static IWorksheet LABOR_gempl_prmd(IGraphTask task)
        {
            // emit in landscape orientation
            task.formatting.PortraitOrientation = false;

            // count files
            int yearCount = GraphUtils.FileCountByMask(task.workfolder, task.tableCode + "_y{0}.dta");

            // add a data sheet
            IWorksheet shadow = task.sheet.Workbook.Worksheets.Add();
            shadow.Name = task.sheet.Name + "_DATA";

            // iterate over years
            const int panelBlockSize = 9;
            for (int index = 1; index <= yearCount; index++)
            {
                // File names run from _y1 up to the counted number of files.
                string filename = string.Format(task.tableCode + "_y{0}.dta", index.ToString(GraphCulture));
                filename = task.workfolder + filename;

                // Pyramid writes nine columns (column..column+8) per year, so a stride of 9 keeps
                // the years apart: year 2 starts at column 9.
                Pyramid(
                    task.sheet,
                    shadow,
                    task.formatting,
                    index,
                    (index - 1) * panelBlockSize,
                    filename,
                    task.Localizer);
            }

            return shadow;
        }

        /// <summary>
        /// Draws one year's mirrored bar panel: totals and employed counts per agegr_lbl category
        /// as fully overlapping horizontal bars. The left_* values are stored negated so they
        /// extend left of zero.
        /// </summary>
        static void Pyramid(
            IWorksheet sheet,
            IWorksheet shd,
            IFormatOptions formatting,
            int index,
            int column,
            string filename,
            ILocalizerV localizer)
        {
            // instantiate a frame manager
            FrameManager frameMgr = new FrameManager();
            frameMgr.Formatting = formatting;

            // retrieve the frame for the current index
            Rectangle frame = frameMgr.GraphFrameN(index, 2);

            // load data
            var source = ContainerFacade.Load(filename, GraphConsts.CodePage);

            // retrieve the divisor
            double div = source.GetValueAsNumeric("div", 0);

            // number of categories
            int count = source.Count;

            // emit data
            double[] female = new double[count];
            double[] male = new double[count];
            double max = 0;

            // compute labor percetages
            for (int i = 0; i < count; i++)
            {
                female[i] = source.GetValueAsNumeric("right_p", i) / source.GetValueAsNumeric("right_t", i) * 100.0;
                male[i] = source.GetValueAsNumeric("left_p", i) / source.GetValueAsNumeric("left_t", i) * 100.0;

                // max value for drawing the 100 lines
                if (max < source.GetValueAsNumeric("right_t", i))
                    max = source.GetValueAsNumeric("right_t", i);

                if (max < source.GetValueAsNumeric("left_t", i))
                    max = source.GetValueAsNumeric("left_t", i);
            }

            // emit data
            for (int r = 0; r < count; r++)
            {
                // Unlike the other builders, data starts at row 0 with no header row, and the
                // chart range below starts at row 0 too.
                string tag = localizer.Decode(source.GetValueAsString("agegr_lbl", r));
                shd.Cells[r, column].Value = "=\"" + tag + "\"";

                // right_* values stay positive and left_* values are negated, so on the shared
                // value axis the left bars grow leftward from zero and the right bars grow
                // rightward.
                shd.Cells[r, column + 1].Value = source.GetValueAsNumeric("right_t", r); 
                shd.Cells[r, column + 2].Value = -source.GetValueAsNumeric("left_t", r); 

                shd.Cells[r, column + 3].Value = source.GetValueAsNumeric("right_p", r); 
                shd.Cells[r, column + 4].Value = -source.GetValueAsNumeric("left_p", r); 

                shd.Cells[r, column + 5].Value = female[r];
                shd.Cells[r, column + 6].Value = male[r];

                shd.Cells[r, column + 7].Value = max;
                shd.Cells[r, column + 8].Value = -max;
            }

            // add chart object
            IShape shape = sheet.Shapes.AddChart(frame.Left, frame.Top, frame.Width, frame.Height);
            IChart chartObj = shape.Chart;

            // chart type
            chartObj.ChartType = ChartType.BarClustered;

            // set the data source for the graph
            IRange range = shd.Cells[0, column + 1, count - 1, column + 4];
            // Columns column+1..column+4 over rows 0..count-1 give four series in this order:
            // right_t, negated left_t, right_p, negated left_p.
            chartObj.SetSourceData(range, RowCol.Columns);

            // The names below are applied by position, so they follow the series order given by
            // the columns.
            ISeriesCollection seriesCol = chartObj.SeriesCollection;

            // emit series labels
            seriesCol[0].Name = GetString("ZZZALL_MALES");
            seriesCol[1].Name = GetString("ZZZALL_FEMAL");
            seriesCol[2].Name = GetString("ZZZEMPL_MALES");
            seriesCol[3].Name = GetString("ZZZEMPL_FEMAL");

            // mirrored bar chart
            chartObj.ChartGroups[0].Overlap = 100;
            // With Overlap 100, all bars of a category are drawn in the same slot. GapWidth 0
            // leaves no space between categories.
            chartObj.ChartGroups[0].GapWidth = 0;

            // show negative values without sign
            IAxis valueAxis = chartObj.Axes[AxisType.Value];
            // The second section of "0;0" formats negative numbers without a minus sign, so the
            // left side's -120 is labelled 120.
            valueAxis.TickLabels.NumberFormat = "0;0";

            // title
            chartObj.HasTitle = true;

            try
            {
                // If the lookup or decoding throws, HasTitle stays set but no title text is
                // assigned, and the panel is still finished.
                chartObj.ChartTitle.Text = localizer.Decode(source.GetVarLabel("agegr"));
                FormatTitle(chartObj.ChartTitle);
            }
            catch
            { }

            // position the categories along the value axis
            seriesCol[0].XValues = shd.Cells[0, column, count - 1, column];

            // colors
            Color Blue1 = Color.FromArgb(26, 71, 111); // dark blue; = males employed
            Color Blue = Color.FromArgb(123, 146, 168); // light blue; = males total
            Color Red = Color.FromArgb(193, 5, 52); // dark red; = women employed
            Color Red1 = Color.FromArgb(191, 161, 156); // light red; = women total

            IChartFormat format = seriesCol[0].Format;
            // Every series gets a visible outline in PaletteManager.ContrastColor, so adjacent
            // overlapping bars stay distinguishable.
            format.Line.ForeColor.RGB = PaletteManager.ContrastColor;
            format.Line.Visible = true;
            format.Fill.ForeColor.RGB = Blue;

            format = seriesCol[1].Format;
            format.Line.ForeColor.RGB = PaletteManager.ContrastColor;
            format.Line.Visible = true;
            format.Fill.ForeColor.RGB = Red1;

            format = seriesCol[2].Format;
            format.Line.ForeColor.RGB = PaletteManager.ContrastColor;
            format.Line.Visible = true;
            format.Fill.ForeColor.RGB = Blue1;

            format = seriesCol[3].Format;
            format.Line.ForeColor.RGB = PaletteManager.ContrastColor;
            format.Line.Visible = true;
            format.Fill.ForeColor.RGB = Red;

            // legend
            chartObj.Legend.Position = LegendPosition.Bottom;

            IAxis axis = chartObj.Axes[AxisType.Value];
            IAxis axis2 = chartObj.Axes[AxisType.Category];

            // The divisor taken from the first record of "div" is appended to the key. For
            // example, a div of 1000 looks up "ZZZMULT1000".
            string mult = GetString("ZZZMULT" + div.ToString(GraphCulture));

            axis.HasTitle = true;
            axis.AxisTitle.Text = GetString("ZZZNUM_PEOPLE") + mult;

            axis.AxisTitle.Font.Size = 6;
            axis.TickLabels.Font.Size = 6;
            // Value-axis ticks fall every 1 unit.
            axis.MajorUnit = 1;
            axis.MinorUnit = 1;

            axis2.HasTitle = true;
            axis2.AxisTitle.Text = GetString("ZZZAGE_GRP");

            axis2.AxisTitle.Font.Size = 6;
            axis2.TickLabels.Font.Size = 6;

            // gridlines
            FormatGridLines(axis.MajorGridlines);
        }

        /*********************************************
         * Graph LABOR_gstat_pie
         * "Labor Market Status by Educational Attainment"
         ************************
         *   <OverVar role="over_var">eduattgr</OverVar>
         *   <RowVars role="outcome_var">
         *     <Item>yr1990</Item>
         *     <Item>yr2030</Item>
         *   </RowVars>
         * </task>
         * */

        static IWorksheet LABOR_gstat_pie(IGraphTask task)
        {
            // use a frame manager
            FrameManager frameMgr = new FrameManager();
            frameMgr.Formatting = task.formatting;

            // create a data source
            var source = ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);

            // number of pies
            int categoryCount = source.Count;

            // count series
            int seriesCount = GraphUtils.VarCountByMask(source, "y{0}");

            // emit data values
            IWorksheet shadow = task.sheet.Workbook.Worksheets.Add();
            // Rows 1..categoryCount hold one category each, with its label in column 0 and
            // variable y{c} in column c. Row 0 stays empty.
            shadow.Name = task.sheet.Name + "_DATA";

            for (int r = 1; r <= categoryCount; r++)
            {
                for (int c = 1; c <= seriesCount; c++)
                {
                    // The label is rewritten for every y variable. With no y variables, no labels
                    // are written.
                    shadow.Cells[r, 0].Value = task.Localizer.Decode(source.GetValueAsString("over_lbl", r - 1));

                    double d = source.GetValueAsNumeric("y" + c.ToString(System.Globalization.CultureInfo.InvariantCulture), r - 1);
                    // Missing values are skipped, and the rest are divided by 100 for the "0%"
                    // data labels. For example, 25 becomes 0.25 and is shown as 25%.
                    if (d < double.MaxValue / 2.0)
                        shadow.Cells[r, c].Value = d /100d;
                }
            }

            // draw series
            for (int s = 1; s <= seriesCount; s++)
            {
                // retrieve frame for the worked year
                Rectangle frame = frameMgr.GraphFrameN(s, 2);

                // add chart object
                IShape shape = task.sheet.Shapes.AddChart(frame.Left, frame.Top, frame.Width, frame.Height);
                IChart chartObj = shape.Chart;

                // chart type
                chartObj.ChartType = ChartType.Pie;

                // set data ranges
                ISeries seriesObj = chartObj.SeriesCollection.Add();
                // Pie s takes column s as slice values and column 0 as slice names, over rows
                // 1..categoryCount.
                seriesObj.Values = shadow.Cells[1, s, categoryCount, s];
                seriesObj.XValues = shadow.Cells[1, 0, categoryCount, 0];

                // set data labels
                seriesObj.HasDataLabels = true;
                seriesObj.DataLabels.ShowValue = true;
                // Each slice shows its stored fraction as a whole percentage.
                seriesObj.DataLabels.NumberFormat = "0%";

                // color series
                seriesObj.Format.Line.ForeColor.RGB = GraphPalette[0];
                // Slice p uses palette entry p+1 while one exists, and later slices keep their
                // default fill. Series and slice outlines use palette entry 0.
                for (int p = 0; p < categoryCount; p++)
                {
                    seriesObj.Points[p].Format.Line.ForeColor.RGB = GraphPalette[0];
                    if (p + 1 < GraphPalette.Length)
                    {
                        seriesObj.Points[p].Format.Fill.ForeColor.RGB = GraphPalette[p + 1];
                    }
                }

                // chart title
                string varname = source.GetVarLabel("y" + s.ToString(System.Globalization.CultureInfo.InvariantCulture));

                chartObj.HasTitle = true;
                // The title is the decoded label of variable y{s}, so each pie is named after its
                // column.
                chartObj.ChartTitle.Text = task.Localizer.Decode(varname);
                FormatTitle(chartObj.ChartTitle);

                // legend
                chartObj.HasLegend = true;
                // The legend lists the slice names from column 0.
                chartObj.Legend.Position =  LegendPosition.Bottom;
            }

            return shadow;
        }

        /// <summary>
        /// Three table entry points share ClusteredPanels, which builds one clustered bar panel per
        /// year file.
        /// </summary>
        static IWorksheet LABOR_gpov_workcat_ur(IGraphTask task)
        {
            return ClusteredPanels(task);
        }

        static IWorksheet LABOR_gpov_status_ur(IGraphTask task)
        {
            return ClusteredPanels(task);
        }

        static IWorksheet LABOR_gpov_hhstatus_ur(IGraphTask task)
        {
            return ClusteredPanels(task);
        }

        /// <summary>
        /// Three table entry points share BarChartOfYears, which builds a single chart from one
        /// file without a year suffix.
        /// </summary>
        static IWorksheet LABOR_gpov_status(IGraphTask task)
        {
            return BarChartOfYears(task);
        }

        static IWorksheet LABOR_gpov_hhstatus(IGraphTask task)
        {
            return BarChartOfYears(task);
        }

        static IWorksheet LABOR_gpov_workcat(IGraphTask task)
        {
            return BarChartOfYears(task);
        }

        /// <summary>
        /// Three table entry points share StackedPanels, which builds one 100% stacked column panel
        /// per year file.
        /// </summary>
        static IWorksheet LABOR_gpoor_sector(IGraphTask task)
        {
            return StackedPanels(task);
        }

        static IWorksheet LABOR_gpoor_status(IGraphTask task)
        {
            return StackedPanels(task);
        }

        static IWorksheet LABOR_gemp_workcat(IGraphTask task)
        {
            return StackedPanels(task);
        }

        #endregion
    }
}
