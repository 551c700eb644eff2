/*
 * Wraps a byte count, printed via Formatting.DescribeDownloadSize and implicitly convertible from
 * long.
 */
namespace Velnotro.Core;

public readonly record struct FileSize(long Bytes)
{
  public override string ToString() =>
    Formatting.DescribeDownloadSize(Bytes);

  public static implicit operator FileSize(long bytes) =>
    new FileSize(bytes);
}
