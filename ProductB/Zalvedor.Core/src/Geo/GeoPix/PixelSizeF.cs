namespace Zalvedor.Core.Geo.GeoPix;

/// <summary>
/// A size or shift on the screen in pixels.
/// </summary>
public struct PixelSizeF
{
    public float _width;
    public float _height;

    public PixelSizeF(float width, float height)
    {
        _width = width;
        _height = height;
    }

    public float Width => _width;

    public float Height => _height;
}
