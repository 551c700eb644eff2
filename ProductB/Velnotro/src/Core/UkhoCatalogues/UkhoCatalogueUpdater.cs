/*
 * Fetches a newer UKHO catalogue from the UCS service and hands it to UkhoCatalogueService. The
 * request carries a token from UcsTokenProvider and the key of the catalogue already held, which
 * lets the server answer Not Modified. Otherwise the response body is read as a zip, extracted
 * into a new temporary folder, and the expected XML file inside it is passed to the catalogue
 * service, whose result is returned.
 */
using Zalvedor.Nautical.Ucsx.Security;
using Zalvedor.Nautical.FrameworkExt.Extensions;
using Zalvedor.Nautical.Ukho.Catalogue;
using System;
using Velnotro.Abstractions.Services;
using Velnotro.Core.Services;
using System.IO.Compression;
using System.Net.Http;

namespace Velnotro.Core.UkhoCatalogues
{
  public class UkhoCatalogueUpdater
  {
    private readonly UkhoCatalogueService _catalogueService;
    private readonly UcsTokenProvider _tokenProvider;
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly ISettingsService _settingsService;

    public UkhoCatalogueUpdater(ISettingsService settingsService, ILicensingService licensingService, IHttpClientFactory httpClientFactory, UkhoCatalogueService catalogueService)
    {
      _catalogueService = catalogueService;
      _httpClientFactory = httpClientFactory;
      _settingsService = settingsService;
      // The token provider is built from the same licensing, HTTP and settings services this class
      // receives.
      _tokenProvider = new UcsTokenProvider(licensingService, httpClientFactory, settingsService);
    }
    public async System.Threading.Tasks.Task<bool> UpdateCatalogue(DigitalProductType type)
    {
      var token = await _tokenProvider.GetToken();

      var client = _httpClientFactory.CreateClient();

      // A trailing slash is added when UcsUrl lacks one, so a path in it is kept before
      // "catalog/...".
      client.SetBaseAddress(_settingsService.UcsUrl);

      client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(token.Scheme, token.ToString());

      var currentCatalogue = _catalogueService.GetCatalogue(type);

      // With no stored catalogue the key stays empty, and the request becomes
      // "catalog/getukho/{type}/?ApiVersion=2.0".
      string currentKey = "";
      if (currentCatalogue != null)
      {
        currentKey = currentCatalogue.CatalogueKey;
      }

      var response = await client.GetAsync($"catalog/getukho/{type}/{currentKey}?ApiVersion=2.0");

      // Not Modified is checked before EnsureSuccessStatusCode, because 304 is not a 2xx code and
      // would throw there; in this case the method returns false without downloading anything.
      if (response.StatusCode == System.Net.HttpStatusCode.NotModified)
      {
        return false;
      }

      response.EnsureSuccessStatusCode();

      // A random folder name is used for each call, so repeated or concurrent downloads do not
      // extract into the same place.
      var tempDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());

      using (var stream = await response.Content.ReadAsStreamAsync())
      {
        using (var zip = new System.IO.Compression.ZipArchive(stream))
        {
          // The extraction folder is tempDir\type\currentKey; with an empty key Path.Combine skips
          // it and gives tempDir\type.
          var tempExtractPath = System.IO.Path.Combine(tempDir, type.ToString(), currentKey);

          zip.ExtractToDirectory(tempExtractPath);

          // The XML must be at the root of the zip and be named with the same prefix that the
          // catalogue store uses for its files.
          var xmlPath = System.IO.Path.Combine(tempExtractPath, UkhoCatalogue.GetFilePrefix(type) + ".xml");
          if (System.IO.File.Exists(xmlPath))
          {
            return _catalogueService.UpdateCatalogue(type, xmlPath);
          }
          else
          {
            throw new Exception("Downloaded catalogue zip but it did not contain expected catalog xml");
          }
        }
      }
    }

  }
}
