using System.Text;

using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;

/// <summary>
/// Shared properties for AIS position message types; A Position Report for Class B "CS" Shipborne Equipment is
/// NOT to be used using SOTDMA access scheme
/// </summary>
public abstract record AisPositionReport : AisPositionMessage
{
    /// <param name="isOwnShip">
    /// True if the message is from this AIS receiver, false if it's from another ship
    /// </param>
    /// <param name="messageType">
    /// Identifier for this message; may be 18 for this message type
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
    /// <param name="cog">
    /// Course Over Ground in tenths of a degree, limited to 0-3599 in this field. 360,
    /// or degrees indicates COG is not-available.
    /// </param>
    /// <param name="hdg">
    /// True heading, in degrees, directed towards, from 0 to 359. 511 indicates not-available.
    /// </param>
    /// <param name="sog">
    /// Speed Over Ground, in knots (1 nm/hr). Represents 102.3 knots to indicate
    /// not-available, the maximum value for non-high-speed craft is 102.2 knots;
    /// 1022 for high-speed craft. Represents 101.3+ knots to indicate if the actual
    /// speed is greater than or equal to 101.2 knots.
    /// </param>
    protected AisPositionReport(bool isOwnShip,
                                byte messageType,
                                byte repeatIndicator,
                                uint mmsi,
                                int lat,
                                int lon,
                                ushort cog,
                                ushort hdg,
                                uint sog)
        : base(isOwnShip, messageType, repeatIndicator, mmsi, lat, lon)
    {
        // Raw field values are stored; the converted properties below are recomputed on every
        // read.
        Cog = cog;
        Hdg = hdg;
        Sog = sog;
    }

    protected static Bearing? ToCourse(uint cog)
    {
        // Tenths of a degree: 3599 gives 359.9, while 3600 gives 360.0, which fails the test and
        // yields null.
        double cogD = cog * 0.1;
        return cogD < 360 ? Bearing.FromDegrees(cogD) : null;
    }

    /// <summary>
    /// Whole degrees: 0 to 359 become a bearing. 511, the not-available value, and anything from
    /// 360 up give null.
    /// </summary>
    protected static Bearing? ToHeading(uint hdg) => hdg < 360 ? Bearing.FromDegrees(hdg) : null;

    protected static Speed? ToSpeed(uint sog)
    {
        // Tenths of a knot: 125 gives 12.5 knots. Only results above 102.3 give null.
        double sogD = sog * 0.1;
        return sogD <= 102.3 ? Speed.FromKnots(sogD) : null;
    }

    public ushort Cog { get; }

    public ushort Hdg { get; }

    public uint Sog { get; }

    public Bearing? CourseOverGround => ToCourse(Cog);

    public Bearing? Heading => ToHeading(Hdg);

    public Speed? SpeedOverGround => ToSpeed(Sog);

    public override string ToString()
    {
        StringBuilder builder = new();
        builder.Append("AisPositionReport");
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }
        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// Each raw field prints before the converted values derived from it.
    /// </summary>
    protected override bool PrintMembers(StringBuilder builder)
    {
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }
        builder.Append("Cog = ");
        builder.Append(Cog.ToString());
        builder.Append(", Hdg = ");
        builder.Append(Hdg.ToString());
        builder.Append(", Sog = ");
        builder.Append(Sog.ToString());
        builder.Append(", CourseOverGround = ");
        builder.Append(CourseOverGround.ToString());
        builder.Append(", Heading = ");
        builder.Append(Heading.ToString());
        builder.Append(", SpeedOverGround = ");
        builder.Append(SpeedOverGround.ToString());
        return true;
    }
}
