/*
 * Needs at least three fields. A non-numeric heading gives a null angle instead of rejecting the
 * sentence.
 */
namespace Zalvedor.Nautical.Nmea;
public sealed class HdmParser : SentenceParser<HdmMessage>
{
	protected override string IdentifierPattern => "HDM";

	public override HdmMessage? Parse(ref SentenceReader messageParts)
	{
		if (messageParts.Length < 3)
			return null;
		return new HdmMessage(messageParts[0].ToString(), messageParts[1].ParseAngle());
	}
}
