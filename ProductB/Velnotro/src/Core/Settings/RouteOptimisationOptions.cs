/*
 * Vessel particulars, cost figures and weather limits for route optimisation, with defaults filled
 * in for a new instance. Units follow each property name. Members without an initialiser start at
 * zero, VesselId at Guid.Empty, and HasChanged at false.
 */
using Velnotro.Settings;

namespace Velnotro.Core.Settings;

[Setting("RouteOptimisation")]
public class RouteOptimisationOptions
{
    public bool HasChanged { get; set; } = false;
    public Guid VesselId { get; set; }

    public double LengthInMeters { get; set; }
    public double BeamInMeters { get; set; }
    public double DraftInMeters { get; set; } = 10;
    public double DepthInMeters { get; set; }
    public int DeadweightInMetricTons { get; set; }
    public int WetAreaInMetersSquared { get; set; }
    public int VolumetricDisplacementInMetersSquared { get; set; }
    public double TrimInMeters { get; set; }
    public double UKCInMeters { get; set; } = 15;
    public double BlockCoefficient { get; set; } = 0.685;
    public double MidshipCoefficient { get; set; } = 0.98;
    /// <summary>
    /// The f-suffixed float literals here widen to double exactly, since 0.75, 1.5, 16, 1, 20, 6,
    /// 17, 5 and 35 are all exactly representable in binary.
    /// </summary>
    public double WaterplaneCoefficient { get; set; } = 0.750f;
    public int WetAreaAppendagesInMetersSquared { get; set; }
    public double FormFactor { get; set; } = 1.194;
    public double FormFactorAppendages { get; set; } = 1.5f;
    public double AngleEntranceInDegrees { get; set; } = 12.17;
    public int VertDistanceInMeters { get; set; } = 4;
    public double TransverseSectionAreaImmersedInMetersSquared { get; set; } = 16.0f;
    public double TransverseRatio { get; set; } = 1f;
    public double WindCoefficient { get; set; } = 0.82;
    public double HullEfficiency { get; set; } = 0.95;
    public double PropellerEfficiency { get; set; } = 0.95;
    public double ShaftEfficiency { get; set; } = 0.95;
    /// <summary>
    /// Service limits sit above cruise limits: 20 against 17 metres per second of wind, and 6
    /// against 5 metres of wave.
    /// </summary>
    public double ServiceWindSpeedLimitInMetersPerSecond { get; set; } = 20f;
    public double ServiceWaveHeightLimitInMeters { get; set; } = 6f;
    public double CruiseWindSpeedLimitInMetersPerSecond { get; set; } = 17f;
    public double CruiseWaveHeightLimitInMeters { get; set; } = 5f;
    public double MaxTurningAngleInDegrees { get; set; } = 35f;
    public int FuelInUSD { get; set; } = 550;
    public int LowSulfurFuelInUSD { get; set; } = 900;
    public int VesselHireCostPerDayInUSD { get; set; } = 25000;
}
