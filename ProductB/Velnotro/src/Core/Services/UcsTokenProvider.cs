/*
 * Obtains access tokens for the UCS service from the web service, building the request from the
 * configured service URL, the licensing activation text and the licence keys. The provider keeps
 * the last token and the time it was fetched, and it returns that token without a request until
 * ten minutes have passed.
 */
using Velnotro.Abstractions.Services;
using Zalvedor.Nautical.Ucsx.Security;

namespace Velnotro.Core.Services;

public class UcsTokenProvider : TokenProvider
{
    ILicensingService _licensingService;
    IHttpClientFactory _httpClientFactory;
    ISettingsService _settings;

    DateTimeOffset _tokenTime;
    ClientToken? _cachedToken;

    public UcsTokenProvider(ILicensingService licensingService,
                            IHttpClientFactory httpClientFactory,
                            ISettingsService settings)
    {
        _licensingService = licensingService;
        _httpClientFactory = httpClientFactory;
        _settings = settings;
    }

    public override async Task<ClientToken?> GetToken()
    {
        // Reuse the cached token for up to 10 minutes
        if (_cachedToken != null &&
            _tokenTime.AddMinutes(10) > DateTimeOffset.UtcNow)
        {
            return _cachedToken;
        }

        // Calculate request url
        var client = _httpClientFactory.CreateClient("Retry");
        // The base address comes from settings on each refresh, so a changed WebService2 value
        // applies at the next expiry.
        var baseAddress = _settings.VelnotroServiceUrl;
        var requestUrl = $"{baseAddress}/api/v1/GetUCSToken/{_licensingService.ActivationKeyRequestText()}/{_licensingService.Licence.Keys}";

        using var response = await client.GetAsync(requestUrl);
        // A non-success status throws here, so the cache and the stored time are left unchanged
        // and the next call tries again.
        response.EnsureSuccessStatusCode();
        var result = new ClientToken(await response.Content.ReadAsStringAsync());

        _cachedToken = result;
        // The age is measured from receipt: a token fetched at time t is returned for calls made
        // before t plus ten minutes.
        _tokenTime = DateTimeOffset.UtcNow;

        return result;
    }
}
