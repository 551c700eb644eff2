/*
 * Saves and reloads a vessel's static AIS details (name, IMO, call sign and dimensions) as one
 * JSON file per MMSI. Persist writes the file, and Restore fills in a vessel whose Name is still
 * null. Distances are stored as plain metres and turned back into Distance values on load.
 */
using System.Text.Json;
using Velnotro.Abstractions.Services;
using Zalvedor.Core.Geo;
using Microsoft.Extensions.DependencyInjection;
using Serilog;

namespace Velnotro.Core.Ais;

public class AisStaticDataPersister : IPersistAisInfo
{
    private readonly string _folder;

    /// <summary>
    /// Marks this as the constructor dependency injection should use; it stores files under the
    /// branding service's application data folder, in an "AIS" subfolder.
    /// </summary>
    [ActivatorUtilitiesConstructor]
    public AisStaticDataPersister(IBrandingService brander) : this(Path.Combine(brander.ApplicationDataFolder, "AIS"))
    {
        
    }

    public string PathFor(uint mmsi)
    {
        // Spreads files over up to 10,000 subfolders, e.g. MMSI 235012345 gives 2345, so the path
        // is root/2345/235012345.json.
        var mod = mmsi % 10_000;
        return Path.Combine(_folder, mod.ToString(), $"{mmsi}.json");
    }

    public AisStaticDataPersister(string rootPath)
    {
        _folder = rootPath;
        // Only the root is created here; Persist creates each subfolder before writing to it.
        Directory.CreateDirectory(_folder);
    }


    public void Restore(AisVessel v)
    {
        static Distance? GetDistance(double? m) => m.HasValue ? m.Value * Distance.Metre : null;

        // Skips vessels that already have a name, so stored data never overwrites names already
        // set.
        if (v.Name == null)
        {
            var path = PathFor(v.Mmsi);
            if (File.Exists(path))
            {
                using var strm = File.OpenRead(path);
                PersistedAisInfo? info;
                try
                {
                    info = JsonSerializer.Deserialize<PersistedAisInfo>(strm);
                }
                catch (JsonException ex)
                {
                    // Bad JSON counts as no stored data and leaves the vessel unchanged; only
                    // JsonException is caught here.
                    Log.Verbose(ex, "Exception while restoring static data for {mmsi}", v.Mmsi);
                    info = null;
                }
                if (info != null)
                {
                    v.Name = info.Name;
                    v.Imo = info.Imo;
                    v.Callsign = info.Call;
                    v.Beam = GetDistance(info.BeamM);
                    v.Length = GetDistance(info.LengthM);
                    v.StbdOffset = GetDistance(info.StbdOffsetM);
                    v.FwdOffset = GetDistance(info.FwdOffsetM);
                    v.Draught = GetDistance(info.DraughtM);
                }
            }
        }
    }

    public void Persist(AisVessel v)
    {
        // A missing distance stays null rather than becoming 0.
        static double? GetDistance(Distance? f) => f?.ToMetres();

        try
        {
            var rec = new PersistedAisInfo(v.Name, v.Imo, v.Callsign, GetDistance(v.Beam), GetDistance(v.Length),
                GetDistance(v.FwdOffset), GetDistance(v.StbdOffset), GetDistance(v.Draught));

            var path = PathFor(v.Mmsi);
            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            // File.Create empties any existing file, so the new record replaces the old one.
            using var strm = File.Create(path);
            JsonSerializer.Serialize(strm, rec);
        }
        catch (Exception ex)
        {
            Log.Verbose(ex, "Exception while persisting static data for {mmsi}", v.Mmsi);
            // swallow exceptions
        }
    }

    /// <summary>
    /// Property names become the JSON keys, so renaming one stops older files from loading that
    /// value.
    /// </summary>
    private record PersistedAisInfo(string? Name, uint? Imo, string? Call, double? BeamM, double? LengthM, double? FwdOffsetM, double? StbdOffsetM, double? DraughtM);
}
