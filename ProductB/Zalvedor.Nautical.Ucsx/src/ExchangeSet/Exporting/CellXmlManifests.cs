using System.Collections.Generic;
using System.Linq;
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Exporting
{
    /// <summary>
    /// The manifests of one cell going into an exchange set, kept in version order, with the
    /// catalogue's cell (null when the catalogue does not list it).
    /// </summary>
    internal class CellXmlManifests
    {
        private readonly List<XmlManifest> _manxes = new List<XmlManifest>();

        public CellXmlManifests(string cellName, Catalogue catalogue)
        {
            CellName = cellName;
            CatCell = catalogue?.GetCell(cellName);
        }

        public string CellName { get; private set; }

        public ICell CatCell { get; private set; }

        public IEnumerable<XmlManifest> ManxesInCell => _manxes;

        /// <summary>
        /// A manifest of another cell, or of a version already held, is refused.
        /// </summary>
        public bool AddManx(XmlManifest manx)
        {
            if (manx.CellName != CellName || _manxes.Any(m => m.VersionNumber == manx.VersionNumber))
            {
                return false;
            }
            _manxes.Add(manx);
            _manxes.Sort((a, b) => a.VersionNumber.CompareTo(b.VersionNumber));
            return true;
        }

        /// <summary>
        /// Complete when the latest edition held starts with its base and runs through consecutive
        /// updates up to the catalogue's latest version of that edition.
        /// </summary>
        public bool CellComplete
        {
            get
            {
                if (!_manxes.Any())
                {
                    return false;
                }
                var latestEdition = _manxes.Max(m => m.EDTN);
                var edition = _manxes.Where(m => m.EDTN == latestEdition).ToList();
                if (!edition.First().IsBase)
                {
                    return false;
                }
                for (int i = 1; i < edition.Count; i++)
                {
                    if (edition[i].UPDN != edition[i - 1].UPDN + 1)
                    {
                        return false;
                    }
                }
                var latestInCatalogue = CatCell?.Versions.LastOrDefault();
                return latestInCatalogue == null || latestInCatalogue.VersionNumber <= edition.Last().VersionNumber;
            }
        }
    }
}
