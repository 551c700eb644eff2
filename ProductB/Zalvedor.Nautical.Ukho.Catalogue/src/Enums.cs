/*
 * Declares fixed value sets for catalogue entries: product type, sale status, currency, chart
 * status and intended usage.
 */
namespace Zalvedor.Nautical.Ukho.Catalogue
{
    public enum DigitalProductType { ENC, ElectronicPublications, ListOfLights, RadioSignals, TotalTide, AENP, UCS }
    /// <summary>
    /// Yes shares ForSale's value, so parsing "Yes" yields ForSale.
    /// </summary>
    public enum ForSaleStatus { ForSale, NotForSale, Yes = ForSale }
    public enum Currency { GBP, USD }
    public enum ChartStatus { Published, Base, Updated, Cancelled, Reissued }
    public enum IntendedUsage
    {
        Unknown,
        Overview,
        General,
        Coastal,
        Approach,
        Harbour,
        Berthing,
        /// <summary>
        /// AIO is set to 8, so no member has value 7.
        /// </summary>
        AIO = 8
    }
}
