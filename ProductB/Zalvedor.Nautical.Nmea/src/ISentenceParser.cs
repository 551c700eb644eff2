namespace Zalvedor.Nautical.Nmea;

/// <summary>
/// One sentence kind. NmeaParser asks CanUnderstand with the identifier, then Parse with all
/// fields (field 0 is the identifier); a null result lets the next parser try.
/// </summary>
public interface ISentenceParser
{
	bool CanUnderstand(ReadOnlySpan<char> identifier);

	NmeaMessage? Parse(ref SentenceReader fields);
}
