namespace Zalvedor.Core.Geo;

/// <summary>
/// A geodetic position on the WGS-84 ellipsoid, with its meridional (Mercator) latitude.
/// </summary>
public readonly struct GeoPoint : IEquatable<GeoPoint>
{
    private GeoPoint(Angle lat, Angle lon)
    {
        LatGeodetic = lat;
        Lon = lon;
    }

    public static GeoPoint FromGeodetic(double latDegrees, double lonDegrees) =>
        new GeoPoint(Angle.FromDegrees(latDegrees), Angle.FromDegrees(lonDegrees));

    public static GeoPoint FromGeodetic(Angle lat, Angle lon) => new GeoPoint(lat, lon);

    public Angle LatGeodetic { get; }

    public Angle Lon { get; }

    /// <summary>
    /// The isometric latitude: the y of the point on a Mercator chart, as an angle. Rhumb lines
    /// are straight lines in (longitude, meridional latitude).
    /// </summary>
    public Angle LatMeridional => new Angle(Wgs84.Meridional(LatGeodetic.Radians), AngleUnits.Radians);

    public SPoint ToSPoint() => new SPoint(this);

    public bool Equals(GeoPoint other) => LatGeodetic.Equals(other.LatGeodetic) && Lon.Equals(other.Lon);
    public override bool Equals(object? obj) => obj is GeoPoint p && Equals(p);
    public override int GetHashCode() => HashCode.Combine(LatGeodetic, Lon);

    public override string ToString() => ToSPoint().ToString();
}
