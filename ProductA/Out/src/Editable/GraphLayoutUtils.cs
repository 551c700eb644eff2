using SpreadsheetGear.Shapes;

namespace Out.Editable
{
    public class GraphLayoutUtils
    {
        /// <summary>
        /// Makes the plot area square on its shorter side and centres the legend in the space that
        /// is left: to the right on wide shapes, below on tall ones.
        /// </summary>
        public static void MakeSquare(IShape shape) // change shape to square
        {
            double width = shape.Width;
            double height = shape.Height;
            var graph = shape.Chart;

            // I.
            if (width >= height)
            {
                graph.Legend.Position = SpreadsheetGear.Charts.LegendPosition.Right;

                // set chart to square
                graph.PlotArea.Width = graph.PlotArea.Height;

                // find center of blank area on right side of graph
                double blank = width - graph.PlotArea.Width - graph.PlotArea.Left - 2;

                // find legend's left margin
                double legendMargin = blank - graph.Legend.Width;
                // If the legend is wider than the blank space, this margin goes negative and the
                // legend moves past the plot edge.
                legendMargin = legendMargin / 2;

                graph.Legend.Left = width - legendMargin - graph.Legend.Width;
            }
            
            // II.
            else
            {
                graph.Legend.Position = SpreadsheetGear.Charts.LegendPosition.Bottom;

                // set chart to square
                graph.PlotArea.Height = graph.PlotArea.Width;

                // find center of blank area on bottom
                double blank = height - graph.PlotArea.Height - graph.PlotArea.Top - 2;

                // find legend's top margin
                double legendMargin = blank - graph.Legend.Height;
                legendMargin = legendMargin / 2;

                graph.Legend.Top = height - legendMargin - graph.Legend.Height;
            }
        }
    }
}
