namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
    /// <summary>
    /// Cell versions held somewhere (a chart store, an exchange set).
    /// </summary>
    public interface IHolding
    {
        HoldingInfo GetHoldingInfo(string cellName);
    }
}
