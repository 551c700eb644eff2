namespace Zalvedor.Nautical.Ucsx.CellCatalogue
{
    /// <summary>
    /// A catalogue whose units of sale can be priced.
    /// </summary>
    public interface ICatalogue
    {
        CataloguePricing.Pricing Pricing { get; }
    }
}
