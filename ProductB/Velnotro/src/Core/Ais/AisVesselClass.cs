/*
 * Keeps the live state of one AIS vessel as observable properties that raise change notifications.
 * Incoming reports are staged in _nextPos and _nextStat, and TryUpdate applies them. Each Update
 * copies report fields, converts units, and marks the vessel as seen. MaybeMarkAsLost compares
 * LastSeen with a timeout chosen by class and motion. Sleeping is derived from Status and Sog, so
 * both of them notify it.
 */
using System;
using System.Net.Http;
using Zalvedor.Core.Geo;
using Zalvedor.Nautical.Nmea;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Velnotro.Core.Ais
{
    /// <summary>
    /// Represents an AIS vessel.
    /// </summary>
    public partial class AisVessel : AisTarget
    {
        /// <summary>
        /// The next position report to be applied when tryUpdate is called.
        /// </summary>
        internal IAisVesselReport _nextPos;

        /// <summary>
        /// The next vessel info to be applied when tryUpdate is called.
        /// </summary>
        internal IAisVesselInfo _nextStat;

        // Information reported in vessel info

        [ObservableProperty] private Distance? _beam;
        [ObservableProperty] private Distance? _length;
        [ObservableProperty] private Distance? _stbdOffset;
        [ObservableProperty] private Distance? _fwdOffset;
        [ObservableProperty] private uint? _imo;
        [ObservableProperty] private string _callsign;
        [ObservableProperty] private Distance? _draught;
        [ObservableProperty] private string _destination;
        [ObservableProperty] private AisClass _class;
        [ObservableProperty] private AisVesselType _type;

        // Information reported in position report

        [ObservableProperty, NotifyPropertyChangedFor(nameof(Sleeping))]
        private Speed? _sog;

        [ObservableProperty] private Bearing? _cog;
        [ObservableProperty] private Bearing? _hdg;

        [ObservableProperty, NotifyPropertyChangedFor(nameof(Sleeping))]
        private AisNavigationStatus _status = AisNavigationStatus.Unknown;

        /// <summary>
        /// Not nullable, so a missing rate of turn is stored as Angle.Zero.
        /// </summary>
        [ObservableProperty] private Angle _rateOfTurn;

        /// <summary>
        /// Follows Cog through OnCogChanged.
        /// </summary>
        [ObservableProperty] private Bearing? _DRCourse;

        internal bool TryUpdate()
        {
            var rc = false;

            // The slot is read into a local and cleared before the update. A report stored into
            // _nextPos after this read is kept for the next call.
            var posReport = _nextPos;
            if (posReport != null)
            {
                rc = true;
                _nextPos = null;
                Update(posReport);
            }
            var vesselInfo = _nextStat;
            if (vesselInfo != null)
            {
                rc = true;
                _nextStat = null;
                Update(vesselInfo);
            }
            // True when at least one staged report was applied.
            return rc;
        }
        public void Update(IAisVesselReport apr)
        {
            Position = ((IAisPosition)apr).Position;
            Cog = apr.CourseOverGround;
            Sog = apr.SpeedOverGround;
            Hdg = apr.Heading;
            Status = apr.Status;
            RateOfTurn = apr.RateOfTurn ?? Angle.Zero;
            // Any class character other than 'A' gives AisClass.B.
            Class = apr.Class == 'A' ? AisClass.A : AisClass.B;
            FixTime = DateTimeOffset.UtcNow;
            MarkAsSeen();
        }
        public void Update(IAisVesselInfo stat)
        {
            // A null or empty name keeps the name already known.
            Name = string.IsNullOrEmpty(stat.VesselName) ? Name : stat.VesselName;

            // Example: ToPort 4 and ToStarboard 6 give a beam of 10 m and a starboard offset of
            // 10/2 - 4 = 1 m.
            var beam = (stat.ToPort + stat.ToStarboard) * Distance.Metre;   // Beam = port + stbrd
            var stbdOffset = beam / 2 - stat.ToPort * Distance.Metre;   // Stbd offset = (half the breadth) - port.
            Beam = beam;
            StbdOffset = stbdOffset;

            // Example: ToBow 30 and ToStern 10 give a length of 40 m and a forward offset of 40/2
            // - 10 = 10 m.
            var length = (stat.ToBow + stat.ToStern) * Distance.Metre; ;    // Length = bow + stern
            var fwdOffset = length / 2 - stat.ToStern * Distance.Metre;    // Fwd offset = (half length) - stern
            Length = length;
            FwdOffset = fwdOffset;

            Destination = stat.Destination;
            Type = stat.VesselType;
            // An IMO of zero keeps the previous value.
            if (stat.Imo > 0)
                Imo = stat.Imo;
            Callsign = stat.Callsign;

            // Example: a reported 57 becomes 5.7 m. Zero leaves Draught unchanged.
            if (stat.Draught > 0)
            {
                // Draught is reported here in 1/10s of a meter
                Draught = stat.Draught * (Distance.Metre / 10.0);
            }
            MarkAsSeen();
        }
        private void MarkAsSeen()
        {
            LastSeen = DateTimeOffset.Now;
            Lost = false;
        }
        /// <summary>
        /// Returns true only when the vessel goes from seen to lost, so each loss is reported once.
        /// Later calls return false until an Update clears Lost again.
        /// </summary>
        internal bool MaybeMarkAsLost()
        {
            DateTimeOffset oldestAllowed;
            // Class A uses Sleeping, which depends on status and speed, to choose a 3-minute or a
            // 30-second limit. Class B goes by speed alone.
            if (Class == AisClass.A)
            {
                if (Sleeping)
                    oldestAllowed = DateTimeOffset.Now - TimeSpan.FromMinutes(3); // If stationary, decay after 3 minutes.
                else
                    oldestAllowed = DateTimeOffset.Now - TimeSpan.FromSeconds(30); // Under way - transmits every 2 sec
            }
            else
            {
                // A null Sog is read as default(Speed).
                var ms = Sog.GetValueOrDefault().Absolute();
                if (ms < Speed.FromKnots(3))
                    oldestAllowed = DateTimeOffset.Now - TimeSpan.FromMinutes(3); // If stationary, decay after 3 minutes.
                else
                    oldestAllowed = DateTimeOffset.Now - TimeSpan.FromSeconds(30); // Under way - transmits ever 30sec
            }

            if (Lost == false && LastSeen < oldestAllowed)
            {
                Lost = true;
                return true;
            }
            return false;
        }
        public AisVessel(uint mmsi) : base(mmsi)
        {
        }

        public bool Sleeping
        {
            get
            {
                if (Status != AisNavigationStatus.AtAnchor && Status != AisNavigationStatus.Moored &&
                    Status != AisNavigationStatus.Aground)
                    return false;
                // Only anchored, moored or aground vessels moving under 3 knots count as sleeping.
                return Sog.GetValueOrDefault().Absolute() < Speed.FromKnots(3);
            }
        }

        partial void OnCogChanged(Bearing? value)
        {
            DRCourse = value;
        }
    }
}
