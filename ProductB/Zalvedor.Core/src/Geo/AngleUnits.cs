namespace Zalvedor.Core.Geo;

/// <summary>
/// The unit an angle value is given in.
/// </summary>
public enum AngleUnits
{
    Degrees,
    Radians
}
