/*
 * Exercises UkhoCatalogueService, UkhoCatalogueStore and UkhoCatalogueUpdater on one minimal ENC
 * catalogue. Catalogue and Zip build the XML and the zip that the chart service returns, and
 * Updating wires an updater whose licensing service fetches its token from a local responder.
 * Updating also records each UkhoCatalogueUpdatedEvent. The catalogue key joins the file
 * identifier and date stamp with a hyphen, and a later update sends that key back so that a 304
 * can mean "unchanged".
 */
using System.IO.Compression;
using System.Text;
using UcsServerStandIn;
using Velnotro.Core;
using Velnotro.Core.Events;
using Velnotro.Core.Services;
using Velnotro.Core.UkhoCatalogues;
using Zalvedor.Nautical.Ukho.Catalogue;
using CommunityToolkit.Mvvm.Messaging;

namespace Velnotro.Tests;

/// <summary>
/// Velnotro's UKHO catalogue store and updater: the updater fetches the catalogue zip from the chart
/// service, the store keeps and reads it, and a 304 leaves it as it is.
/// </summary>
public class AppUkhoCatalogueTests
{
    /// <summary>
    /// Only the file identifier and the date stamp vary, and together they form the key:
    /// "2024_1103" and "2024-03-12" give "2024_1103-2024-03-12". The single ENC product is
    /// GB100001.
    /// </summary>
    private static string Catalogue(string fileIdentifier, string date) =>
        $"<UKHOCatalogueFile SchemaVersion=\"2.0.4.6\"><BaseFileMetadata><MD_FileIdentifier>{fileIdentifier}</MD_FileIdentifier>" +
        $"<MD_DateStamp>{date}</MD_DateStamp></BaseFileMetadata><Products><Digital><ENC><ShortName>GB100001</ShortName><Metadata>" +
        "<DatasetTitle>Dover Strait</DatasetTitle><Scale>90000</Scale><GeographicLimit><BoundingBox><NorthLimit>51.5</NorthLimit>" +
        "<SouthLimit>50.9</SouthLimit><EastLimit>2</EastLimit><WestLimit>1</WestLimit></BoundingBox><Polygon><Position latitude=\"50.9\" " +
        "longitude=\"1\"/><Position latitude=\"51.5\" longitude=\"2\"/><Position latitude=\"50.9\" longitude=\"2\"/></Polygon></GeographicLimit>" +
        "<SAP_IPN>1</SAP_IPN><CatalogueNumber>GB100001</CatalogueNumber><Status><ChartStatus date=\"2024-03-01\">Published</ChartStatus></Status>" +
        "<DSNM>GB100001.000</DSNM><Usage>3</Usage><Edtn>4</Edtn><Base_isdt>2024-03-01</Base_isdt><UPDN>2</UPDN></Metadata></ENC></Digital>" +
        "</Products></UKHOCatalogueFile>";

    private static byte[] Zip(string entryName, string text)
    {
        using var ms = new MemoryStream();
        // leaveOpen is true and the archive is disposed before ToArray, so the entry is complete
        // before the bytes are taken.
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
        using (var s = zip.CreateEntry(entryName).Open())
            s.Write(Encoding.UTF8.GetBytes(text));
        return ms.ToArray();
    }

    /// <summary>
    /// The licensing service stand-in refuses chart-service tokens; this one hands out the token
    /// the chart-service stand-in accepts.
    /// </summary>
    private static TestResponder TokenService() =>
        new(path => path.StartsWith("/api/v1/GetUCSToken/") ? (200, Encoding.UTF8.GetBytes("token-1")) : (404, null));

    /// <summary>
    /// Wires one updater per test. Dispose shuts the token responder before disposing the bed.
    /// </summary>
    private sealed class Updating : IDisposable
    {
        public readonly AppServicesTestBed Bed = new();
        public readonly TestResponder Tokens = TokenService();
        public readonly UkhoCatalogueService Catalogues;
        public readonly UkhoCatalogueUpdater Updater;
        public readonly List<DigitalProductType> Updated = new();

        public Updating()
        {
            // The licensing service asks the service URL for tokens, so token requests reach this
            // responder.
            Bed.Settings.VelnotroServiceUrl = Tokens.BaseUrl.TrimEnd('/');
            Catalogues = new UkhoCatalogueService(Bed.Messenger, new UkhoCatalogueStore(Bed.Branding));
            var licensing = new LicensingService(Bed.Messenger, Bed.Settings, Bed.HttpClientFactory, Bed.Branding, new AppExceptionService(Bed.Messenger));
            Updater = new UkhoCatalogueUpdater(Bed.Settings, licensing, Bed.HttpClientFactory, Catalogues);
            // Appends each event's product type in the order the events arrive.
            Bed.Messenger.Register<UkhoCatalogueUpdatedEvent>(this, (_, e) => Updated.Add(e.Type));
        }

        public void Dispose()
        {
            Tokens.Dispose();
            Bed.Dispose();
        }
    }

    [Fact]
    public async Task The_updater_fetches_the_catalogue_zip_from_the_chart_service_and_a_304_keeps_it()
    {
        using var u = new Updating();
        var served = Path.Combine(u.Bed.Root, "ucs");
        // The served tree holds the accepted token and, under files/catalog/getukho, the ENC zip.
        Directory.CreateDirectory(Path.Combine(served, "files", "catalog", "getukho"));
        File.WriteAllText(Path.Combine(served, "tokens.txt"), "token-1\n");
        File.WriteAllBytes(Path.Combine(served, "files", "catalog", "getukho", "ENC"), Zip("avcs_catalogue.xml", Catalogue("2024_1103", "2024-03-12")));
        using var ucs = new UcsServer(served);
        ucs.Start();
        u.Bed.Settings.UcsUrl = ucs.BaseUrl;

        // True means a new catalogue was taken in.
        Assert.True(await u.Updater.UpdateCatalogue(DigitalProductType.ENC));

        Assert.Equal("GET /catalog/getukho/ENC/", Assert.Single(ucs.Requests));
        Assert.Equal(new[] { DigitalProductType.ENC }, u.Updated);
        Assert.True(File.Exists(Path.Combine(u.Bed.Root, "Ukho", "Catalogues", "avcs_catalogue.xml")));
        // A fresh store reads what was kept.
        var kept = new UkhoCatalogueStore(u.Bed.Branding).GetCatalogue(DigitalProductType.ENC);
        // This is read back from disk by a second store, not by the updater's.
        Assert.Equal("2024_1103-2024-03-12", kept.CatalogueKey);
        Assert.Equal("GB100001", Assert.Single(kept.DigitalProducts).CatalogueNumber);

        // The chart-service stand-in has no answer by catalogue key, so the 304 comes from a responder.
        using var notModified = new TestResponder(_ => (304, null));
        u.Bed.Settings.UcsUrl = notModified.BaseUrl;
        // With a stored key the request carries that key and ApiVersion=2.0. The 304 makes the
        // update return false, sends no event and keeps the key.
        Assert.False(await u.Updater.UpdateCatalogue(DigitalProductType.ENC));
        Assert.Equal("/catalog/getukho/ENC/2024_1103-2024-03-12?ApiVersion=2.0", Assert.Single(notModified.Paths));
        Assert.Single(u.Updated);
        Assert.Equal("2024_1103-2024-03-12", u.Catalogues.CatalogueKey(DigitalProductType.ENC));
    }

    [Fact]
    public async Task A_zip_without_the_catalogue_file_or_a_refused_token_fails_the_update()
    {
        using var u = new Updating();
        // The zip holds enp_catalogue.xml instead of avcs_catalogue.xml.
        using var wrongZip = new TestResponder(_ => (200, Zip("enp_catalogue.xml", Catalogue("2024_1103", "2024-03-12"))));
        u.Bed.Settings.UcsUrl = wrongZip.BaseUrl;

        var e = await Assert.ThrowsAsync<Exception>(() => u.Updater.UpdateCatalogue(DigitalProductType.ENC));
        Assert.Equal("Downloaded catalogue zip but it did not contain expected catalog xml", e.Message);
        // A failed update stores nothing.
        Assert.Null(u.Catalogues.GetCatalogue(DigitalProductType.ENC));

        // Against the licensing stand-in there is no token, and the chart service is not asked.
        using var licensing = new LicensingServerStandIn.LicensingServer();
        licensing.Start();
        u.Bed.Settings.VelnotroServiceUrl = licensing.BaseUrl.TrimEnd('/');
        var refused = new UkhoCatalogueUpdater(u.Bed.Settings,
            new LicensingService(u.Bed.Messenger, u.Bed.Settings, u.Bed.HttpClientFactory, u.Bed.Branding, new AppExceptionService(u.Bed.Messenger)),
            u.Bed.HttpClientFactory, u.Catalogues);
        // The token fetch fails before the chart service is asked anything.
        await Assert.ThrowsAsync<HttpRequestException>(() => refused.UpdateCatalogue(DigitalProductType.ENC));
        // wrongZip still holds only the request from the first update.
        Assert.Single(wrongZip.Paths);
    }

    [Fact]
    public void A_catalogue_is_replaced_only_by_another_key_and_a_dropped_catalogue_file_is_taken_in()
    {
        using var bed = new AppServicesTestBed();
        var updated = new List<DigitalProductType>();
        // The list itself is registered as the recipient.
        bed.Messenger.Register<UkhoCatalogueUpdatedEvent>(updated, (_, e) => updated.Add(e.Type));
        var catalogues = new UkhoCatalogueService(bed.Messenger, new UkhoCatalogueStore(bed.Branding));
        var file = Path.Combine(bed.Root, "dropped.xml");
        File.WriteAllText(file, Catalogue("2024_1103", "2024-03-12"));

        var drop = new DropInfo(new[] { file });
        Assert.True(catalogues.MayHandle(drop));
        catalogues.HandleDragAndDrop(drop);
        // The drop is marked handled, and its catalogue is stored under its key.
        Assert.True(drop.Handled);
        Assert.Equal("2024_1103-2024-03-12", catalogues.CatalogueKey(DigitalProductType.ENC));

        // The same key again gives false and no event.
        Assert.False(catalogues.UpdateCatalogue(DigitalProductType.ENC, file));

        File.WriteAllText(file, Catalogue("2024_1204", "2024-03-19"));
        // A different key replaces the catalogue.
        Assert.True(catalogues.UpdateCatalogue(DigitalProductType.ENC, file));
        Assert.Equal("2024_1204-2024-03-19", catalogues.CatalogueKey(DigitalProductType.ENC));
        var kept = Path.Combine(bed.Root, "Ukho", "Catalogues", "avcs_catalogue.xml");
        // The replaced file is kept next to the new one with ".old" appended.
        Assert.Contains("2024_1103", File.ReadAllText(kept + ".old"));
        // One event comes from the drop and one from the replacement, and none from the unchanged
        // file.
        Assert.Equal(new[] { DigitalProductType.ENC, DigitalProductType.ENC }, updated);

        // The store rejects UCS as a catalogue type.
        Assert.Throws<ArgumentOutOfRangeException>(() => new UkhoCatalogueStore(bed.Branding).UpdateCatalogue(DigitalProductType.UCS, file));
    }
}
