/*
 * Overlay kinds reported by IOverlay.Type, with folders among them.
 */
namespace Velnotro.OverlayModel;

public enum OverlayType
{
    Point,
    Line,
    Area,
    RouteLine,
    Folder
}
