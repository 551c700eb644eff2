/*
 * Stores a position as two doubles in degrees, with latitude first. Radians are converted once, at
 * construction, through Wgs84.ToDegrees. The position can be read back in degrees or as rounded
 * integer coordinate units, and it converts to GeoPoint through GeoPoint.FromGeodetic, also
 * implicitly. Equality and hashing compare the exact doubles.
 */
using System.Globalization;

namespace Zalvedor.Core.Geo;

/// <summary>
/// A compact geodetic position (WGS-84) held as latitude and longitude in degrees.
/// </summary>
public readonly struct SPoint : ILatLon, IEquatable<SPoint>
{
    /// <summary>
    /// Integer coordinate units: 10^7 per degree, as in S-57 coordinate fields.
    /// </summary>
    internal const double IcuPerDegree = 10000000.0;

    private readonly double _lat;
    private readonly double _lon;

    /// <summary>
    /// Latitude first, then longitude.
    /// </summary>
    public SPoint(double lat, double lon, AngleUnits units)
    {
        // No range check or wrapping is done, so a latitude of 95 or a longitude of 190 is stored
        // as given.
        if (units == AngleUnits.Radians)
        {
            lat = Wgs84.ToDegrees(lat);
            lon = Wgs84.ToDegrees(lon);
        }
        _lat = lat;
        _lon = lon;
    }

    public SPoint(GeoPoint point) : this(point.LatGeodetic.Degrees, point.Lon.Degrees, AngleUnits.Degrees)
    {
    }

    public static SPoint FromDegs(double lat, double lon) => new SPoint(lat, lon, AngleUnits.Degrees);

    public double GeodeticLatDegs => _lat;

    public double LonDegs => _lon;

    /// <summary>
    /// e.g. 51.12345678 degrees gives 511234567.8, which rounds to 511234568; Math.Round rounds
    /// halves to even, and ±180 degrees (1.8e9) still fits in an int.
    /// </summary>
    public int GeodeticLatICU => (int)Math.Round(_lat * IcuPerDegree);

    public int LonICU => (int)Math.Round(_lon * IcuPerDegree);

    public GeoPoint ToGeoPoint() => GeoPoint.FromGeodetic(_lat, _lon);

    public static implicit operator GeoPoint(SPoint p) => p.ToGeoPoint();

    public bool Equals(SPoint other) => _lat.Equals(other._lat) && _lon.Equals(other._lon);
    public override bool Equals(object? obj) => obj is SPoint p && Equals(p);
    public override int GetHashCode() => HashCode.Combine(_lat, _lon);
    public static bool operator ==(SPoint a, SPoint b) => a.Equals(b);
    public static bool operator !=(SPoint a, SPoint b) => !a.Equals(b);

    /// <summary>
    /// Seven decimals matches the 10^7 integer-unit precision.
    /// </summary>
    public override string ToString() =>
        string.Format(CultureInfo.InvariantCulture, "{0:0.#######}, {1:0.#######}", _lat, _lon);
}
