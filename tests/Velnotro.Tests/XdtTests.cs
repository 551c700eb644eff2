/*
 * Tests XML differencing and XDT transforms. BasicXmlDifferencer compares two documents, XdtWriter
 * turns the result into an XDT transform, and XdtTransformer.Apply runs a transform over a source
 * stream. Most tests diff two small documents and require that the transform turns the first into
 * the second exactly, comparing OuterXml. The last two apply hand-written transforms to a fixed
 * two-cell catalogue.
 */
using System.Text;
using System.Xml;
using Zalvedor.Xdt;

namespace Velnotro.Tests;

public class XdtTests
{
    private static XmlDocument Load(string xml)
    {
        var doc = new XmlDocument();
        doc.LoadXml(xml);
        return doc;
    }

    private static Stream AsStream(string xml) => new MemoryStream(Encoding.UTF8.GetBytes(xml));

    /// <summary>
    /// Each argument is name:edition; for example, GB2:3 gives a cell named GB2 with edition 3.
    /// </summary>
    private static string Cells(params string[] cells) =>
        "<cells>" + string.Concat(cells.Select(c => $"<cell name=\"{c.Split(':')[0]}\" edition=\"{c.Split(':')[1]}\"/>")) + "</cells>";

    /// <summary>The differencer's instructions, written as a transform and applied to <paramref name="from"/>.</summary>
    private static (XmlDocument Result, string Xdt) DiffAndApply(string from, string to)
    {
        // The transform text is returned as well, so tests can check which locators it chose.
        var xdt = XdtWriter.Write(new BasicXmlDifferencer(Load(from), Load(to))).OuterXml;
        return (XdtTransformer.Apply(AsStream(from), AsStream(xdt)), xdt);
    }

    [Fact]
    public void DifferencerTransformTurnsOneCatalogueIntoTheOther()
    {
        // From here to the other document, the root gets a new date and a week attribute, and the
        // owner changes. GB2 moves to edition 3, GB4 is dropped, and GB6 is added between GB5 and
        // GB7.
        var from = "<catalogue date=\"1\"><info><title>Charts</title><owner>A</owner></info>" +
                   Cells("GB1:1", "GB2:1", "GB3:1", "GB4:1", "GB5:1", "GB7:1") + "</catalogue>";
        var to = "<catalogue date=\"2\" week=\"12\"><info><title>Charts</title><owner>B</owner></info>" +
                 Cells("GB1:1", "GB2:3", "GB3:1", "GB5:1", "GB6:1", "GB7:1") + "</catalogue>";

        var (result, xdt) = DiffAndApply(from, to);

        // Loading the target the same way gives both sides the same serialization.
        Assert.Equal(Load(to).OuterXml, result.OuterXml);
        // The cells are found by their name, not by position.
        Assert.Contains("Condition(@name = 'GB2')", xdt);
    }

    [Fact]
    public void SeveralTrailingItemsOfAPositionalListAreAllRemoved()
    {
        // Items without attributes or child elements are paired by position: item[8], [9] and [10] go.
        string List(int n) => "<list>" + string.Concat(Enumerable.Range(1, n).Select(i => $"<item>{i}</item>")) + "</list>";

        var (result, xdt) = DiffAndApply(List(10), List(7));

        // The last surplus item, number 10, must be located by its position.
        Assert.Contains("Condition(10)", xdt);
        Assert.Equal(List(7), result.OuterXml);
    }

    [Fact]
    public void AnAttributeIsChangedAndAnotherRemovedOnTheSameElement()
    {
        // Written as OuterXml prints it, with a space before />, because the result is compared
        // with this raw string.
        var to = "<list><item x=\"3\" /><item /><item /></list>";

        // On the first item, x changes from 1 to 3 and y is removed, both in one pass.
        var (result, _) = DiffAndApply("<list><item x=\"1\" y=\"2\"/><item/><item/></list>", to);

        Assert.Equal(to, result.OuterXml);
    }

    [Fact]
    public void SurplusSameNamedSiblingsBesideOtherNamesAreRemoved()
    {
        var to = "<a><x /><b>1</b></a>";

        // The second and third b must go while x and the first b stay, so same-named siblings have
        // to be counted apart from other names.
        var (result, _) = DiffAndApply("<a><x/><b>1</b><b>2</b><b>3</b></a>", to);

        Assert.Equal(to, result.OuterXml);
    }

    [Fact]
    public void NewChildrenOfAnEmptyElementAreInsertedInOrder()
    {
        // The empty b gains p and then q, in that order, and c must be left as it is.
        var (result, _) = DiffAndApply("<a><b/><c x=\"1\"/></a>", "<a><b><p/><q/></b><c x=\"1\"/></a>");

        Assert.Equal("<a><b><p /><q /></b><c x=\"1\" /></a>", result.OuterXml);
    }

    /// <summary>
    /// The XDT namespace that the xdt:Locator and xdt:Transform attributes must use.
    /// </summary>
    private const string Xdt = "http://schemas.microsoft.com/XML-Document-Transform";
    private const string Existing = "<catalogue><cells><cell name=\"GB1\" edition=\"1\"/><cell name=\"GB2\" edition=\"1\"/></cells></catalogue>";

    [Fact]
    public void TransformWhoseLocatorMatchesNothingLeavesTheDocumentAsItIs()
    {
        // Each locator names a cell missing from Existing. So Replace adds nothing, RemoveAll
        // removes nothing and SetAttributes changes nothing.
        var transform = $"<catalogue xmlns:xdt=\"{Xdt}\"><cells>" +
                        "<cell name=\"GB9\" edition=\"5\" xdt:Locator=\"Condition(@name = 'GB9')\" xdt:Transform=\"Replace\"/>" +
                        "<cell xdt:Locator=\"Condition(@name = 'GB8')\" xdt:Transform=\"RemoveAll\"/>" +
                        "<cell edition=\"2\" xdt:Locator=\"Condition(@name = 'GB7')\" xdt:Transform=\"SetAttributes(edition)\"/>" +
                        "</cells></catalogue>";

        var result = XdtTransformer.Apply(AsStream(Existing), AsStream(transform));

        Assert.Equal(Load(Existing).OuterXml, result.OuterXml);
    }

    [Fact]
    public void NavigationThatFindsNoElementStopsTheTransform()
    {
        // A step down to a missing element means the transform was made for another document.
        var transform = $"<catalogue xmlns:xdt=\"{Xdt}\"><cells>" +
                        "<cell xdt:Locator=\"Condition(@name = 'GB9')\"><note xdt:Transform=\"Insert\"/></cell>" +
                        "</cells></catalogue>";

        // The located cell does not exist, so the transform has no element to descend into for the
        // Insert below it.
        Assert.Throws<InvalidOperationException>(() => XdtTransformer.Apply(AsStream(Existing), AsStream(transform)));
    }
}
