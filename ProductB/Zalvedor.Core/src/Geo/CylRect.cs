using System.Globalization;

namespace Zalvedor.Core.Geo;

/// <summary>
/// A latitude/longitude rectangle on the cylinder: a latitude band and a longitude arc that runs
/// east from its west edge and may cross the date line. The default value is empty.
/// </summary>
public readonly struct CylRect
{
    private readonly double _south;
    private readonly double _north;
    private readonly double _west;
    private readonly double _lonRange;
    private readonly bool _set;

    private CylRect(double south, double north, double west, double lonRange)
    {
        _south = south;
        _north = north;
        _lonRange = Math.Min(lonRange, 360.0);
        _west = _lonRange >= 360.0 ? -180.0 : Wgs84.WrapLonDegrees(west);
        _set = true;
    }

    /// <summary>
    /// The rectangle holding one point.
    /// </summary>
    public CylRect(SPoint p) : this(p.GeodeticLatDegs, p.GeodeticLatDegs, p.LonDegs, 0.0)
    {
    }

    /// <summary>
    /// The smallest rectangle holding both points: its longitude arc is the shorter way between
    /// them.
    /// </summary>
    public CylRect(SPoint a, SPoint b)
    {
        this = new CylRect(a).Union(b);
    }

    public static CylRect Empty => default;

    public static CylRect World() => new CylRect(-90.0, 90.0, -180.0, 360.0);

    /// <summary>
    /// From edges in integer coordinate units (10^7 per degree). The longitude arc runs east from
    /// <paramref name="west"/> to <paramref name="east"/>, so west greater than east crosses the
    /// date line.
    /// </summary>
    public static CylRect FromICU(int north, int south, int east, int west)
    {
        double w = west / SPoint.IcuPerDegree, e = east / SPoint.IcuPerDegree;
        double range = e - w;
        if (range < 0) range += 360.0;
        return new CylRect(south / SPoint.IcuPerDegree, north / SPoint.IcuPerDegree, w, range);
    }

    internal static CylRect FromEdges(double south, double north, double west, double lonRange) =>
        new CylRect(south, north, west, lonRange);

    public bool IsEmpty => !_set;

    public double NorthGeodeticDegrees => _north;

    public double SouthGeodeticDegrees => _south;

    public Angle LonRange => Angle.FromDegrees(_set ? _lonRange : 0.0);

    public SPoint Centre => SPoint.FromDegs((_north + _south) / 2, Wgs84.WrapLonDegrees(_west + _lonRange / 2));

    public SPoint NorthEast => SPoint.FromDegs(_north, Wgs84.WrapLonDegrees(_west + _lonRange));

    public SPoint SouthWest => SPoint.FromDegs(_south, _west);

    public CylRect Union(SPoint p) => Union(new CylRect(p));

    public CylRect Union(CylRect other) => Union(ref other);

    /// <summary>
    /// The smallest rectangle holding both. Of the two ways to join the longitude arcs, the
    /// shorter is taken, so joining 170°E and 170°W gives 20° across the date line.
    /// </summary>
    public CylRect Union(ref CylRect other)
    {
        if (other.IsEmpty) return this;
        if (IsEmpty) return other;
        // Arc from this west edge eastwards to cover the other, and the other way round.
        double fromThis = Math.Max(_lonRange, EastOffset(_west, other._west) + other._lonRange);
        double fromOther = Math.Max(other._lonRange, EastOffset(other._west, _west) + _lonRange);
        double south = Math.Min(_south, other._south), north = Math.Max(_north, other._north);
        return fromThis <= fromOther
            ? new CylRect(south, north, _west, fromThis)
            : new CylRect(south, north, other._west, fromOther);
    }

    /// <summary>
    /// True when the rectangles share any point, edges included; an empty one meets nothing.
    /// </summary>
    public bool Intersects(ref CylRect other)
    {
        if (IsEmpty || other.IsEmpty) return false;
        if (_south > other._north || other._south > _north) return false;
        return EastOffset(_west, other._west) <= _lonRange || EastOffset(other._west, _west) <= other._lonRange;
    }

    /// <summary>
    /// How far east of <paramref name="from"/> the longitude <paramref name="to"/> lies, 0 to 360.
    /// </summary>
    private static double EastOffset(double from, double to)
    {
        var d = (to - from) % 360.0;
        return d < 0 ? d + 360.0 : d;
    }

    public override string ToString() => IsEmpty
        ? "Empty"
        : string.Format(CultureInfo.InvariantCulture, "S {0} N {1} W {2} range {3}", _south, _north, _west, _lonRange);
}
