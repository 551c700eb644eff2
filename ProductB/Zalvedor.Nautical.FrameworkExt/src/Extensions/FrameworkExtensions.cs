using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;

namespace Zalvedor.Nautical.FrameworkExt.Extensions
{
  /// <summary>
  /// Small helpers over streams, files, strings and HTTP used across the nautical libraries.
  /// </summary>
  public static class FrameworkExtensions
  {
    /// <summary>
    /// Moves a seekable stream back to its start and returns it. A stream that cannot seek is
    /// returned as it is, unless <paramref name="mustSeek"/> is set, when it throws.
    /// </summary>
    public static Stream FromBeginning(this Stream stream, bool mustSeek = false)
    {
      if (stream.CanSeek)
      {
        stream.Position = 0;
      }
      else if (mustSeek)
      {
        throw new NotSupportedException("The stream cannot be moved to its start");
      }
      return stream;
    }

    /// <summary>
    /// Sets the base address with a trailing '/', so relative request paths go below it rather
    /// than replacing its last segment.
    /// </summary>
    public static void SetBaseAddress(this HttpClient client, string url)
    {
      client.BaseAddress = new Uri(url.EndsWith("/") ? url : url + "/");
    }

    /// <summary>
    /// The file's MD5 as upper-case hex without dashes.
    /// </summary>
    public static string GetMD5Hash(this FileInfo file)
    {
      using (var md5 = MD5.Create())
      using (var fs = file.OpenRead())
      {
        return BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "");
      }
    }

    public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

    /// <summary>
    /// The MD5 the server gives for the body, from a "Digest: md5=&lt;base64&gt;" header or else
    /// Content-MD5, as upper-case hex without dashes; empty when it gives none.
    /// </summary>
    public static string ResponseMD5(this HttpResponseMessage response)
    {
      if (response.Headers.TryGetValues("Digest", out var digests))
      {
        var md5 = digests.FirstOrDefault(d => d.StartsWith("md5=", StringComparison.OrdinalIgnoreCase));
        if (md5 != null)
        {
          return BitConverter.ToString(Convert.FromBase64String(md5.Substring(4))).Replace("-", "");
        }
      }
      if (response.Content.Headers.ContentMD5 is byte[] contentMd5)
      {
        return BitConverter.ToString(contentMd5).Replace("-", "");
      }
      return string.Empty;
    }

    /// <summary>
    /// The items of <paramref name="source"/> that match no item of <paramref name="other"/>.
    /// </summary>
    public static IEnumerable<T> Except<T>(this IEnumerable<T> source, IEnumerable<T> other, Func<T, T, bool> equal)
    {
      var others = other.ToList();
      return source.Where(s => !others.Any(o => equal(s, o)));
    }
  }
}
