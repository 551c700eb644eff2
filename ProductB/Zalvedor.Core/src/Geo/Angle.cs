using System.Globalization;

namespace Zalvedor.Core.Geo;

/// <summary>
/// A signed angle, held in degrees. Unlike <see cref="Bearing"/> it is not wrapped into a circle,
/// so it can also carry turns and rates of turn.
/// </summary>
public readonly struct Angle : IEquatable<Angle>
{
    private readonly double _degrees;

    public Angle(double value, AngleUnits units)
    {
        _degrees = units == AngleUnits.Radians ? value * 180.0 / Math.PI : value;
    }

    public static Angle Zero => default;

    public static Angle Degree => new Angle(1.0, AngleUnits.Degrees);

    public static Angle FromDegrees(double degrees) => new Angle(degrees, AngleUnits.Degrees);

    public double Degrees => _degrees;

    internal double Radians => _degrees * Math.PI / 180.0;

    public static Angle operator +(Angle a, Angle b) => FromDegrees(a._degrees + b._degrees);
    public static Angle operator -(Angle a, Angle b) => FromDegrees(a._degrees - b._degrees);
    public static Angle operator *(Angle a, double f) => FromDegrees(a._degrees * f);
    public static Angle operator *(double f, Angle a) => FromDegrees(a._degrees * f);
    public static Angle operator /(Angle a, double d) => FromDegrees(a._degrees / d);

    /// <summary>
    /// The bearing wraps the angle into 0 to 360 degrees, so -90 gives 270.
    /// </summary>
    public static explicit operator Bearing(Angle a) => Bearing.FromDegrees(a._degrees);
    public static explicit operator Angle(Bearing b) => FromDegrees(b.ToDegrees());

    public bool Equals(Angle other) => _degrees.Equals(other._degrees);
    public override bool Equals(object? obj) => obj is Angle a && Equals(a);
    public override int GetHashCode() => _degrees.GetHashCode();
    public static bool operator ==(Angle a, Angle b) => a.Equals(b);
    public static bool operator !=(Angle a, Angle b) => !a.Equals(b);

    public override string ToString() => _degrees.ToString("0.###", CultureInfo.InvariantCulture) + "°";
}
