using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;
public sealed class VtgParser : SentenceParser<VtgMessage>
{
	protected override string IdentifierPattern => "VTG";

	public override VtgMessage? Parse(ref SentenceReader messageParts)
	{
		// course,T,course,M,knots,N,km/h,K and, from NMEA 2.3, a mode field: 9 or 10 fields.
		if (messageParts.Length < 9)
			return null;
		// Speed in knots is required, as in RMC and OSD.
		if (messageParts[5].ParseDouble() is not double knots)
			return null;
		return new VtgMessage(messageParts[0].ToString(), messageParts[1].ParseAngle(), messageParts[3].ParseAngle(), Speed.FromKnots(knots));
	}
}
