/*
 * Computes the closest point of approach between two dead-reckoned movers. It turns the second
 * position into north and east metre offsets from the first along rhumb lines and takes the second
 * velocity minus the first. From these it solves for the time of minimum separation. It then
 * advances both reckoners by that time and stores the two positions with the time. The result is
 * null when the movers are over 100 nautical miles apart, not closing, or the approach lies beyond
 * 24 hours.
 */
using Zalvedor.Core.Geo;

namespace Velnotro.Core;

public readonly record struct ApproachPoint(GeoPoint PointA, GeoPoint PointB, TimeSpan Time)
{
    /// <summary>
    /// Rhumb-line distance between the two stored positions at the approach time.
    /// </summary>
    public Distance ApproachDistance => Measure.Rhumb.Length(PointA, PointB);
    
    private static double LatInMetresFromShip(GeoPoint _positionOfShip, GeoPoint pt)
    {
        // A point on the ship's meridian at the target's latitude, so the measured distance is
        // purely north-south; a due-south bearing makes it negative.
        var positionInMetres = GeoPoint.FromGeodetic(pt.LatGeodetic, _positionOfShip.Lon);
        var m = Measure.Rhumb.Measure(_positionOfShip, positionInMetres);
        double metres = m.Distance.ToMetres();
        if (m.StartBearing.ToDegrees() == 180.0)
        {
            metres *= -1.0;
        }
        
        return metres;
    }

    // return metres
    private static double LonInMetresFromShip(GeoPoint _positionOfShip, GeoPoint pt)
    {
        // A point on the ship's parallel at the target's longitude gives a purely east-west
        // distance; a due-west bearing makes it negative.
        var positionInMetres = GeoPoint.FromGeodetic(_positionOfShip.LatGeodetic, pt.Lon);
        var m = Measure.Rhumb.Measure(_positionOfShip, positionInMetres);
        double metres = m.Distance.ToMetres();
        if (m.StartBearing.ToDegrees() == 270.0)
        {
            metres *= -1.0;
        }

        return metres;
    }

    /// <summary>
    /// Calculates the closest point of approach between two GeoPoints. No calculation is performed if the distance
    /// between the two points is greater than 100 nautical miles
    /// </summary>
    public static ApproachPoint? Calculate(DeadReckoner pointA, DeadReckoner pointB)
    {
        // don't bother performing calculations when the points are too far apart
        if (Measure.Rhumb.Length(pointA.Position, pointB.Position) > Distance.NauticalMile * 100)
        {
            return null;
        }

        var shipNextMovement = new Velocity(pointA.Speed, pointA.Course);
        var targetNextMovement = new Velocity(pointB.Speed, pointB.Course);
        var relativeShipMovement = targetNextMovement - shipNextMovement;
        double nextSpeedN = relativeShipMovement.North.MetresPerSec;
        double nextSpeedE = relativeShipMovement.East.MetresPerSec;
        // ship first
        double lat = LatInMetresFromShip(pointA.Position, pointB.Position);
        double lon = LonInMetresFromShip(pointA.Position, pointB.Position);
        // Minimises |r + v·t|² where r is the target offset and v the relative velocity, giving t
        // = -(r·v)/|v|²; e.g. target 1000 m north closing at 10 m/s gives -(-10·1000)/100 = 100 s.
        double dbg_closestApproachTimeSec =
            -(nextSpeedN * lat + nextSpeedE * lon) / (nextSpeedE * nextSpeedE + nextSpeedN * nextSpeedN);
        // moving apart if solution is on the negative side.
        if (Double.IsNaN(dbg_closestApproachTimeSec) || dbg_closestApproachTimeSec <= 0.0 ||
            dbg_closestApproachTimeSec > 24*60*60)
        {
            // NaN arises when the relative velocity is zero (0/0); a time of zero or less means
            // the pair is already at or past its closest point.
            return null;
        }
        else
        {
            var time = TimeSpan.FromSeconds(dbg_closestApproachTimeSec);
            // Both reckoners move by the same time so the stored positions are simultaneous.
            pointA.Advance(time);
            pointB.Advance(time);
            var ap = new ApproachPoint(pointA.Position, pointB.Position, time);
            return ap;
        }
    }
}
