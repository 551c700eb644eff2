using Zalvedor.Core.Geo.GeoPix;

namespace Zalvedor.Core.Draw;

/// <summary>
/// What a chart view shows: its size in pixels and its nominal scale (1 : NominalScale).
/// </summary>
public class GeoViewInfo
{
    public GeoViewInfo(PixelSizeF viewSize, long nominalScale)
    {
        ViewSize = viewSize;
        NominalScale = nominalScale;
    }

    public PixelSizeF ViewSize { get; }

    public long NominalScale { get; }
}
