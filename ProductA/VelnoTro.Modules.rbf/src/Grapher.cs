/*
 * Builds the charts for the rbf graph tables inside a SpreadsheetGear workbook. Each RBF_ entry
 * point first calls DebugShout, which logs the table code and installs the module's series
 * colorizer. It then hands the task to one of five builders: MeansChartQ, MeansChartQPerPeriod,
 * BandsChart, RadarChart or RankChart. Every builder loads the task's .dta dataset and adds a
 * companion worksheet named after the task sheet with a _DATA suffix. It copies values from
 * variables named y_<indicator>_<group> into blocks of rows there and places one chart per block
 * on the task sheet, in a frame from FrameManager. The PutOne* methods only read cells a builder
 * has already written, so each builder's row and column layout must match the ranges its chart
 * method reads.
 */
using System;
using Out;
using VelnoTro;
using Out.Editable;
using Out.SeriesColorizers;
using VelnoTro.Lib;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Shapes;
using System.Collections.Generic;
using DSContainer.Core;
using DSContainer.Core.Variables;
using VelnoTro.Local;
using SpreadsheetGear;
using System.IO;
using VelnoTro.Modules.RBF.Graphs;

namespace VelnoTro.Modules.RBF
{
	/// <summary>
	/// Variable labels are read as underscore-separated tokens: token 0 is an indicator name passed
	/// to Localizer.Decode, token 1 a time label and token 2 a category label. Labels with fewer
	/// tokens make the Split indexing throw.
	/// </summary>
	internal class Grapher
	{
		/// <summary>
		/// Module tag passed to TEXT.GetString, so every series name is looked up among the rbf
		/// module's texts.
		/// </summary>
		const string ModuleTag = "rbf";
		/// <summary>
		/// Point sizes for titles, legends and tick labels; PutOneChartMeansQ multiplies each by
		/// Sizemulti, giving 16, 12 and 10, while PutOneChartBand and PutOneChartWithErrorBars use
		/// them as they are.
		/// </summary>
		const int TitleFont = 8;
		const int LegendFont = 6;
		const int AxisFont = 5;
		const int Sizemulti = 2;
		/// <summary>
		/// Optional dataset variable; when present, its decoded label becomes the category axis
		/// title of the means charts, and when absent tunit stays empty and the axis gets no title.
		/// </summary>
		const string TimeUnitVar = "_TIMEUNIT";
		
		
		/// <summary>
		/// Used to turn the header texts in row 0 of the data sheet into series names.
		/// </summary>
		static string GetString(string entry)
		{
			return TEXT.GetString(entry, Grapher.ModuleTag);
		}

		static string GetGrapherInfo()
		{
			return "v1.0";
		}		
		
		/// <summary>
		/// Invariant culture keeps numbers formatted into variable names and into BoundDeltas'
		/// array literals free of locale separators; under a culture with a decimal comma, 2.5
		/// would become "2,5" and break the comma-separated list.
		/// </summary>
		static System.Globalization.CultureInfo GraphCulture
		{
			get {return System.Globalization.CultureInfo.InvariantCulture;}
		}
		
		static SpreadsheetGear.Color[] GraphPalette		
		{
			get	{
				return PaletteManager.GetPalette("rainbow");
			}
		}

		/// <summary>
		/// Writes container[varname, j] for each observation j down one column starting at row; an
		/// empty container writes nothing.
		/// </summary>
		static void EmitDataVector(SpreadsheetGear.IWorksheet sheet, int row, int col, DSContainer.Core.Interfaces.IContainer container, string varname)
		{
			for (int j=0; j<container.Count; j++) {
				sheet.Cells[row+j, col].Value = container[varname, j];
			}
		}
		
		/// <summary>
		/// One error-bar chart per indicator. Row 0 holds each period's over_lbl above that
		/// period's mean column. Each indicator gets a block of nGroups rows from startRow, with
		/// the group label in column 0. For period p, columns 3p+1, 3p+2 and 3p+3 hold the lower
		/// bound, mean and upper bound, so period 1 uses columns 4, 5 and 6.
		/// </summary>
		static SpreadsheetGear.IWorksheet BandsChart(Out.Editable.IGraphTask task, string vlabel)
		{
			task.formatting.PortraitOrientation = false;

			SpreadsheetGear.IWorksheet shd;
			// The data sheet is added to the task sheet's own workbook, so chart ranges on the
			// task sheet can refer to its cells.
			shd = task.sheet.Workbook.Worksheets.Add();
			shd.Name = task.sheet.Name + "_DATA";

			FrameManager mgr = new FrameManager();
			mgr.Formatting = task.formatting;

			// The path is workfolder, table code and ".dta" joined with no separator, so
			// workfolder must already end in one.
			DSContainer.Core.Container dataset = DSContainer.Core.ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);

			int startRow = 1;
			// Indicators are counted from variables matching y_{0}_1 and groups from y_1_{0}; each
			// observation of the dataset is one period.
			int indicators = GraphUtils.VarCountByMask(dataset, "y_{0}_1");
			int nGroups = GraphUtils.VarCountByMask(dataset, "y_1_{0}");
			int nPeriods = dataset.Count;
			
			for (int period = 0; period < nPeriods; period++) {
				shd.Cells[0, 3*period+2].Value = dataset["over_lbl", period];
			}
			
			for (int indicator=1; indicator <= indicators; indicator++) {
				for (int catind=1; catind<=nGroups; catind++) {
					string prevvarname = string.Format("y_1_{0}", catind.ToString());
					// The group label joins token 2 and token 1 of the y_1_<group> label as
					// "token2/token1"; for example, a label x_Q1_A gives "A/Q1".
					string rowlabel = dataset.GetVarLabel(prevvarname).Split("_".ToCharArray())[2] + "/" + dataset.GetVarLabel(prevvarname).Split("_".ToCharArray())[1];
					shd.Cells[catind+startRow-1, 0].Value = rowlabel;
					shd.Cells[catind+startRow-1, 0].NumberFormat = "mmm-yyyy";
					string per = (catind).ToString(GraphCulture);
					string ind = indicator.ToString(GraphCulture);

					string varname = "y_" + ind + "_" + per;
					// Missing-value code of the variable's storage type; any parsed value at or
					// above it counts as missing and leaves its cell empty instead of writing
					// zero.
					double vmiss = Convert.ToDouble(VariableTypeHelper.VarTypeMissingValues[dataset.GetVarType(varname)]);
					for (int period = 0; period < dataset.Count; period++) {
						// The lower bound is read from the l_-prefixed variable and the upper from
						// the u_-prefixed one, both compared with the mean variable's vmiss.
						string rawvalue = dataset["l_"+varname, period].ToString();
						double val;
						bool ok = Double.TryParse(rawvalue, out val);
						if (ok && val < vmiss) {
							shd.Cells[catind+startRow-1, 3*period+1].Value = val;
						}
						
						rawvalue = dataset[varname, period].ToString();
						ok = Double.TryParse(rawvalue, out val);
						if (ok && val < vmiss) {
							shd.Cells[catind+startRow-1, 3*period+2].Value = val;
						}
						
						rawvalue = dataset["u_"+varname, period].ToString();
						ok = Double.TryParse(rawvalue, out val);
						if (ok && val < vmiss) {
							shd.Cells[catind+startRow-1, 3*period+3].Value = val;
						}
					}
				}
				string varindname = "y_" + indicator.ToString() + "_1";
				string indLabel = dataset.GetVarLabel(varindname);
				string[] tokens = indLabel.Split("_".ToCharArray());
				// The chart title is token 0 of the y_<indicator>_1 label, decoded by the task's
				// Localizer.
				indLabel = task.Localizer.Decode(tokens[0]);

				// nPeriods is passed into the nGroups parameter and nGroups into nPeriods, so the
				// chart draws one series per period, each running down this block's group rows.
				SpreadsheetGear.Charts.IChart ch = PutOneChartWithErrorBars(task, shd, mgr.GraphFrameN(indicator, 2), startRow, nPeriods, nGroups);
				ch.HasTitle = true;
				ch.ChartTitle.Text = indLabel;
				ch.ChartTitle.Font.Size = TitleFont;
				// The next indicator's block starts on the row right below this one.
				startRow += nGroups;
			}
			
			return shd;
		}
		
		/// <summary>
		/// For each group i, adds three line series from consecutive columns (1, 2, 3, then 4, 5,
		/// 6) over rows startRow to startRow+nPeriods-1. The middle series of each triple is solid,
		/// square-marked and named from row 0; the outer two are long-dashed and unmarked. All
		/// three use colorizer index i+1.
		/// </summary>
		static SpreadsheetGear.Charts.IChart PutOneChartBand(Out.Editable.IGraphTask task, SpreadsheetGear.IWorksheet shd, System.Drawing.Rectangle r, int startRow, int nGroups, int nPeriods)
		{
			SpreadsheetGear.IWorksheet sheet = task.sheet;
			
			SpreadsheetGear.Shapes.IShape shape = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height);
			SpreadsheetGear.Charts.IChart ch = shape.Chart;

			ch.ChartType = SpreadsheetGear.Charts.ChartType.LineMarkers;
			int firstColumn = 0;
			for (int i=1; i <= nGroups; i++) {
				for (int j=1; j <= 3; j++) {
					firstColumn++;
					SpreadsheetGear.Charts.ISeries s1 = ch.SeriesCollection.Add();
					// Category labels always come from rows 1 to nPeriods of column 0, whatever
					// startRow is.
					s1.XValues = shd.Cells[1, 0, nPeriods, 0];
					s1.Values = shd.Cells[startRow, firstColumn, startRow+nPeriods-1, firstColumn];
					s1.Format.Line.Visible = true;
					task.SeriesColorizer.FormatLine(s1.Format.Line, i+1);
					if (j==2) {
						s1.Format.Line.DashStyle = LineDashStyle.Solid;
						s1.Name = GetString(shd.Cells[0, firstColumn].Value.ToString());
						s1.MarkerStyle = MarkerStyle.Square;
						s1.MarkerSize = 2;
						SpreadsheetGear.Color col = s1.Format.Line.ForeColor.RGB;
						s1.MarkerForegroundColor = col;
						s1.MarkerBackgroundColor = col;
					} else {
						s1.Format.Line.DashStyle = LineDashStyle.LongDash;
						s1.Name = " "; // a space
						s1.MarkerStyle = SpreadsheetGear.Charts.MarkerStyle.None;
					}
				}
			}

			ch.Axes[AxisType.Category].TickLabels.NumberFormat = "mmm-yyyy";
			ch.HasLegend = true;
			ch.Legend.Position = LegendPosition.Bottom;
			ch.Legend.Font.Size = LegendFont;
			ch.Axes[AxisType.Category].TickLabels.Font.Size = AxisFont;
			ch.Axes[AxisType.Value].TickLabels.Font.Size = AxisFont;
			
			return ch;
		}		

		
		/// <summary>
		/// Adds one line series per i from column 3i-1, the mean column of BandsChart's layout, and
		/// attaches custom error bars from columns 3i-2 (lower) and 3i (upper). For i=1,
		/// firstColumn becomes 1, giving mean 2, lower 1 and upper 3; after +=2 and the next ++,
		/// i=2 uses mean 5.
		/// </summary>
		static SpreadsheetGear.Charts.IChart PutOneChartWithErrorBars(Out.Editable.IGraphTask task, SpreadsheetGear.IWorksheet shd, System.Drawing.Rectangle r, int startRow, int nGroups, int nPeriods)
		{
			SpreadsheetGear.IWorksheet sheet = task.sheet;
			
			SpreadsheetGear.Shapes.IShape shape = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height);
			SpreadsheetGear.Charts.IChart ch = shape.Chart;

			ch.ChartType = SpreadsheetGear.Charts.ChartType.LineMarkers;
			int firstColumn = 0;
			for (int i=1; i <= nGroups; i++) {
				firstColumn++;
				SpreadsheetGear.Charts.ISeries s1 = ch.SeriesCollection.Add();
				// Category labels come from rows starting at 1, the first block, which is valid
				// because every block repeats the same group labels in the same order.
				s1.XValues = shd.Cells[1, 0, nPeriods, 0];
				s1.Values = shd.Cells[startRow, firstColumn+1, startRow+nPeriods-1, firstColumn+1];
				s1.Format.Line.Visible = true;
				// The colorizer sets the line for series index i, and the markers then copy the
				// colour it produced.
				task.SeriesColorizer.FormatLine(s1.Format.Line, i);
				SpreadsheetGear.Color col = s1.Format.Line.ForeColor.RGB;
				s1.MarkerForegroundColor = col;
				s1.MarkerBackgroundColor = col;
				s1.MarkerSize = 2;
				s1.MarkerStyle = SpreadsheetGear.Charts.MarkerStyle.Square;
				s1.Format.Line.DashStyle = LineDashStyle.Solid;
				// The name is the header above the mean column, which BandsChart fills with
				// over_lbl, resolved through GetString.
				s1.Name = GetString(shd.Cells[0, firstColumn+1].Value.ToString());

				s1.HasErrorBars = true;
				// The plus amount comes from the upper column and the minus amount from the lower
				// column, and both are passed as distances from the mean for the same rows.
				SpreadsheetGear.Charts.IErrorBars errors = s1.ErrorBar(SpreadsheetGear.Charts.ErrorBarDirection.Y, SpreadsheetGear.Charts.ErrorBarInclude.Both, ErrorBarType.Custom, BoundDeltas(shd, startRow, nPeriods, firstColumn+1, firstColumn+2), BoundDeltas(shd, startRow, nPeriods, firstColumn+1, firstColumn));
				// Error bars take the series colour and a dotted line of weight 1, so each band
				// matches its mean line.
				errors.Format.Line.ForeColor.RGB = s1.Format.Line.ForeColor.RGB;
				errors.Format.Line.DashStyle = LineDashStyle.SystemDot;
				errors.Format.Line.Weight = 1;
				// Together with the ++ at the top of the loop, this moves three columns per
				// series, one lower-mean-upper triple.
				firstColumn += 2;
			}

			ch.Axes[AxisType.Category].TickLabels.NumberFormat = "mmm-yyyy";
			ch.HasLegend = true;
			ch.Legend.Position = LegendPosition.Bottom;
			ch.Legend.Font.Size = LegendFont;
			ch.Axes[AxisType.Category].TickLabels.Font.Size = AxisFont;
			ch.Axes[AxisType.Value].TickLabels.Font.Size = AxisFont;
			ch.Axes[AxisType.Value].MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
			
			return ch;
		}		
		
		/// <summary>
		/// Builds an array-constant formula holding |bound - mean| for count rows from startRow. A
		/// row where either cell is not a double, such as a cell left empty as missing, gets 0, so
		/// its error bar has no length. For example, mean 10 and bound 12.5, followed by an empty
		/// row, give "={2.5,0}". The array always has exactly count elements, matching the series
		/// length.
		/// </summary>
		static string BoundDeltas(SpreadsheetGear.IWorksheet shd, int startRow, int count, int meanColumn, int boundColumn)
		{
			string[] parts = new string[count];
			for (int k = 0; k < count; k++) {
				object m = shd.Cells[startRow+k, meanColumn].Value;
				object b = shd.Cells[startRow+k, boundColumn].Value;
				double d = 0;
				if (m is double && b is double) {
					d = Math.Abs((double)b - (double)m);
				}
				parts[k] = d.ToString(GraphCulture);
			}
			return "={" + string.Join(",", parts) + "}";
		}
		
		/// <summary>
		/// Appends the table code as a line to pivottrace.txt in the work folder, first creating
		/// the file with a header line if it does not exist. It then installs a new
		/// VelnotroSeriesColorizerRBF on the task, so every FormatLine call made by the chart
		/// methods goes through that colorizer.
		/// </summary>
		static void DebugShout(Out.Editable.IGraphTask task) {
			string debug_path = task.workfolder + "pivottrace.txt";

			if (!File.Exists(debug_path)) {
				StreamWriter sw = File.CreateText(debug_path);
				sw.WriteLine("pivot progress file");
				sw.Close();
			}			
			
			StreamWriter debuggeur = File.AppendText(debug_path);
			debuggeur.WriteLine(task.tableCode);
			debuggeur.Close();

			task.SeriesColorizer = new VelnotroSeriesColorizerRBF();		
		}
		
		/// <summary>
		/// Entry point: logs and sets the colorizer via DebugShout, then builds. The tableCode
		/// values tested in the builders and in PutOneChartMeansQ equal these method names.
		/// </summary>
		static SpreadsheetGear.IWorksheet RBF_GRQNA(Out.Editable.IGraphTask task)	
		{
			DebugShout(task);
			return MeansChartQ(task, "Group means");

		}
		
		/// <summary>
		/// Uses the lower/mean/upper error-bar layout of BandsChart.
		/// </summary>
		static SpreadsheetGear.IWorksheet RBF_GRQNB(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return BandsChart(task,"Group means and standard deviation");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRQNC(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task,"Percent change to base");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRQND(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task,"Percent change to previous");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRQNE(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task,"Percent change to previous, with 10%");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRQNF(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task,"Coverage");
		}
			
		/// <summary>
		/// Uses RankChart, which draws one sorted bar chart per period and group.
		/// </summary>
		static SpreadsheetGear.IWorksheet RBF_GRQNG(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return RankChart(task,"Ranking");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRQLA(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task, "Group means");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRQLB(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return BandsChart(task,"Group means and standard deviation");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRQLC(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task,"Percent change to base");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRQLD(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task,"Percent change to previous");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRQLE(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task,"Percent change to previous, with 10%");
		}
			
		/// <summary>
		/// This code is one of the five that PutOneChartMeansQ draws as percentage columns on a
		/// 0–100 axis.
		/// </summary>
		static SpreadsheetGear.IWorksheet RBF_GRQLFA(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task,"Coverage");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRQLFB(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task,"Coverage");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRQLFC(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task,"Coverage");
		}
			
		/// <summary>
		/// Uses RadarChart, which draws one radar chart per group.
		/// </summary>
		static SpreadsheetGear.IWorksheet RBF_GRQLGA(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return RadarChart(task,"subcomponents");
		}
			
					static SpreadsheetGear.IWorksheet RBF_GRQLGB(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return RadarChart(task,"subcomponents");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYA(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task, "GRPAYA");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYB(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return BandsChart(task,"GRPAYB");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYC(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task,"GRPAYC");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYD(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task,"GRPAYD");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYE(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task,"GRPAYE");
		}
			
		/// <summary>
		/// Uses the per-period layout, one chart per observation; this code is also among those
		/// drawn as percentage columns.
		/// </summary>
		static SpreadsheetGear.IWorksheet RBF_GRPAYF(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
		    return MeansChartQPerPeriod(task,"GRPAYF");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYS(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
		    return MeansChartQ(task,"GRPAYS");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYDA(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task, "GRPAYDA");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYDA1(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task, "GRPAYDA1");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYDA2(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task, "GRPAYDA2");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYDA3(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task, "GRPAYDA3");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYDA4(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task, "GRPAYDA4");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYDA5(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task, "GRPAYDA5");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYDB(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return BandsChart(task, "GRPAYDB");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYDC(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task, "GRPAYDC");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYDD(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task,"GRPAYDD");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRPAYDE(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task, "GRPAYDE");
		}
			
		/// <summary>
		/// Same per-period layout and percentage-column styling as RBF_GRPAYF.
		/// </summary>
		static SpreadsheetGear.IWorksheet RBF_GRPAYDF(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
		    return MeansChartQPerPeriod(task,"GRPAYDF");
		}
			
		/// <summary>
		/// The cost tables reuse MeansChartQ with the same texts as the matching GRQN tables.
		/// </summary>
		static SpreadsheetGear.IWorksheet RBF_GRCOSTA(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task, "Group means");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRCOSTC(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task, "Percent change to base");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRCOSTD(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task, "Percent change to previous");
		}
			
		static SpreadsheetGear.IWorksheet RBF_GRCOSTE(Out.Editable.IGraphTask task)
		{
			DebugShout(task);
			return MeansChartQ(task, "Percent change to previous, with 10%");
		}
		
		
		/// <summary>
		/// Draws one chart per period instead of one per indicator. Row 0, column k+2 holds the
		/// decoded name of indicator k+1. Each period's block has a row per group, with the time
		/// and category labels in columns 0 and 1 and that period's value of each indicator in
		/// columns 2 onward.
		/// </summary>
		static SpreadsheetGear.IWorksheet MeansChartQPerPeriod(Out.Editable.IGraphTask task, string vlabel)
		{
			task.formatting.PortraitOrientation = false;

			SpreadsheetGear.IWorksheet shd;
			shd = task.sheet.Workbook.Worksheets.Add();
			shd.Name = task.sheet.Name + "_DATA";
			
			FrameManager mgr = new FrameManager();
			mgr.Formatting = task.formatting;

			DSContainer.Core.Container dataset = DSContainer.Core.ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);

			int startRow = 1;
			int indicators = GraphUtils.VarCountByMask(dataset, "y_{0}_1");
			int nGroups = GraphUtils.VarCountByMask(dataset, "y_1_{0}");
			int nPeriods = dataset.Count;
			
			// row x = 0, column 0: rownames
			// row 0, column x: indicator names
			for (int indicator = 0; indicator < indicators; indicator++) {
				string varname = "y_" + (indicator + 1).ToString() + "_1";
				string varlabel = dataset.GetVarLabel(varname);
				string[] tokens = varlabel.Split("_".ToCharArray());
				varlabel = task.Localizer.Decode(tokens[0]);
				shd.Cells[0, indicator + 1 + 1].Value = varlabel;
			}
			
			string tunit = string.Empty;
			// GetVarIndex returns a negative index when the time-unit variable is absent.
			if (dataset.GetVarIndex(TimeUnitVar)>=0) {
				tunit = dataset.GetVarLabel(TimeUnitVar);
				tunit=task.Localizer.Decode(tunit);
			}
			
			for (int period = 1; period <= nPeriods; period++) {
				// Reset for each block, so the first row of every block always shows its time
				// label.
				string prev_time_lbl = "";
				for (int catind = 1; catind <= nGroups; catind++) {
					string ind = (catind).ToString();
					string prevvarname="y_1_" + ind;
					string time_lbl = dataset.GetVarLabel(prevvarname).Split("_".ToCharArray())[1];
					string cat_lbl = dataset.GetVarLabel(prevvarname).Split("_".ToCharArray())[2];
					// Repeated time labels are blanked. For example, rows labelled x_Q1_A, x_Q1_B
					// and x_Q2_A give column 0 values Q1, empty and Q2, so the two-column category
					// axis shows each time label once over its run.
					if (time_lbl == prev_time_lbl) {
						prev_time_lbl = time_lbl;
						time_lbl = "";
					} else {
						prev_time_lbl = time_lbl;
					}
					
					shd.Cells[catind + startRow - 1, 0].Value = time_lbl;
					shd.Cells[catind + startRow - 1, 1].Value = cat_lbl;

					string per = catind.ToString(GraphCulture);
					
					for (int indicator = 0; indicator < indicators; indicator++) {
						string ind2 = (indicator + 1).ToString(GraphCulture);
						string varname = "y_" + ind2 + "_" + per;
						double vmiss = Convert.ToDouble(VariableTypeHelper.VarTypeMissingValues[dataset.GetVarType(varname)]);
						// Only this period's observation is read; period is 1-based, hence period
						// - 1.
						string rawvalue = dataset[varname, period - 1].ToString();
						double val;
						bool ok = Double.TryParse(rawvalue, out val);
						if (ok && val < vmiss) {
							shd.Cells[catind + startRow - 1, indicator + 1 + 1].Value = val;
						}
					}
				}
				// The title is the period's decoded over_lbl. With a single period, the "#NOTEXT#"
				// marker makes PutOneChartMeansQ drop the title, and the chart takes the full
				// frame.
				string fvar = task.Localizer.Decode(dataset.GetValueAsString("over_lbl", period - 1));
				if (nPeriods == 1) {
					fvar = "#NOTEXT#";
				}
				
				// percentBands restyling is switched on only for these two table codes.
				bool bandsperc = task.tableCode == "RBF_GRQNE" || task.tableCode == "RBF_GRPAYE";
				
				// indicators is passed as nGroups and nGroups as nPeriods, so the chart gets one
				// series per indicator column over this block's group rows.
				PutOneChartMeansQ(task, shd, (nPeriods==1)?mgr.FullFrame:mgr.GraphFrameN(period, 2), startRow, indicators, nGroups, fvar, tunit, bandsperc);
				startRow += nGroups;
			}
			
			return shd;
		}
		

		
		/// <summary>
		/// Draws one chart per indicator. Row 0 holds each period's over_lbl from column 2 on. Each
		/// indicator's block has a row per group, with the time and category labels in columns 0
		/// and 1 and the value for period p in column p+2. A dataset with a single indicator gets
		/// the full frame.
		/// </summary>
		static SpreadsheetGear.IWorksheet MeansChartQ(Out.Editable.IGraphTask task, string vlabel)
		{
			task.formatting.PortraitOrientation = false;

			SpreadsheetGear.IWorksheet shd;
			shd = task.sheet.Workbook.Worksheets.Add();
			shd.Name = task.sheet.Name + "_DATA";
			
			FrameManager mgr = new FrameManager();
			mgr.Formatting = task.formatting;

			DSContainer.Core.Container dataset = DSContainer.Core.ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);

			int startRow = 1;
			int indicators = GraphUtils.VarCountByMask(dataset, "y_{0}_1");
			int nGroups = GraphUtils.VarCountByMask(dataset, "y_1_{0}");
			int nPeriods = dataset.Count;
			
			// Despite its name, this loop variable runs over periods and writes each observation's
			// over_lbl as a column header.
			for (int indicator = 0; indicator < nPeriods; indicator++) {
				shd.Cells[0, indicator + 1 + 1].Value = dataset["over_lbl", indicator];
			}
			
			string tunit = string.Empty;
			if (dataset.GetVarIndex(TimeUnitVar)>=0) {
				tunit = dataset.GetVarLabel(TimeUnitVar);
				tunit=task.Localizer.Decode(tunit);
			}
			
			for (int indicator = 1; indicator <= indicators; indicator++) {
				string prev_time_lbl = "";
				for (int catind = 1; catind <= nGroups; catind++) {
					string ind = (catind).ToString();
					string prevvarname="y_1_" + ind;
					string time_lbl = dataset.GetVarLabel(prevvarname).Split("_".ToCharArray())[1];
					string cat_lbl = dataset.GetVarLabel(prevvarname).Split("_".ToCharArray())[2];
					if (time_lbl == prev_time_lbl) {
						prev_time_lbl = time_lbl;
						time_lbl = "";
					} else {
						prev_time_lbl = time_lbl;
					}
					
					shd.Cells[catind + startRow - 1, 0].Value = time_lbl;
					shd.Cells[catind + startRow - 1, 1].Value = cat_lbl;

					string per = catind.ToString(GraphCulture);
					string ind2 = indicator.ToString(GraphCulture);

					string varname = "y_" + ind2 + "_" + per;
					double vmiss = Convert.ToDouble(VariableTypeHelper.VarTypeMissingValues[dataset.GetVarType(varname)]);
					// Unlike the per-period builder, each row here gets every period, one column
					// each.
					for (int period = 0; period < dataset.Count; period++) {
						string rawvalue = dataset[varname, period].ToString();
						double val;
						bool ok = Double.TryParse(rawvalue, out val);
						if (ok && val < vmiss) {
							shd.Cells[catind + startRow - 1, period + 1 + 1].Value = val;
						}	
					}
				}

				string varindname = "y_" + indicator.ToString() + "_1";
				string indLabel = dataset.GetVarLabel(varindname);
				string[] tokens = indLabel.Split("_".ToCharArray());
				// The chart title is token 0 of the y_<indicator>_1 label, decoded.
				indLabel = task.Localizer.Decode(tokens[0]);
				
				bool bandsperc = task.tableCode == "RBF_GRQNE" || task.tableCode == "RBF_GRPAYE";
				
				// nPeriods is passed as nGroups and nGroups as nPeriods, so the chart gets one
				// series per period column, each running down this block's group rows.
				PutOneChartMeansQ(task, shd, (indicators==1)?mgr.FullFrame:mgr.GraphFrameN(indicator, 2), startRow, nPeriods, nGroups, indLabel, tunit, bandsperc);
				startRow += nGroups;
			}
			
			return shd;
		}

		/// <summary>
		/// Adds nGroups series; series i reads column i+1 over rows startRow to startRow+nPeriods-1
		/// and is named from row 0 through GetString. Category labels come from rows 1 to nPeriods,
		/// which is valid because every block repeats the first block's labels.
		/// </summary>
		static SpreadsheetGear.Charts.IChart PutOneChartMeansQ(Out.Editable.IGraphTask task, SpreadsheetGear.IWorksheet shd, System.Drawing.Rectangle r, int startRow, int nGroups, int nPeriods, string indName, string timeTitle, bool percentBands)
		{
			string tab = task.tableCode;
			// These five codes are drawn as clustered columns without the colorizer and get a
			// 0–100 value axis titled "%".
			bool lfpr = (tab == "RBF_GRQLFA" || tab == "RBF_GRQLFB" || tab == "RBF_GRQLFC" || tab == "RBF_GRPAYF" || tab == "RBF_GRPAYDF");
			
			SpreadsheetGear.IWorksheet sheet = task.sheet;
			
			SpreadsheetGear.Shapes.IShape shape = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height);
			SpreadsheetGear.Charts.IChart ch = shape.Chart;
			if (lfpr) {
				ch.ChartType = SpreadsheetGear.Charts.ChartType.ColumnClustered;
			} else {
				ch.ChartType = SpreadsheetGear.Charts.ChartType.LineMarkers;
			}
			
			for (int i=1; i <= nGroups; i++) {
				SpreadsheetGear.Charts.ISeries s1 = ch.SeriesCollection.Add();
				// The two-column range, columns 0 and 1, gives two-level category labels: time
				// above category.
				s1.XValues = shd.Cells[1, 0, nPeriods, 1];
				s1.Values = shd.Cells[startRow, i+1, startRow+nPeriods-1, i+1];
				s1.Format.Line.Visible = true;
				// Colorizer styling applies to line charts only.
				if (!lfpr) {
					task.SeriesColorizer.FormatLine(s1.Format.Line, i);
					s1.Format.Line.Weight = s1.Format.Line.Weight;
					// A lone series is forced solid, whatever dash the colorizer chose.
					if (nGroups == 1) {
						s1.Format.Line.DashStyle = LineDashStyle.Solid;
					}
				}
				s1.MarkerStyle = SpreadsheetGear.Charts.MarkerStyle.None;
				s1.Name = GetString(shd.Cells[0, i+1].Value.ToString());
			}
			
			// The last and second-to-last series are redrawn thin, solid and in one fixed colour.
			// For example, with five series, the fourth and fifth columns get this style.
			if (percentBands) {
				int percline = ch.SeriesCollection.Count;
				SpreadsheetGear.Charts.ISeries s2 = ch.SeriesCollection[percline-1];
				if (s2 != null) {
					s2.Format.Line.Weight = 1;
					s2.Format.Line.ForeColor.RGB = Color.FromArgb(0x00, 0x10, 0xC0);
					s2.Format.Line.DashStyle = LineDashStyle.Solid;
				}
				
				SpreadsheetGear.Charts.ISeries s1 = ch.SeriesCollection[percline-2];
				if (s1 != null) {
					s1.Format.Line.Weight = 1;
					s1.Format.Line.ForeColor.RGB = Color.FromArgb(0x00, 0x10, 0xC0);
					s1.Format.Line.DashStyle = LineDashStyle.Solid;
				}
				
			}
			
			// The legend is shown only when there is more than one series to tell apart.
			if (nGroups > 1) {
				ch.HasLegend = true;
				ch.Legend.Position = LegendPosition.Bottom;
				ch.Legend.Font.Size = LegendFont * Sizemulti;
			} else {
			    ch.HasLegend = false;
			    
			}
			ch.Axes[AxisType.Category].TickLabels.Font.Size = AxisFont * Sizemulti;
			ch.Axes[AxisType.Value].TickLabels.Font.Size = AxisFont * Sizemulti;
			ch.Axes[AxisType.Value].MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
			// Unlinking makes the tick labels use the format set below rather than the source
			// cells' format.
			ch.Axes[AxisType.Value].TickLabels.NumberFormatLinked = false;
			// The axis maximum picks the format: above 100, whole numbers with thousands
			// separators; otherwise two decimals. For lfpr charts this is read before the block
			// below fixes the maximum at 100.
			if (ch.Axes[AxisType.Value].MaximumScale > 100) {
				ch.Axes[AxisType.Value].TickLabels.NumberFormat = "#,##0";
			} else {
				ch.Axes[AxisType.Value].TickLabels.NumberFormat = "#,##0.00";
			}
			
			if (!string.IsNullOrEmpty(timeTitle)) {
				ch.Axes[AxisType.Category].HasTitle = true;
				ch.Axes[AxisType.Category].AxisTitle.Text = timeTitle;
			}
			
			// The "#NOTEXT#" marker from MeansChartQPerPeriod turns the title off.
			if (indName != "#NOTEXT#") {
				ch.HasTitle = true;
				ch.ChartTitle.Text = indName;
				ch.ChartTitle.Font.Size = TitleFont * Sizemulti;
			} else {
				ch.HasTitle = false;
			}
			
			if (lfpr) {
				ch.Axes[AxisType.Value].MaximumScale = 100;
				ch.Axes[AxisType.Value].MajorUnit = 20;
				ch.Axes[AxisType.Value].HasTitle = true;
				ch.Axes[AxisType.Value].AxisTitle.Text = "%";
			}
			
			// Sets the shape's position and size from r again after all formatting is done.
			ApplyRectangle(shape, r);
			
			return ch;
		}
		
		/// <summary>
		/// True for the same five table codes that PutOneChartMeansQ tests inline for lfpr.
		/// </summary>
		static bool isGraphQLF(string tableid)
		{
			return (tableid == "RBF_GRQLFA" 
			        || tableid == "RBF_GRQLFB" 
			        || tableid == "RBF_GRQLFC" 
			        || tableid == "RBF_GRPAYF" 
			        || tableid == "RBF_GRPAYDF");
		}
		
		static void ApplyRectangle(SpreadsheetGear.Shapes.IShape shape, System.Drawing.Rectangle r)
		{
			shape.Left = r.Left;
			shape.Top = r.Top;
			shape.Width = r.Width;
			shape.Height = r.Height;			
		}

		/// <summary>
		/// Draws one radar chart per group. Row 0 holds over_lbl from column 2 on. Each group's
		/// block has a row per indicator, with the decoded indicator name in column 0 and period
		/// p's value in column p+2. The title is token 1 and token 2 of the group's y_1 label,
		/// joined by "-".
		/// </summary>
		static SpreadsheetGear.IWorksheet RadarChart(Out.Editable.IGraphTask task, string vlabel)
		{
			task.formatting.PortraitOrientation = false;

			SpreadsheetGear.IWorksheet shd;
			shd = task.sheet.Workbook.Worksheets.Add();
			shd.Name = task.sheet.Name + "_DATA";
			
			FrameManager mgr = new FrameManager();
			mgr.Formatting = task.formatting;

			DSContainer.Core.Container dataset = DSContainer.Core.ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);

			int startRow = 1;
			int indicators = GraphUtils.VarCountByMask(dataset, "y_{0}_1");
			int nGroups = GraphUtils.VarCountByMask(dataset, "y_1_{0}");
			int nPeriods = dataset.Count;
			
			for (int period = 0; period < nPeriods; period++) {
				shd.Cells[0, period + 1 + 1].Value = dataset["over_lbl", period];
			}
			
			for (int catind = 1; catind <= nGroups; catind++) {
				string prev = string.Format("y_1_{0}", catind.ToString());
				string pname = dataset.GetVarLabel(prev).Split("_".ToCharArray())[1];
				string vname = dataset.GetVarLabel(prev).Split("_".ToCharArray())[2];
				
				for (int indicator = 1; indicator <= indicators; indicator++) {
					string varname = string.Format("y_{0}_1", indicator.ToString());
					string varlabel = dataset.GetVarLabel(varname);
					string[] tokens = varlabel.Split("_".ToCharArray());
					varlabel = task.Localizer.Decode(tokens[0]);
					
					// Rows within a block are indexed by indicator, so blocks are indicators rows
					// tall.
					int thisrow = startRow + indicator - 1;
					shd.Cells[thisrow, 0].Value = varlabel;

					string per = catind.ToString(GraphCulture);
					string ind = indicator.ToString(GraphCulture);

					string datavname = "y_" + ind + "_" + per;
					double vmiss = Convert.ToDouble(VariableTypeHelper.VarTypeMissingValues[dataset.GetVarType(datavname)]);
					for (int period = 0; period < dataset.Count; period++) {
						string rawvalue = dataset[datavname, period].ToString();
						double val;
						bool ok = Double.TryParse(rawvalue, out val);
						if (ok && val < vmiss) {
							shd.Cells[thisrow, period + 2].Value = val;
						}	
					}
				}
				string prname = pname + "-" + vname;
				// nPeriods is passed into the nGroups parameter, so each period becomes one radar
				// series.
				PutOneRadarChart(task, shd, mgr.GraphFrameN(catind, 2), startRow, indicators, nPeriods, prname);
				startRow += indicators;				
			}
			
			return shd;
		}

		
		/// <summary>
		/// Draws nGroups series, series i from column i+1. Axis labels come from rows 1 to
		/// nIndicators, columns 0 and 1, of the first block, whose indicator names every block
		/// repeats.
		/// </summary>
		static SpreadsheetGear.Charts.IChart PutOneRadarChart(Out.Editable.IGraphTask task, SpreadsheetGear.IWorksheet shd, System.Drawing.Rectangle r, int startRow, int nIndicators, int nGroups, string periodName)
		{
			double fscale = 0.5;
			SpreadsheetGear.IWorksheet sheet = task.sheet;
			
			SpreadsheetGear.Shapes.IShape shape = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height);
			SpreadsheetGear.Charts.IChart ch = shape.Chart;

			ch.ChartType = SpreadsheetGear.Charts.ChartType.Radar;
			for (int i = 1; i <= nGroups; i++) {
				SpreadsheetGear.Charts.ISeries s1 = ch.SeriesCollection.Add();
				s1.XValues = shd.Cells[1, 0, nIndicators, 1];
				s1.Values = shd.Cells[startRow, i+1, startRow+nIndicators-1, i+1];
				s1.Format.Line.Visible = true;
				task.SeriesColorizer.FormatLine(s1.Format.Line, i);
				if (nGroups == 1) {
					s1.Format.Line.DashStyle = LineDashStyle.Solid;
				}
				s1.MarkerStyle = SpreadsheetGear.Charts.MarkerStyle.None;
				s1.Name = GetString(shd.Cells[0, i+1].Value.ToString());
			}
			
			if (nGroups > 1) {
				ch.HasLegend = true;
				ch.Legend.Position = LegendPosition.Bottom;			
			} else {
				ch.HasLegend = false;
			}
			ch.Axes[AxisType.Value].HasMajorGridlines = true;
			// Every radar chart uses a fixed 0–100 scale in steps of 20, so charts for different
			// groups share one scale.
			ch.Axes[AxisType.Value].MinimumScale = 0;
			ch.Axes[AxisType.Value].MaximumScale = 100;
			ch.Axes[AxisType.Value].MajorUnit = 20;
			SpreadsheetGear.Color gridcol = SpreadsheetGear.Colors.Gray;
			ch.ChartArea.Format.Line.ForeColor.RGB = gridcol;			
			ch.Axes[AxisType.Value].Format.Line.ForeColor.RGB = gridcol;
			ch.Axes[AxisType.Value].MajorGridlines.Format.Line.ForeColor.RGB = gridcol;
			// The gridline weight is halved, and the font sizes below are multiplied by fscale,
			// 0.5, relative to their current values.
			ch.Axes[AxisType.Value].MajorGridlines.Format.Line.Weight /= 2;
			ch.Axes[AxisType.Value].MajorGridlines.Format.Line.DashStyle = LineDashStyle.RoundDot; 
			ch.Axes[AxisType.Value].TickLabels.Font.Size *= fscale;
			ch.Axes[AxisType.Value].TickLabels.Font.Color = Colors.Gray;
			ch.ChartGroups[0].RadarAxisLabels.Font.Size *= fscale;
			ch.HasTitle = true;
			ch.ChartTitle.Text = periodName;
			
			return ch;
		}
		
		
		/// <summary>
		/// Returns each i from 1 to limit-1 for which the mask formats to an existing variable, so
		/// gaps are kept as gaps. For example, if y_1_1, y_2_1 and y_4_1 exist, the result is [1,
		/// 2, 4].
		/// </summary>
		static List<int> VarMaskProxies(DSContainer.Core.Container dataset, string mask, int limit)
		{
			List<int> ans = new List<int>();
			for (int i = 1; i < limit; i++) {
				string varname = string.Format(mask, i);
				if (dataset.DoesVarExist(varname)) {
					ans.Add(i);
				}
			}
			return ans;
		}
			
		/// <summary>
		/// Draws one bar chart per period and group. For each pair it collects every indicator's
		/// value and decoded label, sorts them with EntriesHolder, and writes them as a label and
		/// value block in columns 0 and 1.
		/// </summary>
		static SpreadsheetGear.IWorksheet RankChart(Out.Editable.IGraphTask task, string vlabel)
		{
			task.formatting.PortraitOrientation = false;

			SpreadsheetGear.IWorksheet shd;
			shd = task.sheet.Workbook.Worksheets.Add();
			shd.Name = task.sheet.Name + "_DATA";
			
			FrameManager mgr = new FrameManager();
			mgr.Formatting = task.formatting;

			DSContainer.Core.Container dataset = DSContainer.Core.ContainerFacade.Load(task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage);

			int nGroups = GraphUtils.VarCountByMask(dataset, "y_1_{0}");
			int nPeriods= dataset.Count;
			System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
			
			int chcounter=1;
			int startRow = 0;
			for (int period = 1; period <= nPeriods; period++) {
				// The decoded over_lbl of the period starts each of its charts' titles.
				string fvar = task.Localizer.Decode(dataset["over_lbl", period - 1] as string);

				for (int catind=1; catind <= nGroups; catind++) {
					string prev = string.Format("y_1_{0}", catind.ToString());
					string pname = dataset.GetVarLabel(prev).Split("_".ToCharArray())[1];
					string vname = dataset.GetVarLabel(prev).Split("_".ToCharArray())[2];
					string prname = vname + "/" + pname;
					
					EntriesHolder entries = new EntriesHolder();
					// Indicator numbers come from the variables that actually exist, up to 999, so
					// gaps in the numbering are skipped rather than counted.
					List<int> indmasks = VarMaskProxies(dataset, "y_{0}_1", 1000);
					int ninds = indmasks.Count;
					for (int i = 0; i < indmasks.Count; i++) {
						int indmask = indmasks[i];
						string varname = string.Format("y_{0}_{1}", indmask.ToString(inv), catind.ToString(inv));
						// The value is read at the period's observation, period - 1, for indicator
						// indmask and group catind.
						double val = dataset.GetValueAsNumeric(varname, period -1);
						string lbl = dataset.GetVarLabel(varname);
						string[] items = lbl.Split("_".ToCharArray());
						lbl = task.Localizer.Decode(items[0]);
						Entry ent = new Entry(val, lbl);
						entries.Add(ent);
					}
					entries.Sort();
					
					// Entries are written in reverse sort order, last entry first, starting at row
					// startRow+1. Values are written as numbers; a missing value leaves its cell
					// empty, so its bar has no length.
					for (int i=1; i <= ninds; i++) {
						int writerow = startRow + i;
						Entry ei = entries[entries.Count-i];
						shd.Cells[writerow, 0].Value = ei.Label;
						// Only values below DOUBLE_DOT_MISSING are written; missing values leave
						// an empty cell.
						if ((double)ei.Value < VariableTypeHelper.DOUBLE_DOT_MISSING) {
							shd.Cells[writerow, 1].Value = ei.Value;
						}
					}

					// chcounter numbers charts across all periods and groups, period first. For
					// example, with 3 groups, period 2, group 1 takes frame 4.
					System.Drawing.Rectangle frame = mgr.GraphFrameN(chcounter, 2);
					SpreadsheetGear.Charts.IChart ch = PutOneChartRank(task, shd, frame, startRow + 1, ninds, string.Empty);
					// The block occupied rows startRow+1 to startRow+ninds, so advancing by ninds
					// makes the next block start right after. For example, with ninds 4, rows 1–4
					// are followed by rows 5–8.
					startRow += ninds;
					if (ch != null) {
						ch.HasTitle = true;
						ch.ChartTitle.Text = string.Format("{0} {1}", fvar, prname);
					}
					
					chcounter++;
				}
			}
			
			return shd;
		}

		/// <summary>
		/// Adds a single clustered-bar series with labels from column 0 and values from column 1,
		/// over rows startRow to startRow+nIndicators-1; there is no legend because there is only
		/// one series.
		/// </summary>
		static SpreadsheetGear.Charts.IChart PutOneChartRank(Out.Editable.IGraphTask task, SpreadsheetGear.IWorksheet shd, System.Drawing.Rectangle r, int startRow, int nIndicators, string vlabel)
		{
			SpreadsheetGear.IWorksheet sheet = task.sheet;
			
			SpreadsheetGear.Shapes.IShape shape = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height);
			SpreadsheetGear.Charts.IChart ch = shape.Chart;

			ch.ChartType = SpreadsheetGear.Charts.ChartType.BarClustered;
			
			SpreadsheetGear.Charts.ISeries s1 = ch.SeriesCollection.Add();
			s1.XValues = shd.Cells[startRow, 0, startRow + nIndicators - 1, 0];
			s1.Values = shd.Cells[startRow, 1, startRow + nIndicators - 1, 1];
			
			ch.Axes[AxisType.Value].MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;

			ch.HasLegend = false;
			
			return ch;
		}
	}
}
