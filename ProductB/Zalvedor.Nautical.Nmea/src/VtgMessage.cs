using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;
/// <summary>
/// VTG track made good and ground speed; either course may be missing and stays null.
/// </summary>
public sealed class VtgMessage : NmeaMessage, ICourseMessage, ISpeedMessage
{
	public Angle? CourseAngleFromTrueNorth { get; }
	public Angle? CourseAngleFromMagneticNorth { get; }
	public Speed SpeedOverGround { get; }

	public VtgMessage(string identifier, Angle? courseAngleFromTrueNorth, Angle? courseAngleFromMagneticNorth, Speed speedOverGround)
		: base(identifier)
	{
		CourseAngleFromTrueNorth = courseAngleFromTrueNorth;
		CourseAngleFromMagneticNorth = courseAngleFromMagneticNorth;
		SpeedOverGround = speedOverGround;
	}

	public override string ToString() => $"{nameof(Identifier)}: {Identifier}, {nameof(CourseAngleFromTrueNorth)}: {CourseAngleFromTrueNorth}, {nameof(SpeedOverGround)}: {SpeedOverGround}";
}
