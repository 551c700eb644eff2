using Zalvedor.Core.Draw.Projection;
using Zalvedor.Core.Geo.GeoPix;

namespace Zalvedor.Core.Draw;

/// <summary>
/// Maps projected points to view pixels: the projected point at the top-left pixel, and a scale in
/// pixels per projected unit. Pixel y grows downwards, projected y northwards.
/// </summary>
public class PixelTransform
{
    private readonly ProjectedPointD _topLeft;

    public PixelTransform(ProjectedPointD topLeft, double pixelsPerProjectedUnit)
    {
        _topLeft = topLeft;
        PixelsPerProjectedUnit = pixelsPerProjectedUnit;
    }

    public double PixelsPerProjectedUnit { get; }

    public PixelPointF Transform(ProjectedPointD point) =>
        new PixelPointF((float)((point.X - _topLeft.X) * PixelsPerProjectedUnit),
                        (float)((_topLeft.Y - point.Y) * PixelsPerProjectedUnit));

    public ProjectedPointD Untransform(PixelPointF pixel) =>
        new ProjectedPointD(_topLeft.X + pixel._x / PixelsPerProjectedUnit,
                            _topLeft.Y - pixel._y / PixelsPerProjectedUnit);
}
