using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
    /// <summary>
    /// Tells whether the user holds a licence (permit) for a cell.
    /// </summary>
    public interface ILicenceProvider
    {
        bool IsLicensed(ICell cell);
    }
}
