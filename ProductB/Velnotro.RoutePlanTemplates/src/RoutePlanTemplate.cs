using System.Collections.Generic;
using System.IO.Compression;
using System.Text.Json;
using System;
using System.Text;
using System.IO;

namespace Velnotro.RoutePlanTemplates;

/// <summary>
/// Packs the front, per-waypoint and back templates into one zip, with metadata stored only when it
/// is set.
/// </summary>
public class RoutePlanTemplate
{
    private const string FrontFileName = "Front.tx";
    private const string WPFileName    = "Waypoint.tx";
    private const string BackFileName  = "Back.tx";
    private const string MetadataFileName = "Metadata.xml";

    /// <summary>
    /// Path of this template's package, set by Open by path or a successful Save(path);
    /// Save() writes to that path.
    /// </summary>
    private string _pathToZip;

    public byte[] FrontTemplate { get; set; }
    public byte[] BackTemplate { get; set; }
    public byte[] WaypointTemplate { get; set; }
    public TemplateMetadata Metadata { get; set; }

    public static RoutePlanTemplate Open(string pathToZip)
    {
        using var file = File.OpenRead(pathToZip);
        var d = Open(file);
        d._pathToZip = pathToZip;
        return d;
    }

    public static RoutePlanTemplate Open(Stream zipStream)
    {
        // The archive is disposed in the finally block, which for this constructor also closes the
        // caller's stream.
        var zip = new ZipArchive(zipStream, ZipArchiveMode.Read);

        byte[] GetBytes(string entryName)
        {
            // A missing template entry makes GetEntry return null, so Open throws instead of
            // returning a partial template.
            using var entry = zip.GetEntry(entryName).Open();
            var mem = new MemoryStream();
            entry.CopyTo(mem);
            mem.Position = 0;

            return mem.ToArray();
        }

        try
        {
            var d = new RoutePlanTemplate();
            d.FrontTemplate = GetBytes(FrontFileName);
            d.WaypointTemplate = GetBytes(WPFileName);
            d.BackTemplate = GetBytes(BackFileName);
            // Metadata is optional: packages without the entry load with Metadata left null, and
            // Save then writes no metadata entry.
            if (zip.GetEntry(MetadataFileName) != null)
            {
                //Dirty fix, we need to store the metadata independantly(for the UWTE, when it switches to this new system)
                //but we need to know that it's not there.
                d.Metadata = JsonSerializer.Deserialize<TemplateMetadata>(GetBytes(MetadataFileName));
            }

            return d;
        }
        finally
        {
            zip?.Dispose();
        }
    }

    public void Save(string fullZipPath)
    {
        // Creates the parent folder when needed, so saving into a new folder works.
        Directory.CreateDirectory(Path.GetDirectoryName(fullZipPath));

        // File.Create truncates an existing package, so a failure part way through leaves it
        // incomplete.
        using var f = File.Create(fullZipPath);
        var zip = new ZipArchive(f, ZipArchiveMode.Create);

        void PutBytesInZip(string entryName, byte[] bytes)
        {
            // All three templates must be set before saving; a draft without them fails here.
            if (bytes == null)
                throw new InvalidOperationException($"{entryName} subtemplate doesn't exist");
            using var stream = zip.CreateEntry(entryName).Open();
            stream.Write(bytes, 0, bytes.Length);
        }

        try
        {
            PutBytesInZip(FrontFileName, FrontTemplate);
            PutBytesInZip(BackFileName, BackTemplate);
            PutBytesInZip(WPFileName, WaypointTemplate);
            if (Metadata != null)
            {
                var jsonMetadata = JsonSerializer.Serialize(Metadata);
                // ASCII encoding turns any non-ASCII character left in the JSON into '?'.
                var metadataBytes = Encoding.ASCII.GetBytes(jsonMetadata);
                PutBytesInZip(MetadataFileName, metadataBytes);
            }
            // Only reached when every entry was written, so a failed save keeps the previous
            // auto-save path.
            _pathToZip = fullZipPath;
        }
        finally
        {
            zip?.Dispose();
        }
    }


    public void Save()
    {
        // True only after Open by path or a successful Save(path); Open from a stream sets no
        // path.
        if (!CanAutoSave)
            throw new InvalidOperationException("zip path not specified");

        Save(_pathToZip);
    }

    public bool CanAutoSave
    {
        get { return !string.IsNullOrWhiteSpace(_pathToZip); }
    }

    public static RoutePlanTemplate Create(string pathToFrontTemplate, string pathToBackTemplate, string pathToWaypointTemplate)
    {
        byte[] frontTemplate = File.ReadAllBytes(pathToFrontTemplate);
        byte[] backTemplate = File.ReadAllBytes(pathToBackTemplate);
        byte[] wpTemplate = File.ReadAllBytes(pathToWaypointTemplate);

        return Create(frontTemplate, backTemplate, wpTemplate);
    }

    public static RoutePlanTemplate Create(byte[] frontTemplate, byte[] backTemplate, byte[] wpTemplate)
    {
        return new RoutePlanTemplate { FrontTemplate = frontTemplate, BackTemplate = backTemplate, WaypointTemplate = wpTemplate };
    }

    /// <summary>
    /// Returns a template with no path, so that a later Save() on it needs an explicit path.
    /// </summary>
    public static RoutePlanTemplate CreateDraft()
    {
        var d = new RoutePlanTemplate();
        d._pathToZip = null;
        return d;
    }
}
