// Stand-in for SpreadsheetGear (a commercial library that is not served here): the interfaces and
// enumerations of charts and drawn shapes that the module Graphers call. A chart or shape is kept
// as set and is drawn with EPPlus 4.5.3.3 when the workbook is saved (see Charts.cs).
namespace SpreadsheetGear.Shapes
{
    using SpreadsheetGear.Charts;

    public enum AutoShapeType { Rectangle, Oval }

    public enum LineDashStyle { Solid, SquareDot, RoundDot, Dash, LongDash, SystemDot }

    public partial interface IShapes
    {
        int Count { get; }
        IShape this[int index] { get; }
        IShape AddChart(double left, double top, double width, double height);
        IShape AddShape(AutoShapeType type, double left, double top, double width, double height);
        IShape AddTextBox(double left, double top, double width, double height);
    }

    public partial interface IShape
    {
        double Left { get; set; }
        double Top { get; set; }
        IFillFormat Fill { get; }
        ILineFormat Line { get; }
        void Delete();
    }

    public partial interface ITextFrame
    {
        HAlign HorizontalAlignment { get; set; }
    }

    public partial interface ICharacters
    {
        string Text { get; set; }
    }

    public interface IColorFormat
    {
        Color RGB { get; set; }
    }

    public partial interface ILineFormat
    {
        IColorFormat ForeColor { get; }
        IColorFormat BackColor { get; }
        bool Visible { get; set; }
        double Weight { get; set; }
        LineDashStyle DashStyle { get; set; }
        double Transparency { get; set; }
    }

    public interface IFillFormat
    {
        IColorFormat ForeColor { get; }
        IColorFormat BackColor { get; }
        bool Visible { get; set; }
        double Transparency { get; set; }
    }
}

namespace SpreadsheetGear.Charts
{
    using SpreadsheetGear.Shapes;

    public enum ChartType
    {
        Line, LineMarkers, Bar, BarClustered, BarStacked100, ColumnClustered, ColumnStacked, ColumnStacked100,
        Pie, Radar, AreaStacked, StackedArea, XYScatter, XYScatterLines, XYScatterLinesNoMarkers, XYScatterLineMarkers
    }

    public enum RowCol { Rows, Columns }

    public enum AxisType { Category, Value }

    public enum AxisCrosses { Automatic, Custom, Maximum, Minimum }

    public enum MarkerStyle { Automatic, None, Square, Circle }

    public enum ErrorBarDirection { X, Y }

    public enum ErrorBarInclude { Both, Plus, Minus }

    public enum ErrorBarType { FixedValue, Percent, StDev, StError, Custom }

    public partial interface IChart
    {
        ChartType ChartType { get; set; }
        void SetSourceData(IRange source, RowCol rowCol);
        ISeriesCollection SeriesCollection { get; }
        bool HasTitle { get; set; }
        IChartTitle ChartTitle { get; }
        bool HasLegend { get; set; }
        IAxes Axes { get; }
        IHasAxis HasAxis { get; }
        IChartGroups ChartGroups { get; }
        IChartArea ChartArea { get; }
    }

    public interface IChartFormat
    {
        ILineFormat Line { get; }
        IFillFormat Fill { get; }
    }

    public interface IChartTitle
    {
        string Text { get; set; }
        IFont Font { get; }
    }

    public partial interface ILegend
    {
        IFont Font { get; }
    }

    public partial interface IPlotArea
    {
        IChartFormat Format { get; }
    }

    public interface IChartArea
    {
        IChartFormat Format { get; }
    }

    public interface IAxes
    {
        IAxis this[AxisType type] { get; }
    }

    public interface IHasAxis
    {
        bool this[AxisType type] { get; set; }
    }

    public interface IAxis
    {
        bool HasTitle { get; set; }
        IAxisTitle AxisTitle { get; }
        ITickLabels TickLabels { get; }
        bool HasMajorGridlines { get; set; }
        IGridlines MajorGridlines { get; }
        double MaximumScale { get; set; }
        double MinimumScale { get; set; }
        double MajorUnit { get; set; }
        double MinorUnit { get; set; }
        AxisCrosses Crosses { get; set; }
        double CrossesAt { get; set; }
        IChartFormat Format { get; }
    }

    public interface IAxisTitle
    {
        string Text { get; set; }
        IFont Font { get; }
    }

    public interface ITickLabels
    {
        IFont Font { get; }
        string NumberFormat { get; set; }
        bool NumberFormatLinked { get; set; }
        int Orientation { get; set; }
    }

    public interface IGridlines
    {
        IChartFormat Format { get; }
    }

    public interface IChartGroups
    {
        IChartGroup this[int index] { get; }
    }

    public interface IChartGroup
    {
        int Overlap { get; set; }
        int GapWidth { get; set; }
        ITickLabels RadarAxisLabels { get; }
    }

    public interface ISeriesCollection
    {
        ISeries this[int index] { get; }
        int Count { get; }
        ISeries Add();
    }

    public interface ISeries
    {
        string Name { get; set; }
        /// <summary>
        /// The values: a range of cells.
        /// </summary>
        object Values { get; set; }
        object XValues { get; set; }
        ChartType ChartType { get; set; }
        MarkerStyle MarkerStyle { get; set; }
        int MarkerSize { get; set; }
        Color MarkerForegroundColor { get; set; }
        Color MarkerBackgroundColor { get; set; }
        IChartFormat Format { get; }
        bool HasDataLabels { get; set; }
        IDataLabels DataLabels { get; }
        IPoints Points { get; }
        bool HasErrorBars { get; set; }
        IErrorBars ErrorBar(ErrorBarDirection direction, ErrorBarInclude include, ErrorBarType type, object amount, object minusValues);
    }

    public interface IDataLabels
    {
        bool ShowValue { get; set; }
        string NumberFormat { get; set; }
        IFont Font { get; }
    }

    public interface IPoints
    {
        IPoint this[int index] { get; }
    }

    public interface IPoint
    {
        IChartFormat Format { get; }
    }

    public interface IErrorBars
    {
        IChartFormat Format { get; }
    }
}
