/*
 * Four signal-strength levels declared in rising order, with None equal to zero.
 */
namespace Velnotro.Core.Nmea;

public enum NmeaSignalStrength
{
  None, Weak, Fair, Strong
}
