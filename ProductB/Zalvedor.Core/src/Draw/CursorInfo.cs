using Zalvedor.Core.Draw.Projection;
using Zalvedor.Core.Geo;
using Zalvedor.Core.Geo.GeoPix;

namespace Zalvedor.Core.Draw;

/// <summary>
/// Where the cursor is on a chart view: in pixels, on the projected plane and, when it is over the
/// world, on the earth.
/// </summary>
public class CursorInfo
{
    public CursorInfo(PixelPointF pixelPoint, ProjectedPointD projectedPoint, SPoint? geodeticPoint)
    {
        PixelPoint = pixelPoint;
        ProjectedPoint = projectedPoint;
        GeodeticPoint = geodeticPoint;
    }

    public PixelPointF PixelPoint { get; }

    public ProjectedPointD ProjectedPoint { get; }

    public SPoint? GeodeticPoint { get; }
}
