/*
 * Turns a ".dta" data file, found from the task's work folder and table code, into charts and
 * shape diagrams on the task's worksheet. SP_graph1 and SP_graph3 first copy values into a new
 * sibling worksheet named after the task sheet plus "_DATA". Their charts then reference those
 * cells by fixed row and column positions, so the copy layout and the chart ranges must change
 * together. SP_graph2 draws overlapping ovals, text boxes and a legend directly, and returns null
 * instead of a data sheet. Each builder sets task.formatting.PortraitOrientation, and the two
 * chart builders do so before creating the FrameManager that supplies chart rectangles from that
 * formatting.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Globalization;
using VelnoTro.Local;
using SpreadsheetGear;
using Out.Editable;
using SpreadsheetGear.Charts;
using SpreadsheetGear.Shapes;
using DSContainer;
using DSContainer.Core;
using DSContainer.Core.Interfaces;
using VelnoTro.Lib;

namespace VelnoTro.Modules.SP
{
    internal class Grapher
    {
        /// <summary>
        /// Passed as the second argument of every TEXT.GetString lookup in this class.
        /// </summary>
        private const string ModuleTag = "sp";
        private static string GetString( string entry ) { return TEXT.GetString( entry, ModuleTag ); }

        private static string GetGrapherInfo()
        {
            return "v1.0";
        }
        
        /// <summary>
        /// Invariant culture keeps variable-name indices and percentage strings the same whatever
        /// the machine's regional settings.
        /// </summary>
        private static CultureInfo GraphCulture
        {
            get { return CultureInfo.InvariantCulture; }
        }
        
        /// <summary>
        /// Asks PaletteManager for the "rainbow" palette on every access.
        /// </summary>
        private static SpreadsheetGear.Color[] GraphPalette
        {
            get { return PaletteManager.GetPalette( "rainbow" ); }
        }

        /// <summary>
        /// Writes data from a Container to a worksheet in the given column of the given worksheet
        /// </summary>
        private static void EmitDataVector( IWorksheet sheet, int row, int col, IContainer container, string varname )
        {
            // Writes one cell per observation downward from row. With row 1 and 101 observations,
            // rows 1 through 101 are filled; an empty container writes nothing.
            for( int i = 0; i < container.Count; i++ )
            {
                sheet.Cells[row + i, col].Value = container[varname, i];
            }
        }

        /// <summary>
        /// Lays out the data sheet with row 0 as headers and rows from 1 as values, leaving column
        /// 0 empty. It then adds one concentration chart per channel.
        /// </summary>
        private static IWorksheet SP_graph1( IGraphTask task )
        {
            task.formatting.PortraitOrientation = false;
            IWorksheet data = task.sheet.Workbook.Worksheets.Add();
            data.Name = task.sheet.Name + "_DATA";
            FrameManager fm = new FrameManager() { Formatting = task.formatting };
            // The path is plain concatenation, so workfolder needs its own trailing separator.
            Container con = ContainerFacade.Load( task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage );

            int column = 1;
            // PutOneGraphConcentration reads "p" from column 1 and "wa" from column 2 by fixed
            // index, so these two must stay in these columns.
            EmitDataVector( data, 1, column, con, "p" );
            data.Cells[0, column].Value = GetString( "ZZZEQUALITY" );
            column++;
            EmitDataVector( data, 1, column, con, "wa" );
            data.Cells[0, column].Value = GetString( "ZZZLEGEND_WA" );

            // Two increments leave column 3 blank, so channel blocks start at column 4.
            column++;
            column++;

            string[] channels = new[] { "t", "sa", "lm", "si" };
            int[] datasets = new int[channels.Length];

            for( int j=0; j < channels.Length; j++ )
            {
                int inicolumn = column;
                // For channel "sa" the mask is "y{0}sa", giving names y1sa, y2sa and so on.
                string varmask = "y{0}" + channels[j];
                // The inner loop then reads names numbered 1 through this count.
                datasets[j] = GraphUtils.VarCountByMask( con, varmask );
                
                for( int i=1; i<=datasets[j] ; i++ )
                {
                    string n = i.ToString( GraphCulture );
                    string varname = string.Format( varmask, n );
                    string varlabel = con.GetVarLabel( varname );
                    // The header doubles as the series name once the chart reads row 0.
                    varlabel = task.Localizer.Decode( varlabel );
                    data.Cells[0, column].Value = varlabel;

                    EmitDataVector( data, 1, column, con, varname );
                    column++;
                }
                // A blank column separates blocks. Example: three "t" variables fill columns 4–6
                // and leave 7 blank; two "sa" variables fill 8–9.
                column++;

                // inicolumn and the block's count tell the chart exactly which columns belong to
                // this channel.
                IChart chart = PutOneGraphConcentration( task, data, fm.GraphFrameN(j+1,2), inicolumn, datasets[j] );
                chart.ChartTitle.Text = task.Localizer.Decode( "ZZZTITLE_" + channels[j] );
            }

            return data;
        }

        /// <summary>
        /// Builds an XY scatter chart with three kinds of series, all spanning rows 1–101 whatever
        /// the container's length. Series one plots column 1 against itself. Series two plots
        /// column 2 against column 1. Then come nYears series from consecutive columns starting at
        /// column.
        /// </summary>
        private static IChart PutOneGraphConcentration
        (
            IGraphTask task,
            IWorksheet shd ,Rectangle r,
            int column,
            int nYears
        )
        {
            IWorksheet sheet = task.sheet;
            IShape shape = sheet.Shapes.AddChart( ( double ) r.Left, ( double ) r.Top, ( double ) r.Width, ( double ) r.Height );
            IChart c = shape.Chart;

            c.ChartType = ChartType.XYScatterLineMarkers;

            ISeries ser1 = c.SeriesCollection.Add();
            // Using the same range for X and Y gives points (x, x), a diagonal reference line.
            ser1.XValues = shd.Cells[1, 1, 101, 1];
            ser1.Values = shd.Cells[1, 1, 101, 1];
            ser1.Format.Line.Visible = true;
            ser1.MarkerStyle = MarkerStyle.None;
            // Value.ToString() is called on the header cell, so it must hold a value.
            ser1.Name = shd.Cells[0, 1].Value.ToString();
            // Colour indices 0 and 1 go to the first two series, and each extra series uses i+1,
            // so year 1 gets index 2.
            task.SeriesColorizer.FormatLine( ser1.Format.Line, 0 );

            ISeries ser2 = c.SeriesCollection.Add();
            ser2.XValues = shd.Cells[1, 1, 101, 1];
            ser2.Values = shd.Cells[1, 2, 101, 2];
            ser2.Format.Line.Visible = true;
            ser2.MarkerStyle = MarkerStyle.None;
            ser2.Name = shd.Cells[0, 2].Value.ToString();
            task.SeriesColorizer.FormatLine( ser2.Format.Line, 1 );

            for( int i = 1; i <= nYears; i++ )
            {
                ISeries ser3 = c.SeriesCollection.Add();
                ser3.XValues = shd.Cells[1, 1, 101, 1];
                // With column 4 and three years, i = 1..3 reads columns 4, 5 and 6.
                ser3.Values = shd.Cells[1, column + i - 1, 101, column + i - 1];
                ser3.Format.Line.Visible = true;
                task.SeriesColorizer.FormatLine( ser3.Format.Line, i+1 );
                ser3.MarkerStyle = MarkerStyle.None;
                ser3.Name = GetString( shd.Cells[0, column + i - 1].Value.ToString() );
            }

            // titles and grids and decorations

            c.HasTitle = true;
            c.ChartTitle.Font.Size = 10;

            c.HasLegend = true;
            c.Legend.Position = LegendPosition.Right;
            c.Legend.Font.Size = 6;

            IAxis ax1 = c.Axes[AxisType.Value];
            ax1.MajorGridlines.Format.Line.Visible = true;
            ax1.MajorGridlines.Format.Line.ForeColor.RGB = PaletteManager.GridColor;
            ax1.MajorGridlines.Format.Line.BackColor.RGB = PaletteManager.GridColor;
            ax1.HasTitle = true;
            ax1.AxisTitle.Text = GetString( "ZZZCUMUL_BFTS" );
            ax1.AxisTitle.Font.Size = 6;
            ax1.TickLabels.Font.Size = 6;
            // Both axes are capped at 1, and MakeSquare then gives equal proportions, so the
            // diagonal runs corner to corner.
            ax1.MaximumScale = 1;


            IAxis ax2 = c.Axes[AxisType.Category];
            ax2.HasTitle = true;
            ax2.AxisTitle.Text = GetString( "ZZZCUMUL_PROP" );
            ax2.AxisTitle.Font.Size = 6;
            ax2.TickLabels.Font.Size = 6;
            ax2.MaximumScale = 1;        

            GraphLayoutUtils.MakeSquare( shape );

            return c;
        }

        /// <summary>
        /// Draws three translucent 256-point ovals, eight borderless text boxes and a three-entry
        /// colour legend on the task sheet. It then fills the text boxes with percentages from the
        /// "shares" variable.
        /// </summary>
        private static IWorksheet SP_graph2( IGraphTask task )
        {
            // Top-left corners of the three ovals.
            Point ps = new Point( 10, 40 );
            Point pi = new Point( 180, 40 );
            Point pl = new Point( 95, 168 );
            int width = 51;
            int height = 30;
            // Integer arithmetic: width/2 is 25, so xs = 10+85+25 = 120, xi = 180+64+25 = 269 and
            // xl = 389/2 = 194.
            int xs = ps.X + 85 + width/2;
            int xi = pi.X + 64 + width/2;
            int xl = ( xs + xi )/2;

            SpreadsheetGear.Color transparent = Colors.Transparent;
            IShape shs = task.sheet.Shapes.AddShape( AutoShapeType.Oval, ps.X, ps.Y, 256, 256 );
            shs.Fill.ForeColor.RGB = SpreadsheetGear.Color.FromArgb( 172, 211, 166 );
            // Partial transparency keeps the overlapping regions of the ovals visible.
            shs.Fill.Transparency = 0.25;

            IShape shi = task.sheet.Shapes.AddShape( AutoShapeType.Oval, pi.X, pi.Y, 256, 256 );
            shi.Fill.ForeColor.RGB = SpreadsheetGear.Color.FromArgb( 214, 154, 155 );
            shi.Fill.Transparency = 0.25;

            IShape shl = task.sheet.Shapes.AddShape( AutoShapeType.Oval, pl.X, pl.Y, 256, 256 );
            shl.Fill.ForeColor.RGB = SpreadsheetGear.Color.FromArgb( 156, 158, 196 );
            shl.Fill.Transparency = 0.25;

            // Placed at y = 229.8 + 15 = 244.8.
            var s = task.sheet.Shapes.AddTextBox( xs, 229.8 + height / 2d, width, height ); 
            s.TextFrame.Characters.Text = "Overlap1"; 
            // Fill and border get the transparent colour and full transparency, so only the text
            // shows.
            s.Fill.ForeColor.RGB = transparent; s.Line.ForeColor.RGB = transparent;
            s.Fill.BackColor.RGB = transparent; s.Line.BackColor.RGB = transparent;
            s.Fill.Transparency = 1; s.Line.Transparency = 1;
            s.TextFrame.HorizontalAlignment = HAlign.Center;

            var i = task.sheet.Shapes.AddTextBox( xi, 229.8 + height / 2d, width, 30 );
            i.TextFrame.Characters.Text = "Overlap2";
            i.Fill.ForeColor.RGB = transparent; i.Line.ForeColor.RGB = transparent;
            i.Fill.BackColor.RGB = transparent; i.Line.BackColor.RGB = transparent;
            i.Fill.Transparency = 1; i.Line.Transparency = 1;
            i.TextFrame.HorizontalAlignment = HAlign.Center;

            var si = task.sheet.Shapes.AddTextBox( xl, 114.6 + height / 2d, width, height );
            si.TextFrame.Characters.Text = "Overlap3";
            si.Fill.ForeColor.RGB = transparent; si.Line.ForeColor.RGB = transparent;
            si.Fill.BackColor.RGB = transparent; si.Line.BackColor.RGB = transparent;
            si.Fill.Transparency = 1; si.Line.Transparency = 1;
            si.TextFrame.HorizontalAlignment = HAlign.Center;

            var sl = task.sheet.Shapes.AddTextBox( xl, 165.8 + height / 2d, width, height );
            sl.TextFrame.Characters.Text = "Overlap4";
            sl.Fill.ForeColor.RGB = transparent; sl.Line.ForeColor.RGB = transparent;
            sl.Fill.BackColor.RGB = transparent; sl.Line.BackColor.RGB = transparent;
            sl.Fill.Transparency = 1; sl.Line.Transparency = 1;
            sl.TextFrame.HorizontalAlignment = HAlign.Center;

            // pl.Y + 179.2 puts this box at y = 347.2.
            var li = task.sheet.Shapes.AddTextBox( xl, pl.Y + 179.2, width, height );
            li.TextFrame.Characters.Text = "Overlap5";
            li.Fill.ForeColor.RGB = transparent; li.Line.ForeColor.RGB = transparent;
            li.Fill.BackColor.RGB = transparent; li.Line.BackColor.RGB = transparent;
            li.Fill.Transparency = 1; li.Line.Transparency = 1;
            li.TextFrame.HorizontalAlignment = HAlign.Center;

            // xs - 64 gives x = 56.
            var sli = task.sheet.Shapes.AddTextBox( xs - 64, 140.2 + height / 2d, width, height );
            sli.TextFrame.Characters.Text = "Overlap6";
            sli.Fill.ForeColor.RGB = transparent; sli.Line.ForeColor.RGB = transparent;
            sli.Fill.BackColor.RGB = transparent; sli.Line.BackColor.RGB = transparent;
            sli.Fill.Transparency = 1; sli.Line.Transparency = 1;
            sli.TextFrame.HorizontalAlignment = HAlign.Center;

            // xi + 64 gives x = 333.
            var ils = task.sheet.Shapes.AddTextBox( xi + 64, 140.2 + height / 2d, width, height );
            ils.TextFrame.Characters.Text = "Overlap7";
            ils.Fill.ForeColor.RGB = transparent; ils.Line.ForeColor.RGB = transparent;
            ils.Fill.BackColor.RGB = transparent; ils.Line.BackColor.RGB = transparent;
            ils.Fill.Transparency = 1; ils.Line.Transparency = 1;
            ils.TextFrame.HorizontalAlignment = HAlign.Center;

            var sili = task.sheet.Shapes.AddTextBox( xi + 64, pl.Y + 217.6, width, height );
            sili.TextFrame.Characters.Text = "Overlap8";
            sili.Fill.ForeColor.RGB = transparent; sili.Line.ForeColor.RGB = transparent;
            sili.Fill.BackColor.RGB = transparent; sili.Line.BackColor.RGB = transparent;
            sili.Fill.Transparency = 1; sili.Line.Transparency = 1;
            sili.TextFrame.HorizontalAlignment = HAlign.Center;

            // legend

            var lss = task.sheet.Shapes.AddShape( AutoShapeType.Rectangle, 10, 449.6, height, height );
            // Each swatch copies its oval's colour, so the legend stays in step if an oval colour
            // changes.
            lss.Fill.ForeColor.RGB = shs.Fill.ForeColor.RGB; 

            // The label box starts after the swatch and a gap: 10 + 30 + 10 = 50.
            var ss = task.sheet.Shapes.AddShape( AutoShapeType.Rectangle, 10 + height + 10, 449.6, 409.6, height );
            ss.Fill.ForeColor.RGB = transparent; ss.Fill.Transparency = 1; ss.Line.ForeColor.RGB = transparent; ss.Line.Transparency = 1;
            ss.TextFrame.Characters.Text = GetString( "ZZZALL_SI" );
            ss.TextFrame.HorizontalAlignment = HAlign.Left;

            // Rows step by (int)(30 * 1.5) = 45 points: y = 494.6, then 539.6.
            var llm = task.sheet.Shapes.AddShape( AutoShapeType.Rectangle, 10, 449.6 + (int)(height*1.5), height, height );
            llm.Fill.ForeColor.RGB = shi.Fill.ForeColor.RGB; 

            var lm = task.sheet.Shapes.AddShape( AutoShapeType.Rectangle, 10 + height + 10, 449.6 + (int)( height * 1.5 ), 409.6, height );
            lm.Fill.ForeColor.RGB = transparent; lm.Fill.Transparency = 1; lm.Line.ForeColor.RGB = transparent; lm.Line.Transparency = 1;
            lm.TextFrame.Characters.Text = GetString( "ZZZALL_LM" );
            lm.TextFrame.HorizontalAlignment = HAlign.Left;

            var lssi = task.sheet.Shapes.AddShape( AutoShapeType.Rectangle, 10, 449.6 + (int)( height * 3 ), height, height );
            lssi.Fill.ForeColor.RGB = shl.Fill.ForeColor.RGB;

            var ssi = task.sheet.Shapes.AddShape( AutoShapeType.Rectangle, 10 + height+10, 449.6 + (int)( height * 3 ), 409.6, height );
            ssi.Fill.ForeColor.RGB = transparent; ssi.Fill.Transparency = 1; ssi.Line.ForeColor.RGB = transparent; ssi.Line.Transparency = 1;
            ssi.TextFrame.Characters.Text = GetString( "ZZZALL_SA" );
            ssi.TextFrame.HorizontalAlignment = HAlign.Left;

            // No FrameManager is used here, so the orientation only affects the page setup.
            task.formatting.PortraitOrientation = true;

            Container con = ContainerFacade.Load( task.workfolder + task.tableCode + ".dta", GraphConsts.CodePage );
            string[] str = new string[8];
            // Text box k shows row order[k] of "shares"; the first box gets row 4 and the last
            // gets row 7. The container needs at least eight rows.
            int[] order = { 4, 5, 3, 6, 2, 0, 1, 7 };
            IFormatProvider culture = GraphCulture.NumberFormat;
            for( int k = 0; k < 8; k++)
            {
                // Shares are divided by 100 because "P" multiplies by 100. For example 12.5
                // becomes 0.125 and then "12.50 %" in the invariant culture; the Replace strips
                // the space, giving "12.50%".
                str[k] = (con.GetValueAsNumeric( "shares", order[k] ) / 100d).ToString( "P", culture );
                str[k] = str[k].Replace(" ",""); // clean !
            }

            s.TextFrame.Characters.Text = str[0];
            i.TextFrame.Characters.Text = str[1];
            si.TextFrame.Characters.Text = str[2];
            sl.TextFrame.Characters.Text = str[3];
            li.TextFrame.Characters.Text = str[4];
            sli.TextFrame.Characters.Text = str[5];
            ils.TextFrame.Characters.Text = str[6];
            sili.TextFrame.Characters.Text = str[7];

            // Unlike the other builders, no data sheet is returned.
            return null;
        }

        /// <summary>
        /// Draws one clustered column chart from lbl1/val1, or two stacked charts when a second set
        /// exists. It gives the second chart the same value-axis maximum as the first.
        /// </summary>
        private static IWorksheet SP_graph3( IGraphTask task )
        {
            string path = task.workfolder + task.tableCode + ".dta";
            Container con = ContainerFacade.Load( path, GraphConsts.CodePage );

            int nPoints = con.Count;

            // Counts lbl1, lbl2 and so on. Only sets 1 and 2 are read below, so any further sets
            // are not drawn.
            int ndataSets = GraphUtils.VarCountByMask( con, "lbl{0}" );

            // Portrait only when two charts must be stacked top and bottom.
            task.formatting.PortraitOrientation = ( ndataSets > 1 );

            FrameManager fm = new FrameManager() { Formatting = task.formatting };
            

            IWorksheet data = task.sheet.Workbook.Worksheets.Add();
            data.Name = task.sheet.Name + "_DATA";
            // Sheet row i holds observation i - 1. Columns 0–1 take set one's label and value, and
            // columns 2–3 take set two's.
            for( int i = 1; i <= nPoints; i++ )
            {
                data.Cells[i, 0].Value = task.Localizer.Decode( con.GetValueAsString( "lbl1", i - 1 ) );
                data.Cells[i, 1].Value = con.GetValueAsNumeric( "val1", i - 1 );
                if( ndataSets > 1 )
                {
                    data.Cells[i, 2].Value = task.Localizer.Decode( con.GetValueAsString( "lbl2", i - 1 ) );
                    data.Cells[i, 3].Value = con.GetValueAsNumeric( "val2", i - 1 );
                }
            }

            // Only one chart is drawn when ndataSets is 0 or 1, using the full frame.
            Rectangle r = ndataSets > 1 ? fm.TopFrame : fm.FullFrame;
            IShape shape = task.sheet.Shapes.AddChart( r.Left, r.Top, r.Width, r.Height );
            IChart chart = shape.Chart;
            
            chart.ChartType = ChartType.ColumnClustered;
            chart.HasTitle = true;
            chart.ChartTitle.Text = GetString( "ZZZTITLE_POOR" );
            chart.HasLegend = false;
            chart.Axes[AxisType.Value].HasTitle = true;
            chart.Axes[AxisType.Value].AxisTitle.Text = GetString( "ZZZHAXIS_REDUC" );
            chart.Axes[AxisType.Value].AxisTitle.Font.Size = 6;

            ISeries series = chart.SeriesCollection.Add();
            series.Values = data.Cells[1, 1, nPoints, 1];
            series.XValues = data.Cells[1, 0, nPoints, 0];
            series.Format.Fill.ForeColor.RGB = PaletteManager.StataBlue;

            if( ndataSets > 1 )
            {
                r = fm.BottomFrame;
                shape = task.sheet.Shapes.AddChart( r.Left, r.Top, r.Width, r.Height );
                IChart chart2 = shape.Chart;
            
                chart2.ChartType = ChartType.ColumnClustered;
                chart2.HasTitle = true;
                chart2.ChartTitle.Text = GetString( "ZZZTITLE_E_POOR" );
                chart2.HasLegend = false;
                chart2.Axes[AxisType.Value].HasTitle = true;
                chart2.Axes[AxisType.Value].AxisTitle.Text = GetString( "ZZZHAXIS_REDUC" );
                chart2.Axes[AxisType.Value].AxisTitle.Font.Size = 6;

                ISeries series2 = chart2.SeriesCollection.Add();
                series2.Values = data.Cells[1, 3, nPoints, 3];
                series2.XValues = data.Cells[1, 2, nPoints, 2];
                series2.Format.Fill.ForeColor.RGB = PaletteManager.StataRed;

                // harmonize vertical axis range

                double max = chart.Axes[AxisType.Value].MaximumScale;
                // The larger of the two maxima is applied to both charts, so bar heights compare
                // on one scale.
                if( chart2.Axes[AxisType.Value].MaximumScale > max ) 
                    max = chart2.Axes[AxisType.Value].MaximumScale;

                chart.Axes[AxisType.Value].MaximumScale = max;
                chart2.Axes[AxisType.Value].MaximumScale = max;

            }

            return data;
            
        }
    } // class Grapher
} 
