/*
 * Builds the health module's charts in a SpreadsheetGear workbook. Each entry point loads a .dta
 * table from the task's work folder and copies its columns onto a new worksheet named after the
 * task sheet plus "_DATA". It then draws a chart on the task sheet that reads its ranges from that
 * data sheet. Concentration charts plot s1..sN against "p" beside an equality diagonal, and
 * decomposition charts draw s1..sN as lines over the table rows in reverse order.
 */
using System.Globalization;
using System;

using VelnoTro.Lib;
using VelnoTro.Local;

using DSContainer.Core;
using DSContainer.Core.Interfaces;

using Out.Editable;

using SpreadsheetGear;
using SpreadsheetGear.Shapes;
using SpreadsheetGear.Charts;


namespace VelnoTro.Modules.Health {
	
	class Grapher 	{
		const string ModuleTag = "health";
		/// <summary>
		/// Looks up a localised string under the "health" module tag.
		/// </summary>
		static string GetString(string entry) { return TEXT.GetString(entry, ModuleTag); }

		static string GetGrapherInfo() { return "v1.0"; }
		/// <summary>
		/// The invariant culture keeps generated names such as "s1" the same whatever the current
		/// culture is.
		/// </summary>
		static CultureInfo GraphCulture { get { return CultureInfo.InvariantCulture;}}

		static Color[] GraphPalette { get { return PaletteManager.GetPalette("s2color"); } }

		static void EmitDataVector(IWorksheet sheet,int row, int col, IContainer container, string varname)
		{
			// Observation i goes to row row+i, covering all container.Count rows.
			for (int i = 0; i < container.Count; i++) {
				sheet.Cells[row + i, col].Value = container[varname, i];
			}
			
		}

		static void EmitDataVectorReverse(IWorksheet sheet,int row, int col, IContainer container, string varname)
		{
			int N = container.Count;
			for (int i = 0; i < N; i++) {
				// Observation i lands at row row+N-1-i, so with N=3 and row=1 observation 0 goes
				// to row 3 and observation 2 to row 1. This matches the bottom-up label order
				// written in DecompositionGraph.
				sheet.Cells[row + (N - i - 1), col].Value = container[varname, i];
			}
			
		}
		
		static Color GetFillColor(int index) {
			Color[] colors = GraphPalette;
			while ( index >= (colors.Length - 1 )) index -= (colors.Length - 1);
			return colors[index + 1];
			
		}
		static IWorksheet ConcentrationGraph(IGraphTask task, string vlabel) {
			task.formatting.PortraitOrientation = false;
			IWorksheet shd = task.sheet.Workbook.Worksheets.Add();
			shd.Name = task.sheet.Name + "_DATA";
		    FrameManager fd = new FrameManager{ Formatting = task.formatting};

			Container table = ContainerFacade.Load(task.workfolder + task.tableCode + ".dta",GraphConsts.CodePage);
			int column = 1;
			// Column 1 holds "p". It is the X range of every concentration series and also the Y
			// range of the diagonal.
			EmitDataVector(shd,1,column,table,"p");
			shd.Cells[0,column].Value = GetString("ZZZEQUALITY");
			column++;

			// Records that the s-variables start at column 2, so the chart can find them.
			int decile0 = column;
			
			int nYears = VelnoTro.Lib.GraphUtils.VarCountByMask(table,"s{0}");
			
			for (int i = 1;i <=nYears ; i++) {
				string inum = i.ToString(GraphCulture);
				string varname = string.Format("s{0}",inum);
				string varlabel = table.GetVarLabel(varname); // the lables are in English here: Current, Constant1, ...ConstantN
				varlabel = task.Localizer.Decode(varlabel);
				shd.Cells[0,column].Value= varlabel;
				EmitDataVector(shd,1,column, table,varname);
				column ++ ;
			}
			
			PutOneGraphConcentration( task, shd,fd.FullFrame, decile0 ,nYears,vlabel);
			return shd;
		}

		static IChart PutOneGraphConcentration(IGraphTask task, IWorksheet shd, System.Drawing.Rectangle r, int column,int nYears, string vlabel) 
		{
			IWorksheet sheet = task.sheet;

			IShape shp = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height);
			IChart chart = shp.Chart;
			chart.ChartType = ChartType.XYScatterLinesNoMarkers;
			
			ISeries series = chart.SeriesCollection.Add();
			// Using column 1 for both X and Y draws the equality line. The ranges are fixed at
			// rows 1..101 whatever the table's row count.
			series.XValues = shd.Cells[1,1,101,1];
			series.Values  = shd.Cells[1,1,101,1];
			series.Format.Line.Visible = true;
			series.MarkerStyle = MarkerStyle.None;
			series.Name = shd.Cells[0,1].Value.ToString();
			// The diagonal takes colorizer index 0 and year i takes i+1, so index 1 is never used.
			task.SeriesColorizer.FormatLine(series.Format.Line,0);	
			for (int i =1;i <=nYears; i++) {
				series = chart.SeriesCollection.Add();
				series.XValues = shd.Cells[1,1,101,1];
				series.Values  = shd.Cells[1,column + i-1,101,column + i - 1];
				series.Format.Line.Visible = true;
				task.SeriesColorizer.FormatLine(series.Format.Line,i + 1);	
				series.MarkerStyle = MarkerStyle.None;
			    // Series names pass the already decoded header through GetString again.
			    series.Name = GetString(shd.Cells[0,column + i-1].Value.ToString());
			}
			
			chart.HasLegend = true;
			chart.Legend.Position = LegendPosition.Bottom;
			IAxis ax = chart.Axes[AxisType.Value];
			ax.MajorGridlines.Format.Line.Visible = true;
			ax.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
			ax.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
			ax.HasTitle = true;
			ax.AxisTitle.Text = GetString(vlabel);
			ax.AxisTitle.Font.Size = 6;
			ax.TickLabels.Font.Size = 6;
			// Both axes are capped at 1 and use two-decimal tick labels.
			ax.MaximumScale = 1;
			ax.TickLabels.NumberFormat = "0.00";
			
			IAxis ay = chart.Axes[AxisType.Category];
			ay.HasTitle = true;
			ay.AxisTitle.Text = GetString("ZZZCUMUL_PROP");
			ay.AxisTitle.Font.Size = 6;
			ay.TickLabels.Font.Size = 6;
			ay.MaximumScale = 1;
			ay.TickLabels.NumberFormat = "0.00";
			GraphLayoutUtils.MakeSquare(shp);
			return chart;
			
		}
		
		static IWorksheet DecompositionGraph(IGraphTask task, string pfx) {
			task.formatting.PortraitOrientation = false;
			IWorksheet shd = task.sheet.Workbook.Worksheets.Add();
			shd.Name = task.sheet.Name + "_DATA";
		    FrameManager fd = new FrameManager{ Formatting = task.formatting};
			string fname = task.workfolder + task.tableCode + ".dta";
			Container table = ContainerFacade.Load(fname,GraphConsts.CodePage);
			int column = 1;

			int N = VelnoTro.Lib.GraphUtils.VarCountByMask(table,"s{0}");
			for (int i = 0; i < table.Count; ++i) {
				string value = table.GetValueAsString("over_lbl",i);
				value = GetString(value);					
				// Labels are written bottom-up: with Count=3, observation 0 goes to row 3 and
				// observation 2 to row 1. Cell (0,0) stays empty as the corner of the chart source
				// range.
				shd.Cells[table.Count - i + 1 - 1  , 0].Value = value;
			}
			for (int i = 1;i <=N ; i++) {
				string inum = i.ToString(GraphCulture);
				string varname = string.Format("s{0}",inum);
				string varlabel = table.GetVarLabel(varname); // the labels are in English here: Current, Constant1, ...ConstantN
				varlabel = task.Localizer.Decode(varlabel);
				shd.Cells[0,column].Value= varlabel;
				EmitDataVectorReverse(shd,1,column, table,varname);
				column ++ ;
			}
			
			PutOneGraphDecomposition(task, shd,fd.FullFrame,N,table.Count,pfx);
			return shd;

			
		}

		static IChart PutOneGraphDecomposition(IGraphTask task, IWorksheet shd, System.Drawing.Rectangle r, int nYears,int nobs, string pfx) 
		{
			string shLab = "";
			// Each header is replaced by a short code such as H1, and an "H1:<original header>"
			// line is added to the chart title. The legend then shows the codes while the title
			// explains them.
			for (int i = 1; i <= nYears; i++) {
				string inum = i.ToString(GraphCulture);
				shLab = shLab + pfx + inum + ":" + shd.Cells[0,i].Value + System.Environment.NewLine;
				shd.Cells[0,i].Value = pfx + inum;
			}
			
			// graphics

			IWorksheet sheet = task.sheet;
			IShape shp = sheet.Shapes.AddChart(r.Left,r.Top,r.Width,r.Height);
			IChart chart = shp.Chart;
			chart.ChartType = ChartType.Line;
			
			// Row 0 supplies the series names, column 0 the category labels, and columns 1..nYears
			// one series each.
			IRange yvr = shd.Cells[0,0,nobs,nYears];
			chart.SetSourceData(yvr, RowCol.Columns);
			chart.HasLegend = true;
			chart.Legend.Position = LegendPosition.Bottom;
			chart.HasTitle = true;
			chart.ChartTitle.Text = shLab.Trim();
			chart.ChartTitle.Font.Bold = false;
			chart.ChartTitle.Font.Size = 10;
			
		    int n = chart.SeriesCollection.Count;
			// Colours are assigned in reverse order, so series i gets GetFillColor(n-i-1).
			for (int i = 0; i < n; i++) {
				ISeries cs = chart.SeriesCollection[i];
				cs.Format.Fill.ForeColor.RGB =  GetFillColor(n - i - 1);
			}
			
			return chart;
		}

#region Module-specific grapher functions

		/// <summary>
		/// The entry points differ only in the axis-label key or series-code prefix they pass, and
		/// several pass the same one.
		/// </summary>
		static IWorksheet HEALTH_gcout(IGraphTask task) {
			return ConcentrationGraph(task, "ZZZCUMUL_OUTC"); 
		}
		
		static IWorksheet HEALTH_gcutil(IGraphTask task) {
			return ConcentrationGraph(task, "ZZZCUMUL_UTIL");
		}
		
		static IWorksheet HEALTH_gstdsia(IGraphTask task) {
			return ConcentrationGraph(task, "ZZZCUMUL_SUBS");

		}
		
		static IWorksheet HEALTH_gpropcst(IGraphTask task) {
			return ConcentrationGraph(task, "ZZZCUMUL_SUBS");

		}
		
		static IWorksheet HEALTH_glnrcst(IGraphTask task) {
			return ConcentrationGraph(task, "ZZZCUMUL_SUBS");

		}
		
		static IWorksheet HEALTH_g15a(IGraphTask task) {
			return DecompositionGraph(task, "H");
		}

		static IWorksheet HEALTH_g15b(IGraphTask task) {
			return DecompositionGraph(task, "H");
		}

		static IWorksheet HEALTH_g151a(IGraphTask task) {
			return DecompositionGraph(task, "U");
		}

		static IWorksheet HEALTH_g151b(IGraphTask task) {
			return DecompositionGraph(task, "U");
		}

#endregion
	}
}
