/*
 * Runs the chart-service client's jobs end to end against a UcsTestBed. They cover catalogue
 * updates, permit downloads, cell download and install, reconciliation of wants against holdings
 * and licences, writing an exchange set and importing it back, and retrying with a new token. The
 * shared steps at the end work together. HoldCells unpacks packages into one folder per version
 * for ExchangeSetBuilder. SupplementsFromTheService publishes and fetches the week's Products.txt
 * and Readme.txt, which the builder needs. ImportBack runs ExchangeSetImporter with
 * RecordingImporter to list what a set contains. UcsRuleTests reuses these internal helpers.
 */
using System.IO.Compression;
using Zalvedor.Core.Geo;
using Zalvedor.Core.S63;
using Zalvedor.Nautical.Ucsx;
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.Download;
using Zalvedor.Nautical.Ucsx.ExchangeSet;
using Zalvedor.Nautical.Ucsx.ExchangeSet.Exporting;
using Zalvedor.Nautical.Ucsx.ExchangeSet.Importing;
using Zalvedor.Nautical.Ucsx.Extractor;
using Zalvedor.Nautical.Ucsx.Installer;
using Zalvedor.Nautical.Ucsx.Model;
using Zalvedor.Nautical.Ucsx.Reconciliation;
using Zalvedor.Nautical.Ucsx.Store;
using static Velnotro.Tests.UcsTestBed;

namespace Velnotro.Tests;

/// <summary>
/// The chart-service client's jobs, each against the local chart-service stand-in.
/// </summary>
public class UcsTests
{
    /// <summary>
    /// The XML-Document-Transform namespace used by the catalogue patches.
    /// </summary>
    internal const string Xdt = "http://schemas.microsoft.com/XML-Document-Transform";

    [Fact]
    public async Task CatalogueArrivesWholeThenByXdtPatchAndA304LeavesItAsItIs()
    {
        using var bed = new UcsTestBed();
        // The full catalogue is dated 20240104, and the patch for 20240111 starts from that date.
        bed.Serve($"catalogues/{Avcs}/20240104.xml", CatalogueXml("20240104T000000", "2024/01", new TestCell("GB100001", 50, -1, 51, 0, "1.0b")));
        bed.Serve($"catalogues/{Avcs}/20240111.xml",
            $"<Catalog xmlns:xdt=\"{Xdt}\" ProviderId=\"{Avcs}\" FromDate=\"20240104T000000\">" +
            "<Update xdt:Transform=\"Replace\"><To>20240111T000000</To><Week>2024/02</Week></Update>" +
            "<Cell xdt:Locator=\"Condition(Name='GB100001')\"><Versions>" +
            VersionXml("1.1", 100).Replace("<Version>", "<Version xdt:Transform=\"Insert\">") +
            "</Versions></Cell></Catalog>");
        var store = new CatalogueStore(bed.Local("catalogues"));

        // The first update fetches the full catalogue.
        Assert.True(await bed.Client.UpdateCatalogueAsync(Avcs, store));
        Assert.Equal(new DateTime(2024, 1, 4, 0, 0, 0, DateTimeKind.Utc), store.CatalogueDateForUpdate(Avcs));

        // The second update applies the patch from the held date, which moves the date and week on
        // and adds 1.1.
        Assert.True(await bed.Client.UpdateCatalogueAsync(Avcs, store));
        var catalogue = store.GetCatalogue(Avcs);
        Assert.Equal(new DateTime(2024, 1, 11, 0, 0, 0, DateTimeKind.Utc), catalogue.UpdateDate);
        Assert.Equal("2024/02", catalogue.WeekNumber.ToString());
        Assert.Equal(new[] { "1.0", "1.1" }, catalogue.GetCell("GB100001").Versions.Select(v => v.VersionNumber.ToString()));

        // There is nothing newer, so the update returns false and the held date stays at 20240111.
        Assert.False(await bed.Client.UpdateCatalogueAsync(Avcs, store));
        Assert.Equal(new DateTime(2024, 1, 11, 0, 0, 0, DateTimeKind.Utc), store.CatalogueDateForUpdate(Avcs));
    }

    [Fact]
    public async Task PermitsArriveWhenTheirDigestMatchesAndOneWithAWrongDigestIsRefused()
    {
        using var bed = new UcsTestBed();
        bed.Serve($"permits/{Avcs}/UP1.txt", PermitTxt("GB100001", "GB200001"));
        var wrong = bed.Serve($"permits/{Avcs}/UP2.txt", PermitTxt("GB300001"));
        // UP2 gets a digest file that the test expects not to match, so UP2 is refused while UP1
        // is stored and the update still reports true.
        File.WriteAllText(wrong + ".md5", new string('0', 32));
        var store = new PermitStore(bed.Local("permits"), true);

        Assert.True(await bed.Client.UpdatePermits(Avcs, store));

        Assert.Equal(new[] { "GB100001", "GB200001" }, store.GetPermitFile(Avcs, "UP1").CellPermits.Select(p => p.Permit.CellName));
        Assert.False(store.HasPermits(Avcs, "UP2"));
    }

    [Fact]
    public async Task APermitRefusedForItsDigestIsFetchedAgainOnTheNextUpdate()
    {
        using var bed = new UcsTestBed();
        bed.Serve($"permits/{Avcs}/UP1.txt", PermitTxt("GB100001"));
        var wrong = bed.Serve($"permits/{Avcs}/UP2.txt", PermitTxt("GB300001"));
        File.WriteAllText(wrong + ".md5", new string('0', 32));
        var store = new PermitStore(bed.Local("permits"), true);
        Assert.True(await bed.Client.UpdatePermits(Avcs, store));
        // With the digest file removed, the next update stores UP2, which shows the refused file
        // was not counted as held.
        File.Delete(wrong + ".md5");

        await bed.Client.UpdatePermits(Avcs, store);

        Assert.Equal("GB300001", Assert.Single(store.GetPermitFile(Avcs, "UP2").CellPermits).Permit.CellName);
    }

    [Fact]
    public async Task CellsDownloadOneByOneResumingACutDownloadAndManyInTheOrderAsked()
    {
        using var bed = new UcsTestBed();
        var cell = new TestCell("GB100001", 50, -1, 51, 0, "1.0b", "1.1");
        // ServeCell runs before Catalogue so the catalogue lists the real package sizes.
        var baseZip = bed.ServeCell(cell, "1.0b");
        var updateZip = bed.ServeCell(cell, "1.1");
        var versions = Catalogue("2024/02", cell).GetCell("GB100001").Versions;
        // A download of the base cut off half way.
        var working = Directory.CreateDirectory(bed.Local("downloads/Working")).FullName;
        // Half the base package sits in the Working folder under the name
        // {cell}_{version}_{format}.zip, and the downloader resumes from there.
        File.WriteAllBytes(Path.Combine(working, "GB100001_1.0_default.zip"), baseZip.Take(baseZip.Length / 2).ToArray());
        var store = new FolderInstaller(bed.Local("store"));

        await new Downloader(bed.Client, store, bed.Local("downloads")).GetAsync(new DownloadCollection(versions), CancellationToken.None, null);

        Assert.Equal(new[] { "GB100001 1.0", "GB100001 1.1" }, store.Installed.OrderBy(s => s));
        Assert.True(File.Exists(Path.Combine(bed.Local("store"), "GB100001.000")));
        // The resumed request asks for the bytes from half the length onwards, the same integer
        // division used to cut the file.
        Assert.Contains($"GET /Data/Download/{Avcs}/GB100001/1/0/1/default Range=bytes={baseZip.Length / 2}-", bed.Server.Requests);

        var many = new List<DownloadedStreamPackage>();
        // DownloadMany delivers packages in the order asked, here the update and then the base.
        await bed.Client.DownloadMany(new DownloadCollection(versions.Reverse()), CancellationToken.None, many.Add, null);
        Assert.Equal(new[] { updateZip, baseZip }, many.Select(p => ((MemoryStream)p.PackageData).ToArray()));
    }

    [Fact]
    public void RouteAndAreaWantsGiveTheCellsToDownloadToUpdateAndWithoutLicence()
    {
        var catalogue = Catalogue("2024/02",
            new TestCell("GB100001", 50, -1, 51, 0, "1.0b", "1.1"),          // on the route, not held
            new TestCell("GB200001", 40, 10, 41, 11, "1.0b", "1.1", "1.2"),  // in the area, base held
            new TestCell("GB300001", 30, 20, 31, 21, "1.0b"),                // wanted by neither
            new TestCell("GB400001", 40.2, 11.2, 40.8, 11.8, "1.0b"),        // in the area, no permit
            new TestCell("GB500001", 41.2, 9.2, 41.8, 9.8, "1.0b", "1.1"));  // in the area, held up to date
        var holding = new HoldingList();
        holding.Add("GB200001", 1, 0, true);
        holding.Add("GB500001", 1, 0, true);
        holding.Add("GB500001", 1, 1, false);
        var permits = Licence.FromPermits(Avcs, PermitFile.Parse(PermitTxt("GB100001", "GB200001", "GB300001", "GB500001")));
        // The route runs along latitude 50.5 from longitude -2 to 1 and crosses GB100001's box of
        // 50..51 by -1..0.
        var route = new RouteLineWant("WP1", "WP2", SPoint.FromDegs(50.5, -2), SPoint.FromDegs(50.5, 1), LineKind.Rhumb, Distance.FromMetres(1000));
        // The area covers latitudes 39..42 and longitudes 9..12, which takes in GB200001, GB400001
        // and GB500001 but not GB300001 at 30..31.
        var area = Want.Area(new GeoArea_Rhumb(new[] { SPoint.FromDegs(39, 9), SPoint.FromDegs(42, 9), SPoint.FromDegs(42, 12), SPoint.FromDegs(39, 12) }));

        var result = new Reconciler().AddCatalogue(catalogue).AddWant(route).AddWant(area).AddHolding(holding).AddLicences(permits).Reconcile();

        // GB100001 is not held, so its base and update are fetched; GB200001 holds its base, so
        // only 1.1 and 1.2 are fetched.
        Assert.Equal(new[] { "GB100001 v1.0 (b)", "GB100001 v1.1", "GB200001 v1.1", "GB200001 v1.2" }, result.UpdatedVersions.Select(v => v.ToString()).OrderBy(s => s));
        // GB400001 is wanted but has no permit.
        Assert.Equal("GB400001", Assert.Single(result.MissingLicenses).Name);
        // GB500001 already holds its latest update 1.1.
        Assert.Equal("GB500001", Assert.Single(result.UpToDateCells).Name);
    }

    [Fact]
    public void AnAnyOfWantGivesTheCellsOfEachOfItsWants()
    {
        var catalogue = Catalogue("2024/02",
            new TestCell("GB100001", 50, -1, 51, 0, "1.0b"),   // named
            new TestCell("GB200001", 40, 10, 41, 11, "1.0b")); // in the area
        var permits = Licence.FromPermits(Avcs, PermitFile.Parse(PermitTxt("GB100001", "GB200001")));
        var area = Want.Area(new GeoArea_Rhumb(new[] { SPoint.FromDegs(39, 9), SPoint.FromDegs(42, 9), SPoint.FromDegs(42, 12), SPoint.FromDegs(39, 12) }));

        // AnyOf joins the cells of the area want and the named want.
        var result = new Reconciler().AddCatalogue(catalogue).AddWant(Want.AnyOf(area, Want.Specifically("GB100001"))).AddLicences(permits).Reconcile();

        Assert.Equal(new[] { "GB100001 v1.0 (b)", "GB200001 v1.0 (b)" }, result.UpdatedVersions.Select(v => v.ToString()).OrderBy(s => s));
    }

    [Fact]
    public async Task ExchangeSetIsBuiltFromHeldCellsAndPermitsAndImportsBackTheSameVersions()
    {
        using var bed = new UcsTestBed();
        var catalogue = Catalogue("2024/02", new TestCell("GB100001", 50, -1, 51, 0, "1.0b", "1.1"));
        var held = HoldCells(bed.Local("held"), ("GB100001", 1, 0), ("GB100001", 1, 1));
        var supplements = await SupplementsFromTheService(bed, catalogue);
        var target = bed.Local("exchange-set");
        // EveryUpdateHasSeparateFolder gives each update its own edition/update folder, as the
        // paths checked below show.
        var builder = new ExchangeSetBuilder(catalogue, supplements, target) { Type = TypeOfExchangeSet.Base, FormatOptions = ExchangeSetFormatOptions.EveryUpdateHasSeparateFolder };
        builder.AddAllInDirectory(held);
        // GB900009 is not in the set: the Full permit file keeps it and the Partial one drops it.
        builder.SetPermits(new[] { new Permit(Avcs, "UP1", "UP1", PermitTxt("GB100001", "GB900009")) });

        await builder.WriteAsync();

        Assert.True(File.Exists(Path.Combine(target, "ENC_ROOT", "CATALOG.031")));
        Assert.True(File.Exists(Path.Combine(target, "ENC_ROOT", "GB", "GB100001", "1", "0", "GB100001.000")));
        Assert.True(File.Exists(Path.Combine(target, "ENC_ROOT", "GB", "GB100001", "1", "1", "GB100001.001")));
        Assert.StartsWith(":DATE 20240108", File.ReadAllText(Path.Combine(target, "INFO", "PRODUCTS.TXT")));
        // SERIAL.ENC begins with the catalogue's week WK02-24 and date 20240108.
        Assert.StartsWith("GBWK02-24   20240108BASE      02.00B01X01", File.ReadAllText(Path.Combine(target, "SERIAL.ENC")));
        Assert.Contains(CellPermit("GB900009"), File.ReadAllText(Path.Combine(target, "Permits", "Full", "UP1", "PERMIT.TXT")));
        var partial = File.ReadAllText(Path.Combine(target, "Permits", "Partial", "UP1", "PERMIT.TXT"));
        Assert.Contains(CellPermit("GB100001"), partial);
        Assert.DoesNotContain(CellPermit("GB900009"), partial);

        var imported = ImportBack(bed, target, catalogue);
        Assert.Equal(new[] { "GB100001 1.0", "GB100001 1.1" }, imported);
    }

    [Fact]
    public async Task AnExchangeSetCancelledWhileCopyingIsRemoved()
    {
        using var bed = new UcsTestBed();
        var catalogue = Catalogue("2024/02", new TestCell("GB100001", 50, -1, 51, 0, "1.0b", "1.1"));
        var held = HoldCells(bed.Local("held"), ("GB100001", 1, 0), ("GB100001", 1, 1));
        var supplements = await SupplementsFromTheService(bed, catalogue);
        var target = bed.Local("exchange-set");
        using var cancel = new CancellationTokenSource();
        var cancelAfterOneCopy = new CancelAfterOneCopy(cancel);
        // Truncate mode, the progress reporter and the token are passed to the constructor so that
        // cancellation can arrive during the copy.
        var builder = new ExchangeSetBuilder(catalogue, supplements, target, ExchangeSetBuilderMode.Truncate, cancelAfterOneCopy, cancel.Token, ExportRecord.NullExportRecord)
            { Type = TypeOfExchangeSet.Base, FormatOptions = ExchangeSetFormatOptions.EveryUpdateHasSeparateFolder };
        builder.AddAllInDirectory(held);

        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => builder.WriteAsync());

        // After cancellation no ENC_ROOT is left in the target.
        Assert.False(Directory.Exists(Path.Combine(target, "ENC_ROOT")));
    }

    /// <summary>
    /// Cancels once the first file has been copied, so the build stops part way through copying.
    /// </summary>
    private sealed class CancelAfterOneCopy(CancellationTokenSource cancel) : IProgress<ExchangeSetBuilderProgress>
    {
        public void Report(ExchangeSetBuilderProgress value)
        {
            if (value.State == ExchangeSetBuilderProgress.BuildState.CopyingFiles && value.NumberDone == 1) cancel.Cancel();
        }
    }

    [Fact]
    public async Task ARefusedTokenIsReplacedAndTheRequestRetried()
    {
        // The first token is not in the server's tokens.txt; the second is.
        using var bed = new UcsTestBed(new[] { "expired-token", "token-1" });
        bed.Serve("providers.xml", $"<Providers><Provider><Id>{Avcs}</Id><Name>AVCS</Name><Encrypted>true</Encrypted></Provider></Providers>");

        var providers = await bed.Client.GetAvailableProviders();

        Assert.Equal("AVCS", Assert.Single(providers).Name);
        // Two token requests and two list requests show that the client retried once with the new
        // token.
        Assert.Equal(2, bed.TokenSource.Calls);
        Assert.Equal(2, bed.Server.Requests.Count(r => r.StartsWith("GET /Provider/List")));
    }

    // ---- shared steps ----

    /// <summary>Unpacks cell packages into one folder each, as a chart store holds them.</summary>
    internal static string HoldCells(string folder, params (string Cell, int Edition, int Update)[] versions)
    {
        foreach (var v in versions)
        {
            using var zip = new ZipArchive(new MemoryStream(CellPackage(v.Cell, v.Edition, v.Update)));
            // Each version gets its own folder named {cell}_{edition}.{update}.
            zip.ExtractToDirectory(Directory.CreateDirectory(Path.Combine(folder, $"{v.Cell}_{v.Edition}.{v.Update}")).FullName);
        }
        return folder;
    }

    /// <summary>PRODUCTS.TXT made from the catalogue and a readme, fetched as the week's supplements.</summary>
    internal static async Task<SupplementsStore> SupplementsFromTheService(UcsTestBed bed, Catalogue catalogue)
    {
        // The Products.txt folder is created first because Make is given the path of the week file
        // inside it.
        Directory.CreateDirectory(bed.Served($"supplements/{Avcs}/Products.txt"));
        new ProductsTxt().Make(catalogue, bed.Served($"supplements/{Avcs}/Products.txt/202402"));
        bed.Serve($"supplements/{Avcs}/Readme.txt/202402", "Exchange set readme");
        var store = new SupplementsStore(bed.Local("supplements"), Avcs);
        // Both supplements must be fetched for the builder to have this week's copies.
        Assert.True(await bed.Client.UpdateSupplements(store, "Products.txt"));
        Assert.True(await bed.Client.UpdateSupplements(store, "Readme.txt"));
        return store;
    }

    internal static List<string> ImportBack(UcsTestBed bed, string exchangeSet, Catalogue catalogue)
    {
        var importer = new RecordingImporter();
        // A separate supplements folder keeps the import from sharing the store that the build
        // used.
        new ExchangeSetImporter(new MediaInfo(exchangeSet), catalogue, new SupplementsStore(bed.Local("imported-supplements"), Avcs),
            null, CancellationToken.None, new ImportRecord(_ => { }), importer).RunImport();
        return importer.Imported;
    }

    /// <summary>A chart store that copies each installed package's files into one folder.</summary>
    internal sealed class FolderInstaller : IInstaller
    {
        private readonly string _folder;

        public FolderInstaller(string folder) => _folder = Directory.CreateDirectory(folder).FullName;

        public List<string> Installed { get; } = new();

        public void Install(Package package)
        {
            // The lock makes concurrent Install calls take turns on the list and on the file
            // copies.
            lock (Installed)
            {
                Installed.Add($"{package.Manifest.CellName} {package.Manifest.VersionNumber}");
                foreach (var file in package.Manifest.Files)
                {
                    // Copies overwrite, so files with the same name from different packages
                    // replace one another.
                    File.Copy(file, Path.Combine(_folder, Path.GetFileName(file)), true);
                }
            }
        }
    }

    internal sealed class RecordingImporter : IImporter
    {
        public List<string> Imported { get; } = new();

        public void Import(ICell cell, List<XmlManifest> manxes, Catalogue catalogue, ImportRecord record)
        {
            // One entry is recorded for each manifest of the cell.
            Imported.AddRange(manxes.Select(m => $"{cell.Name} {m.VersionNumber}"));
        }
    }
}
