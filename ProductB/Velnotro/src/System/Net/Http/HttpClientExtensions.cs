/*
 * Creates the factory's client registered under the name "Retry".
 */
namespace System.Net.Http;

public static class HttpClientExtensions
{
    public static HttpClient CreateDefault(this IHttpClientFactory factory)
    {
        return factory.CreateClient("Retry");
    }
}
