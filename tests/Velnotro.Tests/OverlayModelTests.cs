/*
 * Tests the overlay model. Saver writes a folder tree to disk as folder metadata and route files,
 * Loader reads it back, and OverlayDelete removes routes and folders. Further tests cover waypoint
 * property bags, cloning, route legs, moving overlays between folders and distributor fallbacks.
 * xUnit makes a new instance for each test, so each test gets its own temporary root, and Dispose
 * deletes it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Velnotro.Abstractions;
using Velnotro.OverlayModel;
using Velnotro.OverlayModel.Change;
using Velnotro.OverlayModel.Extensions;
using Velnotro.OverlayModel.Serialization;
using Zalvedor.Core.Geo;

namespace Velnotro.Tests;

public class OverlayModelTests : IDisposable
{
    /// <summary>
    /// A new GUID per instance keeps tests running in parallel out of each other's directories.
    /// </summary>
    private readonly string _root = Path.Combine(Path.GetTempPath(), "overlays-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        // The delete is recursive and runs only if a test created the directory.
        if (Directory.Exists(_root)) Directory.Delete(_root, true);
    }

    /// <summary>
    /// The overlays a caller hands to the saver and to OverlayDelete: the root and a search for
    /// the folder holding an overlay.
    /// </summary>
    private sealed class Overlays : IOverlays
    {
        public Overlays(OverlayFolder root) => Root = root;
        public OverlayFolder Root { get; }
        public IEnumerable<RouteLine> Routes() => Root.DeepChildren().OfType<RouteLine>();
        public IEnumerable<PointAnnotation> Points() => Root.DeepChildren().OfType<PointAnnotation>();
        public IEnumerable<LineAnnotation> Lines() => Root.DeepChildren().OfType<LineAnnotation>();
        public IEnumerable<AreaAnnotation> Areas() => Root.DeepChildren().OfType<AreaAnnotation>();
        /// <summary>
        /// Only a folder's Routes are searched, so any other kind of overlay gives null.
        /// </summary>
        public OverlayFolder FindFolderContaining(IOverlay overlay) =>
            Root.DeepOverlayEnum().OfType<OverlayFolder>().FirstOrDefault(f => f.Routes.Contains(overlay));
        public bool TryGetRoute(Guid id, [MaybeNullWhen(false)] out RouteLine route) =>
            (route = Routes().FirstOrDefault(r => r.Id == id)) != null;
        /// <summary>
        /// Every new overlay gets z-order 0, since nothing here depends on it.
        /// </summary>
        public int ClaimNewZOrder() => 0;
        public bool Exists(IOverlay selectedOverlay) => Root.DeepOverlayEnum().Contains(selectedOverlay);
        public Exception LoadFailedException => null;
    }

    /// <summary>
    /// Legs faster than 10 knots are marked great-circle, so in Route only the first leg, at 12
    /// knots, is one.
    /// </summary>
    private static Waypoint Wp(string name, double lat, double lon, double knots) => new()
    {
        Name = name,
        Position = SPoint.FromDegs(lat, lon),
        Leg = new RouteLeg { Speed = Speed.FromKnots(knots), PlannedPortCrossTrack = Distance.FromMetres(150), GreatCircle = knots > 10 },
    };

    /// <summary>
    /// Three waypoints make two legs, from Start to Mid and from Mid to End.
    /// </summary>
    private static RouteLine Route(string name, int zorder) => new(new[]
    {
        Wp("Start", 50.1, -1.25, 12), Wp("Mid", 50.3, -0.5, 8), Wp("End", 50.75, 1.5, 8),
    }) { Name = name, ZOrder = zorder };

    /// <summary>
    /// Saved and loaded objects are compared through this JSON text, which checks every serialised
    /// value at once.
    /// </summary>
    private static string Json<T>(T value) => JsonSerializer.Serialize(value, JsonOptions.SerializerOptions());

    [Fact]
    public async Task Folder_tree_with_route_and_annotations_saves_and_loads_back_the_same_and_deleting_the_route_removes_its_file()
    {
        var root = OverlayFolder.NewRootFolder;
        root.Points.Add(new PointAnnotation { Id = Guid.NewGuid(), Name = "Wreck", Position = SPoint.FromDegs(50.5, -1), Symbol = PointSymbolNames.Dot.ToString(), ShowOnChart = true });
        // The constructor takes the parent, z-order and id, but the folder is still added to
        // SubFolders separately.
        var passage = new OverlayFolder(root, "Passage", Guid.NewGuid(), 2);
        root.SubFolders.Add(passage);
        passage.Lines.Add(new LineAnnotation { Id = Guid.NewGuid(), Name = "Transit", Start = SPoint.FromDegs(50, -1), End = SPoint.FromDegs(50.2, -0.8) });
        passage.Areas.Add(new AreaAnnotation { Id = Guid.NewGuid(), Name = "Firing range", Classification = AreaAnnotation.AreaClassification.Unsafe,
            Vertices = { SPoint.FromDegs(50, 0), SPoint.FromDegs(50.1, 0), SPoint.FromDegs(50.1, 0.2) } });
        var route = Route("Solent to Dover", 1);
        // A free-form property is set on the middle waypoint to check that the property bag
        // survives saving.
        route.Waypoints[1].SetValue("Pilot", "yes");
        route.Waypoints[1].ETA = new DateTimeOffset(2024, 5, 1, 12, 30, 0, TimeSpan.Zero);
        passage.Routes.Add(route);
        passage.VoyageInformation = new Voyage { ActiveRoutes = { route.Id } };
        var overlays = new Overlays(root);

        // SaveAll writes a meta.folder in each folder's directory and one .route file per route,
        // named by its id.
        new Saver(_root).SaveAll(overlays);

        var passagePath = Path.Combine(_root, passage.Id.ToString("D"));
        var routePath = Path.Combine(passagePath, route.Id.ToString("D") + ".route");
        Assert.True(File.Exists(Path.Combine(_root, "meta.folder")));
        Assert.True(File.Exists(Path.Combine(passagePath, "meta.folder")));
        Assert.True(File.Exists(routePath));

        // Loading rebuilds the tree from disk, and each part is then compared with the original
        // through its JSON.
        var loaded = await Loader.LoadRootFolderAsync(_root);

        Assert.Equal(Json(new FolderFile(root)), Json(new FolderFile(loaded)));
        var loadedPassage = Assert.Single(loaded.SubFolders);
        // The loader restores Parent links as well as child lists.
        Assert.Same(loaded, loadedPassage.Parent);
        Assert.Equal(Json(new FolderFile(passage)), Json(new FolderFile(loadedPassage)));
        var loadedRoute = Assert.Single(loadedPassage.Routes);
        Assert.Equal(Json(new RouteFile(route)), Json(new RouteFile(loadedRoute)));
        Assert.Equal("yes", loadedRoute.Waypoints[1].Properties.Value("Pilot"));
        Assert.Equal(2, loadedRoute.Legs().Count());

        // OverlayDelete finds the route's folder through FindFolderContaining and deletes its
        // file.
        OverlayDelete.Route(_root, new Overlays(loaded), loadedRoute);

        Assert.False(File.Exists(routePath));
        Assert.Empty((await Loader.LoadRootFolderAsync(_root)).SubFolders[0].Routes);
    }

    [Fact]
    public async Task Nested_folders_load_with_their_parents_and_in_z_order_not_disk_order()
    {
        var root = OverlayFolder.NewRootFolder;
        // B is added before A but has the higher z-order, and the routes are added as 9 then 3, so
        // load order must come from z-order and not from disk.
        var b = new OverlayFolder(root, "B", Guid.NewGuid(), 5);
        var a = new OverlayFolder(root, "A", Guid.NewGuid(), 1);
        var inner = new OverlayFolder(b, "Inner", Guid.NewGuid(), 0);
        root.SubFolders.AddRange(new[] { b, a });
        b.SubFolders.Add(inner);
        inner.Routes.Add(Route("Later", 9));
        inner.Routes.Add(Route("Sooner", 3));

        new Saver(_root).SaveAll(new Overlays(root));

        // A folder's path nests the ids of its ancestors under the root, and the root maps to the
        // root directory itself.
        Assert.Equal(Path.Combine(_root, b.Id.ToString("D"), inner.Id.ToString("D")), Paths.FolderPath(_root, inner));
        Assert.Equal(_root, Paths.FolderPath(_root, root));
        var loaded = await Loader.LoadRootFolderAsync(_root);
        Assert.Equal(new[] { "A", "B" }, loaded.SubFolders.Select(f => f.Name));
        var loadedInner = Assert.Single(loaded.SubFolders[1].SubFolders);
        Assert.Same(loaded.SubFolders[1], loadedInner.Parent);
        Assert.Equal(new[] { "Sooner", "Later" }, loadedInner.Routes.Select(r => r.Name));

        // Deleting B removes its directory together with Inner beneath it.
        OverlayDelete.Folder(_root, b);
        Assert.False(Directory.Exists(Path.Combine(_root, b.Id.ToString("D"))));
        Assert.Equal(new[] { "A" }, (await Loader.LoadRootFolderAsync(_root)).SubFolders.Select(f => f.Name));
    }

    [Fact]
    public async Task Load_starts_an_empty_root_and_refuses_files_of_another_schema_or_routes_without_id()
    {
        // An empty root directory is given a root named Overlays, and its meta.folder is written
        // at once.
        var fresh = await Loader.LoadRootFolderAsync(_root);
        Assert.Equal("Overlays", fresh.Name);
        Assert.True(File.Exists(Path.Combine(_root, "meta.folder")));

        var unsaved = Route("Unsaved", 0);
        fresh.Routes.Add(unsaved);
        // A route that was never saved has no file to delete, so deleting it throws
        // FileNotFoundException.
        Assert.Throws<FileNotFoundException>(() => OverlayDelete.Route(_root, new Overlays(fresh), unsaved));
        // A route made with no id makes SaveAll throw InvalidDataException.
        fresh.Routes.Add(new RouteLine { Name = "Imported" });
        Assert.Throws<InvalidDataException>(() => new Saver(_root).SaveAll(new Overlays(fresh)));

        // A route file with a different Schema makes the whole load throw.
        File.WriteAllText(Path.Combine(_root, Guid.NewGuid().ToString("D") + ".route"), "{\"Schema\": 2, \"Route\": {}}");
        await Assert.ThrowsAsync<InvalidOperationException>(() => Loader.LoadRootFolderAsync(_root));
    }

    [Fact]
    public void Waypoint_values_and_property_bag_read_back_typed_and_invariant()
    {
        var wp = Wp("A", 50, 0, 10);
        // The WAYPOINTCOMMENT key is stored as the Comment property rather than in the property
        // bag.
        wp.SetValue("WAYPOINTCOMMENT", "Call VTS");
        wp.SetValue("Depth", "12.5");
        wp.SetValue("Count", "");

        var back = JsonSerializer.Deserialize<Waypoint>(Json(wp), JsonOptions.SerializerOptions());

        Assert.Equal("Call VTS", back.Comment);
        Assert.False(back.Properties.HasProperty("WAYPOINTCOMMENT"));
        Assert.Equal(12.5, back.Properties.ValueAsDistance("Depth").ToMetres());
        // Typed reads fall back on bad or missing values: an empty int reads as int.MaxValue, a
        // missing double as NaN and a missing bool as false.
        Assert.Equal(int.MaxValue, back.Properties.ValueAsInt("Count"));
        Assert.True(double.IsNaN(back.Properties.ValueAsDouble("Missing")));
        Assert.False(back.Properties.ValueAsBool("Missing"));
        // The clone has its own property bag and leg, so changing them leaves the original as it
        // was.
        var clone = back.Clone();
        clone.Properties.SetValue("Depth", "3");
        clone.Leg.GreatCircle = !back.Leg.GreatCircle;
        Assert.Equal("12.5", back.Properties.Value("Depth"));
        Assert.NotEqual(clone.Leg.GreatCircle, back.Leg.GreatCircle);
    }

    [Fact]
    public void A_clone_of_an_optimised_route_stays_optimised()
    {
        var route = Route("R", 0);
        route.Optimised = true;

        Assert.True(route.Clone().Optimised);
    }

    [Fact]
    public void Legs_pair_each_waypoint_with_the_next_and_moving_an_overlay_keeps_its_place()
    {
        var route = Route("R", 0);
        // Each leg is stored on its starting waypoint, so the last leg belongs to the
        // second-to-last waypoint and the final waypoint's leg is not counted.
        Assert.Equal(new[] { ("Start", "Mid"), ("Mid", "End") }, route.Legs().Select(l => (l.from.Name, l.to.Name)));
        Assert.Same(route.Waypoints[1].Leg, route.LastLeg());
        Assert.Equal(1, route.LegIndex(route.Waypoints[1].Leg));
        // A single waypoint gives no legs.
        Assert.Empty(new RouteLine(new[] { Wp("Only", 0, 0, 1) }).Legs());

        var root = OverlayFolder.NewRootFolder;
        var sub = new OverlayFolder(root, "Sub", Guid.NewGuid(), 0);
        // AddOverlay puts folders in SubFolders and routes in Routes, whatever order they are
        // added in.
        root.AddOverlay(sub);
        root.AddOverlay(Route("First", 0));
        root.AddOverlay(route);
        // DeepChildren lists a folder's routes before its subfolders, so Sub comes last even
        // though it was added first.
        Assert.Equal(new IOverlay[] { root.Routes[0], route, sub }, root.DeepChildren());
        // Removing an overlay from a folder that does not hold it throws.
        Assert.Throws<ArgumentException>(() => sub.RemoveOverlay(route));

        // RemoveOverlay returns the index the route held in Routes, here 1.
        var index = root.RemoveOverlay(route);
        sub.InsertOverlay(0, route);
        Assert.Equal(1, index);
        Assert.Same(route, Assert.Single(sub.Routes));
        // Once moved, the route appears after Sub, among Sub's own children.
        Assert.Equal(new IOverlay[] { root.Routes[0], sub, route }, root.DeepChildren());
    }

    [Fact]
    public void Distributor_falls_back_to_its_activation_and_name_addresses_and_keeps_the_support_address_in_json()
    {
        // A blank support address falls back to the activation address, and with no sales email,
        // orders go to the name.
        var d = new Distributor { Name = "Chandlery", ActivationEmailAddress = "activate@example.org", SupportEmailAddress = " " };
        Assert.Equal("activate@example.org", d.SupportEmailAddress);
        Assert.Equal("Chandlery", d.SendOrdersTo);

        d.SupportEmailAddress = "help@example.org";
        d.SalesEmail = "orders@example.org";
        // With default JSON options, the support address that was set and the sales email both
        // survive the round trip.
        var back = JsonSerializer.Deserialize<Distributor>(JsonSerializer.Serialize(d));
        Assert.Equal("help@example.org", back.SupportEmailAddress);
        Assert.Equal("orders@example.org", back.SendOrdersTo);
    }
}
