namespace Zalvedor.Core.Geo.GeoPix;

/// <summary>
/// A point on the screen in pixels, x to the right and y down.
/// </summary>
public struct PixelPointF
{
    public float _x;
    public float _y;

    public PixelPointF(float x, float y)
    {
        _x = x;
        _y = y;
    }

    public static PixelPointF operator -(PixelPointF a, PixelPointF b) => new PixelPointF(a._x - b._x, a._y - b._y);

    public float SquaredDistanceTo(PixelPointF other)
    {
        float dx = _x - other._x, dy = _y - other._y;
        return dx * dx + dy * dy;
    }
}
