using System.Text;

using Zalvedor.Core.Geo;

namespace Zalvedor.Nautical.Nmea;

/// <summary>
/// Position Report for Class B “SO” shipborne mobile equipment
/// (not applicable to Class E SOTDMA)
/// </summary>
public record AisExtendedPositionReportB : AisPositionReport, IAisVesselReport, IAisVesselInfo
{
    /// <param name="isOwnShip">
    /// True if the message is from this AIS receiver, false if it's from another ship
    /// </param>
    /// <param name="messageType">
    /// Identifier for this message; 19 for this message type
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
    /// <param name="regionalReserved">
    /// Reserved for definition by a competent regional authority.
    /// Should be set to zero if not used for any regional application.
    /// </param>
    /// <param name="sog">
    /// Speed Over Ground, in knots (1 nm/hr). Represents 102.3 knots to indicate
    /// not-available, the maximum value for non-high-speed craft is 102.2 knots;
    /// 1022 for high-speed craft. Represents 101.3+ knots to indicate if the actual
    /// speed is greater than or equal to 101.2 knots.
    /// </param>
    /// <param name="posAcc">
    /// Position accuracy in meters, 1 for high accuracy (&lt;10 m), 0 for low accuracy.
    /// </param>
    /// <param name="lon">
    /// Longitude in degrees * 600000. Default = 181 * 600000 (no data). East is positive,
    /// West is negative.
    /// </param>
    /// <param name="lat">
    /// Latitude in degrees * 600000. Default = 91 * 600000 (no data). North is positive,
    /// South is negative.
    /// </param>
    /// <param name="cog">
    /// Course Over Ground in tenths of a degree, limited to 0-3599 in this field. 360,
    /// or degrees indicates COG is not-available.
    /// </param>
    /// <param name="hdg">
    /// True heading, in degrees, directed towards, from 0 to 359. 511 indicates not-available.
    /// </param>
    /// <param name="sec">
    /// UTC seconds, aka “timestamp;” A value of 60 means timestamp is not-available.
    /// </param>
    /// <param name="regionalReserved2">
    /// Reserved for definition by a competent regional authority.
    /// Should be set to zero if not used for any regional application.
    /// </param>
    /// <param name="vesselName">
    /// Vessel name or SAR aircraft ID can be up to 20 characters of the 6-bit ASCII character
    /// set. Vessel names shorter than 20 characters use trailing 6-bit "@" as padding.
    ///
    /// The 6-bit ASCII character set only supports a limited number of characters:
    ///
    /// @ABCDEFGHIJKLMNOPQRSTUVWXYZ[\]^_	!" #$%&'()*+,-./0123456789:;<=>?
    ///
    /// Note there is a two character gap after the Z, followed by the rest of the uppercase
    /// letters. Lower case letters are not supported. Note this set also includes special
    /// symbols
    ///
    /// Some transceivers which represent your own and nearby vessels may include equipment
    /// internal, or external proprietary data not included in the basic AIS protocol; this
    /// will appear after trailing @ with spaces used to pad that extension to a byte boundary,
    /// or the end of the sentence.
    /// </param>
    /// <param name="vesselType">
    /// Numeric value reflecting the vessel’s type. Refer to Table 50 of
    /// <see href="http://www.itu.int/en/ITU-R/information/recommendations/Pages/category4.aspx">
    /// International Telecommunication Union - Recommendations
    /// </see> for details of vessel types.
    /// </param>
    /// <param name="toBow">
    /// Distance from the AIS device to vessel bow; 511 indicates 511 or greater; 511 = Not Available.
    /// Port and starboard are determined from the heading of the vessel, which you can get from
    /// Heading or COG.
    /// </param>
    /// <param name="toStern">
    /// Distance from the AIS device to vessel stern; 511 indicates 511 or greater; 511 = Not Available
    /// </param>
    /// <param name="toPort">
    /// Distance from the AIS device to vessel port side; 63 indicates 63 or greater; 63 = Not Available
    /// </param>
    /// <param name="toStarboard">
    /// Distance from the AIS device to vessel starboard side; 63 indicates 63 or greater;
    /// 63 = Not Available
    /// </param>
    /// <param name="epfd">
    /// Type of position fix used, if external equipment is used. Typically zero, “Undefined” for this
    /// version of the protocol. 1 uses a GPS, 2 uses a DGPS (Differential GPS), otherwise the type
    /// of external equipment used.
    /// </param>
    /// <param name="raim">
    /// True (value 1) if the sender is using Receiver Autonomous Integrity Monitoring, otherwise false (value 0)
    /// </param>
    /// <param name="dte">
    /// Data Terminal Equipment, set to 1 if mobile specifies it is ready to send messages,
    /// otherwise 0 if it is set to the initial condition ready to send messages
    /// </param>
    /// <param name="assignedMode">
    /// Spare, not defined, set to 0 in current version of the protocol
    /// </param>
    /// <param name="spare">
    /// Spare, not defined, set to 0 in current version of the protocol
    /// </param>
    public AisExtendedPositionReportB(bool isOwnShip,
                                      byte messageType,
                                      byte repeatIndicator,
                                      uint mmsi,
                                      byte regionalReserved,
                                      uint sog,
                                      byte posAcc,
                                      int lon,
                                      int lat,
                                      ushort cog,
                                      ushort hdg,
                                      byte sec,
                                      byte regionalReserved2,
                                      string vesselName,
                                      AisVesselType vesselType,
                                      ushort toBow,
                                      ushort toStern,
                                      ushort toPort,
                                      ushort toStarboard,
                                      byte epfd,
                                      byte raim,
                                      byte dte,
                                      byte assignedMode,
                                      byte spare)
        : base(isOwnShip, messageType, repeatIndicator, mmsi, lat, lon, cog, hdg, sog)
    {
        RegionalReserved = regionalReserved;
        // posAcc is cast without a range check, so any byte would be kept as an enum value; the
        // reader supplies one bit, giving only 0 or 1.
        PositionAccuracy = (AisPositionAccuracy)posAcc;
        Sec = sec;
        RegionalReserved2 = regionalReserved2;
        VesselName = vesselName;
        VesselType = vesselType;
        ToBow = toBow;
        ToStern = toStern;
        ToPort = toPort;
        ToStarboard = toStarboard;
        // The reader supplies four bits here, so Epfd is 0 to 15; codes with no named member keep
        // their number.
        Epfd = (AisFixType)epfd;
        // Raim comes from a single bit, so only 0 and 1 reach this cast.
        Raim = (AisRaimStatus)raim;
        Dte = dte;
        AssignedMode = assignedMode;
        Spare = spare;
    }

    /// <summary>
    /// This record always reports Class B; no bit of the message is consulted.
    /// </summary>
    char IAisVesselReport.Class => 'B';

    /// <summary>
    /// This message has no rate-of-turn field, so the interface gets null.
    /// </summary>
    Angle? IAisVesselReport.RateOfTurn => null;

    /// <summary>
    /// No navigation status is carried in this message, so NotDefined is returned.
    /// </summary>
    AisNavigationStatus IAisVesselReport.Status => AisNavigationStatus.NotDefined;

    public byte RegionalReserved { get; }

    public AisPositionAccuracy PositionAccuracy { get; }

    public byte Sec { get; }

    public byte RegionalReserved2 { get; }

    public string VesselName { get; }

    public AisVesselType VesselType { get; }

    public ushort ToBow { get; }

    public ushort ToStern { get; }

    public ushort ToPort { get; }

    public ushort ToStarboard { get; }

    public AisFixType Epfd { get; }

    public AisRaimStatus Raim { get; }

    public byte Dte { get; }

    public byte AssignedMode { get; }

    public byte Spare { get; }

    /// <summary>
    /// The static-data members below are not carried in this message. Null or zero comes back for
    /// each, so callers must treat them as absent.
    /// </summary>
    string? IAisVesselInfo.Callsign => null;

    byte IAisVesselInfo.Draught => 0;

    uint IAisVesselInfo.Imo => 0;

    string? IAisVesselInfo.Destination => null;

    DateTimeOffset? IAisVesselInfo.Eta => null;

    /// <summary>
    /// Entry point for the sentence payload. It goes through AisArmour.Doff first, and the
    /// resulting bytes are read from bit 0.
    /// </summary>
    public static AisExtendedPositionReportB Read(bool isOwnShip, ReadOnlyMemory<byte> armouredPayload)
    {
        byte[] payload = AisArmour.Doff(armouredPayload.Span);
        BitPlayer bitReader = new(payload);
        return Read(isOwnShip, ref bitReader);
    }

    /// <summary>
    /// Each Read takes the next bits in sequence, so the statements must keep the message's field
    /// order and widths. Moving or resizing one shifts every later field. The reader is passed by
    /// ref so its position carries over to the caller.
    /// </summary>
    internal static AisExtendedPositionReportB Read(bool isOwnShip, ref BitPlayer bitReader)
    {
        byte messageType = bitReader.Read<byte>(6);
        byte repeatIndicator = bitReader.Read<byte>(2);
        // Bit offsets so far: type at 0, repeat at 6, MMSI at 8. Its 30 bits reach 1,073,741,823,
        // enough for any nine-digit MMSI.
        uint mmsi = bitReader.Read<uint>(30);
        byte regionalReserved = bitReader.Read<byte>(8);
        // Ten bits, 0 to 1023, in tenths of a knot.
        uint sog = bitReader.Read<uint>(10);
        byte posAcc = bitReader.Read<byte>(1);
        // Signed fields. 28 bits hold up to 134,217,727, enough for 181 * 600000 = 108,600,000. 27
        // bits hold up to 67,108,863, enough for 91 * 600000 = 54,600,000.
        int lon = bitReader.ReadSigned(28);
        int lat = bitReader.ReadSigned(27);
        // Twelve bits, 0 to 4095 tenths of a degree; ToCourse turns 3600 and above into null.
        ushort cog = bitReader.Read<ushort>(12);
        // Nine bits, 0 to 511; ToHeading turns 360 and above into null.
        ushort hdg = bitReader.Read<ushort>(9);
        byte sec = bitReader.Read<byte>(6);
        byte regionalReserved2 = bitReader.Read<byte>(4);
        // Twenty 6-bit characters, 120 bits, starting at bit 143.
        string vesselName = bitReader.Read6BitChars(20);
        AisVesselType vesselType = (AisVesselType)bitReader.Read<byte>(8);
        // Dimensions are capped by their widths: 9 bits top out at 511 and 6 bits at 63. That is
        // why those values mean "that or greater".
        ushort toBow = bitReader.Read<ushort>(9);
        ushort toStern = bitReader.Read<ushort>(9);
        ushort toPort = bitReader.Read<ushort>(6);
        ushort toStarboard = bitReader.Read<ushort>(6);
        byte epfd = bitReader.Read<byte>(4);
        byte raim = bitReader.Read<byte>(1);
        byte dte = bitReader.Read<byte>(1);
        byte assignedMode = bitReader.Read<byte>(1);
        byte spare = bitReader.Read<byte>(1);

        // Arguments follow this record's constructor, which takes lon before lat. The constructor
        // swaps them for the base call, which takes lat first.
        return new(isOwnShip,
                   messageType,
                   repeatIndicator,
                   mmsi,
                   regionalReserved,
                   sog,
                   posAcc,
                   lon,
                   lat,
                   cog,
                   hdg,
                   sec,
                   regionalReserved2,
                   vesselName,
                   vesselType,
                   toBow,
                   toStern,
                   toPort,
                   toStarboard,
                   epfd,
                   raim,
                   dte,
                   assignedMode,
                   spare);
    }

    public override string ToString()
    {
        StringBuilder builder = new();
        builder.Append("AisExtendedPositionReportB");
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }
        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// Base members print first; the separator is added only when the base wrote something.
    /// </summary>
    protected override bool PrintMembers(StringBuilder builder)
    {
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }
        builder.Append("RegionalReserved = ");
        builder.Append(RegionalReserved.ToString());
        builder.Append(", PositionAccuracy = ");
        builder.Append(PositionAccuracy.ToString());
        builder.Append(", Sec = ");
        builder.Append(Sec.ToString());
        builder.Append(", RegionalReserved2 = ");
        builder.Append(RegionalReserved2.ToString());
        builder.Append(", VesselName = ");
        // The name is appended as it stands, without quotes.
        builder.Append(VesselName);
        builder.Append(", VesselType = ");
        builder.Append(VesselType.ToString());
        builder.Append(", ToBow = ");
        builder.Append(ToBow.ToString());
        builder.Append(", ToStern = ");
        builder.Append(ToStern.ToString());
        builder.Append(", ToPort = ");
        builder.Append(ToPort.ToString());
        builder.Append(", ToStarboard = ");
        builder.Append(ToStarboard.ToString());
        builder.Append(", Epfd = ");
        builder.Append(Epfd.ToString());
        builder.Append(", Raim = ");
        builder.Append(Raim.ToString());
        builder.Append(", Dte = ");
        builder.Append(Dte.ToString());
        builder.Append(", AssignedMode = ");
        builder.Append(AssignedMode.ToString());
        builder.Append(", Spare = ");
        builder.Append(Spare.ToString());
        return true;
    }
}
