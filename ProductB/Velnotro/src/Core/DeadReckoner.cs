/*
 * Extrapolates a position from a last fix, speed, course and rate of turn. Advance moves the
 * mutable struct's Position and Course forward in time along a rhumb line. Predict and
 * MinuteMarkers call Advance repeatedly to yield a track. Because iterators in a struct work on a
 * copy of it, these calls leave the caller's fields unchanged. The static Reckon uses a temporary
 * reckoner to bring a fix up to the current time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvedor.Core.Geo;

namespace Velnotro.Core
{
    /// <summary>
    /// Predicts position when no new fix is available using rolling predictions
    /// </summary>
    public struct DeadReckoner
    {

        public DeadReckoner(GeoPoint position, Speed speedOverGround, Bearing courseOverGround, Angle rateOfTurn)
        {
            this.Position = position;
            this.Speed = speedOverGround;
            this.Course = courseOverGround;
            this.RateOfTurn = rateOfTurn;
        }


        public GeoPoint Position { get; set; }

        public Speed Speed { get; set; }

        public Bearing Course { get; set; }


        public Angle RateOfTurn { get; set; }


        public void Advance(TimeSpan delta)
        {
            // A zero delta leaves both position and course untouched.
            if (delta == TimeSpan.Zero)
                return;
            var dist = Speed * delta;


            // RateOfTurn is taken as an angle per minute: 6 degrees per minute over a 30-second
            // delta gives a 3-degree turn.
            var turn = RateOfTurn * (delta / TimeSpan.FromMinutes(1));

            // Moving along the mean course, the start course plus half the turn, replaces the
            // curved path with one straight rhumb leg. The full turn is applied to Course only
            // after the move.
            var c = (Bearing)((Angle)Course + (turn / 2));
            Position = Measure.Rhumb.Move(Position, c, dist);
            Course = (Bearing)((Angle)Course + turn);

        }

        public IEnumerable<GeoPoint> Predict(TimeSpan interval)
        {
            yield return this.Position;
            while (true)
            {
                Advance(interval);
                yield return this.Position;
            }
        }


        /// <summary>
        /// Seven points: the current position followed by six one-minute predictions.
        /// </summary>
        public IEnumerable<GeoPoint> MinuteMarkers() => Predict(TimeSpan.FromMinutes(1)).Take(7);


        public static (DateTimeOffset? TimeStamp, SPoint? Position, Bearing? Course) Reckon(SPoint? position, DateTimeOffset? fixTime,
                                                                                    Speed? speedOverGround, Bearing? courseOverGround, Angle rateOfTurn, DateTimeOffset? now = null)
        {
            var n = now ?? DateTimeOffset.UtcNow;

            if (position is SPoint l &&
                courseOverGround is Bearing c &&
                speedOverGround is Speed s)
            {
                // With no fixTime the delta is zero, so the fix is returned as it is.
                var delta = n - fixTime.GetValueOrDefault(n);
                // Fixes younger than a tenth of a second are returned unchanged, with their own
                // time stamp.
                if (delta > TimeSpan.FromSeconds(0.1))
                {
                    //interpolate
                    var nav = new DeadReckoner((GeoPoint)l, s, c, rateOfTurn);
                    nav.Advance(delta);


                    // The time stamp becomes now, because the position has been projected to that
                    // moment.
                    return (n, nav.Position.ToSPoint(), nav.Course)
                        ;

                }
                else
                {   //no need to interpolate the time from the source is very recent
                    return (fixTime, l, c);
                }
            }
            else
            {   //not sufficient info to extrapolate
                // Missing position, course or speed leaves all three results null.
                return (null, null, null);
            }




        }


    }

}
