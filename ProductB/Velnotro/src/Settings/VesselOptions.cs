/*
 * Vessel settings stored under "Vessel". Defaults are a 40 m beam, 400 m length, 15 m safe depth,
 * 14 knot leg speed and one-year ENC licence period. Unset numeric properties start at zero, and
 * ShowExtraENCDetails starts false.
 */
using Zalvedor.Core.Geo;
using Velnotro.Abstractions;

namespace Velnotro.Settings;

[Setting("Vessel")]
public class VesselOptions
{
    public double BeamInMeters { get; set; } = 40.00;

    public double LengthInMeters { get; set; } = 400.00;

    /// <summary>
    /// The default corridor width is one nautical mile converted to metres.
    /// </summary>
    public double CorridorWidthInMeters { get; set; } = Distance.NauticalMile.ToMetres();

    public LicencePeriodOption DefaultENCLicencePeriod { get; set; } = LicencePeriodOption.OneYear;

    public double SafeDepthInMeters { get; set; } = 15.00;

    public double DefaultPlannedLegSpeedInKnots { get; set; } = 14.00;

    public bool ShowExtraENCDetails { get; set; }

    public double DefaultPlannedCrossTrackInMetres { get; set; }

    public double DefaultTurnRadiusNM { get; set; }

    public int GpsWidthOffset { get; set; }

    public int GpsLengthOffset { get; set; }
}
