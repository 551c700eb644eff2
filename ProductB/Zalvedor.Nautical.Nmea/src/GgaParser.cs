/*
 * Turns a GGA sentence of exactly 15 fields into a GgaMessage, reading time, position, satellite
 * count and HDOP. It returns null on the first field that fails to convert and never throws for
 * bad data.
 */
using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;
public sealed class GgaParser : SentenceParser<GgaMessage>
{
	protected override string IdentifierPattern => "GGA";

	public override GgaMessage? Parse(ref SentenceReader messageParts)
	{
		if (messageParts.Length != 15)
			return null;
		if (!TryConvertToTimeSpan(messageParts[1], out TimeSpan timeSpan))
			return null;
		if (!TryConvertToLatitude(messageParts[2], messageParts[3], out double lat))
			return null;
		if (!TryConvertToLongitude(messageParts[4], messageParts[5], out double lon))
			return null;
		// Field 6 is skipped, and field 7 must be a plain integer.
		if (messageParts[7].ParseInt() is not int nSatellites)
			return null;
		if (messageParts[8].ParseDouble() is not double hDop)
			return null;
		var timeOnly = TimeOnly.FromTimeSpan(timeSpan);
		return new GgaMessage(messageParts[0].ToString(), timeOnly, lat, lon, hDop, nSatellites);
	}
}
