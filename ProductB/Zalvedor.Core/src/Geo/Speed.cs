/*
 * Holds a speed as metres per second, built from knots publicly or from m/s inside the assembly,
 * and read back as knots through Value. Multiplying by a TimeSpan gives a Distance, and the knot
 * factor is derived from Distance's nautical-mile constant, so the two types agree. Comparison,
 * equality and hashing use the stored double directly.
 */
using System.Globalization;

namespace Zalvedor.Core.Geo;

/// <summary>
/// A speed, held in metres per second; it may be negative.
/// </summary>
public readonly struct Speed : IEquatable<Speed>, IComparable<Speed>
{
    /// <summary>
    /// 1852 / 3600 is about 0.5144 m/s per knot, so 10 kn is stored as about 5.144.
    /// </summary>
    private const double MetresPerSecondPerKnot = Distance.MetresPerNauticalMile / 3600.0;

    private readonly double _metresPerSec;

    private Speed(double metresPerSec)
    {
        _metresPerSec = metresPerSec;
    }

    public static Speed Zero => default;

    public static Speed FromKnots(double knots) => new Speed(knots * MetresPerSecondPerKnot);

    internal static Speed FromMetresPerSec(double metresPerSec) => new Speed(metresPerSec);

    public double MetresPerSec => _metresPerSec;

    /// <summary>
    /// False for a speed made from NaN or infinity.
    /// </summary>
    public bool IsValid => double.IsFinite(_metresPerSec);

    /// <summary>
    /// The speed in knots.
    /// </summary>
    public double Value() => _metresPerSec / MetresPerSecondPerKnot;

    /// <summary>
    /// Keeps the magnitude only, e.g. -3 kn becomes 3 kn.
    /// </summary>
    public Speed Absolute() => new Speed(Math.Abs(_metresPerSec));

    /// <summary>
    /// e.g. 10 kn for 30 minutes: 5.1444 * 1800 is about 9260 m, which is 5 NM.
    /// </summary>
    public static Distance operator *(Speed s, TimeSpan t) => Distance.FromMetres(s._metresPerSec * t.TotalSeconds);
    public static Speed operator -(Speed a, Speed b) => new Speed(a._metresPerSec - b._metresPerSec);
    public static bool operator <(Speed a, Speed b) => a._metresPerSec < b._metresPerSec;
    public static bool operator >(Speed a, Speed b) => a._metresPerSec > b._metresPerSec;

    public int CompareTo(Speed other) => _metresPerSec.CompareTo(other._metresPerSec);
    public bool Equals(Speed other) => _metresPerSec.Equals(other._metresPerSec);
    public override bool Equals(object? obj) => obj is Speed s && Equals(s);
    public override int GetHashCode() => _metresPerSec.GetHashCode();
    public static bool operator ==(Speed a, Speed b) => a.Equals(b);
    public static bool operator !=(Speed a, Speed b) => !a.Equals(b);

    /// <summary>
    /// Knots with at most two decimals in the invariant culture, e.g. "12.5 kn".
    /// </summary>
    public override string ToString() => Value().ToString("0.##", CultureInfo.InvariantCulture) + " kn";
}
