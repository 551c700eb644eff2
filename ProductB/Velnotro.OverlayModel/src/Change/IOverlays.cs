using System.Diagnostics.CodeAnalysis;

namespace Velnotro.OverlayModel.Change;

public interface IOverlays
{
    OverlayFolder Root { get; }
    IEnumerable<RouteLine> Routes();
    IEnumerable<PointAnnotation> Points();
    IEnumerable<LineAnnotation> Lines();
    IEnumerable<AreaAnnotation> Areas();
    /// <summary>
    /// Nullable result: callers must handle no folder being found.
    /// </summary>
    OverlayFolder? FindFolderContaining(IOverlay overlay);
    /// <summary>
    /// When this returns false, route may be null and must not be used.
    /// </summary>
    bool TryGetRoute(Guid id, [MaybeNullWhen(false)] out RouteLine route);
    /// <summary>
    /// Hands out a z-order value for a newly added overlay.
    /// </summary>
    int ClaimNewZOrder();
    bool Exists(IOverlay selectedOverlay);

    /// <summary>
    /// Exception thrown when something errors while loading stored overlays,
    /// or null if all's well.
    /// </summary>
    public Exception? LoadFailedException { get; }
}
