/*
 * Checks that UkhoCatalogue.ReadXml parses a small catalogue built in memory: two ENC products and
 * three units of sale that all share one geographic limit. Enc and Unit fill in the elements the
 * reader needs, and Xml joins them into one document that each test parses afresh. The tests cover
 * parsed metadata, lookups of products and units, a write-and-read round trip through GetXml, and
 * which units answer for their sub-units.
 */
using Zalvedor.Nautical.Ukho.Catalogue;

namespace Velnotro.Tests;

public class UkhoCatalogueTests
{
    /// <summary>
    /// One bounding box and a three-position polygon, reused by every product and unit; the
    /// fractional values make a decimal-comma culture visible in a round trip.
    /// </summary>
    private const string Limit =
        "<GeographicLimit><BoundingBox><NorthLimit>51.5</NorthLimit><SouthLimit>50.25</SouthLimit>" +
        "<EastLimit>1.5</EastLimit><WestLimit>-1.75</WestLimit></BoundingBox>" +
        "<Polygon><Position latitude=\"50.25\" longitude=\"-1.75\"/><Position latitude=\"51.5\" longitude=\"1.5\"/>" +
        "<Position latitude=\"50.25\" longitude=\"1.5\"/></Polygon></GeographicLimit>";

    /// <summary>
    /// ShortName, CatalogueNumber and DSNM all derive from name, so lookups by that name reach the
    /// same product.
    /// </summary>
    private static string Enc(string name, long scale) =>
        $"<ENC><ShortName>{name}</ShortName><Metadata><DatasetTitle>Title {name}</DatasetTitle><Scale>{scale}</Scale>{Limit}" +
        $"<SAP_IPN>1</SAP_IPN><CatalogueNumber>{name}</CatalogueNumber>" +
        "<Status><ChartStatus date=\"2024-03-01\">Published</ChartStatus></Status>" +
        $"<DSNM>{name}.000</DSNM><Usage>3</Usage><Edtn>4</Edtn><Base_isdt>2024-03-01</Base_isdt><UPDN>2</UPDN></Metadata></ENC>";

    /// <summary>
    /// Each subUnits entry becomes a Unit element naming a product the unit covers; every unit is
    /// priced 120 USD for 12 months.
    /// </summary>
    private static string Unit(string number, string type, string status, params string[] subUnits) =>
        $"<UnitOfSale><ID>{number}</ID><SAPIPN>9</SAPIPN><CatalogueNumber>{number}</CatalogueNumber><Title>Unit {number}</Title>" +
        $"<Usage>Coastal</Usage><UnitType>{type}</UnitType>{Limit}" +
        "<Duration><Price><Period><NumberOfMonths>12</NumberOfMonths></Period><Currency>USD</Currency><RRP>120</RRP></Price></Duration>" +
        $"<Status>{status}</Status><SubUnit>{string.Concat(subUnits.Select(s => $"<Unit>{s}</Unit>"))}</SubUnit></UnitOfSale>";

    /// <summary>
    /// U1 and U2 both cover GB200002, but only U1 has status Yes; F1 has status Yes but type Folio.
    /// </summary>
    private static readonly string Xml =
        "<UKHOCatalogueFile SchemaVersion=\"2.0.4.6\"><BaseFileMetadata><MD_FileIdentifier>2024_1103</MD_FileIdentifier>" +
        "<MD_DateStamp>2024-03-12</MD_DateStamp></BaseFileMetadata><Products><Digital>" +
        Enc("GB100001", 90000) + Enc("GB200002", 22000) + "</Digital>" +
        Unit("U1", "AVCS Units Coastal", "Yes", "GB100001", "GB200002") +
        Unit("U2", "AVCS Units Coastal", "NotForSale", "GB200002") +
        Unit("F1", "Folio", "Yes", "GB100001") +
        "</Products></UKHOCatalogueFile>";

    [Fact]
    public void ReadsProductsUnitsAndLimits()
    {
        var catalogue = UkhoCatalogue.ReadXml(Xml);

        Assert.Equal(DigitalProductType.ENC, catalogue.Type);
        // The identifier 2024_1103 is expected to split into week 2024_1 and serial 103.
        Assert.Equal("2024_1", catalogue.WeekNumber);
        Assert.Equal(103, catalogue.Serial);
        Assert.Equal(new DateTimeOffset(2024, 3, 12, 0, 0, 0, TimeSpan.Zero), catalogue.DateStamp);

        // The lookup is in lower case, so catalogue numbers are expected to match regardless of
        // case; Usage 3 is expected to read as Coastal.
        var enc = Assert.IsType<EncDigitalProduct>(catalogue.GetProductByCatalogNumber("gb200002"));
        Assert.Equal(22000, enc.Scale);
        Assert.Equal(IntendedUsage.Coastal, enc.Usage);
        Assert.Equal("GB200002", enc.Unit);
        var box = enc.GeographicLimit.BoundingBox;
        Assert.Equal((51.5, 50.25, 1.5, -1.75), (box.NorthLimit, box.SouthLimit, box.EastLimit, box.WestLimit));
        Assert.Equal(3, enc.GeographicLimit.Polygons.Single().Positions.Count);

        // Products come back in the order they are listed under U1.
        Assert.Equal(new[] { "GB100001", "GB200002" }, catalogue.GetProductsByUnitName("U1").Select(p => p.CatalogueNumber));
        Assert.Equal(120m, catalogue.GetUnitOfSale("U1").PriceFor(12).RRP);
    }

    [Fact]
    public void AWrittenCatalogueReadsBackUnderACultureWithADecimalComma()
    {
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // In de-DE, 1.75 is written 1,75, so culture-dependent formatting would break the round
        // trip; finally restores the old culture for later tests.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            var again = UkhoCatalogue.ReadXml(UkhoCatalogue.ReadXml(Xml).GetXml().ToString());

            var limit = again.GetProductByCatalogNumber("GB100001").GeographicLimit;
            Assert.Equal((51.5, -1.75), (limit.BoundingBox.NorthLimit, limit.BoundingBox.WestLimit));
            Assert.Equal(-1.75, limit.Polygons.Single().Positions[0].lon);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void OnlyUnitsForSaleAnswerForTheirSubUnits()
    {
        var catalogue = UkhoCatalogue.ReadXml(Xml);

        // GB200002 sits under both U1 and U2, and only U1, which is for sale, is returned.
        Assert.Equal("U1", catalogue.GetUnitOfSale("GB200002").CatalogueNumber);
        // A unit's own number still finds it, even though it is not for sale.
        Assert.Equal("U2", catalogue.GetUnitOfSale("U2").CatalogueNumber);
        // F1 is for sale, yet as a Folio it answers neither to its own number nor for its
        // products.
        Assert.Null(catalogue.GetUnitOfSale("F1"));
        Assert.Empty(catalogue.GetProductsByUnitName("F1"));
    }
}
