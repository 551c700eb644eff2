using Zalvedor.Nautical.FrameworkExt.Extensions;
using Zalvedor.Nautical.Ucsx;
using Zalvedor.Nautical.Ucsx.Security;
using System.Net.Http.Headers;

namespace Velnotro.Core.Services;

public interface IUcs
{
    /// <summary>
    /// Get an HttpClient with default authorization headers.
    /// You are responsible for disposing this client at the end of its life.
    /// </summary>
    /// <returns></returns>
    Task<HttpClient> CreateAuthorizedHttpClient();

    /// <summary>
    /// Get a default Ucs client. Safe to use simultaneously.
    /// </summary>
    UcsClient SharedClient { get; }

    /// <summary>
    /// Create a UcsClient.
    /// You are responsible for disposing of this client at the end of its life.
    /// </summary>
    /// <returns></returns>
    UcsClient CreateUcsClient();

    /// <summary>
    /// Waits for token acquisition to complete
    /// </summary>
    /// <returns></returns>
    Task<ClientToken?> GetToken();

    /// <summary>
    /// Get Url.
    /// </summary>
    string Url { get; }

    /// <summary>
    /// Get TokenProvider.
    /// </summary>
    TokenProvider TokenProvider { get; }
}

public class Ucs : IUcs
{
    public Ucs(Abstractions.Services.ISettingsService settingsService, TokenProvider tokenProvider, IHttpClientFactory httpClientFactory)
    {
        Url = settingsService.UcsUrl;
        TokenProvider = tokenProvider;
        HttpClientFactory = httpClientFactory;
        // The shared client is created in the constructor. Url, TokenProvider and
        // HttpClientFactory must therefore be assigned before this line.
        SharedClient = CreateUcsClient();
    }

    private IHttpClientFactory HttpClientFactory { get; set; }
    public UcsClient SharedClient { get; }

    public async Task<HttpClient> CreateAuthorizedHttpClient()
    {
        var token = await GetToken();
        // This is a fresh client on each call, and the caller disposes it, as the interface
        // states.
        var client = HttpClientFactory.CreateDefault();
        client.SetBaseAddress(Url);
        // A null token from the provider would throw here.
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("UCS-token", token!.ToString());
        return client;
    }

    public UcsClient CreateUcsClient()
    {
        return new UcsClient(Url, HttpClientFactory, TokenProvider);
    }

    public async Task<ClientToken?> GetToken()
    {
        return await TokenProvider?.GetToken();
    }

    public string Url { get; }
    public TokenProvider TokenProvider { get; }
}
