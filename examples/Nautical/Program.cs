// A short example of the Product B libraries used as a caller would: a rhumb line, a PERMIT.TXT
// and two routes saved and loaded back. It writes its files to a folder under the temp folder.
using System.Diagnostics.CodeAnalysis;
using Velnotro.OverlayModel;
using Velnotro.OverlayModel.Change;
using Velnotro.OverlayModel.Serialization;
using Zalvedor.Core.Geo;
using Zalvedor.Core.S63;

var folder = Path.Combine(Path.GetTempPath(), "velnotro-example");
Directory.CreateDirectory(folder);

// Rhumb line from the Needles to Dover.
var needles = GeoPoint.FromGeodetic(50.66, -1.59);
var dover = GeoPoint.FromGeodetic(51.10, 1.33);
var line = Measure.Rhumb.Measure(needles, dover);
Console.WriteLine($"Rhumb line: bearing {line.StartBearing.ToDegrees():000.0}, distance {line.Distance.Value():0.00} nm ({line.Distance})");

// A PERMIT.TXT with one made-up cell permit: cell name, expiry date, two cell keys, checksum.
var permitPath = Path.Combine(folder, "PERMIT.TXT");
File.WriteAllLines(permitPath, new[]
{
    ":DATE 20240312 09:30", ":VERSION 2", ":ENC",
    "XX10000120301231" + "0123456789ABCDEF" + "FEDCBA9876543210" + "00112233445566AA" + ",0,5,XX,",
    ":ECS",
});
var permits = PermitFile.FromFile(permitPath);
foreach (var record in permits.CellPermits)
{
    Console.WriteLine($"Permit: cell {record.Permit.CellName}, expires {record.Permit.ExpiryDate:yyyy-MM-dd}, {record.ServiceLevel}, edition {record.OptionalEditionNumber}, data server {record.DataServerID}");
}

// Two routes in the overlay tree, saved to a folder and loaded back.
var routesPath = Path.Combine(folder, "overlays");
if (Directory.Exists(routesPath)) Directory.Delete(routesPath, true);
var root = OverlayFolder.NewRootFolder;
root.Routes.Add(Route("Needles to Dover", 1, (50.66, -1.59), (50.70, -1.00), (51.10, 1.33)));
root.Routes.Add(Route("Dover to Calais", 2, (51.10, 1.33), (50.97, 1.85)));
new Saver(routesPath).SaveAll(new Overlays(root));
var loaded = await Loader.LoadRootFolderAsync(routesPath);
foreach (var route in loaded.Routes)
{
    Console.WriteLine($"Route loaded: {route.Name}, {route.Waypoints.Count} waypoints: {string.Join(", ", route.Waypoints.Select(w => w.Name))}");
}

static RouteLine Route(string name, int zorder, params (double Lat, double Lon)[] points) =>
    new(points.Select((p, i) => new Waypoint
    {
        Name = "WP" + (i + 1),
        Position = SPoint.FromDegs(p.Lat, p.Lon),
        Leg = new RouteLeg { Speed = Speed.FromKnots(10) },
    })) { Name = name, ZOrder = zorder };

// The overlay store is the caller's; the saver reads only its root.
sealed class Overlays(OverlayFolder root) : IOverlays
{
    public OverlayFolder Root { get; } = root;
    public IEnumerable<RouteLine> Routes() => Root.DeepChildren().OfType<RouteLine>();
    public IEnumerable<PointAnnotation> Points() => Root.DeepChildren().OfType<PointAnnotation>();
    public IEnumerable<LineAnnotation> Lines() => Root.DeepChildren().OfType<LineAnnotation>();
    public IEnumerable<AreaAnnotation> Areas() => Root.DeepChildren().OfType<AreaAnnotation>();
    public OverlayFolder? FindFolderContaining(IOverlay overlay) =>
        Root.DeepOverlayEnum().OfType<OverlayFolder>().FirstOrDefault(f => f.Routes.Contains(overlay));
    public bool TryGetRoute(Guid id, [MaybeNullWhen(false)] out RouteLine route) =>
        (route = Routes().FirstOrDefault(r => r.Id == id)) != null;
    public int ClaimNewZOrder() => Root.DeepChildren().Select(o => o.ZOrder).DefaultIfEmpty().Max() + 1;
    public bool Exists(IOverlay overlay) => Root.DeepOverlayEnum().Contains(overlay);
    public Exception? LoadFailedException => null;
}
