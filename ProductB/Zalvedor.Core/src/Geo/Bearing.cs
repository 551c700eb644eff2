using System.Globalization;

namespace Zalvedor.Core.Geo;

/// <summary>
/// A direction measured clockwise from true north, always held between 0 (inclusive) and 360
/// degrees (exclusive).
/// </summary>
public readonly struct Bearing : IEquatable<Bearing>
{
    private readonly double _degrees;

    public Bearing(double degrees)
    {
        _degrees = Wrap(degrees);
    }

    public static Bearing Zero => default;

    public static Bearing FromDegrees(double degrees) => new Bearing(degrees);

    /// <summary>
    /// False for a bearing made from NaN or infinity.
    /// </summary>
    public bool IsValid => double.IsFinite(_degrees);

    public double ToDegrees() => _degrees;

    internal double Radians => _degrees * Math.PI / 180.0;

    internal static double Wrap(double degrees)
    {
        var d = degrees % 360.0;
        if (d < 0) d += 360.0;
        // -1e-15 % 360 + 360 rounds to 360 itself.
        return d >= 360.0 ? 0.0 : d;
    }

    public static Bearing operator +(Bearing a, Bearing b) => new Bearing(a._degrees + b._degrees);
    public static Bearing operator -(Bearing a, Bearing b) => new Bearing(a._degrees - b._degrees);

    public bool Equals(Bearing other) => _degrees.Equals(other._degrees);
    public override bool Equals(object? obj) => obj is Bearing b && Equals(b);
    public override int GetHashCode() => _degrees.GetHashCode();
    public static bool operator ==(Bearing a, Bearing b) => a.Equals(b);
    public static bool operator !=(Bearing a, Bearing b) => !a.Equals(b);

    public override string ToString() => _degrees.ToString("0.#", CultureInfo.InvariantCulture) + "° T";
}
