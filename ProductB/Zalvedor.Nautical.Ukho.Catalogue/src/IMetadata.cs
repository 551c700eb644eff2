/*
 * Declares the read-write catalogue fields shared by metadata entries.
 */
namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public interface IMetadata
    {
        string CatalogueNumber { get; set; }
        string DatasetTitle { get; set; }
        GeographicLimit GeographicLimit { get; set; }
        string SAP_IPN { get; set; }
        Status Status { get; set; }
    }
}
