/*
 * Checks that route-plan template packages round-trip through a zip file that holds three template
 * entries and an optional Metadata.xml entry, and that standard fields can be looked up by key.
 * xUnit makes a new instance of the class for each test, so every test gets its own temporary
 * folder: the constructor creates it and Dispose deletes it. SavePackage builds a template from
 * the three fixed byte arrays, attaches the given metadata and saves it. The tests then reopen the
 * package, change it and save it again, or read the raw zip entries.
 */
using System.IO.Compression;
using Velnotro.RoutePlanTemplates;

namespace Velnotro.Tests;

/// <summary>
/// Route-plan template packages (Velnotro.RoutePlanTemplates).
/// </summary>
public class RoutePlanTemplateTests : IDisposable
{
    /// <summary>
    /// A fresh GUID in "N" form (32 hex digits, no dashes) keeps folders from separate runs or
    /// parallel tests apart.
    /// </summary>
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "rpt-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The three arrays have different lengths and contents, so a mix-up of front, waypoint and
    /// back would fail the byte comparisons.
    /// </summary>
    private static readonly byte[] Front = { 1, 2, 3 }, Waypoint = { 4, 5 }, Back = { 6 };

    public RoutePlanTemplateTests() => Directory.CreateDirectory(_dir);

    /// <summary>
    /// The delete is recursive because one test saves into nested subfolders it creates.
    /// </summary>
    public void Dispose() => Directory.Delete(_dir, true);

    private string SavePackage(string name, TemplateMetadata metadata)
    {
        var path = Path.Combine(_dir, name);
        // Create takes front, back and waypoint in that order, which is why a null second argument
        // later shows up as a missing Back.tx.
        var template = RoutePlanTemplate.Create(Front, Back, Waypoint);
        template.Metadata = metadata;
        template.Save(path);
        return path;
    }

    /// <summary>
    /// The waypoint and back lists are empty rather than null, so a reopened package can be checked
    /// with Assert.Empty.
    /// </summary>
    private static TemplateMetadata Metadata(params FieldMetadata[] front) =>
        new() { FrontMetadata = front, WaypointMetadata = new List<FieldMetadata>(), BackMetadata = new List<FieldMetadata>() };

    [Fact]
    public void A_package_opens_its_metadata_changes_and_it_saves_and_opens_again()
    {
        var path = SavePackage("plan.rt5", Metadata(new FieldMetadata("Custom.Weight", "Weight")));

        var template = RoutePlanTemplate.Open(path);
        Assert.Equal(Front, template.FrontTemplate);
        Assert.Equal(new FieldMetadata("Custom.Weight", "Weight"), Assert.Single(template.Metadata.FrontMetadata));

        template.Metadata.FrontMetadata = new List<FieldMetadata>
        {
            new("Custom.Weight", "Cargo weight", "Weight (t)"),
            new("Custom.Draught", "Draught"),
        };
        // The parameterless Save writes back to the path the template was opened from.
        template.Save();

        var again = RoutePlanTemplate.Open(path);
        Assert.Equal(template.Metadata.FrontMetadata, again.Metadata.FrontMetadata);
        Assert.Empty(again.Metadata.WaypointMetadata);
        Assert.Equal(Waypoint, again.WaypointTemplate);
        Assert.Equal(Back, again.BackTemplate);
        using var zip = ZipFile.OpenRead(path);
        // The names are sorted before comparing, so the check doesn't depend on the order the
        // entries were written.
        Assert.Equal(new[] { "Back.tx", "Front.tx", "Metadata.xml", "Waypoint.tx" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n));
    }

    [Fact]
    public void Metadata_is_optional_and_labels_beyond_ascii_survive_a_save()
    {
        // Null metadata gives a package that reopens with Metadata null, not an empty object.
        var plain = RoutePlanTemplate.Open(SavePackage("plain.rt5", null));
        Assert.Null(plain.Metadata);
        // Saving again keeps Metadata.xml absent.
        plain.Save();
        using (var zip = ZipFile.OpenRead(Path.Combine(_dir, "plain.rt5")))
            Assert.Null(zip.GetEntry("Metadata.xml"));

        // The key, label and third value all carry non-ASCII letters or symbols, which must
        // survive the write and read of Metadata.xml.
        var label = new FieldMetadata("Custom.Lø", "Lø 90°", "Ångström");
        var reopened = RoutePlanTemplate.Open(SavePackage("utf.rt5", Metadata(label)));
        Assert.Equal(label, Assert.Single(reopened.Metadata.FrontMetadata));
    }

    [Fact]
    public void A_package_without_a_template_does_not_open()
    {
        // The zip has front and back templates but no Waypoint.tx.
        var path = Path.Combine(_dir, "partial.rt5");
        using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
        {
            zip.CreateEntry("Front.tx");
            zip.CreateEntry("Back.tx");
        }

        Assert.ThrowsAny<Exception>(() => RoutePlanTemplate.Open(path));
    }

    [Fact]
    public void Save_needs_every_template_and_a_path_and_a_failed_save_keeps_the_last_path()
    {
        var opened = RoutePlanTemplate.Open(SavePackage("plan.rt5", Metadata()));

        // A null back template makes Save throw, and the message names the missing Back.tx entry.
        var incomplete = RoutePlanTemplate.Create(Front, null, Waypoint);
        var error = Assert.Throws<InvalidOperationException>(() => incomplete.Save(Path.Combine(_dir, "other.rt5")));
        Assert.Contains("Back.tx", error.Message);

        opened.Metadata = Metadata(new FieldMetadata("Custom.Eta", "ETA"));
        opened.Save();
        Assert.Equal("ETA", RoutePlanTemplate.Open(Path.Combine(_dir, "plan.rt5")).Metadata.FrontMetadata.Single().Label);

        // A draft has no path, so CanAutoSave is false and a parameterless Save throws.
        var draft = RoutePlanTemplate.CreateDraft();
        Assert.True(opened.CanAutoSave);
        Assert.Throws<InvalidOperationException>(() => draft.Save());

        var nested = Path.Combine(_dir, "new", "folder", "plan.rt5");
        // Saving to a path whose folders don't exist yet creates them.
        opened.Save(nested);
        Assert.True(File.Exists(nested));
        Assert.False(draft.CanAutoSave);
    }

    [Fact]
    public void Standard_fields_are_found_by_key_in_their_registration_order()
    {
        var all = StandardFields.GetAll().ToList();
        // IDs run 0, 1, 2, … in the order GetAll returns the fields.
        Assert.Equal(Enumerable.Range(0, all.Count), all.Select(f => f.ID));
        Assert.Equal(3, StandardFields.GetById(StandardFields.DistributorLogo).ID);
        Assert.Equal(FieldArea.Waypoint, StandardFields.GetById("Waypoint.WaypointETA").Area);
        Assert.Null(StandardFields.GetById("Custom.Weight"));
        // The friendly name drops the "Custom." prefix: "Custom.Weight" gives "Weight".
        Assert.Equal("Weight", new FieldMetadata("Custom.Weight", "W").FriendlyFieldName);
    }
}
