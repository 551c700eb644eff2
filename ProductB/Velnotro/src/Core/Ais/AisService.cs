/*
 * Tracks AIS targets decoded from NMEA VD sentences and publishes batched change events through
 * the messenger. Incoming vessel reports and static info are staged on each vessel under that
 * vessel's lock, and its MMSI is queued; vessels seen for the first time go into a shared list. A
 * background loop started by the constructor drains both, applies the staged data, persists
 * vessels that had static data, and sends one AisTargetsUpdatedEvent per pass. Every 100 passes it
 * marks vessels as lost and removes lost vessels unseen for ten minutes. Own-ship reports go to
 * settings and the messenger and are never tracked as targets.
 */
using CommunityToolkit.Mvvm.Messaging;
using Velnotro.Core.Nmea;
using Velnotro.Settings;
using System.Collections.Concurrent;
using Zalvedor.Nautical.Nmea;

namespace Velnotro.Core.Ais
{
    public class AisService : IRecipient<NmeaMessage>, IAisSource, IConfigurable<AisOptions>
    {
        private IMessenger _mess;
        private readonly ISettings<AisOptions> _opts;
        private readonly IPersistAisInfo _persister;
        private readonly AisParser _aisParser;
        private uint? _ownShipMmsi;
        
        /// <summary>
        /// All targets keyed by MMSI, vessels and aids alike; Targets exposes the live values while
        /// the worker may be removing entries.
        /// </summary>
        private ConcurrentDictionary<uint, AisTarget> _targets = new();
        private object _targetListLock = new();
        /// <summary>
        /// Vessels first seen since the last worker pass; the worker swaps it for a fresh list
        /// under _targetListLock.
        /// </summary>
        private List<AisTarget> _newTargets = new();
        /// <summary>
        /// MMSIs with staged data; one MMSI can appear several times, and each dequeue runs its own
        /// apply step.
        /// </summary>
        private ConcurrentQueue<uint> _updates = new();

        public AisService(IMessenger messenger, ISettings<AisOptions> opts, IPersistAisInfo persister)
        {
            _mess = messenger;
            _opts = opts;
            // Subscribing makes Configure receive option changes, which keeps _ownShipMmsi in step
            // with settings.
            _opts.Subscribe(this, true);
            _persister = persister;
            _aisParser = new AisParser();
            messenger.RegisterAll(this);
            // The worker loop has no stop condition and runs for the life of the process.
            StartWorker();
        }

        public void StartWorker()
        {
            Task.Run(Worker);
        }

        public IEnumerable<AisTarget> Targets => _targets.Values;

        void IRecipient<NmeaMessage>.Receive(NmeaMessage message)
        {
            if (message is VdMessage vd)
            {
                Receive(vd);
            }
        }


        public void Receive(VdMessage vd) {
            AisMessage? message = _aisParser.Receive(vd);
            if (message != null)
            {
                HandleMessage(message);
            }
        }

        public void HandleMessage(AisMessage message)
        {
            if (message is IAisVesselReport pr)
            {
                // Only stages the report in _nextPos; the worker applies it later through
                // TryUpdate.
                UpdateVessel(pr, (tgt, pr) => tgt._nextPos = pr);
            }
            if (message is IAisVesselInfo stat)
            {
                UpdateVessel(stat, (tgt, stat) => tgt._nextStat = stat);
            }
            if (message is AisAidToNavigationReport aid)
            {
                // Aids are updated here directly and never queued, so the worker never lists them
                // as updated and its sweep skips them.
                var adPos = (AisAid)_targets.GetOrAdd(aid.Mmsi, m => new AisAid(m));
                adPos.Update(aid);
            }
        }

        private void UpdateVessel<T>(T message, Action<AisVessel, T> update) where T : IAisMessage
        {
            if (message.IsOwnShip)
            {
                // Settings are written only when the MMSI changes; Configure then stores it, so
                // later own-ship reports skip this write.
                if (_ownShipMmsi != message.Mmsi)
                {
                    _opts.Update(o => o.OwnShipMmsi = message.Mmsi);
                }
                if (message is IAisVesselReport vr)
                {
                    _mess.Send(new NmeaOwnShip.OwnShipPositionReport(vr));
                }
                return;
            }


            // A message not flagged as own ship but carrying the own-ship MMSI is dropped, not
            // tracked.
            if (message.Mmsi == _ownShipMmsi) return;
            var tgt = (AisVessel)_targets.GetOrAdd(message.Mmsi, u => new AisVessel(u));

            // MinValue marks a vessel just created by GetOrAdd, so it is announced as new and its
            // persisted info is restored.
            if (tgt.LastSeen == DateTimeOffset.MinValue)
            {
                lock (_targetListLock)
                {
                    _newTargets ??= new List<AisTarget>();
                    _newTargets.Add(tgt);
                }
                _persister.Restore(tgt);
            }
            // Same lock the worker takes around TryUpdate, so staging and applying never
            // interleave.
            lock (tgt)
            {
                update(tgt, message);
            }
            _updates.Enqueue(message.Mmsi);
            tgt.LastSeen = DateTimeOffset.UtcNow;
        }

        private async Task Worker()
        {
            var lastFullSweep = TimeSpan.FromMinutes(10);
            int sweepCounter = 0;
            int sweepCount = 100;

            while (true)
            {
                var upds = new AisTargetsUpdatedEvent();
                lock (_targetListLock)
                {
                    if (_newTargets.Count > 0)
                    {
                        upds.NewTargets = _newTargets;
                        _newTargets = new List<AisTarget>();
                    }
                    else
                    {
                        upds.NewTargets = [];
                    }
                }
                while (_updates.TryDequeue(out uint mmsi))
                {
                    if (_targets.TryGetValue(mmsi, out var tgt))
                    {
                        lock (tgt)
                        {
                            if (tgt is AisVessel av)
                            {
                                // Read before TryUpdate so persisting depends on whether static
                                // data was staged for this apply.
                                var hasStatic = av._nextStat != null;
                                if (av.TryUpdate())
                                {
                                    upds.UpdatedTargets.Add(av);
                                    if (hasStatic)
                                    {
                                        _persister.Persist(av);
                                    }
                                }
                            }
                        }
                        // Set for any queued MMSI still present, even when TryUpdate returned
                        // false.
                        upds.RecievedMessages = true;
                    }
                }

                if (++sweepCounter >= sweepCount)
                {
                    List<AisTarget> toRemove = new List<AisTarget>();
                    sweepCounter = 0;
                    // Removal takes two sweeps: a first sweep marks a vessel lost, and a later one
                    // removes it once LastSeen is over ten minutes old.
                    var cutoff = DateTimeOffset.Now - lastFullSweep;
                    foreach (var kvp in _targets)
                    {
                        if (kvp.Value is AisVessel vsl)
                        {
                            if (!vsl.Lost)
                            {
                                upds.LostVessels |= vsl.MaybeMarkAsLost();
                            }
                            else if (vsl.LastSeen < cutoff)
                            {
                                toRemove.Add(vsl);
                            }
                        }
                    }
                    foreach (var tgt in toRemove)
                    {
                        _targets.Remove(tgt.Mmsi, out AisTarget _);
                    }

                    upds.RemovedTargets = toRemove;
                }
                else
                {
                    upds.RemovedTargets = [];
                }
                // An event is sent on every pass, even when all its lists are empty.
                _mess?.Send(upds);
                await Task.Delay(TimeSpan.FromMilliseconds(10));
            }
        }

        public void Configure(AisOptions newOptions)
        {
            // A null MMSI means no own ship is known; the comparison in UpdateVessel then never
            // matches.
            _ownShipMmsi = newOptions.OwnShipMmsi;
        }
    }

}
