/*
 * Immutable result of a GGA sentence: fix time, latitude, longitude, HDOP and the number of
 * satellites used, as built by GgaParser.
 */
using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;
public sealed class GgaMessage : NmeaMessage, IPositionMessage, ISatelliteMessage, IHdopMessage, ITimeOnlyMessage
{
	public double Latitude { get; }

	public double Longitude { get; }

	public double HDOP { get; }

	public TimeOnly? Time { get; }

	public int NumberOfSatellitesUsed { get; }

	/// <summary>
	/// Always Unspecified, because GgaParser does not read a quality field.
	/// </summary>
	public PositionQuality Quality => PositionQuality.Unspecified;

	public GgaMessage(string identifier, TimeOnly time, double latitude, double longitude, double hdop, int numberOfSatellites)
		: base(identifier)
	{
		Latitude = latitude;
		Longitude = longitude;
		HDOP = hdop;
		// The property is nullable to satisfy the interface, but this constructor always sets a
		// value.
		Time = time;
		NumberOfSatellitesUsed = numberOfSatellites;
	}
	public override string ToString() => $"{nameof(Identifier)}: {Identifier}, {nameof(Time)}: {Time}, {nameof(Latitude)}: {Latitude}, {nameof(Longitude)}: {Longitude}, {nameof(HDOP)}: {HDOP}, {nameof(NumberOfSatellitesUsed)}: {NumberOfSatellitesUsed}";
}
