namespace Zalvedor.Core.Geo;

/// <summary>
/// Route sums on rhumb lines: flattening a great circle into rhumb legs, the date-line
/// crossing of a leg, a leg against a polygon and points spaced along a leg.
/// </summary>
public static class RhumbLineAlgorithms
{
    /// <summary>
    /// Points along the great circle from a to b (on the sphere), no more than
    /// <paramref name="step"/> apart, a and b included. Joined by rhumb lines they follow the
    /// great circle.
    /// </summary>
    public static List<SPoint> FlattenGCtoRhumbLines(SPoint a, SPoint b, Distance step)
    {
        double phi1 = Wgs84.ToRadians(a.GeodeticLatDegs), lambda1 = Wgs84.ToRadians(a.LonDegs);
        double phi2 = Wgs84.ToRadians(b.GeodeticLatDegs), lambda2 = Wgs84.ToRadians(b.LonDegs);
        double h = Math.Pow(Math.Sin((phi2 - phi1) / 2), 2)
                   + Math.Cos(phi1) * Math.Cos(phi2) * Math.Pow(Math.Sin((lambda2 - lambda1) / 2), 2);
        double delta = 2 * Math.Asin(Math.Min(1.0, Math.Sqrt(h)));
        double length = delta * Wgs84.MeanRadius;

        var points = new List<SPoint> { a };
        int segments = step.ToMetres() > 0 ? (int)Math.Ceiling(length / step.ToMetres()) : 1;
        if (delta > 1e-12)
        {
            for (int i = 1; i < segments; i++)
            {
                double f = (double)i / segments;
                double ka = Math.Sin((1 - f) * delta) / Math.Sin(delta);
                double kb = Math.Sin(f * delta) / Math.Sin(delta);
                double x = ka * Math.Cos(phi1) * Math.Cos(lambda1) + kb * Math.Cos(phi2) * Math.Cos(lambda2);
                double y = ka * Math.Cos(phi1) * Math.Sin(lambda1) + kb * Math.Cos(phi2) * Math.Sin(lambda2);
                double z = ka * Math.Sin(phi1) + kb * Math.Sin(phi2);
                points.Add(SPoint.FromDegs(Wgs84.ToDegrees(Math.Atan2(z, Math.Sqrt(x * x + y * y))),
                                           Wgs84.ToDegrees(Math.Atan2(y, x))));
            }
        }
        points.Add(b);
        return points;
    }

    /// <summary>
    /// Where the rhumb line from a to b (the shorter way in longitude) crosses the 180° meridian,
    /// with the longitude on a's side (+180 or -180); null when it does not cross. An end lying on
    /// the meridian is not a crossing.
    /// </summary>
    public static SPoint? DateLineCrossingPoint(SPoint a, SPoint b)
    {
        double lonA = Wgs84.WrapLonDegrees(a.LonDegs), lonB = Wgs84.WrapLonDegrees(b.LonDegs);
        if (lonA == 180.0 || lonB == 180.0) return null;
        double dLon = Wgs84.WrapLonDegrees(lonB - lonA);
        double end = lonA + dLon;
        if (end <= 180.0 && end >= -180.0) return null;

        double crossing = end > 180.0 ? 180.0 : -180.0;
        double t = (crossing - lonA) / dLon;
        double psiA = Wgs84.Meridional(Wgs84.ToRadians(a.GeodeticLatDegs));
        double psiB = Wgs84.Meridional(Wgs84.ToRadians(b.GeodeticLatDegs));
        double lat = Wgs84.ToDegrees(Wgs84.FromMeridional(psiA + t * (psiB - psiA)));
        return SPoint.FromDegs(lat, crossing);
    }

    /// <summary>
    /// True when any part of the rhumb line from a to b lies in the ring: an end inside it, or
    /// the line crossing or touching one of its edges.
    /// </summary>
    public static bool LineInPolygon(ref SPoint a, ref SPoint b, IList<SPoint> ring)
    {
        if (ring.Count < 3) return false;
        var plane = PlanarRing.Unwrap(ring, PlanarRing.MercatorY);
        double ax = ring[0].LonDegs + Wgs84.WrapLonDegrees(a.LonDegs - ring[0].LonDegs);
        double bx = ax + Wgs84.WrapLonDegrees(b.LonDegs - a.LonDegs);
        double ay = PlanarRing.MercatorY(a), by = PlanarRing.MercatorY(b);
        for (int k = -1; k <= 1; k++)
        {
            var pa = (ax + 360.0 * k, ay);
            var pb = (bx + 360.0 * k, by);
            if (PlanarRing.Contains(plane, pa.Item1, ay) || PlanarRing.Contains(plane, pb.Item1, by)) return true;
            if (PlanarRing.SegmentCrossesRing(plane, pa, pb)) return true;
        }
        return false;
    }

    /// <summary>
    /// Points along the rhumb line from a to b, <paramref name="step"/> apart from a, then b.
    /// </summary>
    public static IEnumerable<SPoint> RunOfPointsAlongLine(SPoint a, SPoint b, Distance step)
    {
        var m = Measure.Rhumb.Measure(a, b);
        yield return a;
        if (step.ToMetres() > 0)
        {
            for (double d = step.ToMetres(); d < m.Distance.ToMetres(); d += step.ToMetres())
            {
                yield return Measure.Rhumb.Move(a, m.StartBearing, Distance.FromMetres(d)).ToSPoint();
            }
        }
        yield return b;
    }
}
