/*
 * Enumerates Stata file-format versions by their numeric codes, and the two byte orders.
 */
using DSContainer.Core.Storage;

namespace DSContainer.Core.Serialization
{
  using DSContainer.Core.Interfaces;

  public enum StataFileFormat
  {
    Version113 = 113,
    Version114 = 114,
    Version115 = 115,    
  }

  public enum ByteOrder
  {
    HILO = 0x01,
    LOHI = 0x02
  }
}
