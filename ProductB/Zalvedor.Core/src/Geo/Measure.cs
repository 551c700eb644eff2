namespace Zalvedor.Core.Geo;

/// <summary>
/// Geodesic measures. <see cref="Rhumb"/> works on rhumb lines (loxodromes) over the WGS-84
/// ellipsoid: lines of constant bearing, straight on a Mercator chart.
/// </summary>
public static class Measure
{
    /// <summary>
    /// The bearing held from the start and the length of a rhumb line.
    /// </summary>
    public readonly record struct RhumbMeasure(Bearing StartBearing, Distance Distance);

    public static class Rhumb
    {
        /// <summary>
        /// Length of the rhumb line from a to b, taking the shorter way round in longitude.
        /// </summary>
        public static Distance Length(GeoPoint a, GeoPoint b) => Measure(a, b).Distance;

        /// <summary>
        /// Bearing and length of the rhumb line from a to b. A due north/south/east/west line
        /// gives exactly 0, 180, 90 or 270 degrees.
        /// </summary>
        public static RhumbMeasure Measure(GeoPoint a, GeoPoint b)
        {
            double phi1 = a.LatGeodetic.Radians, phi2 = b.LatGeodetic.Radians;
            double dLon = Wgs84.ToRadians(Wgs84.WrapLonDegrees(b.Lon.Degrees - a.Lon.Degrees));
            double dPsi = Wgs84.Meridional(phi2) - Wgs84.Meridional(phi1);
            double dM = Wgs84.MeridianArc(phi2) - Wgs84.MeridianArc(phi1);

            double bearing;
            if (dLon == 0) bearing = dPsi >= 0 ? 0.0 : 180.0;
            else if (dPsi == 0) bearing = dLon > 0 ? 90.0 : 270.0;
            else bearing = Wgs84.ToDegrees(Math.Atan2(dLon, dPsi));

            // q is the ratio of meridian distance to meridional latitude; along a parallel it
            // tends to the parallel's radius N cos(phi).
            double q = Math.Abs(dPsi) > 1e-12 ? dM / dPsi : Wgs84.PrimeVerticalRadius(phi1) * Math.Cos(phi1);
            double length = Math.Sqrt(dM * dM + q * dLon * q * dLon);
            return new RhumbMeasure(Bearing.FromDegrees(bearing), Distance.FromMetres(length));
        }

        /// <summary>
        /// The point reached from p by holding the bearing for the distance. A line that would
        /// pass a pole stops at it.
        /// </summary>
        public static GeoPoint Move(GeoPoint p, Bearing bearing, Distance distance)
        {
            double s = distance.ToMetres();
            double alpha = bearing.Radians;
            double phi1 = p.LatGeodetic.Radians;
            double dM = s * Math.Cos(alpha);
            double m1 = Wgs84.MeridianArc(phi1);
            double phi2 = Wgs84.LatitudeFromMeridianArc(m1 + dM);
            if (Math.Abs(phi2) >= Math.PI / 2)
            {
                return GeoPoint.FromGeodetic(Math.Sign(phi2) * 90.0, p.Lon.Degrees);
            }
            // phi2 comes from the meridian-arc series, so dPsi is taken from the start latitude as
            // that series gives it; the series' small error would otherwise swamp a short dM. With
            // no meridian distance to speak of (an east/west course) the line runs along the parallel.
            double dPsi = Wgs84.Meridional(phi2) - Wgs84.Meridional(Wgs84.LatitudeFromMeridianArc(m1));
            double q = Math.Abs(dM) > 0.1 ? dM / dPsi : Wgs84.PrimeVerticalRadius(phi1) * Math.Cos(phi1);
            double dLon = s * Math.Sin(alpha) / q;
            return GeoPoint.FromGeodetic(Wgs84.ToDegrees(phi2), Wgs84.WrapLonDegrees(p.Lon.Degrees + Wgs84.ToDegrees(dLon)));
        }
    }
}
