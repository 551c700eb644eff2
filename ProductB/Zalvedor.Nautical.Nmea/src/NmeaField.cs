/*
 * Wraps the span of a single sentence field without copying it. It compares fields by their
 * characters and parses numbers with the invariant culture, returning null rather than throwing on
 * bad input.
 */
using Zalvedor.Core.Geo;
using System.Globalization;

namespace Zalvedor.Nautical.Nmea;
public readonly ref struct NmeaField
{
	private readonly ReadOnlySpan<char> _span;

	internal NmeaField(ReadOnlySpan<char> span)
	{
		this._span = span;
	}

	public int Length => _span.Length;

	public ReadOnlySpan<char> AsSpan() => _span;

	public char this[int index] => _span[index];

	public static implicit operator ReadOnlySpan<char>(NmeaField a) => a.AsSpan();

	public static bool operator ==(NmeaField a, ReadOnlySpan<char> b) => a.AsSpan().SequenceEqual(b);
	public static bool operator !=(NmeaField a, ReadOnlySpan<char> b) => !(a == b);

	public static bool operator ==(NmeaField left, NmeaField right) => left.AsSpan().SequenceEqual(right.AsSpan());
	public static bool operator !=(NmeaField left, NmeaField right) => !(left == right);

	public override string ToString() => _span.ToString();
	/// <summary>
	/// The number is taken as degrees, and an empty or non-numeric field gives null.
	/// </summary>
	public Angle? ParseAngle() => ParseDouble() is double value ? Angle.FromDegrees(value) : null;


	public double? ParseDouble()
	{
		// NumberStyles.Float accepts a sign, a decimal point, an exponent and surrounding
		// whitespace, but not thousands separators.
		return
			double.TryParse(_span, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)
				? d
				: null;
	}

	public int? ParseInt()
	{
		return
			int.TryParse(_span, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)
				? i
				: null;
	}

	/// <summary>
	/// A ref struct cannot be boxed, so no NmeaField ever reaches this method. Hashing throws,
	/// which prevents use as a dictionary key.
	/// </summary>
	public override bool Equals(object? obj) => false;

	public override int GetHashCode() => throw new NotSupportedException();
}
