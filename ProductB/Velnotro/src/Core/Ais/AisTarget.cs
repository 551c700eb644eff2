/*
 * Tracks one AIS target keyed by its MMSI and exposes observable state for binding, plus range,
 * bearing and a closest-approach warning relative to own ship. Setting Position copies it into
 * DRPosition through the generated change hook. UpdateRangeAndBearing then measures from own ship
 * to that DR position and, when own-ship course is known, dead-reckons both craft to find the
 * approach point that drives WarningLevel.
 */
using Velnotro.Abstractions.Services;
using Zalvedor.Core.Geo;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Velnotro.Core.Ais;

public partial class AisTarget : ObservableObject, INavigable
{
    public AisTarget(uint mmsi) => Mmsi = mmsi;

    public uint Mmsi { get; }

    [ObservableProperty]
    private bool _lost;

    [ObservableProperty]
    private DateTimeOffset _lastSeen;

    [ObservableProperty]
    private SPoint? _position;

    [ObservableProperty]
    private DateTimeOffset _fixTime;

    [ObservableProperty]
    private SPoint? _DRPosition;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(Title))]
    private string? _name;

    public string Title => Name ?? $"MMSI {Mmsi}";

    [ObservableProperty] private Bearing? _bearingFromOwnShip;
    [ObservableProperty] private Distance? _rangeFromOwnShip;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(WarningLevel))]
    private ApproachPoint? _pca;

    /// <summary>
    /// Safe when there is no approach point, or when it lies beyond 2 hours or 1 nautical mile.
    /// Critical when it is under 1 hour and under half a mile, and Caution when only one of these
    /// holds. For example, an approach in 90 minutes at 0.3 miles is Caution.
    /// </summary>
    public WarningState WarningLevel
    {
        get
        {
            if (Pca is not { } pca) return WarningState.Safe;

            var distance = pca.ApproachDistance;
            if (pca.Time.TotalHours > 2 || distance > Distance.NauticalMile) return WarningState.Safe;

            var critTime = pca.Time.TotalHours < 1;
            var critDist = distance < Distance.NauticalMile * 0.5;
            
            if (critTime && critDist) return WarningState.Critical;
            if (critTime || critDist) return WarningState.Caution;

            return WarningState.Safe;
        }
    }

    /// <summary>
    /// Clears range, bearing and Pca when either position is missing, and clears only Pca when
    /// own-ship course is missing; a missing own-ship speed counts as zero.
    /// </summary>
    public void UpdateRangeAndBearing(SPoint? ownShipDRPosition, Bearing? ownShipCourse, Speed? ownShipSpeed)
    {
        if (ownShipDRPosition is { } ownShip && DRPosition is { } drPosition)
        {
            var r = Measure.Rhumb.Measure(ownShip, drPosition);
            BearingFromOwnShip = r.StartBearing;
            RangeFromOwnShip = r.Distance;

            if (ownShipCourse is { } cog)
            {
                var ownShipSpd = ownShipSpeed ?? Speed.Zero;
                var sog = Speed.Zero;
                var e = (Bearing)Bearing.Zero;
                // Only vessel targets supply speed and course, so any other target is
                // dead-reckoned as stationary with zero speed and bearing.
                if (this is AisVessel avessel)
                {
                    sog = avessel.Sog ?? Speed.Zero;
                    e = avessel.Cog ?? Bearing.Zero;
                }

                var drOwnShip = new DeadReckoner(ownShip, ownShipSpd, cog, Angle.Zero);
                var drTarget = new DeadReckoner(drPosition, sog, e, Angle.Zero);

                var pca = ApproachPoint.Calculate(drOwnShip, drTarget);
                if (pca is { } p) Pca = p;
                else Pca = null;
            }
            else Pca = null;
        }
        else
        {
            BearingFromOwnShip = null;
            RangeFromOwnShip = null;
            Pca = null;
        }
    }

    public override string ToString()
    {
        if (Name is not null)
            return $"{Name} (MMSI {Mmsi})";
        else
            return $"MMSI {Mmsi}";
    }

    public void MoveChart(IFlyTo navigator)
    {
        if (_position is { } pos)
            navigator.FlyToPosition(pos);
    }

    /// <summary>
    /// Keeps DRPosition equal to each new position, including null.
    /// </summary>
    partial void OnPositionChanged(SPoint? value) => DRPosition = value;

}
