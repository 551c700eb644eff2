/*
 * Builds SpreadsheetGear charts for finhealth tables from the table's .dta file in the task's work
 * folder. Each graph method loads that file into a Container and adds a worksheet named after the
 * output sheet with a _DATA suffix. It copies the needed variables into that sheet from row 1
 * down, then adds a chart to task.sheet whose series read from those cell ranges. The data sheet
 * is what each method returns. The concentration graphs share ConcentrationGraph and
 * PutOneGraphConcentration, while g182 and g16 build their charts inline.
 */
using System.Drawing;
using System.Text;
using SpreadsheetGear;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Shapes;
using Out.Editable;
using DSContainer.Core;
using DSContainer.Core.Interfaces;
using System.Globalization;
using VelnoTro.Local;

using VelnoTro;
using VelnoTro.Lib;

namespace VelnoTro.Modules.Finhealth
{
    internal class Grapher
    {
		#region GraphProcedures
		private const string ModuleTag = "finhealth";

		private static string GetString(string entry) { return TEXT.GetString(entry, ModuleTag); }
		private static string GetGrapherInfo() { return "v1.0"; }

		/// <summary>
		/// The invariant culture keeps i.ToString in ConcentrationGraph to plain digits, so the
		/// variable names built there read s1, s2 and so on on any machine culture.
		/// </summary>
		private static CultureInfo GraphCulture { get { return CultureInfo.InvariantCulture;} }

		private static SpreadsheetGear.Color[] GraphPalette { get { return PaletteManager.GetPalette ( "s2color" ); } }

		/// <summary>
		/// Record i goes to row row+i. Callers pass row 1, so row 0 stays free for the header.
		/// </summary>
		private static void EmitDataVector ( IWorksheet sheet, int row, int col, IContainer container, string varname) 
		{
			int count = container.Count;
			for ( int i =0; i < count; i++) 
			{
				sheet.Cells [row + i, col].Value = container [varname, i];
			}
		}

		/// <summary>
		/// Same copy with the order flipped: record i lands at row+count-i-1. With row 1 and three
		/// records, record 0 goes to row 3 and record 2 to row 1.
		/// </summary>
		private static void EmitDataVectorReverse ( IWorksheet sheet, int row, int col, IContainer container, string varname) 
		{
			int count = container.Count;
			for ( int i =0; i < count; i++) 
			{
				sheet.Cells [row + count-i-1, col].Value = container [varname, i];
			}
		}

		/// <summary>
		/// Palette entry 0 is never returned, because indices wrap over entries 1 to Length-1. With
		/// a five-colour palette, index 0 gives entry 1, index 3 gives entry 4, and index 4 wraps
		/// to 0 and gives entry 1 again.
		/// </summary>
		private static SpreadsheetGear.Color GetFillColor (int index)
		{
			SpreadsheetGear.Color[] palette = GraphPalette;
			while (index >= palette.Length - 1)
				index -= palette.Length - 1;
			return palette [index + 1];
		}

		/// <summary>
		/// Column 0 of the data sheet stays empty and column 1 holds p under the equality header.
		/// Columns 2 onward hold s1, s2 and so on under their decoded labels. The chart goes onto
		/// task.sheet and the data sheet is returned.
		/// </summary>
		private static IWorksheet ConcentrationGraph ( IGraphTask task, string vlabel) 
		{
			task.formatting.PortraitOrientation = false;

			IWorksheet sheet = task.sheet.Workbook.Worksheets.Add();
			sheet.Name = task.sheet.Name + "_DATA";

			FrameManager pageFrame = new FrameManager ();
			pageFrame.Formatting = task.formatting;

			Container container;
			string gdatafile = task.workfolder + task.tableCode + ".dta";
			container = ContainerFacade.Load (gdatafile, GraphConsts.CodePage);

			// Copy percentiles and required indicators
			int col =1;
			EmitDataVector (sheet, 1, col, container, "p");
			sheet.Cells[0, col].Value = GetString ( "ZZZEQUALITY");
			col++;

			int vcol = col;
			string s;
			string hs;
			string lbl;
			// The count VarCountByMask returns for the s{0} mask sets how many curve columns are
			// read, starting at s1. Each label is decoded through the task's Localizer before it
			// becomes a header.
			int nYears = GraphUtils.VarCountByMask ( container, "s{0}");
			for ( int i = 1; i<= nYears; i++) 
			{
				hs = i.ToString ( GraphCulture);
				s = string.Format ("s{0}", hs);
				lbl = container.GetVarLabel (s);
				lbl = task.Localizer.Decode ( lbl);
				sheet.Cells [0, col].Value = lbl;
				EmitDataVector (sheet, 1 , col, container, s);
				col++;
			}

			// vcol is 2 here, the first curve column, and becomes the column argument.
			PutOneGraphConcentration ( task, sheet, pageFrame.FullFrame, vcol, nYears, vlabel);

			return sheet;
		}

		/// <summary>
		/// Makes a chart of several variables from the source sheet
		/// </summary>
		/// <remarks>
		/// <para>The chart is always put to task.sheet, while shd can be any other sheet with the
		/// same number of rows, representing the data in vertical vectors. Cells [0,i] of
		/// the source sheet should contain the names of the data vectors.</para>
		/// </remarks>
		/// <param name="task">The graph task describing the graphic output</param>
		/// <param name="shd">The source sheet to take the data from</param>
		/// <param name="r">The target rectangle in the output sheet</param>
		/// <param name="column">The first column of the vectors</param>
		/// <param name="nYears">The number of vectors in the sheet</param>
		/// <param name="vlabel">The text entry used as the title of the value axis</param>
		/// <returns>The chart object generated in the process</returns>
		private static IChart PutOneGraphConcentration ( IGraphTask task, IWorksheet shd, Rectangle r, int column, int nYears, string vlabel)
		{
			// Rows 1 to 101 are fixed for every series, whatever the container's record count.
			// Column 1 (p) is the X range for all of them.
			IWorksheet sheet = task.sheet;

			IShape shape;
			shape = sheet.Shapes.AddChart ( r.Left, r.Top, r.Width, r.Height);

			IChart chart = shape.Chart;

			// First series: equality
			chart.ChartType = ChartType.XYScatterLines;
			ISeries series;

			series = chart.SeriesCollection.Add ();
			// Using p as both X and Y draws the diagonal reference line, named after the header in
			// cell [0,1].
			series.XValues = shd.Cells[1, 1, 101, 1];
			series.Values = shd.Cells[1, 1, 101, 1];
			series.Format.Line.Visible = true;
			series.MarkerStyle = MarkerStyle.None;
			series.Name = shd.Cells[0, 1].Value.ToString ();
			task.SeriesColorizer.FormatLine (series.Format.Line, 0);

			for (int i = 1; i <= nYears; i++) 
			{
				series = chart.SeriesCollection.Add ();
				series.XValues = shd.Cells[1, 1, 101, 1];
				series.Values = shd.Cells[1, column + i - 1, 101, column + i -1];
				series.Format.Line.Visible = true;
				// Colour index i+1 leaves index 1 unused, since 0 goes to the diagonal and the
				// first curve gets 2.
				task.SeriesColorizer.FormatLine (series.Format.Line, i + 1);
				series.MarkerStyle = MarkerStyle.None;
				series.Name = GetString  (shd.Cells[0, column + i -1].Value.ToString ());
			}

			chart.HasLegend = true;
			chart.Legend.Position = LegendPosition.Bottom;

			// Y axis: maximum always at 1
			IAxis axis = chart.Axes[AxisType.Value];
			axis.MajorGridlines.Format.Line.Visible = true;
			axis.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
			axis.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
			axis.HasTitle = true;
			axis.AxisTitle.Text = GetString ( vlabel);
			axis.AxisTitle.Font.Size = 6;
			axis.TickLabels.Font.Size = 6;
			// Only the maximum is fixed on each axis; the minimum is left to the chart's automatic
			// scaling.
			axis.MaximumScale = 1.0;
			axis.TickLabels.NumberFormat = "0.00";

			IAxis xaxis = chart.Axes[AxisType.Category];
			xaxis.HasTitle = true;
			xaxis.AxisTitle.Text = GetString ( "ZZZCUMUL_PROP");
			xaxis.AxisTitle.Font.Size = 6;
			xaxis.TickLabels.Font.Size = 6;
			xaxis.MaximumScale = 1.0;
			xaxis.TickLabels.NumberFormat = "0.00";

			GraphLayoutUtils.MakeSquare (shape);
			return chart;
		}
		#endregion
		#region Graphs

		/// <summary>
		/// FINHEALTH_g182
		///
		/// Total and non-food health expenditure
		/// </summary>
		private static IWorksheet FINHEALTH_g182 (IGraphTask task)
		{
			string gdatafile = task.workfolder + task.tableCode + ".dta";
			Container container = ContainerFacade.Load (gdatafile, GraphConsts.CodePage);
			int count = container.Count;

			task.formatting.PortraitOrientation = false;

			FrameManager pageFrame = new FrameManager ();
			pageFrame.Formatting = task.formatting;

			// Copy data to a temporary location
			IWorksheet sheet = task.sheet.Workbook.Worksheets.Add();
			sheet.Name = task.sheet.Name + "_DATA";

			for (int i = 1; i <= count; i++)
			{
				sheet.Cells[i, 0].Value = container.GetValueAsNumeric ( "p", i-1);
				sheet.Cells[i, 1].Value = container.GetValueAsNumeric ( "totexp", i-1);
				if ( container.VarCount > 2)
					sheet.Cells[i, 2].Value = container.GetValueAsNumeric ( "nfexp", i-1);
			}

			// Install the graph in top level
			Rectangle r = pageFrame.FullFrame;
			IShape graph = task.sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height);
			IChart chart = graph.Chart;
			chart.ChartType = ChartType.StackedArea;
			chart.HasTitle = false;
			chart.HasLegend = false;

			chart.Axes [AxisType.Value].HasTitle = true;
			chart.Axes [AxisType.Value].AxisTitle.Text = GetString ( "ZZZHEALTHPAY");
			chart.Axes [AxisType.Value].AxisTitle.Font.Size = 6;
			chart.HasAxis[AxisType.Category] = true;

			IAxis axis;
			axis = chart.Axes[AxisType.Category];
			axis.TickLabels.NumberFormat = "0.0";
			axis.TickLabels.Orientation = 0;
			axis.MaximumScale = 1.0;
			axis.HasTitle = true;
			axis.AxisTitle.Text = GetString  ( "ZZZCUMUPROP");
			axis.AxisTitle.Font.Size = 6;

			ISeries series = chart.SeriesCollection.Add();
			series.Values = sheet.Cells[1, 1, count, 1];
			series.XValues = sheet.Cells[1, 0, count, 0];
			series.Format.Fill.ForeColor.RGB = PaletteManager.StataBlue;
			series.MarkerStyle = MarkerStyle.None;
			series.Name = GetString ( "ZZZLEGEND_TOTEXP");

			if (container.VarCount > 2) {
				series = chart.SeriesCollection.Add ();
				series.Values = sheet.Cells [1, 2, count, 2];
				series.XValues = sheet.Cells [1, 0, count, 0];
				series.Format.Fill.ForeColor.RGB = PaletteManager.StataRed;
				series.Name = GetString ( "ZZZLEGEND_NFEXP");

				chart.HasLegend = true;
				chart.Legend.Position = LegendPosition.Bottom;
			}

			return sheet;
		}

		/// <summary>
		/// FINHEALTH_g16
		///
		/// Variation of health expenditure by group
		/// </summary>
		private static IWorksheet FINHEALTH_g16 (IGraphTask task)
		{
			string gdatafile = task.workfolder + task.tableCode + ".dta";
			Container container = ContainerFacade.Load (gdatafile, GraphConsts.CodePage);
			int count = container.Count;

			task.formatting.PortraitOrientation = false;

			FrameManager pageFrame = new FrameManager ();
			pageFrame.Formatting = task.formatting;

			// Copy data to a temporary location
			IWorksheet sheet = task.sheet.Workbook.Worksheets.Add();
			sheet.Name = task.sheet.Name + "_DATA";

			for (int i = 1; i <= count; i++)
			{
				string lbl = container.GetValueAsString ("over_lbl", i-1);
				sheet.Cells [i, 0].Value = task.Localizer.Decode ( lbl);
				sheet.Cells[i, 1].Value = container.GetValueAsNumeric ( "val1", i-1);
			}

			// Install the graph in top level
			Rectangle r = pageFrame.FullFrame;
			IShape graph = task.sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height);
			IChart chart = graph.Chart;
			chart.ChartType = ChartType.Bar;
			chart.HasTitle = false;
			chart.HasLegend = false;

			chart.Axes [AxisType.Value].HasTitle = true;
			chart.Axes [AxisType.Value].AxisTitle.Text = GetString ( "ZZZHEALTHPAY");
			chart.Axes [AxisType.Value].AxisTitle.Font.Size = 6;

			ISeries series = chart.SeriesCollection.Add();
			series.Values = sheet.Cells[1, 1, count, 1];
			series.XValues = sheet.Cells[1, 0, count, 0];
			series.Format.Fill.ForeColor.RGB = PaletteManager.StataBlue;

			chart.HasAxis[AxisType.Category] = true;
			IAxis axis;
			axis = chart.Axes[AxisType.Category];
			axis.HasTitle = true;
			axis.AxisTitle.Text = GetString (container.GetVarLabel ( "over"));
			axis.AxisTitle.Font.Size = 6;

			return sheet;
		}

		/// <summary>
		/// FINHEALTH_g161
		///
		/// Concentration curves of payments
		/// </summary>
		private static IWorksheet FINHEALTH_g161 (IGraphTask task)
		{
			// g161 and g162 run the same code, so their charts differ only through the data file
			// that task.tableCode selects.
			return ConcentrationGraph ( task, "ZZZCUMUL_PAY");
		}


		/// <summary>
		/// FINHEALTH_g162
		///
		/// Concentration curves of payments
		/// </summary>
		private static IWorksheet FINHEALTH_g162 (IGraphTask task)
		{
			return ConcentrationGraph ( task, "ZZZCUMUL_PAY");
		}
		#endregion
	}
    
}
