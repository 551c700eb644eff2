/*
 * Contract for reaching a UCS service at Url, giving a shared UcsClient, new UcsClient instances,
 * authorized HttpClient instances and client tokens.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Zalvedor.Nautical.Ucsx;
using Zalvedor.Nautical.Ucsx.Security;

namespace Velnotro.Core.Services;

public interface IUcs
{
  UcsClient SharedClient { get; }

  string Url { get; }

  Task<HttpClient> CreateAuthorizedHttpClient();

  UcsClient CreateUcsClient();

  Task<ClientToken> GetToken();
}
