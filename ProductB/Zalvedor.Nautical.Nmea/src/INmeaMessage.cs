using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;

/// <summary>
/// A parsed sentence; Identifier is field 0, talker included (e.g. "GPGGA").
/// </summary>
public interface INmeaMessage
{
	string Identifier { get; }
}

/// <summary>
/// A sentence that carries a fix in signed decimal degrees: north and east positive.
/// </summary>
public interface IPositionMessage : INmeaMessage
{
	double Latitude { get; }
	double Longitude { get; }
	PositionQuality Quality { get; }
}

/// <summary>
/// A sentence that carries the UTC time of day only.
/// </summary>
public interface ITimeOnlyMessage : INmeaMessage
{
	TimeOnly? Time { get; }
}

/// <summary>
/// A sentence that carries a full UTC date and time.
/// </summary>
public interface IDateTimeMessage : INmeaMessage
{
	DateTimeOffset DateTime { get; }
}

public interface IHeadingMessage : INmeaMessage
{
	Angle? HeadingAngleFromTrueNorth { get; }
	Angle? HeadingAngleFromMagneticNorth { get; }
}

public interface ICourseMessage : INmeaMessage
{
	Angle? CourseAngleFromTrueNorth { get; }
	Angle? CourseAngleFromMagneticNorth { get; }
}

public interface ISpeedMessage : INmeaMessage
{
	Speed SpeedOverGround { get; }
}

/// <summary>
/// Magnetic variation, eastwards positive.
/// </summary>
public interface IMagneticVariationMessage : INmeaMessage
{
	Angle? MagneticVariation { get; }
}

public interface IHdopMessage : INmeaMessage
{
	double HDOP { get; }
}

public interface ISatelliteMessage : INmeaMessage
{
	int NumberOfSatellitesUsed { get; }
}
