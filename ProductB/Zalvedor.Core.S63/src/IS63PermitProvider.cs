/*
 * Answers whether a permit exists for a cell name and returns it.
 */
namespace Zalvedor.Core.S63
{
    public interface IS63PermitProvider
    {
        bool HasPermitFor(string cellName);
        CellPermit PermitFor(string cellName);
    }
}
