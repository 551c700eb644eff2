/*
 * Maintains own-ship navigation state from two inputs: parsed NMEA sentences passed to
 * Handle(NmeaMessage), and AIS own-vessel reports that arrive through the messenger. Both inputs
 * only write into per-quantity sensors. A background loop started by the constructor polls the
 * sensors five times a second. It copies fresh values into the inherited OwnShip properties,
 * clears stale ones and derives a signal strength from position and HDOP. NMEA options arrive as
 * settings-change messages and vessel options through Configure, and disabling NMEA clears the
 * displayed values.
 */
using System;
using System.Threading.Tasks;
using Zalvedor.Core.Geo;
using Zalvedor.Nautical.Nmea;
using CommunityToolkit.Mvvm.Messaging;
using Velnotro.Settings;

namespace Velnotro.Core.Nmea;

/// <summary>
/// Data from NMEA sentences - timestamps UTC
/// </summary>
public class NmeaOwnShip : OwnShip, IRecipient<SettingsChangedEvent<NmeaOptions>>, IRecipient<NmeaOwnShip.OwnShipPositionReport>, IConfigurable<VesselOptions>
{
    public record class OwnShipPositionReport(IAisVesselReport Message);

    NmeaOptions _nmeaOptions;
    VesselOptions _vesselOptions;
    readonly IMessenger _mess;
    /// <summary>
    /// Each sensor holds the latest reading with its source and time; the handlers only update them
    /// and the Watcher loop reads them into the public properties.
    /// </summary>
    Sensor<GeoPoint> _posSensor = new Sensor<GeoPoint>();
    Sensor<Bearing> _hdgSensor = new Sensor<Bearing>();
    Sensor<Speed> _spdSensor = new Sensor<Speed>();
    Sensor<Bearing> _cogSensor = new Sensor<Bearing>();
    Sensor<ISatelliteMessage> _satSensor = new Sensor<ISatelliteMessage>();
    Sensor<IHdopMessage> _hdopSensor = new Sensor<IHdopMessage>();

    public NmeaOwnShip(IMessenger mess, ISettings<NmeaOptions> opts, ISettings<VesselOptions> vesselOptions)
    {
        _mess = mess;
        // RegisterAll subscribes this instance for both IRecipient message types it implements.
        _mess.RegisterAll(this);
        _nmeaOptions = opts.Value;

        // subscribe to our own watched settings
        vesselOptions.Subscribe(this, true);
        _vesselOptions = vesselOptions.Value;
        LengthInMeters = vesselOptions.Value.LengthInMeters;
        BeamInMeters = vesselOptions.Value.BeamInMeters;

        // Starts the polling loop, which has no exit condition.
        Task.Run(Watcher);
    }

    public void Receive(SettingsChangedEvent<NmeaOptions> message)
    {
        // Values are cleared only when the new options disable NMEA, but the new options are
        // stored in every case, so later AIS reports and offset changes read the updated flags.
        if (!message.NewValue.NmeaEnabled)
        {
            Position = null;
            Hdop = null;
            Heading = null;
            Course = null;
            Speed = null;
        }
        _nmeaOptions = message.NewValue;
    }

    void IRecipient<OwnShipPositionReport>.Receive(OwnShipPositionReport report)
    {
        Handle(report.Message);
    }

    /// <summary>
    /// AIS reports feed the sensors with the fixed source "AIVDO" and a timeout chosen from the
    /// vessel's class, status and speed, so transponders that report less often keep their values
    /// longer.
    /// </summary>
    public void Handle(IAisVesselReport message)
    {
        // these messages are only used when our position is being sent over ASI...
        if (!_nmeaOptions.UseAisForOwnShipPosition)
        {
            return;
        }

        // include a 10 second leway for ais messages, if it says they're off for a while we just remove their data
        var timeout = TimeSpan.FromSeconds(20 + _nmeaOptions.TimeOutExtensionInSeconds);

        // for class A if they are anchored, moored or aground then give them 3 minutes
        if (message.Class == 'A')
        {
            // With TimeOutExtensionInSeconds at 10, a class A vessel underway gets 30 seconds;
            // anchored, moored or aground below 2 knots it gets 180 regardless of the extension.
            // Class B ignores the extension: 30 seconds when moving, 180 below 2 knots.
            if (message.Status == AisNavigationStatus.AtAnchor ||
                message.Status == AisNavigationStatus.Moored ||
                message.Status == AisNavigationStatus.Aground)
            {
                if (message.SpeedOverGround.GetValueOrDefault().Absolute() < Zalvedor.Core.Geo.Speed.FromKnots(2))
                {
                    // transponder documentation says the max report repeat rate is 3 mins
                    timeout = TimeSpan.FromSeconds(180);
                }
            }
        }

        // if class b they say 30s or up to 3m if moored
        if (message.Class == 'B')
        {
            if (message.SpeedOverGround.GetValueOrDefault().Absolute() < Zalvedor.Core.Geo.Speed.FromKnots(2))
            {
                // transponder documentation says the max report repeat rate is 3 mins
                timeout = TimeSpan.FromSeconds(180);
            }
            else
            {
                timeout = TimeSpan.FromSeconds(30);
            }
        }

        // update sensors (used below)
        if (message.Position is not null)
        {
            // Each field is applied only when present, so a report without a heading leaves the
            // heading sensor's earlier reading in place.
            _posSensor.Update(message.Position.Value.ToGeoPoint(), "AIVDO", timeout);
        }
        if (message.Heading is not null)
        {
            _hdgSensor.Update(message.Heading.Value, "AIVDO", timeout);

        }
        if (message.SpeedOverGround is not null)
        {
            _spdSensor.Update(message.SpeedOverGround.Value, "AIVDO", timeout);

        }
        if (message.CourseOverGround is not null)
        {
            _cogSensor.Update(message.CourseOverGround.Value, "AIVDO", timeout);

        }
    }

    /// <summary>
    /// Each pass starts from the current SignalStrength. A fresh position sets Strong and a stale
    /// one sets None, while neither leaves it unchanged. A fresh HDOP then overrides that result
    /// before the single write.
    /// </summary>
    async Task Watcher()
    {
        while (true)
        {
            // wait 1/5th of a second
            await Task.Delay((TimeSpan.FromSeconds(1)) / 5);

            // monitor sensors to work out what our signal strenth should be
            // none strong fair
            var ss = SignalStrength;
            if (_posSensor.TryGetFreshValue(out var pos))
            {
                FixTime = _posSensor.LastUpdated.GetValueOrDefault().ToLocalTime();
                Position = pos.ToSPoint();
                ReceivingPositions = true;
                // Source identifiers beginning with G count as GPS; the AIS path uses "AIVDO",
                // which selects the AIS offsets below.
                ReceivingGPS = _posSensor.Source.StartsWith("G");

                // set offsets based on the source
                if (PositionSource != _posSensor.Source)
                {
                    // Offsets are reapplied only when the source changes, so the offsets read here
                    // are those current at the last source switch.
                    PositionSource = _posSensor.Source;
                    if (ReceivingGPS)
                    {
                        ReceiverLengthOffset = _vesselOptions.GpsLengthOffset;
                        ReceiverWidthOffset = _vesselOptions.GpsWidthOffset;
                    }
                    else
                    {
                        ReceiverLengthOffset = _nmeaOptions.AisLengthOffset;
                        ReceiverWidthOffset = _nmeaOptions.AisWidthOffset;
                    }
                }
                ss = NmeaSignalStrength.Strong;
            }
            else if (_posSensor.IsStale())
            {
                ReceivingPositions = false;
                ss = NmeaSignalStrength.None;
            }

            // hdop
            if (_hdopSensor.TryGetFreshValue(out var hdop))
            {
                // A value above 0 up to 5 is Strong, above 5 up to 10 is Fair, and anything else,
                // including 0, is None. An HDOP of 7 therefore shows Fair even while positions are
                // fresh.
                Hdop = hdop.HDOP;

                // update signal strength
                if (Hdop > 0 && Hdop <= 5)
                {
                    ss = NmeaSignalStrength.Strong;
                }
                else if (Hdop > 5 && Hdop <= 10)
                {
                    ss = NmeaSignalStrength.Fair;
                }
                else
                {
                    ss = NmeaSignalStrength.None;
                }
            }
            else if (_hdopSensor.IsStale())
            {
                // A stale reading clears its property, while a reading that is neither fresh nor
                // stale leaves the last shown value.
                Hdop = null;
            }
            SignalStrength = ss;

            // heading, speed, course
            if (_hdgSensor.TryGetFreshValue(out var hdg))
            {
                Heading = hdg;
            }
            else if (_hdgSensor.IsStale())
            {
                Heading = null;
            }
            if (_spdSensor.TryGetFreshValue(out var spd))
            {
                Speed = spd;
            }
            else if (_spdSensor.IsStale())
            {
                Speed = null;
            }
            if (_cogSensor.TryGetFreshValue(out var cog))
            {
                Course = cog;
            }
            else if (_cogSensor.IsStale())
            {
                Course = null;
            }

            // satellites, do last because it's big and could take time depending on the NMEA sentence
            if (_satSensor.TryGetFreshValue(out var sat))
            {
                NumberOfSatellitesUsed = sat.NumberOfSatellitesUsed;
            }
            else if (_satSensor.IsStale())
            {
                NumberOfSatellitesUsed = null;
            }
        }
    }

    /// <summary>
    /// A single message can implement several of these interfaces and so update several sensors in
    /// one call.
    /// </summary>
    public void Handle(NmeaMessage msg)
    {
        lock (this)
        {

            if (msg is IPositionMessage pos)
            {
                // update these sensors
                _posSensor.Update(GeoPoint.FromGeodetic(pos.Latitude, pos.Longitude), pos.Identifier);
            }
            if (msg is IHeadingMessage hdgMessage)
            {
                // update these sensors
                if (hdgMessage.HeadingAngleFromTrueNorth.HasValue)
                {
                    // When the angle is absent the sensor is not touched, so its previous reading
                    // ages out.
                    _hdgSensor.Update((Bearing)hdgMessage.HeadingAngleFromTrueNorth.Value);
                }
            }
            if (msg is ISpeedMessage spdMessage)
            {
                // update these sensors
                _spdSensor.Update(spdMessage.SpeedOverGround);
            }
            if (msg is ICourseMessage cogMessage)
            {
                // update these sensors
                if (cogMessage.CourseAngleFromTrueNorth.HasValue)
                {
                    _cogSensor.Update((Bearing)cogMessage.CourseAngleFromTrueNorth.Value);
                }
            }
            if (msg is ISatelliteMessage sat)
            {
                _satSensor.Update(sat);
            }
            if (msg is IHdopMessage hdop)
            {
                _hdopSensor.Update(hdop);
            }
        }
    }

    /// <summary>
    /// Length and beam update immediately, but the GPS offsets held here are applied only when the
    /// position source next changes.
    /// </summary>
    public void Configure(VesselOptions newOptions)
    {
        LengthInMeters = newOptions.LengthInMeters;
        BeamInMeters = newOptions.BeamInMeters;
        _vesselOptions = newOptions;
    }
}
