/*
 * Shared members of every overlay: kind, identity, name, visibility, stacking order.
 */
namespace Velnotro.OverlayModel;

public interface IOverlay
{
    OverlayType Type { get; }
    Guid Id { get; }

    string Name { get; set; }

    bool ShowOnChart { get; set; }

    int ZOrder { get; set; }
}
