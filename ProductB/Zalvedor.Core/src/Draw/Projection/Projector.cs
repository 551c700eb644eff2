using Zalvedor.Core.Geo;

namespace Zalvedor.Core.Draw.Projection;

/// <summary>
/// Mercator projection of the WGS-84 ellipsoid: x is the equatorial radius times the longitude,
/// y the equatorial radius times the meridional latitude, both in metres.
/// </summary>
public class Projector
{
    /// <summary>
    /// The width of the world on the projected plane.
    /// </summary>
    public static readonly double WorldWidth = 2 * Math.PI * Wgs84.A;

    public ProjectedPointD Project(SPoint point)
    {
        var x = Wgs84.A * Wgs84.ToRadians(point.LonDegs);
        var y = Wgs84.A * Wgs84.Meridional(Wgs84.ToRadians(point.GeodeticLatDegs));
        return new ProjectedPointD(x, y);
    }

    public SPoint Unproject(ProjectedPointD point)
    {
        var lat = Wgs84.ToDegrees(Wgs84.FromMeridional(point.Y / Wgs84.A));
        var lon = Wgs84.WrapLonDegrees(Wgs84.ToDegrees(point.X / Wgs84.A));
        return SPoint.FromDegs(lat, lon);
    }

    /// <summary>
    /// Brings x back into the world's width around the date line, (-W/2, W/2].
    /// </summary>
    public ProjectedPointD Wrap(ProjectedPointD point)
    {
        var half = WorldWidth / 2;
        var x = point.X % WorldWidth;
        if (x > half) x -= WorldWidth;
        else if (x <= -half) x += WorldWidth;
        return new ProjectedPointD(x, point.Y);
    }
}
