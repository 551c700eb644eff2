using System.Collections.Generic;
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Importing
{
    /// <summary>
    /// The chart holding an exchange set is imported into; it receives each catalogue cell with
    /// its manifests in version order and logs what it takes to the record.
    /// </summary>
    public interface IImporter
    {
        void Import(ICell cell, List<XmlManifest> manxes, Catalogue catalogue, ImportRecord record);
    }
}
