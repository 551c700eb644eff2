/*
 * Contract for storing UKHO catalogues keyed by DigitalProductType, updated from a file path or a
 * stream, then read or removed.
 */
using System.IO;
using Zalvedor.Nautical.Ukho.Catalogue;

namespace Velnotro.Core.UkhoCatalogues;

public interface IUkhoCatalogueStore
{
  void UpdateCatalogue(DigitalProductType type, string cataloguePath);
  void UpdateCatalogue(DigitalProductType type, Stream catalogueStream);
  UkhoCatalogue GetCatalogue(DigitalProductType type);
  void RemoveCatalogue(DigitalProductType type);
}
