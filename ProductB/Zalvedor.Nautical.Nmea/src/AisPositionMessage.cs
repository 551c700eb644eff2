using System.Text;

using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;

/// <summary>
/// Base message type for position reports
/// </summary>
public abstract record AisPositionMessage : AisMessage
{
    /// <param name="isOwnShip">
    /// True if the message is from this AIS receiver, false if it's from another ship
    /// </param>
    /// <param name="messageType">
    /// Identifier for this message; Various values depending upon position report format
    /// </param>
    /// <param name="repeatIndicator">
    /// Used by the repeater to indicate how many times a message has been repeated;
    /// 0-3, with 3 indicating don’t repeat any more
    /// </param>
    /// <param name="mmsi">
    /// 30 bit Maritime Mobile Service Identity, a unique number used to identify a
    /// transceiver. The first three digits are the MID, or Maritime Identification
    /// Digits of the nationality (eg, 338 is United States, 366, 367 and 368 are also
    /// United States). The remaining six digits individually identify the transceiver.
    /// </param>
    /// <param name="lat">
    /// Latitude in degrees * 600000. Default = 91 * 600000 (no data). North is positive,
    /// South is negative.
    /// </param>
    /// <param name="lon">
    /// Longitude in degrees * 600000. Default = 181 * 600000 (no data). East is positive,
    /// West is negative.
    /// </param>
    protected AisPositionMessage(bool isOwnShip,
                                 byte messageType,
                                 byte repeatIndicator,
                                 uint mmsi,
                                 int lat,
                                 int lon)
        : base(isOwnShip, messageType, repeatIndicator, mmsi)
    {
        Lat = lat;
        Lon = lon;
    }

    public int Lat { get; }

    public int Lon { get; }

    /// <summary>
    /// Computed from the raw fields on every read.
    /// </summary>
    public SPoint? Position => ToPosition(Lat, Lon);

    protected static SPoint? ToPosition(int lat, int lon)
    {
        // Fields count 1/10000 of a minute, so 600000 units make one degree; 30,600,000 gives
        // 51.0.
        double latD = lat / 600000.0;
        double lonD = lon / 600000.0;

        // Only the upper bounds are tested. The no-data defaults, 91 * 600000 and 181 * 600000,
        // give 91.0 and 181.0 and so return null. Either one out of range nulls the whole point.
        return latD is <= 90 && lonD is <= 180
                ? SPoint.FromDegs(latD, lonD)
                : null;
    }

    public override string ToString()
    {
        StringBuilder builder = new();
        builder.Append("AisPositionMessage");
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }
        builder.Append('}');
        return builder.ToString();
    }

    protected override bool PrintMembers(StringBuilder builder)
    {
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }
        builder.Append("Lat = ");
        builder.Append(Lat.ToString());
        builder.Append(", Lon = ");
        builder.Append(Lon.ToString());
        builder.Append(", Position = ");
        builder.Append(Position.ToString());
        return true;
    }
}
