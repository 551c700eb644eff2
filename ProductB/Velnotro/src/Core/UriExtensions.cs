/*
 * Appends segments to a URI, leaving a single slash at every join.
 */
namespace Velnotro.Core;

public static class UriExtensions
{
    public static Uri Append(this Uri uri, params string[] paths)
    {
        return new Uri(paths.Aggregate(uri.AbsoluteUri, (current, path) => $"{current?.TrimEnd('/')}/{path?.TrimStart('/')}"));
    }

}
