using Velnotro.Hardware;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velnotro.Core.Services
{
    public class Licence
    {
        /// <summary>
        /// The activation keys that underpin this licence
        /// </summary>
        public String Keys { get; private set; } = String.Empty;

        /// <summary>
        /// Unactivated licence
        /// </summary>
        public Licence()
        {
        }

        /// <summary>
        /// Build a licence from activation keys and the hardware identities
        /// of this machine
        /// </summary>
        /// <param name="activationKeys">Currently active activation keys</param>
        /// <param name="identities">All the identities of this hardware</param>
        public Licence(String activationKeys, IEnumerable<ulong> identities)
        {
            // A blank key or a key that fails to decode leaves the licence unactivated with every
            // feature off.
            if (String.IsNullOrWhiteSpace(activationKeys))
                return;

            var ak = ActivationKey.DecodeKeys(activationKeys, identities);
            if (ak == null)
                return;

            Keys = activationKeys;
            HWID = ak.HWID;
            IsActivated = true;

            // Each feature flag is one bit of Components, from bit 0 up to bit 16; bits above 16
            // are ignored.
            WeatherIceAndLow = (ak.Components & 1u) != 0;
            WeatherSeaIce = (ak.Components & 2u) != 0;
            WeatherGeneral = (ak.Components & (1u << 2)) != 0;
            AutoRouting = (ak.Components & (1u << 3)) != 0;
            FleetTracking = (ak.Components & (1u << 4)) != 0;
            IHSFairPlay = (ak.Components & (1u << 5)) != 0;
            Environmental = (ak.Components & (1u << 6)) != 0;
            AENP = (ak.Components & (1u << 7)) != 0;
            DisplayPrices = (ak.Components & (1u << 8)) != 0;
            NavAreas = (ak.Components & (1u << 9)) != 0;
            PassagePlanning = (ak.Components & (1u << 10)) != 0;
            WeatherRouteOptimization = (ak.Components & (1u << 11)) != 0;
            LoadLines = (ak.Components & (1u << 12)) != 0;
            TimeZones = (ak.Components & (1u << 13)) != 0;
            SuppressAvcsHoldings = (ak.Components & (1u << 14)) != 0;
            SuppressAenpHoldings = (ak.Components & (1u << 15)) != 0;
            EcdisRouteChecking = (ak.Components & (1u << 16)) != 0;

            SubscriptionExpiry = ak.Expiry;
        }

        public bool IsActivated { get; private set; }



        /// <summary>
        /// An unactivated licence always counts as expired.
        /// </summary>
        public bool HasExpired
        {
            get { return InternalHasExpired(DateTime.UtcNow); }
        }

        public bool SubscriptionActive
        {
            get { return IsActivated && !HasExpired; }
        }

        public bool SubscriptionExpiring
        {
            get
            {
                if (!SubscriptionActive)
                    return false;
                if (HasExpired)
                    return false;
                // Expiring means still active with less than 14 days left.
                return (SubscriptionExpiry - DateTime.UtcNow).TotalDays < 14;
            }
        }

        /// <summary>
        /// Licensed for Weather - ICE and Low
        /// </summary>
        public bool WeatherIceAndLow { get; private set; }
        /// <summary>
        /// Licensed for Weather - Sea Ice (Oceanweather)
        /// </summary>
        public bool WeatherSeaIce { get; private set; }
        /// <summary>
        /// Licensed for General Weather
        /// </summary>
        public bool WeatherGeneral { get; private set; }
        /// <summary>
        /// Licensed for Auto Routing
        /// </summary>
        public bool AutoRouting { get; private set; }
        /// <summary>
        /// Licensed for Fleet Tracking
        /// </summary>
        public bool FleetTracking { get; private set; }
        /// <summary>
        /// Licensed for IHS Fair Play
        /// </summary>
        public bool IHSFairPlay { get; private set; }
        /// <summary>
        /// Licensed for Environmental Alerts
        /// </summary>
        public bool Environmental { get; private set; }
        /// <summary>
        /// Licensed for Alerts and Navigational Hazard Warnings
        /// </summary>
        public bool AENP { get; private set; }
        /// <summary>
        /// Licensed to display prices
        /// </summary>
        public bool DisplayPrices { get; private set; }
        /// <summary>
        /// Licensed for Admiralty navigational aids
        /// </summary>
        public bool NavAreas { get; private set; }
        /// <summary>
        /// Licensed for Passage Planning
        /// </summary>
        public bool PassagePlanning { get; private set; }
        /// <summary>
        /// Licensed for Partial Route Optimisation in Passage Planning
        /// </summary>
        public bool WeatherRouteOptimization { get; private set; }
        /// <summary>
        /// Licensed for Load Lines
        /// </summary>
        public bool LoadLines { get; private set; }
        /// <summary>
        /// Licensed for Time Zones
        /// </summary>
        public bool TimeZones { get; private set; }
        /// <summary>
        /// Licensed for Suppress AVCS Holding Warnings
        /// </summary>
        public bool SuppressAvcsHoldings { get; private set; }
        /// <summary>
        /// Licensed for Suppress AENP Holding Warnings
        /// </summary>
        public bool SuppressAenpHoldings { get; private set; }
        /// <summary>
        /// Check If Route is within the Ecdis Bounding Box
        /// </summary>
        public bool EcdisRouteChecking { get; private set; }
        /// <summary>
        /// When the licence expires
        /// </summary>
        public DateTime SubscriptionExpiry { get; private set; }
        
        /// <summary>
        /// Identifier for the hardware this licence was created for
        /// </summary>
        public string HWID { get; private set; }

        /// <summary>
        /// Takes the time as a parameter so the expiry rule can be checked against any chosen
        /// moment.
        /// </summary>
        internal bool InternalHasExpired(DateTime utcNow)
        {
            if (!IsActivated)
                return true;
            return utcNow > this.SubscriptionExpiry;
        }
    }
}
