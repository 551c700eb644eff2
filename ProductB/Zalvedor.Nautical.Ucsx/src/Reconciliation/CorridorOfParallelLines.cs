/*
 * Builds rhumb lines parallel to a start-to-end rhumb line, one on each side for every 500-metre
 * step of the corridor distance. The constructor walks the steps and asks MakeLine for a port and
 * a starboard line at each step. It passes each line through AddLineSplittingAt180 before storing
 * it in Lines.
 */
using Zalvedor.Core.Geo;
using System;
using System.Collections.Generic;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
    class CorridorOfParallelLines
    {
        static Bearing rightAngle = new Bearing(90);

        internal List<Tuple<SPoint, SPoint>> Lines { get; private set; }
            = new List<Tuple<SPoint, SPoint>>();

        internal CorridorOfParallelLines(SPoint start, SPoint end, Distance corridor)
        {
            GeoLine_Rhumb mainline = new GeoLine_Rhumb(start.ToGeoPoint(), end.ToGeoPoint());
            for (double d = corridor.ToMetres(); d > 0; d -= 500)
            {
                Distance offset = Distance.FromMetres(d);
                AddLineSplittingAt180(Lines, MakeLine(mainline, offset, true));
                AddLineSplittingAt180(Lines, MakeLine(mainline, offset, false));
            }
        }

        /// <summary>
        /// Both endpoints move half the given distance at right angles to the leg's start heading,
        /// minus 90 degrees for port and plus for starboard.
        /// </summary>
        internal static Tuple<SPoint, SPoint> MakeLine(GeoLine_Rhumb leg, Distance corridor, bool toPort)
        {
            Bearing outgoingHeading = leg.HeadingStart;
            if (toPort)
            {
                GeoPoint start = new GeoLine_Rhumb(leg.Start, outgoingHeading - rightAngle, corridor / 2).End;
                GeoPoint end = new GeoLine_Rhumb(leg.End, outgoingHeading - rightAngle, corridor / 2).End;
                return new Tuple<SPoint, SPoint>(new SPoint(start), new SPoint(end));
            }
            else
            {
                GeoPoint start = new GeoLine_Rhumb(leg.Start, outgoingHeading + rightAngle, corridor / 2).End;
                GeoPoint end = new GeoLine_Rhumb(leg.End, outgoingHeading + rightAngle, corridor / 2).End;
                return new Tuple<SPoint, SPoint>(new SPoint(start), new SPoint(end));
            }
        }

        internal static void AddLineSplittingAt180(List<Tuple<SPoint, SPoint>> lines, Tuple<SPoint, SPoint> line)
        {
            // When a crossing point is found, the line is stored as two pieces that meet at it.
            // Otherwise it is stored whole.
            var crossingPoint = RhumbLineAlgorithms.DateLineCrossingPoint(line.Item1, line.Item2);
            if (!crossingPoint.HasValue)
            {
                lines.Add(line);
            }
            else
            {
                lines.Add(new Tuple<SPoint, SPoint>(line.Item1, crossingPoint.Value));
                lines.Add(new Tuple<SPoint, SPoint>(crossingPoint.Value, line.Item2));
            }
        }
    }
}
