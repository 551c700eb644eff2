namespace Zalvedor.Core.Geo;

/// <summary>
/// A rhumb-line segment on the WGS-84 ellipsoid, given by its two ends or by a start, a bearing
/// and a length.
/// </summary>
public class GeoLine_Rhumb
{
    public GeoLine_Rhumb(GeoPoint start, GeoPoint end)
    {
        Start = start;
        End = end;
        HeadingStart = Measure.Rhumb.Measure(start, end).StartBearing;
    }

    public GeoLine_Rhumb(GeoPoint start, Bearing heading, Distance length)
    {
        Start = start;
        HeadingStart = heading;
        End = Measure.Rhumb.Move(start, heading, length);
    }

    public GeoPoint Start { get; }

    public GeoPoint End { get; }

    /// <summary>
    /// The bearing at the start, which a rhumb line holds all the way.
    /// </summary>
    public Bearing HeadingStart { get; }
}
