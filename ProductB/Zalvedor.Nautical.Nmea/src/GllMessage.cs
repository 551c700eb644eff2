/*
 * Immutable result of a GLL sentence: latitude, longitude, an optional fix time and a raw status
 * character, which Quality maps to a validity level.
 */
using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;
public sealed class GllMessage : NmeaMessage, IPositionMessage, ITimeOnlyMessage
{
	public double Latitude { get; }
	public double Longitude { get; }
	public char Status { get; }
	public TimeOnly? Time { get; }

	/// <summary>
	/// The parser passes '\0' when no status is present, which falls through to Unspecified.
	/// </summary>
	public PositionQuality Quality => Status switch
	{
		'A' => PositionQuality.Valid,
		'V' => PositionQuality.Warning,
		_ => PositionQuality.Unspecified
	};

	public GllMessage(string identifier, double latitude, double longitude, TimeOnly? fixTime, char status)
		: base(identifier)
	{
		Time = fixTime;
		Latitude = latitude;
		Longitude = longitude;
		Status = status;
	}

	public override string ToString() => $"{nameof(Latitude)}: {Latitude}, {nameof(Longitude)}: {Longitude}, {nameof(Identifier)}: {Identifier}";
}
