namespace Zalvedor.Core.Geo;

/// <summary>
/// The WGS-84 ellipsoid: meridian arc length, meridional (Mercator) latitude and the radius of
/// curvature in the prime vertical. Latitudes are in radians.
/// </summary>
internal static class Wgs84
{
    public const double A = 6378137.0;
    public const double F = 1 / 298.257223563;
    public static readonly double E2 = F * (2 - F);
    public static readonly double E = Math.Sqrt(E2);

    /// <summary>
    /// Mean earth radius, for the spherical great-circle sums.
    /// </summary>
    public const double MeanRadius = 6371008.8;

    private static readonly double E4 = E2 * E2;
    private static readonly double E6 = E4 * E2;
    private static readonly double M0 = 1 - E2 / 4 - 3 * E4 / 64 - 5 * E6 / 256;
    private static readonly double M2 = 3 * E2 / 8 + 3 * E4 / 32 + 45 * E6 / 1024;
    private static readonly double M4 = 15 * E4 / 256 + 45 * E6 / 1024;
    private static readonly double M6 = 35 * E6 / 3072;
    private static readonly double E1 = (1 - Math.Sqrt(1 - E2)) / (1 + Math.Sqrt(1 - E2));

    /// <summary>
    /// Distance along the meridian from the equator to latitude phi (negative in the south).
    /// </summary>
    public static double MeridianArc(double phi) =>
        A * (M0 * phi - M2 * Math.Sin(2 * phi) + M4 * Math.Sin(4 * phi) - M6 * Math.Sin(6 * phi));

    public static readonly double QuarterMeridian = MeridianArc(Math.PI / 2);

    /// <summary>
    /// The latitude reached after a meridian arc m (footpoint latitude series).
    /// </summary>
    public static double LatitudeFromMeridianArc(double m)
    {
        if (m >= QuarterMeridian) return Math.PI / 2;
        if (m <= -QuarterMeridian) return -Math.PI / 2;
        double mu = m / (A * M0);
        double e1 = E1, e12 = e1 * e1, e13 = e12 * e1, e14 = e13 * e1;
        return mu
            + (3 * e1 / 2 - 27 * e13 / 32) * Math.Sin(2 * mu)
            + (21 * e12 / 16 - 55 * e14 / 32) * Math.Sin(4 * mu)
            + (151 * e13 / 96) * Math.Sin(6 * mu)
            + (1097 * e14 / 512) * Math.Sin(8 * mu);
    }

    /// <summary>
    /// Meridional (isometric) latitude psi: the Mercator y of latitude phi, in radians.
    /// </summary>
    public static double Meridional(double phi)
    {
        double s = Math.Sin(phi);
        return Math.Atanh(s) - E * Math.Atanh(E * s);
    }

    /// <summary>
    /// The geodetic latitude whose meridional latitude is psi.
    /// </summary>
    public static double FromMeridional(double psi)
    {
        double phi = Math.Atan(Math.Sinh(psi));
        for (int i = 0; i < 10; i++)
        {
            double next = Math.Atan(Math.Sinh(psi + E * Math.Atanh(E * Math.Sin(phi))));
            if (Math.Abs(next - phi) < 1e-15) return next;
            phi = next;
        }
        return phi;
    }

    /// <summary>
    /// Radius of curvature in the prime vertical; N cos(phi) is the radius of the parallel.
    /// </summary>
    public static double PrimeVerticalRadius(double phi)
    {
        double s = Math.Sin(phi);
        return A / Math.Sqrt(1 - E2 * s * s);
    }

    /// <summary>
    /// Wraps a longitude in degrees into (-180, 180].
    /// </summary>
    public static double WrapLonDegrees(double lon)
    {
        var d = lon % 360.0;
        if (d > 180.0) d -= 360.0;
        else if (d <= -180.0) d += 360.0;
        return d;
    }

    public static double ToRadians(double degrees) => degrees * Math.PI / 180.0;
    public static double ToDegrees(double radians) => radians * 180.0 / Math.PI;
}
