using Zalvedor.Nautical.Ukho.Catalogue;

namespace Velnotro.Core.Events;

/// <summary>
/// Sent when the user's online setting changes; carries the new value.
/// </summary>
public class OnlineEnabledChangedEvent
{
    public OnlineEnabledChangedEvent(bool onlineEnabled)
    {
        OnlineEnabled = onlineEnabled;
    }

    public bool OnlineEnabled { get; }
}

/// <summary>
/// Sent when the stored UKHO catalogue of a product type has been replaced or dropped.
/// </summary>
public class UkhoCatalogueUpdatedEvent
{
    public UkhoCatalogueUpdatedEvent(DigitalProductType type)
    {
        Type = type;
    }

    public DigitalProductType Type { get; }
}
