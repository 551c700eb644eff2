/*
 * Parses a GLL sentence of 5 to 7 fields into a GllMessage: identifier, latitude and hemisphere,
 * longitude and hemisphere, then an optional time and status.
 */
using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;
public sealed class GllParser : SentenceParser<GllMessage>
{
	protected override string IdentifierPattern => "GLL";

	public override GllMessage? Parse(ref SentenceReader messageParts)
	{
		if (messageParts.Length < 5 || messageParts.Length > 7)
			return null;
		if (!TryConvertToLatitude(messageParts[1], messageParts[2], out double lat))
			return null;
		if (!TryConvertToLongitude(messageParts[3], messageParts[4], out double lon))
			return null;
		TimeOnly? t = null;
		var status = '\0';
		if (messageParts.Length > 5)
		{
			// A time field that is present but unparseable rejects the whole sentence. An empty
			// status field, by contrast, just leaves '\0'.
			if (!TryConvertToTimeSpan(messageParts[5], out TimeSpan ts))
				return null;
			t = TimeOnly.FromTimeSpan(ts);

			if (messageParts.Length > 6)
			{
				var span = messageParts[6];
				if (span.Length > 0)
					status = span[0];
			}
		}
		return new GllMessage(messageParts[0].ToString(), lat, lon, t, status);
	}
}
