namespace Zalvedor.Nautical.Nmea;

/// <summary>
/// Aid-to-navigation report (message type 21): a buoy, beacon or light, real or virtual.
/// </summary>
public sealed record AisAidToNavigationReport : AisPositionMessage
{
    /// <param name="aidType">Type of aid to navigation, 0 to 31.</param>
    /// <param name="name">
    /// Name of the aid, the 20 characters of the main field followed by the name extension, if any.
    /// </param>
    /// <param name="isVirtual">
    /// True when no physical aid is there and the report only marks the position.
    /// </param>
    public AisAidToNavigationReport(bool isOwnShip,
                                    byte messageType,
                                    byte repeatIndicator,
                                    uint mmsi,
                                    AisNavaidType aidType,
                                    string name,
                                    int lon,
                                    int lat,
                                    bool isVirtual)
        : base(isOwnShip, messageType, repeatIndicator, mmsi, lat, lon)
    {
        AidType = aidType;
        Name = name;
        IsVirtual = isVirtual;
    }

    public AisNavaidType AidType { get; }

    public string Name { get; }

    public bool IsVirtual { get; }

    /// <summary>
    /// Reads the 272 bits of the fixed part in wire order; nBits is the payload length, and
    /// whole 6-bit characters past bit 272 form the name extension.
    /// </summary>
    internal static AisAidToNavigationReport Read(bool isOwnShip, ref BitPlayer bitReader, int nBits)
    {
        var messageType = bitReader.Read<byte>(6);
        var repeatIndicator = bitReader.Read<byte>(2);
        var mmsi = bitReader.Read<uint>(30);
        var aidType = (AisNavaidType)bitReader.Read<byte>(5);
        var name = bitReader.Read6BitChars(20);
        bitReader.Read<byte>(1);            // position accuracy
        var lon = bitReader.ReadSigned(28);
        var lat = bitReader.ReadSigned(27);
        bitReader.Read<uint>(30);           // dimensions: bow 9, stern 9, port 6, starboard 6
        bitReader.Read<byte>(4);            // type of position fixing device
        bitReader.Read<byte>(6);            // UTC second
        bitReader.Read<byte>(1);            // off-position indicator
        bitReader.Read<byte>(8);            // regional reserved
        bitReader.Read<byte>(1);            // RAIM
        var isVirtual = bitReader.ReadFlag();
        bitReader.Read<byte>(2);            // assigned mode, spare

        var extensionChars = (nBits - bitReader.Position) / 6;
        if (extensionChars > 0)
        {
            name += bitReader.Read6BitChars(extensionChars);
        }

        return new AisAidToNavigationReport(isOwnShip, messageType, repeatIndicator, mmsi, aidType, name, lon, lat, isVirtual);
    }
}
