/*
 * Holds one progress snapshot with a position, a count of bytes read, and an expected total.
 */
using System.Globalization;

namespace Zalvedor.Nautical.FrameworkExt.Download
{
  public class DownloadProgress
  {
    public long BytesRead { get; private set; }
    public long TotalBytesRead { get; private set; }
    public long TotalBytes { get; private set; }
    internal DownloadProgress(long bytesRead, long totalBytesRead, long totalBytes)
    {
      TotalBytes = totalBytes;
      TotalBytesRead = totalBytesRead;
      BytesRead = bytesRead;
    }

    /// <summary>
    /// Shows only TotalBytesRead and TotalBytes, in KB with two decimals. For example, 1536 of
    /// 10240 bytes gives "1.50 KB / 10.00 KB".
    /// </summary>
    public override string ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "{0:N2} KB / {1:N2} KB", TotalBytesRead / 1024.0, TotalBytes / 1024.0);
    }
  }
}
