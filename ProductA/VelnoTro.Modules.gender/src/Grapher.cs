/*
 * Builds the gender module's charts. Each builder loads a .dta table from the task's work folder,
 * copies the values it needs into a new worksheet named after the task sheet plus "_DATA", and
 * adds charts to the task sheet whose series point at ranges of that data sheet. The builder then
 * returns the data sheet. The page orientation is set on task.formatting before a FrameManager is
 * created from it, so the frames reflect the orientation. The many one-line GENDER_ methods route
 * each table code to one of a few shared layouts: stacked 100% columns, two-level category
 * columns, concentration curves and density curves.
 */
using System;
using System.Globalization;
using System.Drawing;
using DSContainer.Core;
using DSContainer.Core.Interfaces;
using SpreadsheetGear;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Shapes;
using VelnoTro.Controls;
using VelnoTro.Lib;
using VelnoTro.Local;
using Out;
using Out.Editable;
using Out.SeriesColorizers;

namespace VelnoTro.Modules.Gender
{
	/// <summary>
	/// Static holder for the chart builders; all state passes through the IGraphTask argument and
	/// the data sheet each builder creates.
	/// </summary>
	internal class Grapher
	{
		//--------------------------------------------------------------------

		private static IWorksheet ConcentrationGraph(IGraphTask task,string vlabel)
		{
			// Concentration curves are stacked top and bottom, so portrait orientation is set
			// before the frames are taken from the formatting.
			task.formatting.PortraitOrientation = true;

			IWorkbook wb= task.sheet.Workbook;
			IWorksheet shd;

			shd = wb.Worksheets.Add();
			shd.Name = task.sheet.Name+ "_DATA";
			FrameManager frameset1 = new FrameManager();
			frameset1.Formatting = task.formatting;
		
			// The table is read from workfolder plus tableCode plus ".dta", so the task's table
			// code picks the input file.
			Container oData    = ContainerFacade.Load(task.workfolder+task.tableCode+".dta",GraphConsts.CodePage);

			// Data sheet layout: column 1 holds "p" with the equality header, and columns 2 onward
			// hold y1, y2, … each under its decoded variable label; data rows start at row 1.
			int i, column = 1;
			EmitDataVector(shd,1,column,oData,"p");
			shd.Cells[0,column].Value = GetString("ZZZEQUALITY");
			++column;
			// The loop below reads one y column per counted variable, so y1..yN must exist under
			// consecutive numbers for the count to match.
			int nYears = GraphUtils.VarCountByMask(oData,"y{0}");

			for (i=1; i<=nYears; i++)
			{
				#region Curve for particular year
				string postfix = i.ToString(GraphCulture);

				string yvar = string.Format("y{0}",postfix);
				string ylabel = oData.GetVarLabel(yvar);
				ylabel = task.Localizer.Decode(ylabel);
				shd.Cells[0,column].Value  = ylabel; //labels
				EmitDataVector(shd,1,column,oData,yvar);
				++column;
				#endregion
			}
			//Two title we need for two graphs
		
			string vlabel1=GetString("ZZZCCURVE_TITLE_TOP");
			string vlabel2=GetString("ZZZCCURVE_TITLE_BTM");
			IShape tmpShape = PutOneGraphConcentration(task,shd,frameset1.TopFrame,1,nYears,vlabel1);
			PutOneGraphConcentration(task,shd,frameset1.TopFrame,1,nYears,vlabel1);
			PutOneGraphConcentration(task,shd,frameset1.BottomFrame,2,nYears,vlabel2);
			tmpShape.Delete();
			return shd;
		}

		/// <summary>
		/// Adds one XY scatter chart in rectangle r and returns its shape. The equality line is
		/// drawn first, then the curve column chosen from column and nYears; both axes are capped
		/// at 100.
		/// </summary>
		private static IShape PutOneGraphConcentration(IGraphTask task,IWorksheet shd, Rectangle r, int column, int nYears, string vlabel)
		{
			IWorksheet sheet = task.sheet;

			IShape shape = sheet.Shapes.AddChart(r.Left,r.Top,r.Width,r.Height);
			IChart chart = shape.Chart;
			chart.ChartType = ChartType.XYScatter;
			chart.HasTitle = true;
			chart.ChartTitle.Text = vlabel;

			ISeries series = chart.SeriesCollection.Add();
			// Plotting rows 1-101 of column 1 against themselves draws the 45-degree equality
			// line, where x equals y; the series takes its name from the header written above that
			// column.
			series.XValues      = shd.Cells[1,1,101,1];
			series.Values       = shd.Cells[1,1,101,1];
			series.Format.Line.Visible = true;
			series.MarkerStyle = MarkerStyle.None;
			series.Name = shd.Cells[0,1].Value.ToString();
			task.SeriesColorizer.FormatLine(series.Format.Line,0);

			for (int i = nYears; i <= nYears; i++)
			{	//there is only one year in TabCode 2.1
				series = chart.SeriesCollection.Add();
				series.XValues      = shd.Cells[1,1,101,1];
				// With column 2 and nYears 1, this reads sheet column 2, the y1 curve written by
				// ConcentrationGraph.
				series.Values       = shd.Cells[1,column+i-1,101,column+i-1];
				series.Format.Line.Visible = true;
				series.Format.Line.ForeColor.RGB = SpreadsheetGear.Colors.Red;
				series.Format.Line.Weight = 1.5;
				series.MarkerStyle = MarkerStyle.None;
				series.Name = vlabel;
			}
			chart.HasLegend = true;
			chart.Legend.Position = LegendPosition.Bottom;

			IAxis ay = chart.Axes[AxisType.Value];
			ay.MajorGridlines.Format.Line.Visible = true;
			ay.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
			ay.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
			ay.HasTitle=true;
			ay.AxisTitle.Text = GetString("ZZZCCURVE_VAXIS_LBL");
			ay.AxisTitle.Font.Size = 6;
			ay.TickLabels.Font.Size = 6;
			ay.MaximumScale = 100;
			ay.TickLabels.NumberFormat = "0";

			IAxis ax = chart.Axes[AxisType.Category]; 
			ax.HasTitle = true;
			ax.AxisTitle.Text = GetString("ZZZCCURVE_HAXIS_LBL");
			ax.AxisTitle.Font.Size = 6;
			ax.TickLabels.Font.Size = 6;
			ax.MaximumScale = 100;
			ax.TickLabels.NumberFormat = "0";

			// Makes the chart's shape square so both 0-100 axes share one scale visually.
			GraphLayoutUtils.MakeSquare(shape);

			return shape;
		}

		//--------------------------------------------------------------------

		private static bool IsNotMissing(double value)
		{	// A bit rough, but generally enough.
			// Values at or above NumericMissingValue count as missing; every smaller value,
			// including negatives, counts as present.
			return value < NumericMissingValue;
		}

		/// <summary>
		/// Only row 1 is tested, so a column counts as present or missing as a whole based on that
		/// single value.
		/// </summary>
		private static bool ColumnNotMissing(Container c, string varname)
		{
			return IsNotMissing(c.GetValueAsNumeric(varname,1));
		}

		/// <summary>
		/// Linear scan for the largest numeric value of varname; missing codes are large, so a
		/// column holding them would return the missing code.
		/// </summary>
		private static double GetVarMax(Container data, string varname)
		{	// Get variable maximum.
			double ret = data.GetValueAsNumeric(varname,0); //first val
			for(int i=0; i<data.Count; ++i)
			{
				double value = data.GetValueAsNumeric(varname,i);
				if(value > ret) ret = value;
			}
			return ret;
		}

		/// <summary>
		/// Builds two density charts, top for the "m" series and bottom for the "f" series, each
		/// with two density curves and a vertical median marker per curve.
		/// </summary>
		private static IWorksheet DensityGraph(IGraphTask task)
		{	
			// tableCode can be either "GENDER_earinigs_pdf1" or "GENDER_earinigs_pdf2"
			Container data = ContainerFacade.Load(task.workfolder+task.tableCode+".dta",GraphConsts.CodePage);

			// These keys supply the series labels (the WAGE pair) and the chart titles (the TITL
			// pair); the two table codes swap which key set plays each role.
			string M_WAGE_VAR = string.Empty, F_WAGE_VAR = string.Empty, M_TITL_VAR = string.Empty, F_TITL_VAR = string.Empty;
			if (task.tableCode == "GENDER_earinigs_pdf1")
			{
				M_WAGE_VAR = "ZZZMALES";
				F_WAGE_VAR = "ZZZFEMALES";
				M_TITL_VAR = "ZZZWAGE_EARN";
				F_TITL_VAR = "ZZZSELF_EMPL";
			}
			if (task.tableCode == "GENDER_earinigs_pdf2")
			{
				// Exchanges the 2m and 1f variables, so the top chart pairs x1m/y1m with the
				// former x1f/y1f. The detour through names ending in "_" avoids renaming onto a
				// name that still exists.
				data.RenameVariable("x2m", "x2m_"); data.RenameVariable("y2m", "y2m_");
				data.RenameVariable("x1f", "x1f_"); data.RenameVariable("y1f", "y1f_");
				data.RenameVariable("m2m", "m2m_"); data.RenameVariable("m1f", "m1f_");
				data.RenameVariable("x2m_", "x1f"); data.RenameVariable("y2m_", "y1f");
				data.RenameVariable("x1f_", "x2m"); data.RenameVariable("y1f_", "y2m");
				data.RenameVariable("m2m_", "m1f"); data.RenameVariable("m1f_", "m2m");
				M_TITL_VAR = "ZZZMALES"; 
				F_TITL_VAR = "ZZZFEMALES";
				M_WAGE_VAR = "ZZZWAGE_EARN";
				F_WAGE_VAR = "ZZZSELF_EMPL";
			}

			IWorkbook wb= task.sheet.Workbook;
			IWorksheet shd = wb.Worksheets.Add();
			shd.Name = task.sheet.Name+ "_DATA";

			// graphLimiter tracks the highest male density and graphLimiter0 the highest female
			// density; these set the heights of the median markers.
			double graphLimiter=0, graphLimiter0=0;
			for(int i = 1; i <= 2; ++i)
			{
				string postfix = i.ToString(GraphCulture);
				// i=1 uses the first label key and i=2 the second; the label is written above the
				// x columns of both charts so PutOneGraphDensity can read it as the series name.
				string column = (i == 1) ? M_WAGE_VAR : F_WAGE_VAR;	//get string variable and its translation
				column = task.Localizer.Decode(column);
				shd.Cells[0,i].Value = column;						//variable lables
				shd.Cells[0,i+8].Value = column;					//variable lables
				shd.Cells[0,i+16].Value = column;					//variable lables
				if (ColumnNotMissing(data, "y" + postfix + "m"))
				{//checks first values: is nan or not
					// Male block for i=1: x in column 9, y in 11, median in 13 and 15 (i=2 shifts
					// each by one). PutOneGraphDensity with column 8 reads the same offsets.
					EmitDataVector(shd,1,i+8,data,"x" + postfix + "m");
					EmitDataVector(shd,1,i+10,data,"y" + postfix + "m");
					EmitDataVector(shd,1,i+12,data,"m" + postfix + "m");
					EmitDataVector(shd,1,i+14,data,"m" + postfix + "m");
					double maleMax=GetVarMax(data, "y"+ postfix + "m");
					if (maleMax > graphLimiter) {graphLimiter = maleMax;}
				}
				
				if (ColumnNotMissing(data, "y" + postfix + "f"))
				{
					// Female block mirrors the male one eight columns further right, matching the
					// chart built with column 16.
					EmitDataVector(shd,1,i+16,data,"x" + postfix + "f");
					EmitDataVector(shd,1,i+18,data,"y" + postfix + "f");
					EmitDataVector(shd,1,i+20,data,"m" + postfix + "f");
					EmitDataVector(shd,1,i+22,data,"m" + postfix + "f");
					double femaleMax=GetVarMax(data, "y"+ postfix + "f");
					if (femaleMax > graphLimiter0) {graphLimiter0 = femaleMax;}
				}
			}
			double graphLimiter2 = (graphLimiter0 > graphLimiter)?graphLimiter0:graphLimiter;
			for (int i=1; i<=2; i++)
			{
				string postfix = i.ToString(GraphCulture);
				// Rows 1-100 of column i+4 get zero and row 101 gets the larger of both maxima.
				for(int j = 1; j < 101; j++)
				{//cell by cell in empty column
					shd.Cells[j,i+4].Value = 0.0;//min
				}
				shd.Cells[101,i+4].Value = graphLimiter2;//max

				if(IsNotMissing(data.GetValueAsNumeric("y" + postfix + "m",1)))
				{//checks first value: is it number or not
					// Columns 13 and 14 hold the median series' y values: zero for rows 1-100 and
					// the male maximum at row 101. Columns 15 and 16 still hold the median value,
					// so the series draws a vertical line at the median from 0 up to the peak
					// density.
					for(int j = 1; j < 101; j++)
					{
						shd.Cells[j,i+12].Value = 0.0;//min
					}
					shd.Cells[101,i+12].Value = graphLimiter;//max
				}
				
				if(IsNotMissing(data.GetValueAsNumeric("y" + postfix + "f",1)))
				{
					// The same vertical median marker for the female chart, using columns 21-22
					// and the female maximum.
					for(int j = 1; j < 101; j++)
					{
						shd.Cells[j,i+20].Value = 0.0;//min
					}
					shd.Cells[101,i+20].Value = graphLimiter0;//max
				}
			}
			double div_x=data.GetValueAsNumeric("div_x",0);
			// The x-axis suffix comes from a text key built from div_x; for example, div_x 1000
			// gives the key "ZZZMULT1000", formatted invariantly so no culture separators appear.
			string xLable = GetString("ZZZMULT"+div_x.ToString(CultureInfo.InvariantCulture));
			task.formatting.PortraitOrientation = true;
			FrameManager frameset1 = new FrameManager();
			frameset1.Formatting = task.formatting;
			
			IChart chart;
			// Column base 8 picks the male block and 16 the female block; nYears 2 means two
			// curves per chart.
			chart = PutOneGraphDensity(task, shd, frameset1.TopFrame, 8, 2,xLable);
			chart.ChartTitle.Text = GetString(M_TITL_VAR);
			chart = PutOneGraphDensity(task, shd, frameset1.BottomFrame, 16, 2,xLable);
			chart.ChartTitle.Text = GetString(F_TITL_VAR);
			return shd;
		}

		/// <summary>
		/// Adds one scatter chart whose series sit in consecutive column groups after column. For
		/// curve i, x is at column+i, y at column+nYears+i, median y at column+2·nYears+i and
		/// median x at column+3·nYears+i. The caller sets the title text; this method only enables
		/// it.
		/// </summary>
		private static IChart PutOneGraphDensity(IGraphTask task, IWorksheet shd, Rectangle r, int column, int nYears, string xSfx)
		{
			IWorksheet sheet = task.sheet;
			IShape     shape = sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height);
			IChart     chart = shape.Chart;

			chart.ChartType = ChartType.XYScatter;

			SpreadsheetGear.Color[] palette = GraphPalette;

			for (int i = 1; i <= nYears; i++)
			{
				// Palette entries are taken by curve number minus one, so the palette needs at
				// least nYears colours.
				SpreadsheetGear.Color mainColor = palette[i-1];

				#region Density curve
				ISeries series = chart.SeriesCollection.Add();
				series.XValues      = shd.Cells[1,column+i,101,column+i];
				series.Values       = shd.Cells[1,column+nYears+i,101,column+nYears+i];
				series.Format.Line.ForeColor.RGB = mainColor;
				series.Format.Fill.ForeColor.RGB = mainColor;
				series.Format.Line.Weight = 1;
				series.Format.Line.Visible = true;
				series.MarkerStyle = MarkerStyle.None;
				#region get color scheme
				// The series name is the label DensityGraph wrote in row 0 above the x column.
				string str = shd.Cells[0,column+i,0,column+i].Value.ToString(); //Variable name
				series.Name = str;
				task.SeriesColorizer.FormatLine(series.Format.Line,i);
				// The fixed colour is set after the colorizer, so curve 1 always ends up in the
				// male dark colour and curve 2 in the female dark colour.
				series.Format.Line.ForeColor.RGB = ((i==1)?PaletteManager.MalesDark:PaletteManager.FemalesDark);
				#endregion
				#endregion Density curve

				#region Median line
				ISeries median = chart.SeriesCollection.Add();
				median.Values       = shd.Cells[1,column+(2*nYears)+i,101,column+(2*nYears)+i];
				median.XValues      = shd.Cells[1,column+(3*nYears)+i,101,column+(3*nYears)+i];
				median.MarkerStyle = MarkerStyle.None;
				median.Name = "Median "+str;
				median.Format.Line.Visible = true;
				task.SeriesColorizer.FormatLine(median.Format.Line,i);
				// The median line copies its curve's final colour so the two read as a pair.
				median.Format.Line.ForeColor.RGB = series.Format.Line.ForeColor.RGB;
				median.Format.Line.Weight = 0.01;
				#endregion Median line
			}
			chart.HasTitle = true;
			chart.ChartTitle.Font.Size = 10;
			chart.HasLegend = true;
			chart.Legend.Position = LegendPosition.Top;
			IAxis ay= chart.Axes[AxisType.Value];
			ay.MajorGridlines.Format.Line.Visible = true;
			ay.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
			ay.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
			ay.MajorGridlines.Format.Line.Weight=0.01;
			ay.HasTitle = true;
			ay.AxisTitle.Text = GetString("ZZZPROB_DENS_FUNC");
			ay.AxisTitle.Font.Size = 6;
			ay.TickLabels.Font.Size = 6;

			IAxis ax = chart.Axes[AxisType.Category];
			ax.HasTitle = true;
			ax.AxisTitle.Text = GetString("ZZZWELF_AGG") + xSfx;
			ax.AxisTitle.Font.Size = 6;
			ax.TickLabels.Font.Size = 6;

			return chart;
		}

		//--------------------------------------------------------------------

		private static IWorksheet GENDER_glfp_agri_dec(IGraphTask task)
		{
			// Two stacked line charts, males on top and females below, share one data sheet.
			task.formatting.PortraitOrientation = true;
			FrameManager frameset1 = new FrameManager();
			frameset1.Formatting = task.formatting;
			Container data       = ContainerFacade.Load(task.workfolder+task.tableCode+".dta",GraphConsts.CodePage);
			int nDotCount = data.Count;
			IWorksheet shd;

			shd = ((ISheet)task.sheet).Workbook.Worksheets.Add();
			((ISheet)shd).Name = ((ISheet)task.sheet).Name + "_DATA";

			// Columns 0-2 hold dec, s1_m and s2_m, and columns 3-5 repeat dec with s1_f and s2_f;
			// data row k lands on sheet row k+1, and missing values leave the cell empty so the
			// line has a gap.
			for (int i = 1; i <= nDotCount; i++)
			{
				shd.Cells[i,0].Value = data.GetValueAsNumeric("dec",i-1);
				double tmp;
				tmp = data.GetValueAsNumeric("s1_m",i-1);
				if (tmp < NumericMissingValue) {shd.Cells[i,1].Value = tmp;}
				tmp = data.GetValueAsNumeric("s2_m",i-1);
				if (tmp < NumericMissingValue) {shd.Cells[i,2].Value = tmp;}
				shd.Cells[i,3].Value = data.GetValueAsNumeric("dec",i-1);
				tmp = data.GetValueAsNumeric("s1_f",i-1);
				if (tmp < NumericMissingValue) {shd.Cells[i,4].Value = tmp;}
				tmp = data.GetValueAsNumeric("s2_f",i-1);
				if (tmp < NumericMissingValue) {shd.Cells[i,5].Value = tmp;}
			}
			#region top graph
			Rectangle r = frameset1.TopFrame;
			IShape shapeCurve = task.sheet.Shapes.AddChart(r.Left,r.Top,r.Width,r.Height);
			// Panel 0 reads columns 0-2 and panel 1 reads columns 3-5; BuildOneChart adds the two
			// series in order, so indexes 0 and 1 below are s1 and s2.
			BuildOneChart(shapeCurve,shd,0,nDotCount,task.SeriesColorizer,task);
			IChart chCurve = shapeCurve.Chart;
			chCurve.ChartTitle.Text = GetString("ZZZMALES");
			chCurve.SeriesCollection[0].Name = GetString(data.GetVarLabel("s1_m"));
			chCurve.SeriesCollection[1].Name = GetString(data.GetVarLabel("s2_m"));
			#endregion
			#region bottom graph 
			r = frameset1.BottomFrame;
			shapeCurve = task.sheet.Shapes.AddChart(r.Left,r.Top,r.Width,r.Height);
			BuildOneChart(shapeCurve,shd,1,nDotCount,task.SeriesColorizer,task);
			chCurve = shapeCurve.Chart;
			chCurve.ChartTitle.Text = GetString("ZZZFEMALES");
			chCurve.SeriesCollection[0].Name = GetString(data.GetVarLabel("s1_f"));
			chCurve.SeriesCollection[1].Name = GetString(data.GetVarLabel("s2_f"));
			#endregion
			return shd;
		}

		/// <summary>
		/// Fills a prepared chart shape with two line series from a three-column block starting at
		/// panelindex·3: the first column is the x values and the next two are the series. The
		/// value axis is fixed at 0-100, and the caller supplies the title text and series names.
		/// </summary>
		private static void BuildOneChart(IShape shp, IWorksheet shd, int panelindex, int dotCount, IVelnotroSeriesColorizer colorizer, IGraphTask task)
		{
			// For example, panelindex 1 gives offset 3, so x is column 3 and the series are
			// columns 4 and 5.
			int offset = panelindex * 3;
			int decCol = offset, sepCol = offset + 1, ethCol = offset + 2;
			IChart shart = shp.Chart;
			shart.ChartType = ChartType.Line;
			ISeries theSeries = shart.SeriesCollection.Add();
			theSeries.Values = shd.Cells[1,sepCol,dotCount,sepCol];
			theSeries.XValues = shd.Cells[1,decCol,dotCount,decCol];
			colorizer.FormatLine(theSeries.Format.Line,0);
			theSeries = shart.SeriesCollection.Add();
			theSeries.Values = shd.Cells[1,ethCol,dotCount,ethCol];
			theSeries.XValues = shd.Cells[1,decCol,dotCount,decCol];
			colorizer.FormatLine(theSeries.Format.Line,1);
			shart.HasTitle = true;
			shart.HasLegend = true;
			shart.Legend.Position = LegendPosition.Bottom;
			shart.Axes[AxisType.Value].MinimumScale = 0;
			shart.Axes[AxisType.Value].MaximumScale = 100;
			shart.Axes[AxisType.Value].HasTitle = true;
			shart.Axes[AxisType.Value].AxisTitle.Text = task.Localizer.Decode("ZZZVALUEG4A");
			shart.Axes[AxisType.Category].HasTitle = true;
			shart.Axes[AxisType.Category].AxisTitle.Text = task.Localizer.Decode("ZZZCATEGORYG4A");
		}

		//--------------------------------------------------------------------

		private static IWorksheet GENDER_glfp_type(IGraphTask task)  
		{
			// A single full-page horizontal bar chart, in landscape.
			task.formatting.PortraitOrientation = false;
			FrameManager frameset1 = new FrameManager();
			frameset1.Formatting = task.formatting;
			Container data       = ContainerFacade.Load(task.workfolder+task.tableCode+".dta",GraphConsts.CodePage);
			int nDotCount = data.Count;
			IWorksheet shd;

			shd = ((ISheet)task.sheet).Workbook.Worksheets.Add();
			((ISheet)shd).Name = ((ISheet)task.sheet).Name + "_DATA";

			// Rows are written in reverse order (data row 0 goes to sheet row nDotCount). Bar
			// charts draw the first category at the bottom, so this keeps the file order reading
			// top to bottom.
			for (int i = 1; i <= nDotCount; i++)
			{
				double tmp = data.GetValueAsNumeric("val",i-1);
				if (tmp < NumericMissingValue)
				{
					shd.Cells[nDotCount + 1 - i,0].Value = task.Localizer.Decode(data.GetValueAsString("over_lbl",i-1));
					// Values are percentages; dividing by 100 matches the "0%" label format, so 45
					// becomes 0.45 and shows as 45%. Rows with missing values leave both cells
					// empty.
					shd.Cells[nDotCount + 1 - i,1].Value = tmp / 100;
				}
			}

			Rectangle r    = frameset1.FullFrame;
			IShape    chart2shape = task.sheet.Shapes.AddChart(r.Left,r.Top,r.Width,r.Height);
			IChart    chart2      = chart2shape.Chart;
			chart2.ChartType      = ChartType.BarClustered;

			ISeries theSeries = chart2.SeriesCollection.Add();
			theSeries.Values = shd.Cells[1,1,nDotCount,1];
			theSeries.XValues = shd.Cells[1,0,nDotCount,0];       
			theSeries.Format.Fill.ForeColor.RGB = PaletteManager.StataBlue;
			theSeries.HasDataLabels = true;
			theSeries.DataLabels.ShowValue = true;
			theSeries.DataLabels.NumberFormat = "0%";
			theSeries.Name = GetString("ZZZWLFP_LBL");
	
			chart2.HasTitle = true;
			// A single space gives the title area text without showing a visible title.
			chart2.ChartTitle.Text = " ";
	
			chart2.HasLegend = true;
			chart2.Legend.Position = LegendPosition.Bottom;
			chart2.Axes[AxisType.Value].HasMajorGridlines = false;
			// The value axis is hidden because each bar carries its own percentage label.
			chart2.HasAxis[AxisType.Value] = false;
			chart2.Axes[AxisType.Category].TickLabels.Orientation = 0;

			return shd;
		}

		//--------------------------------------------------------------------

		private static IWorksheet GENDER_gemp_sctr(IGraphTask task)
		{
			// The same reversed horizontal percentage bar layout as GENDER_glfp_type, but in
			// portrait and without a missing-value check, so every row's value is divided and
			// written.
			task.formatting.PortraitOrientation = true;
			FrameManager frameset1 = new FrameManager();
			frameset1.Formatting = task.formatting;
			Container data = ContainerFacade.Load(task.workfolder+task.tableCode+".dta",GraphConsts.CodePage);
			int i, nDotCount = data.Count;

			IWorkbook wb= task.sheet.Workbook;
			IWorksheet shd;
			shd = wb.Worksheets.Add();
			shd.Name = task.sheet.Name+ "_DATA";

			for (i=1; i<=nDotCount; i++)
			{	
					shd.Cells[nDotCount + 1 - i,0].Value      = task.Localizer.Decode(data.GetValueAsString("over_lbl",i-1));
					shd.Cells[nDotCount + 1 - i,1].Value      = data.GetValueAsNumeric("val",i-1)/100;
			}

			Rectangle r = frameset1.FullFrame;
			IShape    chart2shape = task.sheet.Shapes.AddChart(r.Left,r.Top,r.Width,r.Height);
			IChart    chart2      = chart2shape.Chart;
			chart2.ChartType      = ChartType.BarClustered;

			ISeries theSeries = chart2.SeriesCollection.Add();
			theSeries.Values = shd.Cells[1,1,nDotCount,1];
			theSeries.XValues = shd.Cells[1,0,nDotCount,0];       
			theSeries.Format.Fill.ForeColor.RGB = PaletteManager.StataBlue;
			theSeries.HasDataLabels = true;
			theSeries.DataLabels.ShowValue = true;
			theSeries.DataLabels.NumberFormat = "0%";
			theSeries.Name = GetString("ZZZWLFP_LBL");
	
			chart2.HasTitle = true;
			chart2.ChartTitle.Text = " ";
	
			chart2.HasLegend = true;
			chart2.Legend.Position = LegendPosition.Bottom;
			chart2.Axes[AxisType.Value].HasMajorGridlines = false;
			chart2.HasAxis[AxisType.Value] = false;
			chart2.Axes[AxisType.Category].TickLabels.Orientation = 0;
			return shd;
		}

		//--------------------------------------------------------------------

		private static IWorksheet GENDER_gemp_occ(IGraphTask task)
		{
			// Identical layout to GENDER_gemp_sctr: reversed rows, values divided by 100, and one
			// labelled bar series.
			task.formatting.PortraitOrientation = true;
			FrameManager frameset1 = new FrameManager();
			frameset1.Formatting = task.formatting;
			Container data;
			data = ContainerFacade.Load(task.workfolder+task.tableCode+".dta",GraphConsts.CodePage);
			int i, nDotCount = data.Count;

			IWorkbook wb = task.sheet.Workbook;
			IWorksheet shd;
			shd = wb.Worksheets.Add();
			shd.Name = task.sheet.Name + "_DATA";

			for (i=1; i<=nDotCount; i++)
			{
					shd.Cells[nDotCount + 1 - i,0].Value      = task.Localizer.Decode(data.GetValueAsString("over_lbl",i-1));
					shd.Cells[nDotCount + 1 - i,1].Value      = data.GetValueAsNumeric("val",i-1)/100;
			}

			Rectangle r = frameset1.FullFrame;
			IShape    chart2shape = task.sheet.Shapes.AddChart(r.Left,r.Top,r.Width,r.Height);
			IChart    chart2      = chart2shape.Chart;
			chart2.ChartType      = ChartType.BarClustered;

			ISeries theSeries = chart2.SeriesCollection.Add();
			theSeries.Values = shd.Cells[1,1,nDotCount,1];
			theSeries.XValues = shd.Cells[1,0,nDotCount,0];       
			theSeries.Format.Fill.ForeColor.RGB = PaletteManager.StataBlue;
			theSeries.HasDataLabels = true;
			theSeries.DataLabels.ShowValue = true;
			theSeries.DataLabels.NumberFormat = "0%";
			theSeries.Name = GetString("ZZZWLFP_LBL");
	
			chart2.HasTitle = true;
			chart2.ChartTitle.Text = " ";
	
			chart2.HasLegend = true;
			chart2.Legend.Position = LegendPosition.Bottom;
			chart2.Axes[AxisType.Value].HasMajorGridlines = false;
			chart2.HasAxis[AxisType.Value] = false;
			chart2.Axes[AxisType.Category].TickLabels.Orientation = 0;
			return shd;
		}

		//--------------------------------------------------------------------

		private static IWorksheet GENDER_glfp_wcat_dec(IGraphTask task)
		{
			// Two line charts, males on top and females below, with one line per category s1, s2,
			// and so on.
			task.formatting.PortraitOrientation = true;
			FrameManager frameset1 = new FrameManager();
			frameset1.Formatting = task.formatting;
			Container data = ContainerFacade.Load(task.workfolder+task.tableCode+".dta",GraphConsts.CodePage);

			IWorkbook wb = task.sheet.Workbook;
			IWorksheet shd;
			shd = wb.Worksheets.Add();
			shd.Name = task.sheet.Name + "_DATA";

			int i, j, nDotCount = data.Count;
			// nCats is the count of variables matching s{j}_m, and the loops assume an s{j}_f
			// partner exists for each.
			int nCats = GraphUtils.VarCountByMask(data,"s{0}_m");

			for (i = 1; i <= nDotCount; i++)
			{
				shd.Cells[i,0].Value = data.GetValueAsNumeric("dec",i-1);
				for(j = 1; j <= nCats; ++j)
				{
					string postfix = "s"+j.ToString(CultureInfo.InvariantCulture);
					double value = data.GetValueAsNumeric(postfix + "_m",i-1);
					// Category j's male value goes to column 2j-1 and the female value to column
					// 2j; for example, s2 uses columns 3 and 4, and column 0 holds dec.
					if (value < NumericMissingValue) {shd.Cells[i,j*2-1].Value = value;}
					value = data.GetValueAsNumeric(postfix + "_f",i-1);
					if (value < NumericMissingValue) {shd.Cells[i,j*2].Value = value;}
				}
			}
			Rectangle r;
			r = frameset1.TopFrame;
			IShape shapeCurve = task.sheet.Shapes.AddChart(r.Left,r.Top,r.Width,r.Height);
			IChart ch_c       = shapeCurve.Chart;

			r=frameset1.BottomFrame;
			IShape shapeCurve2  = task.sheet.Shapes.AddChart(r.Left,r.Top,r.Width,r.Height);
			IChart ch_c2        = shapeCurve2.Chart;


			ch_c.ChartType      = ChartType.Line;
			ch_c2.ChartType     = ChartType.Line;

			for (i=1; i<=nCats; i++)
			{
				string postfix = "s" + i.ToString(System.Globalization.CultureInfo.InvariantCulture);
				IRange xrange = shd.Cells[1,0,nDotCount,0];
				ISeries srsCurve = ch_c.SeriesCollection.Add();
				srsCurve.XValues = xrange;
				srsCurve.Values = shd.Cells[1,2 * i - 1,nDotCount,2 * i - 1];		
				srsCurve.Name = GetString(data.GetVarLabel(postfix + "_m"));
				// The same colorizer index i is used in both charts, so category i has the same
				// line style for males and females.
				task.SeriesColorizer.FormatLine(srsCurve.Format.Line,i);

				srsCurve = ch_c2.SeriesCollection.Add();
				srsCurve.XValues = xrange;
				srsCurve.Values = shd.Cells[1,2 * i,nDotCount,2 * i];		
				srsCurve.Name = GetString(data.GetVarLabel(postfix + "_f"));
				task.SeriesColorizer.FormatLine(srsCurve.Format.Line,i);
			}


			#region males
			ch_c.HasTitle = true;
			ch_c.HasLegend = true;
			ch_c.Legend.Position = LegendPosition.Bottom;
			ch_c.Axes[AxisType.Value].MinimumScale = 0;
			ch_c.Axes[AxisType.Value].MaximumScale = 100;
			ch_c.Axes[AxisType.Value].HasTitle = true;
			ch_c.Axes[AxisType.Value].AxisTitle.Text = task.Localizer.Decode("ZZZVALUEG4C");
			ch_c.Axes[AxisType.Category].HasTitle = true;
			ch_c.Axes[AxisType.Category].AxisTitle.Text = task.Localizer.Decode("ZZZCATEGORYG4C");
			ch_c.ChartTitle.Text = GetString("ZZZMALES");

			#endregion


			#region females
			ch_c2.HasTitle = true;
			ch_c2.HasLegend = true;
			ch_c2.Legend.Position = LegendPosition.Bottom;
			ch_c2.Axes[AxisType.Value].MinimumScale = 0;
			ch_c2.Axes[AxisType.Value].MaximumScale = 100;
			ch_c2.Axes[AxisType.Value].HasTitle = true;
			ch_c2.Axes[AxisType.Value].AxisTitle.Text = task.Localizer.Decode("ZZZVALUEG4C");
			ch_c2.Axes[AxisType.Category].HasTitle = true;
			ch_c2.Axes[AxisType.Category].AxisTitle.Text = task.Localizer.Decode("ZZZCATEGORYG4C");
			ch_c2.ChartTitle.Text = GetString("ZZZFEMALES");

			#endregion
			return shd;
		}

		//--------------------------------------------------------------------
		
		private static IWorksheet GENDER_gpyramid(IGraphTask task)
		{
			// The pyramid is drawn in landscape on the full frame.
			task.formatting.PortraitOrientation = false;

			IWorkbook wb = task.sheet.Workbook;
			IWorksheet shd;
			shd = wb.Worksheets.Add();
			shd.Name = task.sheet.Name + "_DATA";
			
			//iterate through the total number of graphs
			for (int i=1; i<=1; i++)
			{
				//Read data for current year

				string filename = string.Format(task.tableCode+"_y{0}.dta", i.ToString(GraphCulture));
				// The year number is appended to the table code, so the loop reads
				// tableCode_y1.dta.
				filename = task.workfolder + filename;

				//The current graph data is added from the X-offset
				Pyramid(task.sheet,shd,task.formatting,i,(i-1)*9,filename,task.Localizer);			
			}
			return shd;
		}

		/// <summary>
		/// Draws one population pyramid from filename into the full frame of sheet. The data goes
		/// into three columns starting at column: an age label, the right_t values, and the negated
		/// left_t values. Rows start at row 0 with no header row.
		/// </summary>
		private static void Pyramid(IWorksheet sheet, IWorksheet shd, IFormatOptions formatting,int index, int column, string filename, ILocalizerV localizer)
		{
			#region init graph
			//===========================================================================
			//			INITIALIZE
			//===========================================================================

			FrameManager frameset = new FrameManager();
			frameset.Formatting = formatting;
			Rectangle r  = frameset.FullFrame;

			Container data = ContainerFacade.Load(filename,GraphConsts.CodePage);
			int nrows = data.Count;

			double agegrMin, agegrMax;
			string agegr;

			//Read the data from the DTA file

			for (int row=0; row < nrows; row++)
			{
				// agegr is treated as the upper bound plus one of a five-year band; for example,
				// agegr 20 gives the label "15-19".
				agegrMax = data.GetValueAsNumeric("agegr", row) -1;
				agegrMin = agegrMax - 4;

				agegr = string.Format("{0}-{1}", agegrMin, agegrMax);

				shd.Cells[row, column].Value = "=\"" + agegr + "\"";
				shd.Cells[row, column+1].Value = data.GetValueAsNumeric("right_t", row);
				// left_t is negated so its bars extend left of zero while right_t extends right.
				shd.Cells[row, column+2].Value = - data.GetValueAsNumeric("left_t", row);
			}

			IShape shape = sheet.Shapes.AddChart(r.Left,r.Top,r.Width,r.Height);


			#endregion

			#region populate graph
			//===========================================================================
			//			POPULATE GRAPH
			//===========================================================================

			IChart chart = shape.Chart;

			chart.ChartType = ChartType.BarClustered;

			// Only the two numeric columns feed the series; the labels are attached afterwards as
			// the category values.
			IRange rng = shd.Cells[0,column+1,nrows-1,column+2];

			chart.SetSourceData(rng,RowCol.Columns);

			ISeriesCollection series = chart.SeriesCollection;
			
			// Series 0 is the right_t column and series 1 the negated left_t column, following
			// their order in the range.
			series[0].Name = GetString("ZZZMALES");
			series[1].Name = GetString("ZZZFEMALES");

			// Full overlap and zero gap put both bars of an age band on one row, forming the
			// pyramid shape.
			chart.ChartGroups[0].Overlap = 100;
			chart.ChartGroups[0].GapWidth = 0;
			// The "0;0" format shows negative values without a minus sign, so -1200 on the left
			// side reads 1200.
			chart.Axes[AxisType.Value].TickLabels.NumberFormat = "0;0";

			//Set variable label as chart title
			try
			{
				// Any failure while reading or decoding the label is swallowed, leaving the chart
				// without a title instead of stopping the build.
				string chartTitle = localizer.Decode(data.GetVarLabel("agegr"));
				chart.HasTitle = true;
				chart.ChartTitle.Text = chartTitle;
			}
			catch{}
			#endregion

			#region format graph
			//===========================================================================
			//			FORMAT GRAPH
			//===========================================================================

			chart.ChartArea.Format.Fill.Visible = false;

			//labels are stored in the first column

			series[0].XValues = shd.Cells[0,column,nrows-1,column];

			IChartFormat mcolor = series[0].Format;
			IChartFormat fcolor = series[1].Format;

			mcolor.Line.ForeColor.RGB = PaletteManager.ContrastColor;
			mcolor.Line.Visible       = true;
			mcolor.Fill.ForeColor.RGB = PaletteManager.MalesDark;

			fcolor.Line.ForeColor.RGB = PaletteManager.ContrastColor;
			fcolor.Line.Visible       = true;
			fcolor.Fill.ForeColor.RGB = PaletteManager.FemalesDark;


			chart.Legend.Position = LegendPosition.Bottom;

			IAxis vertical   = chart.Axes[AxisType.Value];
			IAxis horizontal = chart.Axes[AxisType.Category];

			vertical.HasTitle = true;
			vertical.AxisTitle.Text = GetString("ZZZPOPULATION");
			vertical.AxisTitle.Font.Size = 6;
			vertical.TickLabels.Font.Size = 6;

			horizontal.HasTitle = true;
			horizontal.AxisTitle.Text = GetString("ZZZAGE_GROUP");
			horizontal.AxisTitle.Font.Size = 6;
			horizontal.TickLabels.Font.Size = 6;
			#endregion
		}
		#region main routins

		//--------------------------------------------------------------------

		private static string GetString(string entry)
		{ return TEXT.GetString(entry,ModuleTag); }

		//--------------------------------------------------------------------
		
		private static string GetDataLabel(int index)
		{
			// The index is formatted with the invariant culture, so the label does not depend on
			// the machine's culture settings.
			return "Year " + index.ToString(GraphCulture);
		}

		//--------------------------------------------------------------------
		
		private static CultureInfo GraphCulture
		{ get { return CultureInfo.InvariantCulture; } }

		//--------------------------------------------------------------------
		
		private const string ModuleTag  = "gender";
		/// <summary>
		/// Palette key used by GraphPalette for the density curves and the stacked column fills.
		/// </summary>
		private const string PaletteName  = "rainbow";
		/// <summary>
		/// Threshold that the methods here compare against: any value at or above it is treated as
		/// missing and not written.
		/// </summary>
		private const double NumericMissingValue = 8.98846567431158e+307;

		//--------------------------------------------------------------------

		private static SpreadsheetGear.Color[] GraphPalette
		{ get { return PaletteManager.GetPalette(PaletteName); } }

		//--------------------------------------------------------------------

		private static void EmitDataVector(IWorksheet sheet, int row, int col, IContainer container, string varname)
		{
			// Copies every row of varname into one column, placing row i at sheet row row+i; an
			// empty container writes nothing.
			for (int i = 0; i < container.Count; i++)
			{
				sheet.Cells[row + i,col].Value = container[varname,i];
			}
		}

		//--------------------------------------------------------------------

		private static string GetGrapherInfo()
		{
			// Fixed identifier string for this grapher.
			return "v1.0";
		}

		//--------------------------------------------------------------------



		#endregion

		private static IWorksheet GENDER_glfp_women(IGraphTask task)  
		{
			// A single vertical column chart of percentages in file order, with no reversal and no
			// missing-value check.
			task.formatting.PortraitOrientation = true;
			FrameManager frameset1 = new FrameManager();
			frameset1.Formatting = task.formatting;
			Container data = ContainerFacade.Load(task.workfolder+task.tableCode+".dta",GraphConsts.CodePage);
			int nDotCount = data.Count;
			IWorksheet shd;

			shd = ((ISheet)task.sheet).Workbook.Worksheets.Add();
			((ISheet)shd).Name = ((ISheet)task.sheet).Name + "_DATA";

			for (int i = 1; i <= nDotCount; i++)
			{
				shd.Cells[i,0].Value = task.Localizer.Decode(data.GetValueAsString("over_lbl",i-1));
				shd.Cells[i,1].Value = data.GetValueAsNumeric("val",i-1) / 100.0;
			}

			Rectangle r    = frameset1.FullFrame;
			IShape    chart2shape = task.sheet.Shapes.AddChart(r.Left,r.Top,r.Width,r.Height);
			IChart    chart2      = chart2shape.Chart;
			chart2.ChartType      = ChartType.ColumnClustered;

			ISeries theSeries = chart2.SeriesCollection.Add();
			theSeries.Values = shd.Cells[1,1,nDotCount,1];
			theSeries.XValues = shd.Cells[1,0,nDotCount,0];
			theSeries.Format.Fill.ForeColor.RGB = PaletteManager.StataBlue;
			theSeries.HasDataLabels = true;
			theSeries.DataLabels.ShowValue = true;
			theSeries.DataLabels.NumberFormat = "0%";
			theSeries.Name = GetString("ZZZWLFP_LBL");
	
			chart2.HasTitle = true;
			chart2.ChartTitle.Text = " ";
	
			chart2.HasLegend = true;
			chart2.Legend.Position = LegendPosition.Bottom;
			chart2.Axes[AxisType.Value].HasMajorGridlines = false;
			chart2.HasAxis[AxisType.Value] = false;
			return shd;
		}
		/// <summary>
		/// Builds a stacked column chart of y1 and y2 over a two-level category axis. over_lbl1
		/// gives the outer group and over_lbl2 the inner label. The data rows are written in
		/// reverse order.
		/// </summary>
		private static IWorksheet RowsProps(IGraphTask task)
		{
			IWorksheet shd;

			shd = ((ISheet)task.sheet).Workbook.Worksheets.Add();
			((ISheet)shd).Name = ((ISheet)task.sheet).Name + "_DATA";
			Container data = ContainerFacade.Load(task.workfolder+task.tableCode+".dta",GraphConsts.CodePage);

			task.formatting.PortraitOrientation = true;
			FrameManager frameset1 = new FrameManager();
			frameset1.Formatting = task.formatting;

			string yLabel1 = task.Localizer.Decode(data.GetVarLabel("y1"));
			string yLabel2 = task.Localizer.Decode(data.GetVarLabel("y2"));

			// Row 0 of columns 2 and 3 holds the decoded labels of y1 and y2, and those labels
			// also become the series names.
			shd.Cells[0,2].Value = yLabel1;
			shd.Cells[0,3].Value = yLabel2;

			int nDotCount = data.Count, cntr;
			string  varsVal0="", varsVal1="";
			// The loop runs backwards, so the last data row lands on sheet row 1 and the first on
			// row nDotCount.
			for (int i = nDotCount - 1; i >= 0; --i)
			{
				cntr = nDotCount - i;
				varsVal0 = task.Localizer.Decode(data.GetValueAsString("over_lbl1", i));
				// The outer label is written only when it differs from the previous row's, leaving
				// blanks so adjacent rows group under one heading. The starting value "" makes the
				// first row write its label.
				if (varsVal0 != varsVal1 )
				{
					shd.Cells[cntr,0].Value = varsVal0;
				}
				varsVal1 = varsVal0;
				shd.Cells[cntr,1].Value = task.Localizer.Decode(data.GetValueAsString("over_lbl2",i));
				double tmp = data.GetValueAsNumeric("y1",i);
				if (tmp < NumericMissingValue) { shd.Cells[cntr,2].Value = tmp; };
				tmp = data.GetValueAsNumeric("y2",i);
				if (tmp < NumericMissingValue) { shd.Cells[cntr,3].Value = tmp; };
			}

			Rectangle r = frameset1.FullFrame;
			IShape    shape = task.sheet.Shapes.AddChart(r.Left,r.Top,r.Width,r.Height);
			IChart    chart = shape.Chart;
			chart.ChartType      = ChartType.ColumnStacked;


			ISeries theSeries    = chart.SeriesCollection.Add();
			theSeries.Values     = shd.Cells[1,2,data.Count,2];
			// A two-column x range (columns 0 and 1) gives the chart a two-level category axis of
			// group and item.
			theSeries.XValues    = shd.Cells[1,0,data.Count,1];
			theSeries.Name       = yLabel1;

			theSeries             = chart.SeriesCollection.Add();
			theSeries.Values      = shd.Cells[1,3,data.Count,3];
			theSeries.XValues     = shd.Cells[1,0,data.Count,1];
			theSeries.Name        = yLabel2;

			chart.HasLegend = true;
			chart.Legend.Position = LegendPosition.Bottom;

			return shd;
		}

		/// <summary>
		/// Builds a 100% stacked column chart with one column per variable y1..y(numcols) and one
		/// stacked segment per observation row (numrows). Callers pass fixed sizes, such as 2×2 for
		/// the oaxaca tables and 3×7 for the jmp decompositions.
		/// </summary>
		private static IWorksheet StackedColsFixed(IGraphTask task, int numrows, int numcols)
		{
			task.formatting.PortraitOrientation = false;

			FrameManager frameset1 = new FrameManager();
			frameset1.Formatting = task.formatting;

			
			Container data = ContainerFacade.Load(task.workfolder+task.tableCode+".dta",GraphConsts.CodePage);

			IWorksheet   shd = ((ISheet)task.sheet).Workbook.Worksheets.Add();
			((ISheet)shd).Name = ((ISheet)task.sheet).Name + "_DATA";

			// Sheet row i holds variable y{i}: its decoded label in column 0, then one value per
			// observation in columns 1..numrows.
			for (int i = 1; i <= numcols; i++)
			{
				string varname = string.Format("y{0}", i.ToString(System.Globalization.CultureInfo.InvariantCulture));

				shd.Cells[i,0].Value = task.Localizer.Decode(data.GetVarLabel(varname));
				for (int j = 1; j <= numrows; j++)
				{
					shd.Cells[i,j].Value = data.GetValueAsNumeric(varname,j-1);
				}
			}

			for (int i = 0; i < numrows; i++)
			{
				shd.Cells[0,i].Value = task.Localizer.Decode(data.GetValueAsString("over_lbl",i));
			}


			Rectangle r = frameset1.FullFrame;
			IShape    chart1shape = task.sheet.Shapes.AddChart(r.Left,r.Top,r.Width,r.Height);
			IChart    chart       = chart1shape.Chart;
			// ColumnStacked100 rescales each column so its segments sum to 100%, and the "0%"
			// labels show each segment's share.
			chart.ChartType       = ChartType.ColumnStacked100;

			for(int i = 1; i <= numrows; ++i)
			{
				ISeries theSeries = chart.SeriesCollection.Add();
				theSeries.Values = shd.Cells[1,i,numcols,i];
				theSeries.XValues = shd.Cells[1,0,numcols,0];        
				// Palette entries are used starting from index 1, so the palette needs at least
				// numrows+1 colours.
				theSeries.Format.Fill.ForeColor.RGB = GraphPalette[i];
				theSeries.HasDataLabels = true;
				theSeries.DataLabels.ShowValue = true;
				theSeries.DataLabels.NumberFormat = "0%";
				// Each series is named after the over_lbl of its observation row.
				theSeries.Name = task.Localizer.Decode(data.GetValueAsString("over_lbl",i-1));
			}
			chart.HasLegend = true;
			chart.Legend.Position = LegendPosition.Bottom;
			chart.Axes[AxisType.Value].HasMajorGridlines = false;
			chart.HasAxis[AxisType.Value] = false;
			chart.Axes[AxisType.Category].TickLabels.Orientation = 0;

			return shd;

		}

		private static IWorksheet GENDER_gwomen_agri_dec(IGraphTask task)  
		{
			// One full-page line chart in landscape, with dec in column 0 and s1 and s2 in columns
			// 1 and 2; missing values leave gaps.
			task.formatting.PortraitOrientation = false;
			FrameManager frameset1 = new FrameManager();
			frameset1.Formatting = task.formatting;
			Container data = ContainerFacade.Load(task.workfolder+task.tableCode+".dta",GraphConsts.CodePage);
			int nDotCount = data.Count;
			IWorksheet shd = ((ISheet)task.sheet).Workbook.Worksheets.Add();
			((ISheet)shd).Name = ((ISheet)task.sheet).Name + "_DATA";

			for (int i = 1; i <= nDotCount; i++)
			{
				shd.Cells[i,0].Value = data.GetValueAsNumeric("dec",i-1);
				double tmp;
				tmp = data.GetValueAsNumeric("s1",i-1);
				if (tmp < NumericMissingValue) {shd.Cells[i,1].Value = tmp;}
				tmp = data.GetValueAsNumeric("s2",i-1);
				if (tmp < NumericMissingValue) {shd.Cells[i,2].Value = tmp;}
			}

			#region bottom graph 
			Rectangle r = frameset1.FullFrame;
			IShape shapeCurve = task.sheet.Shapes.AddChart(r.Left, r.Top, r.Width, r.Height);
			BuildOneChart2(shapeCurve, shd, nDotCount, task.SeriesColorizer, task);
			IChart chCurve = shapeCurve.Chart;
			chCurve.ChartTitle.Text = GetString("ZZZFEMALES");
			chCurve.SeriesCollection[0].Name = GetString(data.GetVarLabel("s1"));
			chCurve.SeriesCollection[1].Name = GetString(data.GetVarLabel("s2"));
			#endregion


			return shd;
		}

		/// <summary>
		/// Variant of BuildOneChart with a fixed layout: x in column 0 and series in columns 1 and
		/// 2, with its own axis title keys.
		/// </summary>
		private static void BuildOneChart2(IShape shp, IWorksheet shd, int dotCount, IVelnotroSeriesColorizer colorizer, IGraphTask task)
		{
			int sepCol = 1, ethCol = 2;
			IChart shart = shp.Chart;
			shart.ChartType = ChartType.Line;
			ISeries theSeries = shart.SeriesCollection.Add();
			theSeries.Values = shd.Cells[1,sepCol,dotCount,sepCol];
			theSeries.XValues = shd.Cells[1,0,dotCount,0];
			colorizer.FormatLine(theSeries.Format.Line,0);
			theSeries = shart.SeriesCollection.Add();
			theSeries.Values = shd.Cells[1,ethCol,dotCount,ethCol];
			theSeries.XValues = shd.Cells[1,0,dotCount,0];
			colorizer.FormatLine(theSeries.Format.Line,1);
			shart.HasTitle = true;
			shart.HasLegend = true;
			shart.Legend.Position = LegendPosition.Bottom;
			shart.Axes[AxisType.Value].MinimumScale = 0;
			shart.Axes[AxisType.Value].MaximumScale = 100;
			shart.Axes[AxisType.Value].HasTitle = true;
			shart.Axes[AxisType.Value].AxisTitle.Text = task.Localizer.Decode("ZZZVALUEG4B");
			shart.Axes[AxisType.Category].HasTitle = true;
			shart.Axes[AxisType.Category].AxisTitle.Text = task.Localizer.Decode("ZZZCATEGORYG4B");
		}


		/// <summary>
		/// One line chart with one line per variable s1, s2, and so on; dec is in column 0 and s{j}
		/// in column j.
		/// </summary>
		private static IWorksheet GENDER_gwomen_wcat_dec(IGraphTask task)  
		{
			task.formatting.PortraitOrientation = false;
			FrameManager frameset1 = new FrameManager();
			frameset1.Formatting = task.formatting;
			Container data = ContainerFacade.Load(task.workfolder+task.tableCode+".dta",GraphConsts.CodePage);

			IWorkbook wb= task.sheet.Workbook;
			IWorksheet shd;
			shd = wb.Worksheets.Add();
			shd.Name = task.sheet.Name + "_DATA";

			int nDotCount = data.Count;

			// nCats is the count of variables matching s{j}, and it sets both the columns written
			// and the series drawn.
			int nCats = GraphUtils.VarCountByMask(data,"s{0}");

			for (int i = 1; i <= nDotCount; i++)
			{
				shd.Cells[i,0].Value = data.GetValueAsNumeric("dec",i-1);
				for(int j = 1; j <= nCats; ++j)
				{
					double value = data.GetValueAsNumeric("s"+j.ToString(CultureInfo.InvariantCulture),i-1);
					if (value < NumericMissingValue) {shd.Cells[i,j].Value = value;}
				}
			}

			Rectangle r = frameset1.FullFrame;
			IShape    shapeCurve = task.sheet.Shapes.AddChart(r.Left,r.Top,r.Width,r.Height);
			IChart    ch_c       = shapeCurve.Chart;
			ch_c.ChartType      = ChartType.Line;

			for (int i = 1; i <= nCats; i++)
			{
				ISeries srsCurve = ch_c.SeriesCollection.Add();
				srsCurve.Values = shd.Cells[1,i,nDotCount,i];		
				srsCurve.XValues = shd.Cells[1,0,nDotCount,0];
				srsCurve.Name = GetString(data.GetVarLabel("s" + i.ToString(System.Globalization.CultureInfo.InvariantCulture)));
				task.SeriesColorizer.FormatLine(srsCurve.Format.Line,i);
			}


			#region females
			ch_c.HasTitle = true;
			ch_c.HasLegend = true;
			ch_c.Legend.Position = LegendPosition.Bottom;
			ch_c.Axes[AxisType.Value].MinimumScale = 0;
			ch_c.Axes[AxisType.Value].MaximumScale = 100;
			ch_c.Axes[AxisType.Value].HasTitle = true;
			ch_c.Axes[AxisType.Value].AxisTitle.Text = task.Localizer.Decode("ZZZVALUEG4D");
			ch_c.Axes[AxisType.Category].HasTitle = true;
			ch_c.Axes[AxisType.Category].AxisTitle.Text = task.Localizer.Decode("ZZZCATEGORYG4D");
			ch_c.ChartTitle.Text = GetString("ZZZFEMALES");

			#endregion
			return shd;
		}

		/// <summary>
		/// Two variables with two observation rows each, drawn as two stacked segments per column.
		/// </summary>
		private static IWorksheet GENDER_gwage_oaxaca(IGraphTask task)  
		{
			return StackedColsFixed(task,2,2);
		}

		private static IWorksheet GENDER_gwage_oaxaca_sel(IGraphTask task)  
		{
			return StackedColsFixed(task,2,2);
		}

		private static IWorksheet GENDER_gwage_oaxaca_full(IGraphTask task)  
		{
			return StackedColsFixed(task,2,2);
		}

		private static IWorksheet GENDER_gwage_oaxaca_sel_full(IGraphTask task)  
		{
			return StackedColsFixed(task,2,2);
		}


		private static IWorksheet GENDER_gself_oaxaca(IGraphTask task)  
		{
			return StackedColsFixed(task,2,2);
		}

		private static IWorksheet GENDER_gself_oaxaca_full(IGraphTask task)  
		{
			return StackedColsFixed(task,2,2);
		}
		/// <summary>
		/// Seven variables with three observation rows each.
		/// </summary>
		private static IWorksheet GENDER_gwagejmp_decomp(IGraphTask task)  
		{
			return StackedColsFixed(task,3,7);
		}


		private static IWorksheet GENDER_gwagejmp_decomp_full(IGraphTask task)  
		{
			return StackedColsFixed(task,3,7);
		}

		private static IWorksheet GENDER_gselfjmp_decomp(IGraphTask task)  
		{
			return StackedColsFixed(task,3,7);
		}

		private static IWorksheet GENDER_gselfjmp_decomp_full(IGraphTask task)  
		{
			return StackedColsFixed(task,3,7);
		}

		/// <summary>
		/// Uses the two-level stacked column layout of RowsProps.
		/// </summary>
		private static IWorksheet GENDER_gpop(IGraphTask task) 
		{
			return RowsProps(task);
		}

		private static IWorksheet GENDER_ghh_pov(IGraphTask task) 
		{
			return RowsProps(task);
		}


		private static IWorksheet GENDER_ghh_distr(IGraphTask task) 
		{
			return RowsProps(task);
		}

		private static IWorksheet GENDER_ghh_distr1(IGraphTask task) 
		{
			return RowsProps(task);
		}

		/// <summary>
		/// The vlabel argument is passed empty; ConcentrationGraph takes its titles from text keys
		/// instead.
		/// </summary>
		private static IWorksheet GENDER_mf_conccurve(IGraphTask task) 
		{
			return ConcentrationGraph(task,"");
		}


		/// <summary>
		/// DensityGraph itself branches on the table code, so both pdf tables share this entry
		/// point.
		/// </summary>
		private static IWorksheet GENDER_earinigs_pdf1(IGraphTask task) 
		{
			return DensityGraph(task);
		}

		private static IWorksheet GENDER_earinigs_pdf2(IGraphTask task) 
		{
			return DensityGraph(task);
		}

	}
}
