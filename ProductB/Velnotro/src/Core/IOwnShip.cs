/*
 * Read-only view of the own ship's navigation state for bound consumers. It covers GPS and
 * position reception flags, the position source, the fix with its time and HDOP, and speed, course
 * and heading. It also holds satellite count, signal strength, receiver offsets, hull length and
 * beam, and a dead-reckoned position, and it reports changes through INotifyPropertyChanged.
 */
using System;
using Velnotro.Abstractions.Services;
using Velnotro.Core.Nmea;
using Zalvedor.Core.Geo;

namespace Velnotro.Core
{
    /// <summary>
    /// Represents the own-ship.
    /// </summary>
    public interface IOwnShip : System.ComponentModel.INotifyPropertyChanged, INavigable
    {
        bool ReceivingGPS { get; }

        bool ReceivingPositions { get; }

        string PositionSource { get; }

        SPoint? Position { get; }
        double? Hdop { get; }

        DateTimeOffset? FixTime { get; }
        Speed? Speed { get; }

        Bearing? Course { get; }

        Bearing? Heading { get; }

        int? NumberOfSatellitesUsed { get; }

        NmeaSignalStrength SignalStrength { get;}

        int ReceiverLengthOffset { get; }

        int ReceiverWidthOffset { get; }

        double LengthInMeters { get; }

        double BeamInMeters { get; }

        SPoint? DRPosition { get; }
    }
}
