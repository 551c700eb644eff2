/*
 * Checks the rules the chart-service client relies on, using the statically imported UcsTestBed
 * builders (Avcs, TestCell, CatalogueXml, Catalogue, PermitTxt). Tests that talk to the server
 * create a UcsTestBed, write files under its served folder and give stores paths in its local
 * folder. Disposing the bed stops the server and deletes both folders. Other tests build a
 * catalogue in memory and call the reader or the reconciler directly.
 */
using Zalvedor.Nautical.Ucsx;
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.Download;
using Zalvedor.Nautical.Ucsx.ExchangeSet;
using Zalvedor.Nautical.Ucsx.ExchangeSet.Exporting;
using Zalvedor.Nautical.Ucsx.Reconciliation;
using Zalvedor.Nautical.Ucsx.Security;
using Zalvedor.Nautical.Ucsx.Store;
using Zalvedor.Core.S63;
using static Velnotro.Tests.UcsTestBed;

namespace Velnotro.Tests;

/// <summary>
/// The rules the chart-service jobs rest on: update dates, digests, update paths, incomplete
/// cells, media weeks, tokens and supplement weeks.
/// </summary>
public class UcsRuleTests
{
    [Fact]
    public async Task ACataloguePatchThatDoesNotStartAtTheHeldDateOrMovesNoFurtherIsRefused()
    {
        using var bed = new UcsTestBed();
        var store = new CatalogueStore(bed.Local("catalogues"));
        var updater = new CatalogueUpdater();
        // A full catalogue dated 20240104 is loaded first, which sets the date that later patches
        // must start from.
        await updater.UpdateCatalogFromFile(store, bed.Serve("full.xml", CatalogueXml("20240104T000000", "2024/01", new TestCell("GB100001", 50, -1, 51, 0, "1.0b"))));
        // Patch builds an XDT catalogue patch running from one update date to another and
        // replacing the Update element.
        string Patch(string from, string to) =>
            $"<Catalog xmlns:xdt=\"{UcsTests.Xdt}\" ProviderId=\"{Avcs}\" FromDate=\"{from}\">" +
            $"<Update xdt:Transform=\"Replace\"><To>{to}</To><Week>2024/02</Week></Update></Catalog>";

        // The patch starts at 20231228, before the held 20240104, so it is refused.
        await Assert.ThrowsAsync<InvalidDataException>(() => updater.UpdateCatalogFromFile(store, bed.Serve("early.xml", Patch("20231228T000000", "20240111T000000"))));
        // The patch starts at the held date but its To date is the same, so it makes no progress
        // and is refused.
        await Assert.ThrowsAsync<InvalidDataException>(() => updater.UpdateCatalogFromFile(store, bed.Serve("same.xml", Patch("20240104T000000", "20240104T000000"))));

        // Both refused patches leave the stored date and week as the full catalogue set them.
        Assert.Equal(new DateTime(2024, 1, 4, 0, 0, 0, DateTimeKind.Utc), store.CatalogueDateForUpdate(Avcs));
        Assert.Equal("2024/01", store.GetCatalogue(Avcs).WeekNumber.ToString());
    }

    [Fact]
    public void ACellCoverageWithAHoleIsReadWithTheHole()
    {
        // The second Vertices ring is a 0.2-degree square around 50.5,-0.5, inside the 50..51 by
        // -1..0 box of the first ring.
        var xml = CatalogueXml("20240108T000000", "2024/02", new TestCell("GB100001", 50, -1, 51, 0, "1.0b"))
            .Replace("</Vertices></Coverage>", "</Vertices><Vertices>50.4,-0.6 50.6,-0.6 50.6,-0.4 50.4,-0.4 50.4,-0.6</Vertices></Coverage>");

        // The second ring becomes a hole of the one polygon, not a second polygon.
        var coverage = Assert.Single(Zalvedor.Nautical.Ucsx.CellCatalogue.Catalogue.ReadXml(xml).GetCell("GB100001").Extent.Polygons);

        // Both rings are closed, with the first vertex repeated at the end, so each has five
        // points.
        Assert.Equal(5, coverage.Exterior.Count);
        Assert.Equal(5, Assert.Single(coverage.Holes).Count);
    }

    [Fact]
    public async Task ACellWhoseDigestDoesNotMatchFailsItsDownloadAndIsNotInstalled()
    {
        using var bed = new UcsTestBed();
        var cell = new TestCell("GB100001", 50, -1, 51, 0, "1.0b");
        bed.ServeCell(cell, "1.0b");
        // Writes a digest file next to the served package that the test expects not to match the
        // package.
        File.WriteAllText(bed.Served($"data/{Avcs}/GB100001/1/0/default.zip.md5"), new string('0', 32));
        var store = new UcsTests.FolderInstaller(bed.Local("store"));

        // ThrowsAnyAsync is used because the DownloadException may arrive wrapped, which Flatten
        // then unpicks.
        var error = await Assert.ThrowsAnyAsync<Exception>(() => new Downloader(bed.Client, store, bed.Local("downloads"))
            .GetAsync(new DownloadCollection(Catalogue("2024/02", cell).GetCell("GB100001").Versions), CancellationToken.None, null));

        var failure = Flatten(error).OfType<DownloadException>().Single();
        Assert.StartsWith("Hashes do not match", failure.InnerException.Message);
        // The failed download leaves nothing installed.
        Assert.Empty(store.Installed);
    }

    /// <summary>
    /// Flatten walks an exception, its inner-exception chain and every inner exception of an
    /// AggregateException, depth first and outer first; a null ends the walk.
    /// </summary>
    private static IEnumerable<Exception> Flatten(Exception e) =>
        e == null ? Enumerable.Empty<Exception>()
        : e is AggregateException ae ? ae.InnerExceptions.SelectMany(Flatten).Prepend(e)
        : Flatten(e.InnerException).Prepend(e);

    [Fact]
    public void ReconcileFetchesOnlyTheMissingUpdatesAndDropsWithdrawnAndSuppressedCells()
    {
        // GB200001 is withdrawn at 1.1, and GB300001 and GB400001 are suppressed.
        var catalogue = Catalogue("2024/02",
            new TestCell("GB100001", 50, -1, 51, 0, "1.0b", "1.1", "1.2", "1.3"),
            new TestCell("GB200001", 40, 10, 41, 11, "1.0b", "1.1w"),
            new TestCell("GB300001", 30, 20, 31, 21, "1.0b") { Suppressed = true },
            new TestCell("GB400001", 20, 20, 21, 21, "1.0b") { Suppressed = true });
        var holding = new HoldingList();
        // GB100001 is held at edition 1 updates 0 and 2, which leaves updates 1 and 3 missing.
        holding.Add("GB100001", 1, 0, true);
        holding.Add("GB100001", 1, 2, false);
        // Only GB100001 and GB300001 have permits.
        var permits = Licence.FromPermits(Avcs, PermitFile.Parse(PermitTxt("GB100001", "GB300001")));

        var result = new Reconciler().AddCatalogue(catalogue).AddHolding(holding).AddLicences(permits).Reconcile();

        // Only the two gaps are fetched, and none of the withdrawn or suppressed cells shows up in
        // any result list.
        Assert.Equal(new[] { "GB100001 v1.1", "GB100001 v1.3" }, result.UpdatedVersions.Select(v => v.ToString()));
        Assert.Empty(result.MissingLicenses);
        Assert.Empty(result.UpdatedUnlicensedVersions);
    }

    [Fact]
    public async Task AnIncompleteCellGoesIntoANewSetUpToItsFirstGapAndNewerMediaIsNotImported()
    {
        using var bed = new UcsTestBed();
        var catalogue = Catalogue("2024/02", new TestCell("GB100001", 50, -1, 51, 0, "1.0b", "1.1", "1.2", "1.3"));
        // Update 2 is not held, so the held versions have a gap after update 1.
        var held = UcsTests.HoldCells(bed.Local("held"), ("GB100001", 1, 0), ("GB100001", 1, 1), ("GB100001", 1, 3));
        var target = bed.Local("exchange-set");
        var builder = new ExchangeSetBuilder(catalogue, await UcsTests.SupplementsFromTheService(bed, catalogue), target)
            { Type = TypeOfExchangeSet.New, FormatOptions = ExchangeSetFormatOptions.Flattened };
        builder.AddAllInDirectory(held);

        var result = await builder.WriteAsync();

        // The single warning names the cell that was cut short.
        Assert.Contains("GB100001", Assert.Single(result.Warnings));
        var edition = Path.Combine(target, "ENC_ROOT", "GB", "GB100001", "1");
        // Only the base and update 1 are written; update 3, after the gap, is left out.
        Assert.Equal(new[] { "GB100001.000", "GB100001.001" }, Directory.GetFiles(edition).Select(Path.GetFileName).OrderBy(f => f));
        Assert.Equal(new[] { "GB100001 1.0", "GB100001 1.1" }, UcsTests.ImportBack(bed, target, catalogue));

        // The catalogue is for week 2024/01, older than the set's 2024/02.
        var olderCatalogue = Catalogue("2024/01", new TestCell("GB100001", 50, -1, 51, 0, "1.0b"));
        var refused = Assert.Throws<ExchangeSetImportException>(() => UcsTests.ImportBack(bed, target, olderCatalogue));
        // The refusal names both weeks in WKnn-yy form.
        Assert.Contains("WK01-24", refused.Message);
        Assert.Contains("WK02-24", refused.Message);
    }

    [Fact]
    public async Task CataloguesComeWithoutATokenWhenNoneCanBeHadButPermitsDoNot()
    {
        // An empty token list makes every GetToken call throw.
        using var bed = new UcsTestBed(new string[0]);
        bed.Serve($"catalogues/{Avcs}/20240104.xml", CatalogueXml("20240104T000000", "2024/01", new TestCell("GB100001", 50, -1, 51, 0, "1.0b")));
        bed.Serve($"permits/{Avcs}/UP1.txt", PermitTxt("GB100001"));

        // The catalogue update succeeds without a token.
        Assert.True(await bed.Client.UpdateCatalogueAsync(Avcs, new CatalogueStore(bed.Local("catalogues"))));
        // The permit update needs a token and fails with TokenUnavailableException.
        await Assert.ThrowsAsync<TokenUnavailableException>(() => bed.Client.UpdatePermits(Avcs, new PermitStore(bed.Local("permits"), true)));
    }

    [Fact]
    public async Task ASupplementIsFetchedAgainOnlyForALaterWeek()
    {
        using var bed = new UcsTestBed();
        // Supplements are served under one file per week, named yyyyWW.
        bed.Serve($"supplements/{Avcs}/Readme.txt/202402", "week 2");
        var store = new SupplementsStore(bed.Local("supplements"), Avcs);
        Assert.True(await bed.Client.UpdateSupplements(store, "Readme.txt"));

        // With the week already held, the second update returns false, and the server log shows a
        // HEAD request for that week.
        Assert.False(await bed.Client.UpdateSupplements(store, "Readme.txt"));
        Assert.Contains($"HEAD /Catalog/GetSupplement/{Avcs}/Readme.txt/202402", bed.Server.Requests);

        // Publishing a later week makes the next update fetch it, and both the held week and the
        // content change.
        bed.Serve($"supplements/{Avcs}/Readme.txt/202403", "week 3");
        Assert.True(await bed.Client.UpdateSupplements(store, "Readme.txt"));
        Assert.Equal("2024/03", store.GetHeldWeekNumber("Readme.txt").ToString());
        using var reader = new StreamReader(store.GetSupplement("Readme.txt"));
        Assert.Equal("week 3", reader.ReadToEnd());
    }
}
