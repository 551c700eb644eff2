using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;

/// <summary>
/// Any decoded AIS message: who sent it, and whether it came from our own transponder (VDO).
/// </summary>
public interface IAisMessage
{
	uint Mmsi { get; }
	bool IsOwnShip { get; }
}

/// <summary>
/// A message that may carry a position; null when the report says "not available".
/// </summary>
public interface IAisPosition
{
	SPoint? Position { get; }
}

/// <summary>
/// A vessel position report: class A (types 1 to 3) or class B (18, 19).
/// </summary>
public interface IAisVesselReport : IAisMessage, IAisPosition
{
	char Class { get; }
	Angle? RateOfTurn { get; }
	AisNavigationStatus Status { get; }
	Bearing? CourseOverGround { get; }
	Bearing? Heading { get; }
	Speed? SpeedOverGround { get; }
}

/// <summary>
/// Static vessel data: dimensions from the antenna in metres, draught in tenths of a metre.
/// </summary>
public interface IAisVesselInfo : IAisMessage
{
	string VesselName { get; }
	AisVesselType VesselType { get; }
	ushort ToBow { get; }
	ushort ToStern { get; }
	ushort ToPort { get; }
	ushort ToStarboard { get; }
	string? Callsign { get; }
	byte Draught { get; }
	uint Imo { get; }
	string? Destination { get; }
	DateTimeOffset? Eta { get; }
}
