/*
 * Round-trip tests for activation key requests. MakeAkr packs a build time, a current time and two
 * identities into grouped text, and Key decodes that text back into a schema and data read in the
 * order written. DecodeKeys returns null for a key that was made for other identities or that uses
 * another schema.
 */
using Velnotro.Hardware;

namespace Velnotro.Tests;

public class ActivationKeyTests
{
    private const ulong ActivationKeyCode = 3041152675729288594UL;
    private const ulong Primary = 0x1122334455667788UL;
    private const ulong Secondary = 0x0A0B0C0D0E0F1011UL;

    [Fact]
    public void RequestCarriesDatesAndIdentities()
    {
        var build = new DateTime(2024, 2, 1, 1, 0, 0);
        var now = new DateTime(2026, 12, 14, 5, 30, 10);

        string akr = ActivationKeyRequest.MakeAkr(build, now, Primary, Secondary);

        // The request is groups of five uppercase letters or digits joined by hyphens, with at
        // least two groups.
        Assert.Matches("^[0-9A-Z]{5}(-[0-9A-Z]{5})+$", akr);
        var key = new Key(ActivationKeyCode, akr);
        Assert.Equal(1, key.Schema);
        // The values must be read in the order MakeAkr wrote them.
        var reader = key.Data.CreateDataReader();
        Assert.Equal(build, reader.ReadDateTime());
        Assert.Equal(now, reader.ReadDateTime());
        Assert.Equal(Primary, reader.ReadUlong());
        Assert.Equal(Secondary, reader.ReadUlong());
    }

    [Fact]
    public void KeyNotMadeForTheIdentitiesIsRefused()
    {
        string akr = ActivationKeyRequest.MakeAkr(new DateTime(2024, 1, 1), new DateTime(2026, 1, 1), Primary, Secondary);

        Assert.Null(ActivationKey.DecodeKeys(akr, new[] { Primary, Secondary }));
    }

    [Fact]
    public void KeyOfAnotherSchemaIsRefused()
    {
        var data = new KeyData();
        data.Append(new DateTime(2024, 1, 1));
        // This key is built with schema 2, while requests from MakeAkr carry schema 1.
        string wrongSchema = new Key(Primary, data, 2).CipherText();

        Assert.Null(ActivationKey.DecodeKeys(wrongSchema, new[] { Primary }));
    }
}
