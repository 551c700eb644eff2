/*
 * Checks the parsing, writing back and subsetting of permit text. The text is a ":DATE" line, a
 * ":VERSION" line, then ":ENC" and ":ECS" sections of records. Each record is a fixed-layout cell
 * permit followed by a service level, an edition, a data server ID and a comment, all separated by
 * commas. The round-trip tests require GetPermitTxt to reproduce the parsed text character for
 * character.
 */
using System.IO;
using Zalvedor.Core.S63;

namespace Velnotro.Tests;

public class S63PermitTests
{
    // A cell permit is the cell name, the expiry date and three 16-digit hex fields.
    private static string Permit(string cell, string expiry = "20301231") =>
        cell + expiry + "0123456789ABCDEF" + "FEDCBA9876543210" + "00112233445566AA";

    /// <summary>
    /// The expected text uses Environment.NewLine because it is compared exactly with what
    /// GetPermitTxt writes.
    /// </summary>
    private static readonly string Nl = Environment.NewLine;

    /// <summary>
    /// The records cover three edge cases: GB200002's comment contains a comma, NO300003's edition
    /// is empty, and the last ECS line has no trailing newline.
    /// </summary>
    private static readonly string PermitTxt =
        ":DATE 20240312 09:30" + Nl +
        ":VERSION 2" + Nl +
        ":ENC" + Nl +
        Permit("GB100001") + ",0,5,GB," + Nl +
        Permit("GB200002") + ",1,12,GB,bought, with thanks" + Nl +
        Permit("NO300003") + ",0,,NO," + Nl +
        ":ECS" + Nl +
        Permit("US400004") + ",1,3,US,";

    [Fact]
    public void PermitTxtParsesWritesBackAndSubsets()
    {
        var file = PermitFile.Parse(PermitTxt);

        // The ":DATE" line is read as UTC.
        Assert.Equal(new DateTime(2024, 3, 12, 9, 30, 0, DateTimeKind.Utc), file.PermitModifiedDate);
        Assert.Equal(new[] { "GB100001", "GB200002", "NO300003" }, file.CellPermits.Select(p => p.Permit.CellName));
        Assert.Equal("US400004", Assert.Single(file.ECSPermits).Permit.CellName);
        Assert.Equal(PermitTxt, file.GetPermitTxt());

        // CreateSubset keeps only the records the predicate accepts, here the two GB cells.
        var subset = file.CreateSubset(r => r.Permit.CellName.StartsWith("GB"));
        Assert.Equal(new[] { "GB100001", "GB200002" }, subset.CellPermits.Select(p => p.Permit.CellName));
        Assert.False(subset.HasPermitFor("NO300003"));
        // Reparsing a subset's text and writing it again gives the same text.
        Assert.Equal(subset.GetPermitTxt(), PermitFile.Parse(subset.GetPermitTxt()).GetPermitTxt());
    }

    [Fact]
    public void RecordFieldsAreReadInTheirFixedOrder()
    {
        var record = PermitFile.Parse(PermitTxt)["GB200002"];

        Assert.Equal(ServiceLevelIndicator.SinglePurchase, record.ServiceLevel);
        Assert.Equal(12, record.OptionalEditionNumber);
        Assert.Equal("GB", record.DataServerID);
        // Everything after the third comma is the comment, commas included.
        Assert.Equal("bought, with thanks", record.Comment);
        // The expiry comes from the eight yyyyMMdd digits after the cell name.
        Assert.Equal(new DateTime(2030, 12, 31), record.Permit.ExpiryDate);
        // An empty edition field parses as null rather than zero.
        Assert.Null(PermitFile.Parse(PermitTxt)["NO300003"].OptionalEditionNumber);
    }

    [Fact]
    public void BarePermitLineHasALengthForItsFourEmptyFields()
    {
        // The line is only the 64-character permit, with no commas or fields after it.
        var record = PermitRecord.Parse(true, Permit("GB100001"));

        Assert.Null(record.DataServerID);
        // 64 permit characters plus four commas for the four empty fields give 64 + 4 = 68.
        Assert.Equal(68, record.CharLength);
        Assert.Equal(68, record.ToString().Length);
    }

    [Fact]
    public void HexKeysReadInEitherCaseAndWriteUpperCase()
    {
        var lower = "GB10000120301231" + "0123456789abcdef" + "fedcba9876543210" + "00112233445566aa";

        // Lower-case hex digits are accepted, and ToString writes them in upper case, so the
        // result equals the upper-case permit.
        Assert.Equal(Permit("GB100001"), new CellPermit(lower).ToString());
    }

    [Fact]
    public void PermitIsValidOnItsExpiryDayAndExpiredAfter()
    {
        var permit = new CellPermit(Permit("GB100001", "20240312"));

        // The permit stays valid until the end of its expiry day and is expired from midnight of
        // the next day.
        Assert.False(permit.IsExpired(new DateTime(2024, 3, 12, 23, 59, 0, DateTimeKind.Utc)));
        Assert.True(permit.IsExpired(new DateTime(2024, 3, 13, 0, 0, 0, DateTimeKind.Utc)));
    }

    [Fact]
    public void MalformedPermitsAreRefused()
    {
        // Month 13 is not a date, so the constructor throws InvalidDataException.
        Assert.Throws<InvalidDataException>(() => new CellPermit(Permit("GB100001", "20241312")));
        // A permit one character short is refused with InvalidDataException.
        Assert.Throws<InvalidDataException>(() => new CellPermit(Permit("GB100001").Substring(1)));
        // 'G' is not a hex digit, so reading the hex fields throws FormatException; the cell name
        // has no 'F' and is left unchanged.
        Assert.Throws<FormatException>(() => new CellPermit(Permit("GB100001").Replace('F', 'G')));
        // A ":DATE" value without month, day and full time fails to parse with FormatException.
        Assert.Throws<FormatException>(() => PermitFile.Parse(":DATE 2024 09:30" + Nl + ":VERSION 2" + Nl + ":ENC"));
    }
}
