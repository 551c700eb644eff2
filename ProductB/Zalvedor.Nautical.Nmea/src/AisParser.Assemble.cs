using System.Text;

namespace Zalvedor.Nautical.Nmea;

public sealed partial class AisParser
{
    /// <summary>
    /// Joins the fragments' payloads in order, strips the armour (the fill bits of the last
    /// fragment are dropped) and reads the report the 6-bit message type names. Types without a
    /// reader give null.
    /// </summary>
    private static AisMessage? AssembleMessage(List<VdMessage> fragments)
    {
        var payload = string.Concat(fragments.Select(f => f.DataPayload));
        var fillBits = fragments[^1].NFillBits;
        var nBits = payload.Length * 6 - fillBits;
        var isOwnShip = fragments[0].OwnShip;

        var bytes = new byte[(payload.Length * 6 + 7) / 8];
        var bitReader = new BitPlayer(bytes);
        AisArmour.Doff(Encoding.ASCII.GetBytes(payload), fillBits, ref bitReader);

        bitReader.Position = 0;
        var messageType = bitReader.Read<byte>(6);
        bitReader.Position = 0;

        switch (messageType)
        {
            case 1:
            case 2:
            case 3:
                return AisPositionReportA.Read(isOwnShip, ref bitReader);
            case 5:
                return AisStaticAndVoyageRelatedData.Read(isOwnShip, ref bitReader);
            case 18:
                return AisPositionReportB.Read(isOwnShip, ref bitReader);
            case 19:
                return AisExtendedPositionReportB.Read(isOwnShip, ref bitReader);
            case 21:
                return AisAidToNavigationReport.Read(isOwnShip, ref bitReader, nBits);
            default:
                return null;
        }
    }
}
