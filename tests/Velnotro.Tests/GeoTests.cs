/*
 * Checks the geodesy types against worked reference values: rhumb-line measures and moves on the
 * WGS-84 ellipsoid, great circles flattened into rhumb legs, point-in-polygon and line-in-polygon
 * tests, cylindrical rectangles and areas that wrap at the date line, bearing wrap-around, a
 * spatial index and the JSON converters. Each test builds its own points with FromGeodetic or
 * FromDegs and uses the shared Measure.Rhumb and GeoPlane.Instance. Doubles are compared with
 * xUnit's digit argument, which rounds both values to that many decimal places before comparing
 * them.
 */
using System.Text.Json;
using Zalvedor.Core.Geo;
using Zalvedor.Core.Geo.Json;

namespace Velnotro.Tests;

public class GeoTests
{
    // Reference values were worked out apart from the library, by integrating the WGS-84
    // meridian radius and the meridional-latitude derivative numerically.
    [Fact]
    public void RhumbLineBetweenKnownPositionsHasItsBearingAndLength()
    {
        // The line runs from 50°N 1°W to 51°N 2°E, a heading a little north of east-north-east
        // over about 240 km.
        var m = Measure.Rhumb.Measure(GeoPoint.FromGeodetic(50, -1), GeoPoint.FromGeodetic(51, 2));

        // Four decimals of bearing and whole metres of distance are the tolerances the reference
        // values support.
        Assert.Equal(62.40637, m.StartBearing.ToDegrees(), 4);
        Assert.Equal(240153.9, m.Distance.ToMetres(), 0);
        // One degree along the equator and along a meridian.
        Assert.Equal(111319.49, Measure.Rhumb.Length(GeoPoint.FromGeodetic(0, 0), GeoPoint.FromGeodetic(0, 1)).ToMetres(), 1);
        // At the equator the meridian radius is a(1 − e²) = 6378137 × 0.99330562 = 6335439 m, so
        // one degree is 6335439 × π/180 = 110574.39 m. The equatorial degree above is 6378137 ×
        // π/180 = 111319.49 m.
        Assert.Equal(110574.39, Measure.Rhumb.Length(GeoPoint.FromGeodetic(0, 0), GeoPoint.FromGeodetic(1, 0)).ToMetres(), 1);
    }

    [Fact]
    public void MovingByCourseAndDistanceReachesThePosition()
    {
        // These are the bearing and distance from the first test fed back in, so Move must invert
        // Measure to six decimals of a degree.
        var end = Measure.Rhumb.Move(GeoPoint.FromGeodetic(50, -1), Bearing.FromDegrees(62.40637280823726), Distance.FromMetres(240153.908));

        Assert.Equal(51.0, end.LatGeodetic.Degrees, 6);
        Assert.Equal(2.0, end.Lon.Degrees, 6);
    }

    [Fact]
    public void EastAndWestCoursesRunAlongTheParallel()
    {
        // At 50°: e² sin²φ = 0.00669438 × 0.58682409 = 0.00392842; N = 6378137 / √(1 − 0.00392842)
        // = 6390702.04 m; the parallel's radius N cos φ = 6390702.04 × 0.64278761 = 4107864.09 m;
        // 10 nm = 18520 m is 18520 / 4107864.09 rad = 0.2583138° of longitude.
        var start = GeoPoint.FromGeodetic(50, 0);
        // A 90° or 270° course is a rhumb line along the parallel, so latitude must stay at 50°
        // and only longitude moves.
        var east = Measure.Rhumb.Move(start, Bearing.FromDegrees(90), Distance.FromMetres(18520));
        var west = Measure.Rhumb.Move(start, Bearing.FromDegrees(270), Distance.FromMetres(18520));

        Assert.Equal(50.0, east.LatGeodetic.Degrees, 7);
        Assert.Equal(0.2583138, east.Lon.Degrees, 6);
        Assert.Equal(50.0, west.LatGeodetic.Degrees, 7);
        Assert.Equal(-0.2583138, west.Lon.Degrees, 6);
    }

    [Fact]
    public void GreatCircleIsFlattenedIntoShortRhumbLegsOnTheCircle()
    {
        var a = SPoint.FromDegs(45, 0);
        var b = SPoint.FromDegs(45, 90);

        // Each point is on the great circle and consecutive points are joined by rhumb legs no
        // longer than about the given 100 km.
        var points = RhumbLineAlgorithms.FlattenGCtoRhumbLines(a, b, Distance.FromMetres(100000));

        // The end points come back as given, so callers can join legs without a gap.
        Assert.Equal(a, points[0]);
        Assert.Equal(b, points[^1]);
        // The circle is 60° of arc, 6,672 km on the mean sphere.
        Assert.Equal(68, points.Count);
        // This circle's vertex is at 45°E, 54.7356°N: tan(lat) = tan(54.7356°) cos(lon - 45°).
        double tanVertex = Math.Tan(54.735610317 * Math.PI / 180);
        // Every returned point must satisfy the circle's equation to nine decimals, so the points
        // lie on the circle rather than on a rhumb line between a and b.
        foreach (var p in points)
        {
            Assert.Equal(tanVertex * Math.Cos((p.LonDegs - 45) * Math.PI / 180), Math.Tan(p.GeodeticLatDegs * Math.PI / 180), 9);
        }
        // LinesFromCollectionOfPoints pairs each point with the next, giving 67 legs from 68
        // points; 6672 km over 67 legs is about 99.6 km each.
        foreach (var leg in points.LinesFromCollectionOfPoints())
        {
            // Legs are measured with the ellipsoidal rhumb measure, so the check allows 1% over
            // the requested 100 km.
            Assert.True(Measure.Rhumb.Length(leg.Item1, leg.Item2).ToMetres() < 100000 * 1.01);
        }
    }

    [Fact]
    public void PointInAndOutOfPolygon()
    {
        // The ring is a box from 50°N to 52°N and 2°W to 2°E; the outside point lies one degree
        // north of it.
        var ring = new List<SPoint> { SPoint.FromDegs(50, -2), SPoint.FromDegs(52, -2), SPoint.FromDegs(52, 2), SPoint.FromDegs(50, 2) };
        var inside = SPoint.FromDegs(51, 0);
        var outside = SPoint.FromDegs(53, 0);

        Assert.True(GeoPlane.Instance.PointInPolygon(ref inside, ring));
        Assert.False(GeoPlane.Instance.PointInPolygon(ref outside, ring));
    }

    [Fact]
    public void RectangleUnionAndIntersectionAcrossTheDateLine()
    {
        // The union of 170°E and 170°W is taken the short way across the date line: 20° wide and
        // centred on ±180, not 340° wide through Greenwich.
        var union = new CylRect(SPoint.FromDegs(10, 170)).Union(SPoint.FromDegs(20, -170));
        var nearDateLine = new CylRect(SPoint.FromDegs(15, 179), SPoint.FromDegs(16, -179));
        var atGreenwich = new CylRect(SPoint.FromDegs(15, -1), SPoint.FromDegs(16, 1));

        Assert.Equal(20, union.LonRange.Degrees, 9);
        Assert.Equal(180, Math.Abs(union.Centre.LonDegs), 9);
        // A box across the date line meets the union, while a box at Greenwich does not, even
        // though its longitudes lie numerically between −170 and 170.
        Assert.True(union.Intersects(ref nearDateLine));
        Assert.False(union.Intersects(ref atGreenwich));
    }

    // Rules the jobs rest on.

    [Fact]
    public void BearingsWrapAndDueLinesGiveExactBearings()
    {
        // Casting a negative Angle to Bearing wraps it into 0–360, and 350 + 20 wraps to 10.
        Assert.Equal(270, ((Bearing)Angle.FromDegrees(-90)).ToDegrees());
        Assert.Equal(10, (Bearing.FromDegrees(350) + Bearing.FromDegrees(20)).ToDegrees(), 9);
        var ship = GeoPoint.FromGeodetic(50, 0);
        // Closest-approach sums test for exactly 180 (south) and 270 (west).
        Assert.Equal(180.0, Measure.Rhumb.Measure(ship, GeoPoint.FromGeodetic(49, 0)).StartBearing.ToDegrees());
        Assert.Equal(270.0, Measure.Rhumb.Measure(ship, GeoPoint.FromGeodetic(50, -1)).StartBearing.ToDegrees());
    }

    [Fact]
    public void RhumbLinesTakeTheShortWayAcrossTheDateLine()
    {
        // From 179.5°E to 179.5°W the short way is one degree east, so the distance equals one
        // equatorial degree rather than 359.
        var m = Measure.Rhumb.Measure(GeoPoint.FromGeodetic(0, 179.5), GeoPoint.FromGeodetic(0, -179.5));
        Assert.Equal(90, m.StartBearing.ToDegrees(), 9);
        Assert.Equal(111319.49, m.Distance.ToMetres(), 1);

        // Moving east past 180 must bring longitude back into the −180..180 range.
        var end = Measure.Rhumb.Move(GeoPoint.FromGeodetic(0, 179.5), Bearing.FromDegrees(90), m.Distance);
        Assert.Equal(-179.5, end.Lon.Degrees, 6);
    }

    [Fact]
    public void DateLineCrossingPointIsFoundOnlyForLinesThatCrossIt()
    {
        // The line from 170°E to 170°W crosses the date line, so a nullable point comes back.
        var crossing = RhumbLineAlgorithms.DateLineCrossingPoint(SPoint.FromDegs(10, 170), SPoint.FromDegs(20, -170));

        Assert.NotNull(crossing);
        Assert.Equal(180, crossing.Value.LonDegs);
        // Halfway in longitude is halfway in Mercator y, a little north of the mean latitude.
        Assert.InRange(crossing.Value.GeodeticLatDegs, 15.0, 15.1);
        // A line that crosses Greenwich instead gives null, and so does a line that only ends on
        // 180.
        Assert.Null(RhumbLineAlgorithms.DateLineCrossingPoint(SPoint.FromDegs(10, -10), SPoint.FromDegs(20, 10)));
        Assert.Null(RhumbLineAlgorithms.DateLineCrossingPoint(SPoint.FromDegs(10, 170), SPoint.FromDegs(20, 180)));
    }

    [Fact]
    public void LineInPolygonCountsALinePassingThroughWithBothEndsOutside()
    {
        // The ring spans 1°S to 1°N and 179°E to 179°W, straddling the date line.
        var ring = new List<SPoint> { SPoint.FromDegs(-1, 179), SPoint.FromDegs(1, 179), SPoint.FromDegs(1, -179), SPoint.FromDegs(-1, -179) };
        var west = SPoint.FromDegs(0, 178);
        var east = SPoint.FromDegs(0, -178);
        var farA = SPoint.FromDegs(5, 178);
        var farB = SPoint.FromDegs(5, -178);

        // Both ends at 178°E and 178°W lie outside the ring, yet the short way between them
        // crosses it, so the line counts as inside; at 5°N it passes north of the ring and does
        // not.
        Assert.True(RhumbLineAlgorithms.LineInPolygon(ref west, ref east, ring));
        Assert.False(RhumbLineAlgorithms.LineInPolygon(ref farA, ref farB, ring));
    }

    [Fact]
    public void RhumbAreasIntersectAcrossTheDateLineAndBoundTheShortWay()
    {
        // Area a spans 178°E to 178°W and b overlaps it between 1°N and 2°N east of the date line;
        // c lies near 10°E.
        var a = new GeoArea_Rhumb(new[] { SPoint.FromDegs(0, 178), SPoint.FromDegs(2, 178), SPoint.FromDegs(2, -178), SPoint.FromDegs(0, -178) });
        var b = new GeoArea_Rhumb(new[] { SPoint.FromDegs(1, -179), SPoint.FromDegs(3, -179), SPoint.FromDegs(3, -170), SPoint.FromDegs(1, -170) });
        var c = new GeoArea_Rhumb(new[] { SPoint.FromDegs(1, 10), SPoint.FromDegs(3, 10), SPoint.FromDegs(3, 12), SPoint.FromDegs(1, 12) });

        // The bounding box is 4° wide the short way, not 356°.
        Assert.Equal(4, a.BoundingBox.LonRange.Degrees, 9);
        Assert.True(a.Intersects(b));
        Assert.False(a.Intersects(c));
    }

    [Fact]
    public void SpatialIndexFindsBoxesAcrossTheDateLineAndCellEdgesFromIcuEdges()
    {
        // The index covers the whole world, and items are found through their BoundingBox.
        var index = new SpatialIndex<Item>(CylRect.World());
        // North, south, then the larger longitude and the smaller, as coverage polygons pass them.
        var pacific = new Item(CylRect.FromICU(20_0000000, 10_0000000, -175_0000000, 175_0000000));
        var atlantic = new Item(CylRect.FromICU(20_0000000, 10_0000000, -20_0000000, -30_0000000));
        index.Add(pacific);
        index.Add(atlantic);
        // The query is a point box just west of the date line inside the Pacific box.
        var query = new CylRect(SPoint.FromDegs(15, 179.9));

        Assert.Equal(10, pacific.BoundingBox.LonRange.Degrees, 9);
        // PossiblyIntersecting may return extra candidates, so the exact Intersects filter runs
        // after it; only the Pacific box must remain.
        Assert.Equal(new[] { pacific }, index.PossiblyIntersecting(ref query).Where(i => i.BoundingBox.Intersects(ref query)));
    }

    [Fact]
    public void CoreTypesRoundTripThroughJson()
    {
        // AddCoreTypes registers the converters for SPoint, Distance and Speed on these options.
        var options = new JsonSerializerOptions();
        options.Converters.AddCoreTypes();
        var value = (Position: SPoint.FromDegs(51.5, -0.25), Width: (Distance?)Distance.FromMetres(250), Speed: Speed.FromKnots(12.5));

        var json = JsonSerializer.Serialize(new Holder { Position = value.Position, Width = value.Width, Speed = value.Speed }, options);
        var back = JsonSerializer.Deserialize<Holder>(json, options);

        // SPoint serialises with a Lat property in degrees.
        Assert.Contains("\"Lat\":51.5", json);
        Assert.Equal(value.Position, back.Position);
        Assert.Equal(value.Width, back.Width);
        // Speed is compared through Value(), which gives back the knots it was made from.
        Assert.Equal(12.5, back.Speed.Value(), 9);
    }

    /// <summary>
    /// Holder is public with settable properties so System.Text.Json can create and fill it; Width
    /// is nullable to exercise the converter with a Nullable&lt;Distance&gt;.
    /// </summary>
    public class Holder
    {
        public SPoint Position { get; set; }
        public Distance? Width { get; set; }
        public Speed Speed { get; set; }
    }

    /// <summary>
    /// A minimal ISpatialObject whose bounding box is fixed when it is constructed.
    /// </summary>
    private sealed class Item : ISpatialObject
    {
        public Item(CylRect box) => BoundingBox = box;
        public CylRect BoundingBox { get; }
    }
}
