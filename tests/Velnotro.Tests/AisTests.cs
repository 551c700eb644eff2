/*
 * Builds AIS payloads bit by bit, wraps them in NMEA sentences and checks what an AisParser
 * decodes from them. Bits packs unsigned fields and 6-bit text, Armour turns the bit string into
 * payload characters plus a fill count, and Sentences cuts that payload into numbered parts.
 * Receive feeds each sentence through a fresh NmeaParser into one shared AisParser. Multipart
 * state therefore lives only in that AisParser, and the order in which sentences are passed
 * matters.
 */
using System.Text;
using Zalvedor.Core.Geo;
using Zalvedor.Nautical.Nmea;

namespace Velnotro.Tests;

public class AisTests
{
    /// <summary>
    /// Packs fields most significant bit first and armours them into 6-bit payload characters.
    /// </summary>
    internal sealed class Bits
    {
        /// <summary>
        /// Holds one '0' or '1' character per bit, in the order the fields were added.
        /// </summary>
        private readonly StringBuilder _bits = new();

        /// <summary>
        /// Writes the low n bits of value, highest first, and ignores any higher bits: U(5, 3)
        /// writes 101 and U(-1, 4) writes 1111.
        /// </summary>
        public Bits U(long value, int n)
        {
            for (var i = n - 1; i >= 0; i--) _bits.Append((value >> i & 1) == 1 ? '1' : '0');
            return this;
        }

        public Bits Text(string s, int chars)
        {
            // Pads to exactly chars characters with '@', which becomes 0. Letters lose 64, so 'A'
            // becomes 1, while space and digits keep their codes (' ' stays 32). PadRight never
            // shortens, so a longer string writes more than chars characters.
            foreach (var c in s.PadRight(chars, '@')) U(c >= 64 ? c - 64 : c, 6);
            return this;
        }

        public (string Payload, int Fill) Armour()
        {
            // Counts the zero bits needed to reach a multiple of six: 168 bits need 0 and 424 bits
            // need 2.
            var fill = (6 - _bits.Length % 6) % 6;
            var bits = _bits.ToString() + new string('0', fill);
            var payload = new StringBuilder();
            for (var i = 0; i < bits.Length; i += 6)
            {
                var v = Convert.ToInt32(bits.Substring(i, 6), 2);
                // Values 0 to 39 map to '0'..'W' and values 40 to 63 map to '`'..'w', which skips
                // the eight characters in between.
                payload.Append((char)(v < 40 ? v + 48 : v + 56));
            }
            return (payload.ToString(), fill);
        }
    }

    /// <summary>
    /// Splits the payload into sentences of at most partLength chars, as a transponder does.
    /// </summary>
    internal static string[] Sentences(Bits bits, int partLength = 60, string kind = "AIVDM", int seq = 3)
    {
        // The whole payload is armoured once. A 168-bit report gives 28 characters, which
        // partLength 10 cuts into parts of 10, 10 and 8.
        var (payload, fill) = bits.Armour();
        var parts = payload.Chunk(partLength).Select(c => new string(c)).ToArray();
        // The part count and part number come first. The sequence id is left empty for a single
        // part, and only the last part carries the real fill count while the others carry 0.
        return parts.Select((p, i) => NmeaTests.Sentence(
            $"{kind},{parts.Length},{i + 1},{(parts.Length > 1 ? seq : "")},A,{p},{(i == parts.Length - 1 ? fill : 0)}", '!')).ToArray();
    }

    /// <summary>
    /// Parses each sentence and hands it to one AisParser, as the AIS service does; returns what
    /// the last one completes.
    /// </summary>
    private static AisMessage Receive(AisParser ais, params string[] sentences)
    {
        // Stays null when no sentence is passed.
        AisMessage result = null;
        foreach (var s in sentences)
        {
            // Uses a new NmeaParser for each sentence, so anything carried between sentences is
            // held by the AisParser alone.
            Assert.True(NmeaParser.CreateDefault().TryParse(s, out var message));
            // Each result overwrites the previous one, so only the last sentence's result is
            // returned and checked.
            result = ais.Receive(Assert.IsType<VdMessage>(message));
        }
        return result;
    }

    /// <summary>
    /// Writes the message type in 6 bits, then two zero bits, then the MMSI in 30 bits: 38 bits in
    /// all.
    /// </summary>
    internal static Bits Header(int type, uint mmsi) => new Bits().U(type, 6).U(0, 2).U(mmsi, 30);

    // 51.5 N, 0.125 W in 1/10000 minute.
    private const int Lat = 30900000, Lon = -75000;

    /// <summary>
    /// Lays out a 168-bit report. The masks write negative longitude and latitude as 28- and 27-bit
    /// two's complement, so Lon -75000 is written as 268360456, and a rot of -128 becomes 0x80.
    /// </summary>
    private static Bits ClassA(int type, int status, int rot, int sog, int lon, int lat, int cog, int hdg) =>
        Header(type, 235000001).U(status, 4).U(rot & 0xFF, 8).U(sog, 10).U(1, 1)
            .U(lon & 0xFFFFFFF, 28).U(lat & 0x7FFFFFF, 27).U(cog, 12).U(hdg, 9)
            .U(30, 6).U(0, 2).U(0, 3).U(0, 1).U(0, 19);

    private static void AssertPosition(SPoint? position, double lat, double lon)
    {
        // position.Value throws when the decoder gives no position, so the test fails here.
        Assert.Equal(lat, position.Value.GeodeticLatDegs, 6);
        Assert.Equal(lon, position.Value.LonDegs, 6);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void Class_A_position_reports_decode(int type)
    {
        // Heading is given in whole degrees, while sog 123, cog 2255 and rot 10 are raw field
        // values whose decoded forms are asserted below.
        var report = Assert.IsType<AisPositionReportA>(
            Receive(new AisParser(), Sentences(ClassA(type, 5, 10, 123, Lon, Lat, 2255, 224))));

        IAisVesselReport vessel = report;
        Assert.Equal(235000001u, vessel.Mmsi);
        Assert.False(vessel.IsOwnShip);
        Assert.Equal('A', vessel.Class);
        Assert.Equal(AisNavigationStatus.Moored, vessel.Status);
        AssertPosition(vessel.Position, 51.5, -0.125);
        Assert.Equal(225.5, vessel.CourseOverGround.Value.ToDegrees(), 6);
        Assert.Equal(224, vessel.Heading.Value.ToDegrees(), 6);
        Assert.Equal(12.3, vessel.SpeedOverGround.Value.Value(), 6);
        Assert.Equal(4.464, vessel.RateOfTurn.Value.Degrees, 3);
    }

    [Fact]
    public void Static_and_voyage_data_decode_from_two_parts()
    {
        // The message is 424 bits long, so Armour adds 2 fill bits and gives 71 characters, which
        // the default 60-character parts split into two sentences.
        var bits = Header(5, 235000002).U(0, 2).U(9123456, 30).Text("GBXY2", 7).Text("NORTHERN STAR", 20)
            .U(70, 8).U(100, 9).U(20, 9).U(5, 6).U(7, 6).U(1, 4)
            .U(6, 4).U(15, 5).U(14, 5).U(30, 6).U(57, 8).Text("SOUTHAMPTON", 20).U(0, 1).U(0, 1);
        var sentences = Sentences(bits);
        Assert.Equal(2, sentences.Length);

        var ais = new AisParser();
        // The first part alone completes nothing.
        Assert.Null(Receive(ais, sentences[0]));
        IAisVesselInfo info = Assert.IsType<AisStaticAndVoyageRelatedData>(Receive(ais, sentences[1]));

        Assert.Equal(235000002u, info.Mmsi);
        Assert.Equal("NORTHERN STAR", info.VesselName);
        Assert.Equal("GBXY2", info.Callsign);
        Assert.Equal(9123456u, info.Imo);
        Assert.Equal(AisVesselType.Cargo, info.VesselType);
        Assert.Equal((100, 20, 5, 7), (info.ToBow, info.ToStern, info.ToPort, info.ToStarboard));
        Assert.Equal(57, info.Draught);
        Assert.Equal("SOUTHAMPTON", info.Destination);
        Assert.Equal((6, 15, 14, 30), (info.Eta.Value.Month, info.Eta.Value.Day, info.Eta.Value.Hour, info.Eta.Value.Minute));
    }

    [Fact]
    public void Class_B_reports_decode()
    {
        // Heading 511 is sent, and the report gives no heading for it.
        var b = Header(18, 235000003).U(0, 8).U(61, 10).U(0, 1).U(Lon & 0xFFFFFFF, 28).U(Lat & 0x7FFFFFF, 27)
            .U(900, 12).U(511, 9).U(10, 6).U(0, 2).U(1, 7).U(0, 1).U(0, 19);
        IAisVesselReport standard = Assert.IsType<AisPositionReportB>(Receive(new AisParser(), Sentences(b)));
        Assert.Equal(235000003u, standard.Mmsi);
        Assert.Equal('B', standard.Class);
        AssertPosition(standard.Position, 51.5, -0.125);
        Assert.Equal(90, standard.CourseOverGround.Value.ToDegrees(), 6);
        Assert.Null(standard.Heading);
        Assert.Equal(6.1, standard.SpeedOverGround.Value.Value(), 6);
        Assert.Equal(AisNavigationStatus.NotDefined, standard.Status);

        // The name and dimensions travel in the same message as the position, so one result serves
        // as both a vessel report and vessel info.
        var x = Header(19, 235000004).U(0, 8).U(61, 10).U(0, 1).U(Lon & 0xFFFFFFF, 28).U(Lat & 0x7FFFFFF, 27)
            .U(900, 12).U(91, 9).U(10, 6).U(0, 4).Text("SEA BREEZE", 20).U(37, 8)
            .U(8, 9).U(4, 9).U(2, 6).U(2, 6).U(1, 4).U(0, 4);
        var extended = Assert.IsType<AisExtendedPositionReportB>(Receive(new AisParser(), Sentences(x)));
        IAisVesselReport report = extended;
        IAisVesselInfo info = extended;
        Assert.Equal('B', report.Class);
        AssertPosition(report.Position, 51.5, -0.125);
        Assert.Equal(91, report.Heading.Value.ToDegrees(), 6);
        Assert.Equal("SEA BREEZE", info.VesselName);
        Assert.Equal(AisVesselType.PleasureCraft, info.VesselType);
        Assert.Equal((8, 4, 2, 2), (info.ToBow, info.ToStern, info.ToPort, info.ToStarboard));
    }

    [Fact]
    public void Aid_to_navigation_reports_decode_with_the_name_extension()
    {
        // The 20-character name field is full, and the 5 characters of " BUOY" written at the end
        // are appended to it when decoded.
        var bits = Header(21, 992351000).U(30, 5).Text("NORTH FORELAND LIGHT", 20).U(1, 1)
            .U(Lon & 0xFFFFFFF, 28).U(Lat & 0x7FFFFFF, 27).U(0, 30).U(7, 4).U(60, 6).U(0, 1).U(0, 8).U(0, 1)
            .U(1, 1).U(0, 1).U(0, 1).Text(" BUOY", 5);
        var aid = Assert.IsType<AisAidToNavigationReport>(Receive(new AisParser(), Sentences(bits)));

        Assert.Equal(992351000u, aid.Mmsi);
        Assert.Equal(AisNavaidType.SpecialMark, aid.AidType);
        Assert.Equal("NORTH FORELAND LIGHT BUOY", aid.Name);
        Assert.True(aid.IsVirtual);
        AssertPosition(aid.Position, 51.5, -0.125);
    }

    [Fact]
    public void Not_available_values_give_nulls()
    {
        // lat 91, lon 181, cog 360, heading 511, speed 102.3+, rate of turn -128.
        IAisVesselReport report = Assert.IsType<AisPositionReportA>(Receive(new AisParser(),
            Sentences(ClassA(1, 0, -128, 1023, 181 * 600000, 91 * 600000, 3600, 511))));
        Assert.Null(report.Position);
        Assert.Null(report.CourseOverGround);
        Assert.Null(report.Heading);
        Assert.Null(report.SpeedOverGround);
        Assert.Null(report.RateOfTurn);
    }

    [Fact]
    public void Own_ship_reports_come_from_VDO()
    {
        // Sends the same report as an AIVDO sentence instead of AIVDM.
        var message = Receive(new AisParser(), Sentences(ClassA(1, 0, 0, 0, Lon, Lat, 0, 0), kind: "AIVDO"));
        Assert.True(message.IsOwnShip);
    }

    [Fact]
    public void Parts_are_joined_only_in_order_and_per_sequence_id()
    {
        // Ten-character parts cut each 28-character payload into three. Sequence ids 1 and 2 tell
        // the two messages apart, and b has its latitude and longitude negated.
        var a = Sentences(ClassA(1, 0, 0, 0, Lon, Lat, 0, 0), partLength: 10, seq: 1);
        var b = Sentences(ClassA(1, 0, 0, 0, -Lon, -Lat, 0, 0), partLength: 10, seq: 2);
        var ais = new AisParser();

        // Two three-part messages interleaved by sequence id both complete.
        Assert.Null(Receive(ais, a[0], b[0], a[1], b[1]));
        // a[2] completes message a even though parts of b arrived in between.
        AssertPosition(((IAisPosition)Receive(ais, a[2])).Position, 51.5, -0.125);
        AssertPosition(((IAisPosition)Receive(ais, b[2])).Position, -51.5, 0.125);

        // A repeated part is dropped, so the message still completes.
        Assert.NotNull(Receive(ais, a[0], a[1], a[1], a[2]));
    }

    [Fact]
    public void Message_types_without_a_reader_give_nothing()
    {
        // The 38 header bits plus 130 zero bits make a 168-bit type 4 message.
        Assert.Null(Receive(new AisParser(), Sentences(Header(4, 2320001).U(0, 130))));
    }
}
