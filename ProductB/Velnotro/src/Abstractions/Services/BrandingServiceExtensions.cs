/*
 * Resolves resources named by a URI template whose {0} slot receives a brand name. The resource is
 * looked up first under the service's ShortName and then, if that fails, under the fallback name.
 * A template such as "/Images/{0}/logo.png" with ShortName "Acme" becomes "/Images/Acme/logo.png".
 */
using System.IO;
using Serilog;

namespace Velnotro.Abstractions.Services;

public static class BrandingServiceExtensions
{
    /// <summary>
    /// Passing a null fallback skips the second lookup. If neither lookup yields a stream,
    /// InvalidOperationException is thrown.
    /// </summary>
    public static Stream GetBrandedResourceStream(this IBrandingService branding, string packUriTemplate,
        string fallback = "WendisViewer")
    {
        var uri = GetBrandedResourceUri(packUriTemplate, branding.ShortName);
        var stream = TryGetBrandedResourceStream(uri);
        if (stream != null)
        {
            return stream;
        }

        if (fallback != null)
        {
            uri = GetBrandedResourceUri(packUriTemplate, fallback);
            stream = TryGetBrandedResourceStream(uri);

            if (stream != null)
            {
                return stream;
            }
        }

        throw new InvalidOperationException("No resource found for " + packUriTemplate);
    }

    public static Uri GetBrandedResourceUri(this IBrandingService branding, string packUriTemplate)
    {
        return GetBrandedResourceUri(packUriTemplate, branding.ShortName);
    }

    private static Uri GetBrandedResourceUri(string packUriTemplate, string brandName)
    {
        return new Uri(string.Format(packUriTemplate, brandName),
            UriKind.RelativeOrAbsolute);
    }

    /// <summary>
    /// Returns null both when the lookup finds nothing and when it throws. Exceptions are logged as
    /// warnings so the caller can move on to the fallback.
    /// </summary>
    private static Stream TryGetBrandedResourceStream(Uri uri)
    {
        try
        {
            return System.Windows.Application.GetResourceStream(uri)?.Stream;
        }
        catch (Exception e)
        {
            Log.Warning(e, $"Branded resource not found: {uri}");
        }

        return null;
    }
}
