/*
 * Needs at least three fields. Unlike HDM, a non-numeric heading rejects the whole sentence.
 */
using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;
public sealed class HdtParser : SentenceParser<HdtMessage>
{
	protected override string IdentifierPattern => "HDT";

	public override HdtMessage? Parse(ref SentenceReader messageParts)
	{
		if (messageParts.Length < 3)
			return null;
		if (messageParts[1].ParseDouble() is not double headingValue)
			return null;
		return new HdtMessage(messageParts[0].ToString(), new Angle(headingValue, AngleUnits.Degrees));
	}
}
