/*
 * An AIS aid-to-navigation target. Update copies the position, name, aid type and virtual flag
 * from each report; the last two are generated observable properties.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Zalvedor.Nautical.Nmea;

namespace Velnotro.Core.Ais;

public partial class AisAid : AisTarget
{
    public AisAid(uint mmsi)
    : base(mmsi)
    {
    }

    internal void Update(AisAidToNavigationReport aton)
    {
        Position = aton.Position;
        Name = aton.Name;
        NavaidType = aton.AidType;
        IsVirtual = aton.IsVirtual;
    }

    [ObservableProperty]
    private AisNavaidType _navaidType;

    [ObservableProperty]
    private bool _isVirtual;
}
