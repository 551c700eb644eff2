namespace Zalvedor.Core.Geo;

/// <summary>
/// A speed along a bearing, split into its north and east parts.
/// </summary>
public readonly struct Velocity
{
    public Velocity(Speed speed, Bearing bearing)
    {
        North = Speed.FromMetresPerSec(speed.MetresPerSec * Math.Cos(bearing.Radians));
        East = Speed.FromMetresPerSec(speed.MetresPerSec * Math.Sin(bearing.Radians));
    }

    private Velocity(Speed north, Speed east)
    {
        North = north;
        East = east;
    }

    public Speed North { get; }

    public Speed East { get; }

    public static Velocity operator -(Velocity a, Velocity b) => new Velocity(a.North - b.North, a.East - b.East);
}
