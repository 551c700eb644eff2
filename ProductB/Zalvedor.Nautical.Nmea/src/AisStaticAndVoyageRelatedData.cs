namespace Zalvedor.Nautical.Nmea;

using System;

/// <summary>
/// AIS Static and Voyage Related Data.
/// </summary>
/// <remarks>
/// Item           Scaling   Range       Unit      Description                         
/// d-AIS version  -         0-3         -         0-Station compliant with Rec. ITU-R M.1371-1
///                                                1-Station compliant with Rec. ITU-R M.1371-3
///                                                2-Station compliant with Rec. ITU-R M.1371-5
///                                                3-Station compliant with future editions
/// IMO number     -         0-999999999 -         0 = not available = default             
/// Callsign       -         7 x 6 bit   -         7 x 6 bit ASCII characters, "@@@@@@@" 
///                                                = not available = default              
/// Name           7 x 6 bit 20 x 6 bit  -         "@@@@@@@@@@@@@@@@@@@@" = not available 
///                                                = default
/// Type of ship   -         0-99        -         0 = not available = default            
///                                                See Table 53                            
/// Dimensions     -         -           -         A = Dimension to Bow                    
///                                                B = Dimension to stern                  
///                                                C = Dimension to port                   
///                                                D = Dimension to starboard              
/// Position       1/10      0 - 15      m         0 = Undefined (default)                 
/// reference      metre                           1 = GPS                                
/// Point                                           2 = GLONASS                            
///                                                3 = Combined GPS/GLONASS                
///                                                4 = Loran-C                            
///                                                5 = Chayka                             
/// ETA                      1-12, 1-31 -          UTC month, day, hour, min 24:00:00 UTC 
///                          0-23, 0-59                                                   
/// Maximum present  1/10      0-25.5 m   m         Airdraught
/// static draught                                   
/// Destination      20x6 bit   -         -         "@@@@@@@@@@@@@@@@@@@@" = not available =   
///                                                default 
///                                                Defined by the Master and should be as   
///                                                useful as possible
/// DTE               -        0-1        -         0 = available, 1 = not available = default 
/// </remarks>
public sealed record AisStaticAndVoyageRelatedData : AisMessage, IAisVesselInfo
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AisStaticAndVoyageRelatedData"/> record.
    /// </summary>
    public AisStaticAndVoyageRelatedData(
        bool isOwnShip,
        byte messageType,
        byte repeatIndicator,
        uint mmsi,
        byte aisVersion,
        uint imo,
        string callsign,
        string vesselName,
        AisVesselType vesselType,
        ushort toBow,
        ushort toStern,
        ushort toPort,
        ushort toStarboard,
        byte epfd,
        byte month,
        byte day,
        byte hour,
        byte minute,
        byte draught,
        string destination,
        byte dte)
        : base(isOwnShip, messageType, repeatIndicator, mmsi)
    {
        AisVersion = aisVersion;
        Imo = imo;
        Callsign = callsign;
        VesselName = vesselName;
        VesselType = vesselType;
        ToBow = toBow;
        ToStern = toStern;
        ToPort = toPort;
        ToStarboard = toStarboard;
        // The 4-bit value is cast without checking, so any of 0 to 15 is stored even if AisFixType
        // does not name it.
        Epfd = (AisFixType)epfd;
        Month = month;
        Day = day;
        Hour = hour;
        Minute = minute;
        // This is stored unscaled, in tenths of a metre. A raw value of 55 means 5.5 m, and the
        // maximum of 255 means 25.5 m.
        Draught = draught;
        Destination = destination;
        Dte = dte;
    }

    /// <summary>
    /// Gets the AIS version indicator.
    /// </summary>
    public byte AisVersion { get; }

    /// <summary>
    /// Gets the IMO number.
    /// </summary>
    public uint Imo { get; }

    /// <summary>
    /// Gets the callsign.
    /// </summary>
    public string Callsign { get; }

    /// <summary>
    /// Gets the vessel name.
    /// </summary>
    public string VesselName { get; }

    /// <summary>
    /// Gets the type of ship.
    /// </summary>
    public AisVesselType VesselType { get; }

    /// <summary>
    /// Gets the dimension to bow.
    /// </summary>
    public ushort ToBow { get; }

    /// <summary>
    /// Gets the dimension to stern.
    /// </summary>
    public ushort ToStern { get; }

    /// <summary>
    /// Gets the dimension to port.
    /// </summary>
    public ushort ToPort { get; }

    /// <summary>
    /// Gets the dimension to starboard.
    /// </summary>
    public ushort ToStarboard { get; }

    /// <summary>
    /// Gets the type of electronic position fixing device.
    /// </summary>
    public AisFixType Epfd { get; }

    /// <summary>
    /// Gets the ETA month.
    /// </summary>
    public byte Month { get; }

    /// <summary>
    /// Gets the ETA day.
    /// </summary>
    public byte Day { get; }

    /// <summary>
    /// Gets the ETA hour.
    /// </summary>
    public byte Hour { get; }

    /// <summary>
    /// Gets the ETA minute.
    /// </summary>
    public byte Minute { get; }

    /// <summary>
    /// Gets the maximum present static draught.
    /// </summary>
    public byte Draught { get; }

    /// <summary>
    /// Gets the destination.
    /// </summary>
    public string Destination { get; }

    /// <summary>
    /// Gets the data terminal equipment flag.
    /// </summary>
    public byte Dte { get; }

    /// <summary>
    /// Gets the containing class's protected EqualityContract property.
    /// </summary>
    /// <value>The Type of this record.</value>
    protected override Type EqualityContract => typeof(AisStaticAndVoyageRelatedData);

    /// <summary>
    /// Automatically calculates the closest possible date and time based on the month, day, hour and minute in this class.
    /// </summary>
    /// <value>The calculated day and time or null if it could not be calculated.</value>
    public DateTimeOffset? Eta
    {
        get
        {
            // A zero month or zero day means no ETA was given, so no date is built.
            if (Month == 0 || Day == 0)
            {
                return null;
            }

            // The result depends on the clock at the time it is read, so the same record can give
            // a different Eta on different days.
            var utcNow = DateTimeOffset.UtcNow;
            // Only the month is compared, so a date earlier in the current month stays in this
            // year. For example, on 20 November an ETA of month 3 resolves to March of next year,
            // while month 11 day 5 resolves to 5 November of this year, which is already past.
            var year = Month < utcNow.Month ? utcNow.Year + 1 : utcNow.Year;

            try
            {
                // The field widths allow values that are not valid dates: hour up to 31, minute up
                // to 63, or day 31 in a 30-day month. Each of these makes the constructor throw,
                // and the catch turns that into null.
                return new DateTimeOffset(year, Month, Day, Hour, Minute, 0, TimeSpan.Zero);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    internal static AisStaticAndVoyageRelatedData Read(bool isOwnShip, ref BitPlayer bitReader)
    {
        // Fields are read in wire order with fixed bit widths. They total 424 bits, so reordering
        // or resizing any of them shifts every later field.
        var messageType = bitReader.Read<byte>(6);
        var repeatIndicator = bitReader.Read<byte>(2);
        var mmsi = bitReader.Read<uint>(30);
        var aisVersion = bitReader.Read<byte>(2);
        var imo = bitReader.Read<uint>(30);
        var callsign = bitReader.Read6BitChars(7);
        var vesselName = bitReader.Read6BitChars(20);
        // All 8 bits are cast without range checking, so values with no named AisVesselType member
        // are kept as their raw numbers.
        var vesselType = (AisVesselType)bitReader.Read<byte>(8);
        // Bow and stern use 9 bits, so they range from 0 to 511. Port and starboard use 6 bits, so
        // they range from 0 to 63.
        var toBow = bitReader.Read<ushort>(9);
        var toStern = bitReader.Read<ushort>(9);
        var toPort = bitReader.Read<ushort>(6);
        var toStarboard = bitReader.Read<ushort>(6);
        var epfd = bitReader.Read<byte>(4);
        var month = bitReader.Read<byte>(4);
        var day = bitReader.Read<byte>(5);
        var hour = bitReader.Read<byte>(5);
        var minute = bitReader.Read<byte>(6);
        var draught = bitReader.Read<byte>(8);
        var destination = bitReader.Read6BitChars(20);
        var dte = bitReader.Read<byte>(1);
        // This reads the final spare bit and discards it, so the reader ends exactly at the
        // 424-bit boundary.
        bitReader.Read<byte>(1);

        return new AisStaticAndVoyageRelatedData(isOwnShip, messageType, repeatIndicator, mmsi, aisVersion, imo, callsign,
            vesselName, vesselType, toBow, toStern, toPort, toStarboard, epfd, month, day, hour, minute, draught, destination, dte);
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns> A string that represents the current object.</returns>
    public override string ToString()
    {
        var builder = new System.Text.StringBuilder();

        builder.Append("AisStaticAndVoyageRelatedData");
        builder.Append(" { ");
        if (this.PrintMembers(builder))
        {
            builder.Append(' ');
        }
        builder.Append('}');

        return builder.ToString();
    }

    /// <summary>
    /// Produces a string that represents the current object, intended to be called from <see cref="M:ToString" /> on derived records.
    /// </summary>
    /// <param name="builder">Containing the string that represents the current object.</param>
    /// <returns>true or false.</returns>
    protected override bool PrintMembers(System.Text.StringBuilder builder)
    {
        // The separator is added only when the base record printed members of its own.
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        builder.Append("AisVersion = ");
        builder.Append(AisVersion.ToString());
        builder.Append(", Imo = ");
        builder.Append(Imo.ToString());
        builder.Append(", Callsign = ");
        builder.Append(Callsign);
        builder.Append(", VesselName = ");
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
        builder.Append(", Month = ");
        builder.Append(Month.ToString());
        builder.Append(", Day = ");
        builder.Append(Day.ToString());
        builder.Append(", Hour = ");
        builder.Append(Hour.ToString());
        builder.Append(", Minute = ");
        builder.Append(Minute.ToString());
        builder.Append(", Draught = ");
        builder.Append(Draught.ToString());
        builder.Append(", Destination = ");
        builder.Append(Destination);
        builder.Append(", Dte = ");
        builder.Append(Dte.ToString());
        builder.Append(", Eta = ");
        // Eta is worked out again each time this runs. A null ETA appends an empty string.
        builder.Append(Eta.ToString());

        // This always returns true, so ToString always adds a space before the closing brace.
        return true;
    }
}
