/*
 * Tests NMEA 0183 parsing. A helper frames each sentence with its checksum, and the default parser
 * picks a typed message for each sentence kind. The tests cover degree-minute coordinates,
 * hemispheres, times, dates, status and speed fields. They also check that a bad checksum or
 * over-long input is refused, that a typed parse that fails falls back to UnknownMessage, and that
 * an added parser is tried before that catch-all.
 */
using Zalvedor.Nautical.Nmea;

namespace Velnotro.Tests;

public class NmeaTests
{
    /// <summary>
    /// Frames the content as a sentence with its XOR checksum in two hex digits.
    /// </summary>
    internal static string Sentence(string content, char introducer = '$')
    {
        // The XOR runs over the content only, without the introducer or the asterisk; X2 prints it
        // as two uppercase hex digits.
        var cs = 0;
        foreach (var c in content) cs ^= c;
        return $"{introducer}{content}*{cs:X2}";
    }

    private static NmeaMessage Parse(string content)
    {
        // Each call makes a fresh default parser and requires the parse to succeed.
        Assert.True(NmeaParser.CreateDefault().TryParse(Sentence(content), out var message));
        return message;
    }

    [Fact]
    public void Each_sentence_kind_gives_its_values()
    {
        var gga = Assert.IsType<GgaMessage>(Parse("GPGGA,123519.5,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,"));
        // Coordinates are degrees and minutes: 4807.038 is 48 + 7.038/60 = 48.1173, and 01131.000
        // is 11 + 31/60 = 11.516667.
        Assert.Equal(48.1173, gga.Latitude, 4);
        Assert.Equal(11.516667, gga.Longitude, 5);
        // The time 123519.5 is hhmmss with a decimal fraction, so the .5 becomes 500 milliseconds.
        Assert.Equal(new TimeOnly(12, 35, 19, 500), gga.Time);
        Assert.Equal(8, gga.NumberOfSatellitesUsed);
        Assert.Equal(0.9, gga.HDOP);

        // S and W make the latitude and longitude negative.
        var rmc = Assert.IsType<RmcMessage>(Parse("GPRMC,123519,A,4807.038,S,01131.000,W,022.4,084.4,230394,003.1,W"));
        Assert.Equal(-48.1173, rmc.Latitude, 4);
        Assert.Equal(-11.516667, rmc.Longitude, 5);
        // The date field is ddmmyy, and the two-digit year is expected to land in the 2000s.
        Assert.Equal(new DateTimeOffset(2094, 3, 23, 12, 35, 19, TimeSpan.Zero), rmc.DateTime);
        Assert.Equal(PositionQuality.Valid, rmc.Quality);
        // Value() gives the speed in knots, the unit the sentence carries.
        Assert.Equal(22.4, rmc.SpeedOverGround.Value(), 6);
        Assert.Equal(84.4, rmc.CourseAngleFromTrueNorth.Value.Degrees, 6);
        // A westerly variation of 003.1 comes back as −3.1 degrees.
        Assert.Equal(-3.1, rmc.MagneticVariation.Value.Degrees, 6);

        // 4916.45 is 49 + 16.45/60 = 49.274167, 12311.12 W is −(123 + 11.12/60) = −123.185333, and
        // status V maps to Warning.
        var gll = Assert.IsType<GllMessage>(Parse("GPGLL,4916.45,N,12311.12,W,225444,V"));
        Assert.Equal(49.274167, gll.Latitude, 5);
        Assert.Equal(-123.185333, gll.Longitude, 5);
        Assert.Equal(new TimeOnly(22, 54, 44), gll.Time);
        Assert.Equal(PositionQuality.Warning, gll.Quality);

        Assert.Equal(274.07, Assert.IsType<HdtMessage>(Parse("HEHDT,274.07,T")).HeadingAngleFromTrueNorth.Value.Degrees, 6);
        Assert.Equal(172.5, Assert.IsType<HdmMessage>(Parse("HCHDM,172.5,M")).HeadingAngleFromMagneticNorth.Value.Degrees, 6);

        var osd = Assert.IsType<OsdMessage>(Parse("INOSD,035.0,A,036.5,B,12.3,M,,,N"));
        Assert.Equal(35.0, osd.HeadingAngleFromTrueNorth.Value.Degrees, 6);
        Assert.Equal(36.5, osd.CourseAngleFromTrueNorth.Value.Degrees, 6);
        Assert.Equal(12.3, osd.SpeedOverGround.Value(), 6);

        // ZDA gives day, month and a four-digit year in separate fields, with the time read as
        // UTC.
        var zda = Assert.IsType<ZdaMessage>(Parse("GPZDA,201530.00,04,07,2002,00,00"));
        Assert.Equal(new DateTimeOffset(2002, 7, 4, 20, 15, 30, TimeSpan.Zero), zda.DateTime);

        // Speed over ground is taken from the knots field (005.5), not the kilometres-per-hour
        // field.
        var vtg = Assert.IsType<VtgMessage>(Parse("GPVTG,054.7,T,034.4,M,005.5,N,010.2,K,A"));
        Assert.Equal(54.7, vtg.CourseAngleFromTrueNorth.Value.Degrees, 6);
        Assert.Equal(34.4, vtg.CourseAngleFromMagneticNorth.Value.Degrees, 6);
        Assert.Equal(5.5, vtg.SpeedOverGround.Value(), 6);
    }

    [Fact]
    public void A_bad_checksum_is_refused()
    {
        var good = Sentence("HEHDT,274.07,T");
        // The last checksum digit is swapped for a different one, so only the checksum is wrong.
        var bad = good[..^1] + (good[^1] == '0' ? '1' : '0');

        Assert.False(NmeaParser.CreateDefault().TryParse(bad, out var message));
        Assert.Null(message);
        // The static IsValid check refuses the same sentence without parsing it.
        Assert.False(NmeaParser.IsValid(bad));
    }

    [Fact]
    public void Over_long_sentences_are_refused()
    {
        var parser = NmeaParser.CreateDefault();
        // A sentence body over 90 chars fails framing, though its checksum is right.
        Assert.False(parser.TryParse(Sentence("GPTXT," + new string('A', 90)), out _));
        // Input over 160 bytes is refused before it is decoded.
        var bytes = System.Text.Encoding.ASCII.GetBytes(new string(' ', 150) + Sentence("HEHDT,274.07,T"));
        Assert.False(parser.TryParse(bytes, out _));
        // Skipping the 150 leading spaces leaves the same sentence within the limit, and it
        // parses.
        Assert.True(parser.TryParse(bytes.AsSpan(150), out _));
    }

    [Fact]
    public void A_sentence_a_typed_parser_rejects_falls_through_to_unknown()
    {
        // An impossible ZDA date throws inside the parser, and an OSD without status indexes an
        // empty field: both are caught and the catch-all keeps the raw fields.
        var zda = Assert.IsType<UnknownMessage>(Parse("GPZDA,201530.00,31,02,2002,00,00"));
        // Message keeps the fields after the identifier, without the checksum.
        Assert.Equal("201530.00,31,02,2002,00,00", zda.Message);
        Assert.IsType<UnknownMessage>(Parse("INOSD,035.0,,036.5,B,12.3,M,,,N"));
        // A VTG without the knots field is not a VTG message.
        Assert.IsType<UnknownMessage>(Parse("GPVTG,054.7,T,034.4,M,,N,010.2,K"));
    }

    [Fact]
    public void An_added_parser_is_tried_before_the_catch_all()
    {
        // AddParser returns the parser, so it chains after CreateDefault.
        var parser = NmeaParser.CreateDefault().AddParser(new RelayParser());
        Assert.True(parser.TryParse(Sentence("PCSRS,1,2,3,1"), out var message));
        Assert.IsType<RelayMessage>(message);
    }

    private sealed class RelayMessage(string id) : NmeaMessage(id);

    /// <summary>
    /// A minimal typed parser: IdentifierPattern selects the sentences it handles, and Parse builds
    /// its message from the field reader.
    /// </summary>
    private sealed class RelayParser : SentenceParser<RelayMessage>
    {
        protected override string IdentifierPattern => "PCSRS";
        public override RelayMessage Parse(ref SentenceReader fields) => new(fields[0].ToString());
    }
}
