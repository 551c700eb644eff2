using Zalvedor.Core.Geo;
using System;
using System.Collections.Generic;

namespace Velnotro.Core
{
    public class GeoPolygonChecking
    {
        // We define an explicit maximum longitude range of a tad under 360 degrees, and a maximum latitude,
        // to avoid problems with Mercator-based calculations.
        static readonly double s_MaxLonRangeForRhumbAreaDegs = 359.99999;
        static readonly double s_MaxLatDegs = 89.9;

        /// <summary>
        /// check whether a polygon is small enough
        /// </summary>
        public static bool IsSmall(List<SPoint> points, out CylRect bounds)
        {
            bounds = new CylRect(); // default

            int iNumPoints = points.Count;

            // Fewer than three points cannot form a polygon; bounds stay default.
            if (iNumPoints < 3)
                return false;

            for (int i = 0; i < iNumPoints; i++)
            {
                // Previous point, wrapping, so the closing edge is included. With 4 points the
                // edges are (3,0), (0,1), (1,2), (2,3).
                int idx1 = (i > 0 ? i : iNumPoints) - 1;
                CylRect bnd = new CylRect(points[idx1], points[i]);
                // Any single edge spanning 180 degrees of longitude or more rejects the polygon.
                if (bnd.LonRange.Degrees >= 180.0)
                    return false;
                bounds = bounds.Union(ref bnd);
            }

            // Now we check if dLonRange and the latitude range is small enough for Mercator-based calculations.
            if (bounds.LonRange.Degrees > s_MaxLonRangeForRhumbAreaDegs)
                return false;
            if (bounds.NorthGeodeticDegrees > s_MaxLatDegs)
                return false;
            if (bounds.SouthGeodeticDegrees < -s_MaxLatDegs)
                return false;
            return true;
        }

        /// <summary>
        /// check if OGC valid for open rhumb/GC segments.
        /// </summary>
        public static bool IsOgcValid(List<SPoint> points)
        {
            // IsSmall also guarantees at least three points, which Clockwise relies on when it
            // indexes the last point.
            if (!IsSmall(points, out var bounds))
                return false;

            // Normalizing gives use lower-case x,y coordinates suitable for use in simple 'two-dimensional'
            // maths or checks.  Very useful for the OGC check for exterior orientation, and self-intersection.
            ValueTuple<double, double>[] normalised =
                NormaliseLatLon(points, CutLongitudeFromBounds(bounds));

            // Now, with the coordinates normalized, we can check if the Polygon is wound clockwise.
            if (!Clockwise(normalised))
                return false;

            // Finally, check for self-intersection.
            if (SelfIntersecting(normalised))
                return false;

            return true;
        }

        /// <summary>
        /// Normalised for a closed segment list.
        /// </summary>
        public static bool SelfIntersecting(ValueTuple<double, double>[] normalised)
        {
            CircularIndexer closed = new CircularIndexer(normalised.Length);
            // Every edge, including the closing one, is paired once with each later edge. Adjacent
            // edges share a point and are rejected by the distinctness test in
            // LineSegmentsIntersect.
            for (int i1 = 0; i1 < normalised.Length - 1; i1++)
            {
                for (int i2 = i1 + 1; i2 < normalised.Length; i2++)
                {
                    if (LineSegmentsIntersect(
                        normalised[i1], normalised[closed.After(i1)],
                        normalised[i2], normalised[closed.After(i2)]))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Normalised for an open segment list.
        /// </summary>
        public static bool PolylineSelfIntersecting(ValueTuple<double, double>[] normalised)
        {
            // An open list of n points has n-1 segments; segment i runs from point i to i+1.
            for (int i1 = 0; i1 < normalised.Length - 2; i1++)
            {
                for (int i2 = i1 + 1; i2 < normalised.Length - 1; i2++)
                {
                    if (LineSegmentsIntersect(
                        normalised[i1], normalised[i1 + 1],
                        normalised[i2], normalised[i2 + 1]))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// In the bounds, work out whether there's room to the west or room to the east to cut wrapped longitudes
        /// </summary>
        public static double CutLongitudeFromBounds(CylRect bounds)
        {
            double dCenter = bounds.Centre.LonDegs;
            // The cut is opposite the centre. A centre of 10 gives -170, a centre of -30 gives
            // 150, and a centre of 0 gives -180.
            return dCenter + (dCenter >= 0.0 ? -180.0 : 180.0);
        }

        /// <summary>
        /// Normalise point for OGC checks.
        /// </summary>
        public static ValueTuple<double, double> NormaliseLatLon(SPoint point, double cut)
            => new ValueTuple<double, double>(
                point.ToGeoPoint().LatMeridional.Degrees,
                LonWithDiscontinuity(point.LonDegs, cut));

        /// <summary>
        /// Normalise list of points for OGC checks.  
        /// </summary>
        /// <returns>array of x/y as a Tuple</returns>
        public static ValueTuple<double, double>[] NormaliseLatLon(List<SPoint> points, double cut)
        {
            var normalised = new ValueTuple<double, double>[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                // Item1 is the y value, meridional latitude in degrees; Item2 is the x value,
                // longitude. Side and Clockwise depend on this order.
                GeoPoint pntM = points[i].ToGeoPoint();
                normalised[i].Item1 = pntM.LatMeridional.Degrees;
                normalised[i].Item2 = LonWithDiscontinuity(points[i].LonDegs, cut);
            }
            return normalised;
        }

        /// <summary>
        /// once normalised, use it to work out if the points wind clockwise.
        /// </summary>
        private static bool Clockwise(ValueTuple<double, double>[] normalised)
        {
            int ctNum = normalised.Length;
            // Coordinates are taken relative to the last point to keep the products small. Zero
            // starting values stand for that last point, so the closing edge is counted.
            double xFrame = normalised[ctNum - 1].Item2, yFrame = normalised[ctNum - 1].Item1;
            double xArea = 0.0, xLast = 0.0, yLast = 0.0;
            for (int i = 0; i < ctNum; i++)
            {
                double xAdjust = normalised[i].Item2 - xFrame;
                double yAdjust = normalised[i].Item1 - yFrame;
                xArea = xArea + (xAdjust * yLast) - (yAdjust * xLast);
                xLast = xAdjust;
                yLast = yAdjust;
            }
            // The sum is the negated shoelace sum, positive for clockwise with x east and y north.
            // Zero area counts as clockwise.
            return xArea >= 0.0;
        }

        /// <summary>
        /// Shift a longitude by 360 degrees so that it lies on the near side of the discontinuity.
        /// </summary>
        static double LonWithDiscontinuity(double dLonDegs, double dLonDiscontinuityDegrees)
        {
            if (dLonDiscontinuityDegrees >= 0.0)
            {
                // Longitudes beyond the cut move by 360 so that all points lie on one side of it.
                // With a cut of 150, 170 becomes -190; with a cut of -170, -175 becomes 185.
                if (dLonDegs > dLonDiscontinuityDegrees)
                    return dLonDegs - 360.0;
            }
            else
            {
                if (dLonDegs < dLonDiscontinuityDegrees)
                    return dLonDegs + 360.0;
            }
            return dLonDegs;
        }

        public static bool LineSegmentsIntersect(
            ValueTuple<double, double> a1, ValueTuple<double, double> a2, 
            ValueTuple<double, double> b1, ValueTuple<double, double> b2)
        {
            // 1/6000 nm; Distinct divides by 60 to get about 2.8e-6 degrees.
            Distance tol = new Distance(1.0 / 60 / 100, Distance.Units.Nm); // In successful OGC check we get distinct segments

            // Segments sharing an endpoint within tolerance never count as intersecting.
            if (!Distinct(a1, b1, tol) || !Distinct(a1, b2, tol) || !Distinct(a2, b1, tol) || !Distinct(a2, b2, tol))
                return false;

            // Quick rejection on Item1 ranges only.
            if (Math.Max(a1.Item1, a2.Item1) < Math.Min(b1.Item1, b2.Item1))
                return false;

            if (Math.Max(b1.Item1, b2.Item1) < Math.Min(a1.Item1, a2.Item1))
                return false;

            int /* seg a1 a2 */
              s1 = Side(a1, a2, b1), s2 = Side(a1, a2, b2),
                /* seg b1 b2 */
                s3 = Side(b1, b2, a1), s4 = Side(b1, b2, a2);

            // A collinear endpoint counts only if Between places it inside the other segment.
            if (s1 == 0) // Checking for already-intersected
            {
                if (Between(a1, a2, b1))
                    return true;  // B1 is in A1-A2, return true.
            }
            else
            {
                if (s2 == 0)
                {
                    if (Between(a1, a2, b2))
                        return true;   // B2 is in A1-A2, return true.
                }
                else
                {
                    if (s3 == 0)
                    {
                        if (Between(b1, b2, a1))
                            return true;
                    }
                    else
                    {
                        if (s4 == 0)
                        {
                            if (Between(b1, b2, a2))
                                return true;
                        }
                        else if (s1 == s2 * -1
                            && s3 == s4 * -1)
                            return true;
                    }
                }
            }
            return false;
        }

        static int Side(ValueTuple<double, double> a1, ValueTuple<double, double> a2, ValueTuple<double, double> p)
        {
            const double eps = 1.0E-10;
            double a1x = a1.Item2, a1y = a1.Item1, a2x = a2.Item2, a2y = a2.Item1, px = p.Item2, py = p.Item1;
            // Twice the signed triangle area; magnitudes within 1e-10 count as collinear.
            double value = (a1x - px) * (a2y - py) - (a2x - px) * (a1y - py);
            if (value < -eps) // if left turn
                return 1;
            if (value > eps) // if right turn
                return -1;
            return 0;  // if collinear
        }

        /// <summary>
        /// Tolerance to allow caller to reject points that are too close together.
        /// </summary>
        public static bool Distinct(ValueTuple<double, double> one, ValueTuple<double, double> other, Distance tol)
            => Math.Pow(one.Item1 - other.Item1, 2) + Math.Pow(one.Item2 - other.Item2, 2) >
                Math.Pow(tol.Value(Distance.Units.Nm) / 60, 2);

        static bool Between(ValueTuple<double, double> a1, ValueTuple<double, double> a2, ValueTuple<double, double> p)
        {
            // Near-horizontal segments, with Item1 differing by under 0.01, are compared on Item2.
            // The range includes a1 and excludes a2.
            if (Math.Abs(a1.Item1 - a2.Item1) < .01)
                return (a1.Item2 <= p.Item2 && p.Item2 < a2.Item2) || (a1.Item2 > p.Item2 && p.Item2 >= a2.Item2);
            else
                return (a1.Item1 <= p.Item1 && p.Item1 < a2.Item1) || (a1.Item1 > p.Item1 && p.Item1 >= a2.Item1);
        }
    }
}
