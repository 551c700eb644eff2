using System.Threading;
using System.Threading.Tasks;

namespace Zalvedor.Nautical.Ucsx.Client
{
    /// <summary>
    /// Sends one request to the chart service and hands back its response.
    /// </summary>
    public interface IUcsChannel
    {
        Task<IUcsResponse> ExecuteAsync(UcsRequest request, CancellationToken cancellationToken = default);
    }
}
