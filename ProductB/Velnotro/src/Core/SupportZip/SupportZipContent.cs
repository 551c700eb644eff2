/*
 * Bit flags that choose extra support-zip content and combine with bitwise OR.
 */
using System;

namespace Velnotro.Core.SupportZip;

[Flags]
public enum SupportZipContent
{
  /// <summary>
  /// Zero, so it stands for no extra content flags.
  /// </summary>
  Default = 0,
  Charts = 1 << 0,
  Aenp = 1 << 1,
  ChartsFull = 1 << 2,
  Weather = 1 << 3
}
