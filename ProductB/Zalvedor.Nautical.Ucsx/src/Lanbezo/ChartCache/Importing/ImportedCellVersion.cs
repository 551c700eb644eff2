/*
 * Presents a cell version read from an XML manifest as an ICellVersion, taking the cell itself
 * from the given catalogue by the manifest's cell name.
 */
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.ExchangeSet;
using Zalvedor.Nautical.Ucsx.Extractor;
using Zalvedor.Nautical.Ucsx.Model;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lanbezo.ChartCache.Importing
{
    public class ImportedCellVersion : ICellVersion
    {
        XmlManifest _manx;
        ICell _cell;
        public ImportedCellVersion(Catalogue sourceCat, XmlManifest manx)
        {
            _manx = manx;
            _cell = sourceCat.GetCell(manx.CellName);
        }
        public ICell Cell => _cell;
        public CellVersionNumber VersionNumber => _manx.VersionNumber;
        public bool IsBase => _manx.IsBase;
        /// <summary>
        /// A missing withdrawal flag in the manifest counts as not withdrawn.
        /// </summary>
        public bool IsWithdrawal => _manx.IsWithdrawal ?? false;
        /// <summary>
        /// Built afresh on each read: one format named "default", whose size is the summed length
        /// of the manifest's files on disk, so those files must exist.
        /// </summary>
        public IReadOnlyList<CellFormat> Formats => new List<CellFormat>() {
                new CellFormat("default", _manx.Files.Select(s => new FileInfo(s)).Sum(fi => fi.Length))
        }.AsReadOnly();
        public System.DateTime? IssueDate => _manx.ISDT;
        public System.DateTime? ApplicationDate => _manx.UADT;
    }
}
