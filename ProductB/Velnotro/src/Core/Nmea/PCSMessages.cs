/*
 * Reads PCSRS sentences into PcsMessage objects that report fix time, relayed and invalid message
 * counts, and device connection. NmeaService adds PcsParser to its default NmeaParser so that
 * these sentences are recognised.
 */
using Zalvedor.Nautical.Nmea;
using System.Globalization;

namespace Velnotro.Core.Nmea;

public class PcsMessage : NmeaMessage, IHealthMessage
{
    /// <summary>
    /// Gets the UTC timestamp representing the last successful GPS fix acquisition time.
    /// </summary>
    public DateTimeOffset FixTime { get; private set; }

    public int NumberOfMessagesRelayed { get; private set; }

    public int NumberOfInvalidMessages { get; private set; }

    public bool DeviceConnected { get; private set; }

    /// <summary>
    /// The base constructor receives "PCSRS" as the message identifier.
    /// </summary>
    public PcsMessage(DateTimeOffset fixTime, int numberOfMessagesRelayed, int numberOfInvalidMessages, bool deviceConnected) : base("PCSRS")
    {
        FixTime = fixTime;
        NumberOfMessagesRelayed = numberOfMessagesRelayed;
        NumberOfInvalidMessages = numberOfInvalidMessages;
        DeviceConnected = deviceConnected;
    }
}

public class PcsParser : SentenceParser<PcsMessage>
{
    // Declare an identifier pattern so the dispatcher only hands PCSRS
    // sentences to this parser.
    protected override string? IdentifierPattern => "PCSRS";

    public override PcsMessage? Parse(ref SentenceReader parts)
    {
        // The sentence must have exactly five fields, the identifier at index 0 and then four
        // values; any other count returns null.
        if (parts.Length != 5)
            return null;

        var fixTimeValue = parts[1].ParseDouble();
        if (fixTimeValue is null)
            return null;
        // The cast truncates toward zero, so 12.7 becomes 12 Unix seconds. Values outside the
        // range that FromUnixTimeSeconds accepts throw instead of returning null.
        var fixTimeSeconds = (long)fixTimeValue.Value;
        var fixTime = DateTimeOffset.FromUnixTimeSeconds(fixTimeSeconds);
        // With NumberStyles.Any and the invariant culture, text such as " 1,234 " parses as 1234;
        // anything unparsable returns null.
        if (!int.TryParse(parts[2], NumberStyles.Any, CultureInfo.InvariantCulture, out int numberOfMessagesRelayed))
            return null;
        if (!int.TryParse(parts[3], NumberStyles.Any, CultureInfo.InvariantCulture, out int numberOfInvalidMessages))
            return null;
        // Only the exact text "1" means connected; "0", an empty field or "true" all give false.
        var deviceConnected = parts[4] == "1";
        return new PcsMessage(fixTime, numberOfMessagesRelayed, numberOfInvalidMessages, deviceConnected);
    }
}
