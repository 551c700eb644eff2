/*
 * Writes an exchange set catalogue file. Make starts a fresh builder, adds a header record, then
 * adds records for every cell in one of two folder layouts and writes the builder to disk. Both
 * layout methods share one record routine, and both use the same rule to decide whether an update
 * is withdrawn. The volume label chosen in Make goes on every record. Records are added in a fixed
 * order: the header, then each cell in list order with its updates and auxiliary files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.Model;
using Zalvedor.Nautical.FrameworkExt.Extensions;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Exporting
{
    /// <summary>
    /// Keeps no fields. Each Make call builds into its own builder, so calls never share records.
    /// </summary>
    internal class Catalog031
    {
        /// <summary>
        /// Writes one catalogue: a record for the catalogue itself first, then the cell records in
        /// the chosen layout.
        /// </summary>
        public void Make(string filePath, List<CellXmlManifests> allCells, Catalogue cat, ExchangeSetFormatOptions formatOptions)
        {
            var cat31 = new Catalog031Builder();
            // A fixed volume label, passed down so that every record in the file carries the same
            // VOLM.
            var volm = "V01X01";

            // The header record is added before any cell record, so it leads the builder's record
            // list.
            cat31.AddRecord(new Catalog031Record { FILE = "CATALOG.031", VOLM = volm, IMPL = "ASC", COMT = "Exchange Set Catalog file..." });

            // Only two layouts exist. Any other value throws before File.Create runs, so an
            // existing file at filePath is left unchanged.
            switch (formatOptions)
            {
                case ExchangeSetFormatOptions.AllUpdatesForCellTogether:
                    AddRecordsAllUpdatesTogether(allCells, cat, cat31, volm);
                    break;
                case ExchangeSetFormatOptions.EveryUpdateHasSeparateFolder:
                    AddRecordsUpdatesSeparate(allCells, cat, cat31, volm);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("formatOptions", formatOptions, "Unknown option " + formatOptions.ToString());
            }

            // Create truncates any existing file, so no old tail bytes remain after the new
            // content.
            using (var file = System.IO.File.Create(filePath))
            {
                // Write runs only once every record has been added, so the file is written in a
                // single pass.
                cat31.Write(file);
            }
        }

        private void AddRecordsAllUpdatesTogether(List<CellXmlManifests> allCells, Catalogue cat, Catalog031Builder cat031, string volm)
        {
            foreach (var acell in allCells)
            {
                // The value looked up here is not used later in this method.
                var cell = cat.GetCell(acell.CellName);
                // Cells with no manifests get no records at all.
                var firstupdn = acell.ManxesInCell.FirstOrDefault();
                if (firstupdn != null)
                {
                    // Country code and edition are taken from the first manifest and used for
                    // every update of the cell, e.g. "GB/GB123/4".
                    var directoryPath = System.IO.Path.Combine(firstupdn.CountryCode, acell.CellName, firstupdn.EDTN.ToString());

                    //add update files
                    foreach (var curupdn in acell.ManxesInCell)
                    {
                        //is withdrawn ?

                        bool withdrawal = false;
                        // An explicit withdrawal flag on the manifest wins; otherwise the matching
                        // catalogue version decides, and with neither the update counts as not
                        // withdrawn.
                        if (curupdn.IsWithdrawal != null)
                        {
                            withdrawal = curupdn.IsWithdrawal.Value;
                        }
                        else if (acell.CatCell != null)
                        {
                            // Matching is on VersionNumber equality. If several catalogue versions
                            // match, the first one decides.
                            var catver = acell.CatCell.Versions.FirstOrDefault(cv => cv.VersionNumber == curupdn.VersionNumber);
                            if (catver != null)
                                withdrawal = catver.IsWithdrawal;
                        }
                        //add update
                        AddCellRecord(cat031, volm, directoryPath, curupdn, withdrawal);
                    }

                    //add aux files once
                    var allAuxes = acell.ManxesInCell.SelectMany(c => c.Auxes).DistinctBy(a => a.CRC + "~" + a.FileName);
                    foreach (var f in allAuxes)
                    {
                        // Auxiliary records carry only a path, volume, IMPL and CRC: no comment
                        // and no bounds.
                        var filerec = new Catalog031Record
                        {
                            FILE = System.IO.Path.Combine(directoryPath, f.FileName),
                            VOLM = volm,
                            IMPL = f.IMPL,
                            CRCS = f.CRC
                        };
                        cat031.AddRecord(filerec);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one record for an update's cell file, named cell name plus extension inside
        /// directoryPath. The bounding coordinates, IMPL and CRC come straight from the manifest.
        /// </summary>
        private void AddCellRecord(Catalog031Builder cat031, string volm, string directoryPath, XmlManifest updn, bool withdrawal)
        {
            // A withdrawn update is marked by writing edition 0 in COMT while keeping its real
            // update number. For example, withdrawn update 3 of edition 4 gives
            // "VERSION=1.0,EDTN=0,UPDN=3,...", but its folder still uses edition 4.
            var filerec = new Catalog031Record
            {
                FILE = System.IO.Path.Combine(directoryPath, updn.CellName + updn.CellFileExtension),
                LFIL = "",
                VOLM = volm,
                IMPL = updn.IMPL,
                CRCS = updn.CRC,
                COMT = BuildCOMTField(withdrawal ? 0 : updn.EDTN, updn.UPDN, XmlManifest.FormatDateToyyyyMMdd(updn.UADT), XmlManifest.FormatDateToyyyyMMdd(updn.ISDT)),
                SLAT = updn.SLAT,
                WLON = updn.WLON,
                NLAT = updn.NLAT,
                ELON = updn.ELON
            };
            cat031.AddRecord(filerec);
        }

        private void AddRecordsUpdatesSeparate(List<CellXmlManifests> allCells, Catalogue cat, Catalog031Builder cat031, string volm)
        {
            foreach (var acell in allCells)
            {
                // As in the other layout, this lookup result is not used afterwards.
                var cell = cat.GetCell(acell.CellName);
                var firstupdn = acell.ManxesInCell.FirstOrDefault();
                if (firstupdn != null)
                {
                    foreach (var curupdn in acell.ManxesInCell)
                    {
                        // Each update gets its own folder under the edition, named by its update
                        // number, e.g. "GB/GB123/4/2".
                        var directoryPath = System.IO.Path.Combine(firstupdn.CountryCode, acell.CellName, firstupdn.EDTN.ToString(), curupdn.VersionNumber.UpdateNo.ToString());

                        //is withdrawn ?

                        bool withdrawal = false;
                        // Uses the same precedence as the all-together layout: the manifest's own
                        // flag first, then the matching catalogue version, otherwise not
                        // withdrawn.
                        if (curupdn.IsWithdrawal != null)
                        {
                            withdrawal = curupdn.IsWithdrawal.Value;
                        }
                        else if (acell.CatCell != null)
                        {
                            var catver = acell.CatCell.Versions.FirstOrDefault(cv => cv.VersionNumber == curupdn.VersionNumber);
                            if (catver != null)
                                withdrawal = catver.IsWithdrawal;
                        }

                        //add update
                        AddCellRecord(cat031, volm, directoryPath, curupdn, withdrawal);
                        //add aux files
                        foreach (var f in curupdn.Auxes)
                        {
                            var filerec = new Catalog031Record
                            {
                                FILE = System.IO.Path.Combine(directoryPath, f.FileName),
                                VOLM = volm,
                                IMPL = f.IMPL,
                                CRCS = f.CRC
                            };
                            cat031.AddRecord(filerec);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds e.g. "VERSION=1.0,EDTN=4,UPDN=2,UADT=20240101,ISDT=20240105;". UADT is left out
        /// when empty, while ISDT is always written even if empty.
        /// </summary>
        private string BuildCOMTField(int EDTN, int UPDN, string UADT, string ISDT)
        {
            // Fields are appended in a fixed order, and the string ends with a semicolon.
            var sb = new StringBuilder();
            sb.Append("VERSION=1.0");
            sb.Append(",EDTN=" + EDTN.ToString());
            sb.Append(",UPDN=" + UPDN.ToString());
            if (!string.IsNullOrEmpty(UADT))
                sb.Append(",UADT=" + UADT);
            sb.Append(",ISDT=" + ISDT);
            sb.Append(";");
            return sb.ToString();
        }
    }
}
