namespace Zalvedor.Core.Geo;

/// <summary>
/// An area bounded by rhumb lines: a ring of points whose edges are straight on a Mercator chart.
/// It may cross the date line.
/// </summary>
public class GeoArea_Rhumb
{
    private readonly List<SPoint> _ring;
    private readonly (double X, double Y)[] _mercator;

    public GeoArea_Rhumb(IEnumerable<SPoint> ring)
    {
        _ring = ring.ToList();
        _mercator = PlanarRing.Unwrap(_ring, PlanarRing.MercatorY);
        BoundingBox = MakeBoundingBox();
    }

    /// <summary>
    /// A rhumb line runs steadily in latitude and longitude, so the vertices give the extremes.
    /// </summary>
    public CylRect BoundingBox { get; }

    private CylRect MakeBoundingBox()
    {
        if (_ring.Count == 0) return CylRect.Empty;
        double west = _mercator.Min(p => p.X), east = _mercator.Max(p => p.X);
        return CylRect.FromEdges(_ring.Min(p => p.GeodeticLatDegs), _ring.Max(p => p.GeodeticLatDegs), west, east - west);
    }

    /// <summary>
    /// True when the two areas share any point: an edge of one crosses an edge of the other, or
    /// one lies wholly inside the other.
    /// </summary>
    public bool Intersects(GeoArea_Rhumb other)
    {
        if (_ring.Count == 0 || other._ring.Count == 0) return false;
        var box = other.BoundingBox;
        if (!BoundingBox.Intersects(ref box)) return false;

        // Bring the other ring's first point within 180 degrees of this ring's first point.
        double start = _ring[0].LonDegs + Wgs84.WrapLonDegrees(other._ring[0].LonDegs - _ring[0].LonDegs);
        var otherRing = PlanarRing.Shift(other._mercator, start - other._mercator[0].X);
        for (int k = -1; k <= 1; k++)
        {
            var shifted = PlanarRing.Shift(otherRing, 360.0 * k);
            for (int i = 0, j = shifted.Length - 1; i < shifted.Length; j = i++)
            {
                if (PlanarRing.SegmentCrossesRing(_mercator, shifted[j], shifted[i])) return true;
            }
            if (PlanarRing.Contains(_mercator, shifted[0].X, shifted[0].Y)) return true;
            if (PlanarRing.Contains(shifted, _mercator[0].X, _mercator[0].Y)) return true;
        }
        return false;
    }
}
