using Zalvedor.Core.Draw.Projection;

namespace Zalvedor.Core.Draw;

/// <summary>
/// The drawing context of a chart view: its projection, its pixel transform and what it shows.
/// </summary>
public interface IContext
{
    Projector Projector { get; }

    PixelTransform Transform { get; }

    GeoViewInfo ViewInfo { get; }
}
