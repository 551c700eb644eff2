/*
 * NMEA signal strength with description, tooltip text and recent messages for display.
 */
namespace Velnotro.Core.Nmea
{
    public interface INmeaHealth
    {
        NmeaSignalStrength SignalStrength { get; }
        string SignalDescription { get; }
        string SignalToolTip { get; }
        string RecentMessages { get;}
    }
}
