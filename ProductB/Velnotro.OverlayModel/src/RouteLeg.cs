/*
 * Per-leg planning data: a great-circle flag, optional port and starboard cross-track limits, a
 * safe depth and a speed. Distance and Speed are value types, since they are used as nullable, so
 * Clone yields a fully separate leg.
 */
using Zalvedor.Core.Geo;

namespace Velnotro.OverlayModel
{
    public class RouteLeg
    {
        public bool GreatCircle { get; set; }
        public Distance? PlannedPortCrossTrack { get; set; }
        public Distance? PlannedStbdCrossTrack { get; set; }
        public Distance? PlannedSafeDepth { get; set; }
        public Speed? Speed { get; set; }

        public RouteLeg Clone()
        {
            return new RouteLeg()
            {
                GreatCircle = GreatCircle,
                PlannedPortCrossTrack = PlannedPortCrossTrack,
                PlannedStbdCrossTrack = PlannedStbdCrossTrack,
                PlannedSafeDepth = PlannedSafeDepth,
                Speed = Speed,
            };
        }
    }
}
