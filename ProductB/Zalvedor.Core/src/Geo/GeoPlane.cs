namespace Zalvedor.Core.Geo;

/// <summary>
/// Geometry on the latitude/longitude plane: a polygon's edges are straight in degrees of
/// latitude and longitude. Rings may cross the date line.
/// </summary>
public sealed class GeoPlane
{
    public static GeoPlane Instance { get; } = new GeoPlane();

    private GeoPlane()
    {
    }

    /// <summary>
    /// True when the point lies inside the ring (closed from its last point to its first).
    /// </summary>
    public bool PointInPolygon(ref SPoint point, IList<SPoint> ring)
    {
        if (ring.Count < 3) return false;
        var plane = PlanarRing.Unwrap(ring, PlanarRing.LatitudeY);
        double px = ring[0].LonDegs + Wgs84.WrapLonDegrees(point.LonDegs - ring[0].LonDegs);
        return PlanarRing.ContainsWrapped(plane, px, point.GeodeticLatDegs);
    }
}
