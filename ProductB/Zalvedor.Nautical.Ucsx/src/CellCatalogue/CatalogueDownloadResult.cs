/*
 * Reports download success and saved path; Failure is one shared instance with Success false.
 */
namespace Zalvedor.Nautical.Ucsx.CellCatalogue
{
    public class CatalogueDownloadResult
    {
        public bool Success { get; set; }
        public string DownloadPath { get; set; }

        public static readonly CatalogueDownloadResult Failure = new CatalogueDownloadResult();
    } 
}
