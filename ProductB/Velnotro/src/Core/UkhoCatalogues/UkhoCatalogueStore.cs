/*
 * Keeps UKHO catalogue XML files on disk, one per product type, and caches the parsed catalogues
 * in memory. GetCatalogue answers from the cache and falls back to reading and parsing the file.
 * UpdateCatalogue renames the current file to .old, writes the new content and drops the cached
 * entry, so the next read parses the new file. Disk loads and writes run under one lock. UCS is
 * refused by every public method that takes a type, while AENP can be read from its own folder but
 * not updated here.
 */
using Velnotro.Abstractions.Services;
using Zalvedor.Nautical.Ukho.Catalogue;
using Zalvedor.Nautical.FrameworkExt.Extensions;
using System;
using System.Collections.Generic;
using System.IO;

namespace Velnotro.Core.UkhoCatalogues
{
  public class UkhoCatalogueStore : IUkhoCatalogueStore
  {
    private readonly IBrandingService _brandingService;
    private readonly string _cataloguesPath;
    private readonly string _aenpCataloguePath;
    /// <summary>
    /// A missing entry means the catalogue is not loaded yet or was invalidated. A null result for
    /// a missing file is never stored, so each later call checks the disk again.
    /// </summary>
    private Dictionary<DigitalProductType, UkhoCatalogue> _catalogues = new Dictionary<DigitalProductType, UkhoCatalogue>();
    private object _lock = new object();

    public UkhoCatalogueStore(IBrandingService brandingService)
    {
      _brandingService = brandingService;

      // AENP catalogues live under AENP\Updates and every other type under Ukho\Catalogues, both
      // below the branding service's application data folder.
      _cataloguesPath = Path.Combine(_brandingService.ApplicationDataFolder, "Ukho", "Catalogues");

      _aenpCataloguePath = Path.Combine(_brandingService.ApplicationDataFolder, "AENP", "Updates");

    }
    public void UpdateCatalogue(DigitalProductType type, string cataloguePath)
    {
      // The type is checked before the file is opened, so a rejected type never touches the disk.
      CheckCatalogueType(type);

      using (var stream = File.OpenRead(cataloguePath))
      {
        UpdateCatalogue(type, stream);
      }
    }

    public void UpdateCatalogue(DigitalProductType type, Stream catalogueStream)
    {
      CheckCatalogueType(type);

      lock (_lock)
      {
        // GetCatalogue may enter LoadCatalogueFromDisk, which takes the same lock again; Monitor
        // locks can be re-entered by the thread that holds them, so this does not deadlock.
        GetCatalogue(type);

        // The cached copy is dropped so the next GetCatalogue parses the file written below.
        _catalogues.Remove(type);

        var path = GetCataloguePath(type);

        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // Only one backup is kept: an existing .old file is overwritten.
        BackupFile(path);

        // File.OpenWrite does not truncate, but BackupFile has just moved any existing file away,
        // so the write starts on an empty file and no old bytes are left past the new content's
        // end.
        using (var stream = File.OpenWrite(path))
        {
          catalogueStream.FromBeginning(true).CopyTo(stream);
        }
      }
    }

    /// <summary>
    /// Throws for UCS and AENP. Any other type falls through and is accepted.
    /// </summary>
    private void CheckCatalogueType(DigitalProductType type)
    {
      switch (type)
      {
        case DigitalProductType.UCS:
        case DigitalProductType.AENP:
          throw new ArgumentOutOfRangeException(nameof(type), $"Storage of {type} catalogues is not handled here.");
      }

    }

    /// <summary>
    /// Returns null when no file exists for the type. Unlike CheckCatalogueType, this accepts AENP.
    /// </summary>
    public UkhoCatalogue GetCatalogue(DigitalProductType type)
    {
      if (type == DigitalProductType.UCS)
      {
        throw new ArgumentOutOfRangeException(nameof(type), $"Storage of {type} catalogues is not handled here.");
      }

      if (!_catalogues.TryGetValue(type, out var current))
      {
        current = LoadCatalogueFromDisk(type);
      }

      return current;
    }

    /// <summary>
    /// This drops only the cached copy; the file stays, and the next GetCatalogue parses it again.
    /// </summary>
    public void RemoveCatalogue(DigitalProductType type)
    {
      _catalogues.Remove(type);
    }

    private UkhoCatalogue LoadCatalogueFromDisk(DigitalProductType type)
    {
      lock (_lock)
      {
        var path = GetCataloguePath(type);
        if (File.Exists(path))
        {
          using (var stream = File.OpenRead(path))
          {
            var cat = UkhoCatalogue.ReadStream(stream);
            // The catalogue is cached only after ReadStream succeeds; if parsing throws, the
            // exception propagates and the cache is left unchanged.
            _catalogues[type] = cat;
            return cat;
          }
        }
        else
        {
          return null;
        }
      }
    }

    private string GetCataloguePath(DigitalProductType type)
    {
      // The file name is the library's prefix for the type plus ".xml"; only the folder depends on
      // whether the type is AENP.
      var filename = UkhoCatalogue.GetFilePrefix(type) + ".xml";
      var catalogsPath = Path.Combine(_cataloguesPath, filename);
      if (type == DigitalProductType.AENP)
      {
        catalogsPath = Path.Combine(_aenpCataloguePath, filename);
      }
      return catalogsPath;
    }

    private void BackupFile(string path)
    {
      if (File.Exists(path))
      {
        // The true argument lets the move replace an existing .old file.
        File.Move(path, path + ".old", true);
      }
    }
  }
}
