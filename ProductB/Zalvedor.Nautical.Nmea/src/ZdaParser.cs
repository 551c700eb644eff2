namespace Zalvedor.Nautical.Nmea;
public sealed class ZdaParser : SentenceParser<ZdaMessage>
{
	protected override string IdentifierPattern => "ZDA";

	public override ZdaMessage? Parse(ref SentenceReader messageParts)
	{
		// hhmmss.ss, day, month, four-digit year, then the local zone hours and minutes, which are
		// not needed for the UTC time.
		if (messageParts.Length != 7)
			return null;
		if (!TryConvertToTimeSpan(messageParts[1], out TimeSpan timeSpan))
			return null;
		if (messageParts[2].ParseInt() is not int day
			|| messageParts[3].ParseInt() is not int month
			|| messageParts[4].ParseInt() is not int year)
			return null;
		// An impossible date throws here, which the caller treats as a failed parse.
		var dateTime = new DateTimeOffset(year, month, day, 0, 0, 0, TimeSpan.Zero) + timeSpan;
		return new ZdaMessage(messageParts[0].ToString(), dateTime);
	}
}
