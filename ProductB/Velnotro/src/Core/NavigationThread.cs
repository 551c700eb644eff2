/*
 * Runs a background loop that, about once a second, dead-reckons own ship and AIS vessels forward
 * to the current time. It then updates every target's range and bearing from own ship's reckoned
 * position and course, and broadcasts a tick message. Run starts the loop, and Tick performs one
 * pass for a given time, so it can also be called directly.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using Serilog;
using Velnotro.Abstractions.Services;
using Zalvedor.Core.Geo;
using Velnotro.Core.Ais;

namespace Velnotro.Core {
    public class NavigationThread {
        private readonly IOwnShip _ownShip;
        private readonly IAisSource _ais;
        private readonly IMessenger _mess;

        public NavigationThread (IOwnShip ownShip, IAisSource ais, IMessenger mess) {
            _ownShip = ownShip;
            _ais = ais;
            _mess = mess;
        }

        public void Run () {
            // The task is discarded, so Run returns at once and the loop has no exit.
            _ = Task.Run (async () => {
                while (true) {
                    try {
                        Tick (DateTimeOffset.UtcNow);
                    } catch (Exception e) {
                        Log.Error (e, "Exception thrown on navigation thread");
                    }
                    // The wait starts after Tick finishes, so each cycle is one second plus the
                    // time the tick takes.
                    await Task.Delay (1000);
                }
            });
        }

        public void Tick (DateTimeOffset now) {
            (DateTimeOffset? _, SPoint? drPos, Bearing? drCog) = DeadReckoner.Reckon (
                _ownShip.Position,
                _ownShip.FixTime,
                _ownShip.Speed,
                _ownShip.Course,
                Angle.Zero,
                now
            );
            // Where Reckon yields no position or course, the last reported values are used
            // instead.
            drPos ??= _ownShip.Position;
            drCog ??= _ownShip.Course;
            (_ownShip as OwnShip)!.DRPosition = drPos;

            // Only AisVessel targets are reckoned forward, but every target gets its range and
            // bearing updated.
            foreach (var target in _ais.Targets) {
                if (target is AisVessel vessel) { 
                    (_ , SPoint? drTargetPosition, _) = DeadReckoner.Reckon (
                        vessel.Position,
                        vessel.FixTime,
                        vessel.Sog,
                        vessel.Cog,
                        vessel.RateOfTurn,
                        now
                    );
                    vessel.DRPosition = drTargetPosition;
                }
                target.UpdateRangeAndBearing (drPos, drCog, _ownShip.Speed);
            }

            // Sent only after own ship and all targets are updated for this time.
            _mess.Send (new NavigationThreadTickEvent ());
        }
    }

    /// <summary>
    /// Carries no data and serves only as a signal that a tick completed.
    /// </summary>
    public record NavigationThreadTickEvent ();
}
