/*
 * NMEA message reporting device health: relayed count, invalid count, and whether connected.
 */
using Zalvedor.Nautical.Nmea;

namespace Velnotro.Core.Nmea
{
    public interface IHealthMessage : INmeaMessage
    {
        int NumberOfMessagesRelayed { get; }
        int NumberOfInvalidMessages { get; }
        bool DeviceConnected { get; }
    }
}
