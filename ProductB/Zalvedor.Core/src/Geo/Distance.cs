/*
 * Represents a length as one double in metres, converting from nautical miles at exactly 1852 m
 * each. The constructor converts to metres once, so arithmetic, ordering, equality and hashing all
 * work on the same stored value. Nautical miles are produced again only when the value is read
 * through Value. Equality is exact on the double, so values reached by different arithmetic can
 * compare unequal; Identical and Equals give the same answer.
 */
using System.Globalization;

namespace Zalvedor.Core.Geo;

/// <summary>
/// A length, held in metres.
/// </summary>
public readonly struct Distance : IEquatable<Distance>, IComparable<Distance>
{
    public enum Units
    {
        Nm,
        Metres
    }

    internal const double MetresPerNauticalMile = 1852.0;

    private readonly double _metres;

    public Distance(double value, Units units)
    {
        // Only Nm is scaled and every other unit is taken as metres, e.g. new Distance(2,
        // Units.Nm) stores 3704.
        _metres = units == Units.Nm ? value * MetresPerNauticalMile : value;
    }

    /// <summary>
    /// default has _metres equal to 0, so Zero needs no constructor call.
    /// </summary>
    public static Distance Zero => default;
    public static Distance Metre => FromMetres(1.0);
    public static Distance NauticalMile => FromMetres(MetresPerNauticalMile);

    public static Distance FromMetres(double metres) => new Distance(metres, Units.Metres);

    /// <summary>
    /// False for a distance made from NaN or infinity.
    /// </summary>
    public bool IsValid => double.IsFinite(_metres);

    public double ToMetres() => _metres;

    /// <summary>
    /// The value in the given unit; nautical miles when none is given.
    /// </summary>
    public double Value(Units units = Units.Nm) => units == Units.Nm ? _metres / MetresPerNauticalMile : _metres;

    /// <summary>
    /// Exact equality of the stored values, with no tolerance.
    /// </summary>
    public bool Identical(Distance other) => _metres.Equals(other._metres);

    public static Distance operator +(Distance a, Distance b) => FromMetres(a._metres + b._metres);
    public static Distance operator -(Distance a, Distance b) => FromMetres(a._metres - b._metres);
    public static Distance operator *(Distance a, double f) => FromMetres(a._metres * f);
    public static Distance operator *(double f, Distance a) => FromMetres(a._metres * f);
    public static Distance operator /(Distance a, double d) => FromMetres(a._metres / d);
    public static bool operator <(Distance a, Distance b) => a._metres < b._metres;
    public static bool operator >(Distance a, Distance b) => a._metres > b._metres;
    public static bool operator <=(Distance a, Distance b) => a._metres <= b._metres;
    public static bool operator >=(Distance a, Distance b) => a._metres >= b._metres;

    public int CompareTo(Distance other) => _metres.CompareTo(other._metres);
    /// <summary>
    /// double.Equals treats two NaN values as equal, so two invalid distances are == to each other,
    /// while &lt;, &gt;, &lt;= and &gt;= involving NaN are all false.
    /// </summary>
    public bool Equals(Distance other) => _metres.Equals(other._metres);
    public override bool Equals(object? obj) => obj is Distance d && Equals(d);
    public override int GetHashCode() => _metres.GetHashCode();
    public static bool operator ==(Distance a, Distance b) => a.Equals(b);
    public static bool operator !=(Distance a, Distance b) => !a.Equals(b);

    /// <summary>
    /// Metres with at most three decimals in the invariant culture, e.g. 1852.0004 prints as "1852
    /// m".
    /// </summary>
    public override string ToString() => _metres.ToString("0.###", CultureInfo.InvariantCulture) + " m";
}
