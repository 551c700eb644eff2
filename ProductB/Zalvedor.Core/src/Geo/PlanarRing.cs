namespace Zalvedor.Core.Geo;

/// <summary>
/// Plane geometry on (longitude, y) where y is latitude or Mercator y, both in degrees. Rings are
/// unwrapped so that their longitudes run on without a jump at the date line; a point or segment
/// is then tried at its own longitude and 360 degrees either side.
/// </summary>
internal static class PlanarRing
{
    /// <summary>
    /// Latitude beyond which Mercator y is held, so rings touching a pole stay finite.
    /// </summary>
    private const double MaxMercatorLat = 89.999;

    public static double MercatorY(SPoint p) =>
        Wgs84.ToDegrees(Wgs84.Meridional(Wgs84.ToRadians(Math.Clamp(p.GeodeticLatDegs, -MaxMercatorLat, MaxMercatorLat))));

    public static double LatitudeY(SPoint p) => p.GeodeticLatDegs;

    /// <summary>
    /// Longitudes follow on from the previous point by the shorter way round, starting at
    /// <paramref name="startLon"/> for the first point.
    /// </summary>
    public static (double X, double Y)[] Unwrap(IList<SPoint> points, Func<SPoint, double> y, double startLon)
    {
        var result = new (double X, double Y)[points.Count];
        double x = startLon;
        for (int i = 0; i < points.Count; i++)
        {
            if (i > 0) x += Wgs84.WrapLonDegrees(points[i].LonDegs - points[i - 1].LonDegs);
            result[i] = (x, y(points[i]));
        }
        return result;
    }

    public static (double X, double Y)[] Unwrap(IList<SPoint> points, Func<SPoint, double> y) =>
        points.Count == 0 ? Array.Empty<(double, double)>() : Unwrap(points, y, points[0].LonDegs);

    /// <summary>
    /// Even-odd ray test; the ring is closed from its last point back to its first.
    /// </summary>
    public static bool Contains((double X, double Y)[] ring, double px, double py)
    {
        bool inside = false;
        for (int i = 0, j = ring.Length - 1; i < ring.Length; j = i++)
        {
            var (xi, yi) = ring[i];
            var (xj, yj) = ring[j];
            if ((yi > py) != (yj > py) && px < (xj - xi) * (py - yi) / (yj - yi) + xi)
            {
                inside = !inside;
            }
        }
        return inside;
    }

    /// <summary>
    /// The point, tried at its longitude and 360 degrees either side.
    /// </summary>
    public static bool ContainsWrapped((double X, double Y)[] ring, double px, double py)
    {
        for (int k = -1; k <= 1; k++)
        {
            if (Contains(ring, px + 360.0 * k, py)) return true;
        }
        return false;
    }

    public static bool SegmentCrossesRing((double X, double Y)[] ring, (double X, double Y) a, (double X, double Y) b)
    {
        for (int i = 0, j = ring.Length - 1; i < ring.Length; j = i++)
        {
            if (SegmentsIntersect(a, b, ring[j], ring[i])) return true;
        }
        return false;
    }

    /// <summary>
    /// True when the closed segments share a point, touching and overlapping included.
    /// </summary>
    public static bool SegmentsIntersect((double X, double Y) p1, (double X, double Y) p2, (double X, double Y) q1, (double X, double Y) q2)
    {
        int o1 = Orientation(p1, p2, q1), o2 = Orientation(p1, p2, q2);
        int o3 = Orientation(q1, q2, p1), o4 = Orientation(q1, q2, p2);
        if (o1 != o2 && o3 != o4) return true;
        return (o1 == 0 && OnSegment(p1, p2, q1)) || (o2 == 0 && OnSegment(p1, p2, q2))
            || (o3 == 0 && OnSegment(q1, q2, p1)) || (o4 == 0 && OnSegment(q1, q2, p2));
    }

    private static int Orientation((double X, double Y) a, (double X, double Y) b, (double X, double Y) c)
    {
        double v = (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        return v > 1e-12 ? 1 : v < -1e-12 ? -1 : 0;
    }

    private static bool OnSegment((double X, double Y) a, (double X, double Y) b, (double X, double Y) p) =>
        p.X >= Math.Min(a.X, b.X) && p.X <= Math.Max(a.X, b.X) && p.Y >= Math.Min(a.Y, b.Y) && p.Y <= Math.Max(a.Y, b.Y);

    public static (double X, double Y)[] Shift((double X, double Y)[] ring, double dx) =>
        Array.ConvertAll(ring, p => (p.X + dx, p.Y));
}
