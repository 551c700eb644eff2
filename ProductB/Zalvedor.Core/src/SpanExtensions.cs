using System.Globalization;

namespace Zalvedor.Core;

/// <summary>
/// Text helpers over spans for fixed-layout ASCII records.
/// </summary>
public static class SpanExtensions
{
    /// <summary>
    /// Parses invariant decimal digits; throws FormatException for anything else.
    /// </summary>
    public static int ParseInt(this ReadOnlySpan<char> span) =>
        int.Parse(span, NumberStyles.Integer, CultureInfo.InvariantCulture);

    /// <summary>
    /// Returns the text before the first <paramref name="separator"/> and sets
    /// <paramref name="rest"/> to the text after it; with no separator the whole span is returned
    /// and <paramref name="rest"/> becomes empty.
    /// </summary>
    public static ReadOnlySpan<char> Split(this ReadOnlySpan<char> span, char separator, ref ReadOnlySpan<char> rest)
    {
        int i = span.IndexOf(separator);
        if (i < 0)
        {
            rest = ReadOnlySpan<char>.Empty;
            return span;
        }
        rest = span.Slice(i + 1);
        return span.Slice(0, i);
    }

    /// <summary>
    /// Reads hex digit pairs into <paramref name="bytes"/>; the span must hold two digits per
    /// byte.
    /// </summary>
    public static void GetHexAsBytes(this ReadOnlySpan<char> hex, Span<byte> bytes)
    {
        if (hex.Length != bytes.Length * 2)
        {
            throw new ArgumentException("Hex text must hold two digits per byte");
        }
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] = (byte)(HexValue(hex[2 * i]) << 4 | HexValue(hex[2 * i + 1]));
        }
    }

    private static int HexValue(char c) => c switch
    {
        >= '0' and <= '9' => c - '0',
        >= 'A' and <= 'F' => c - 'A' + 10,
        >= 'a' and <= 'f' => c - 'a' + 10,
        _ => throw new FormatException($"'{c}' is not a hex digit")
    };

    private const string HexDigits = "0123456789ABCDEF";

    /// <summary>
    /// Writes each byte as two upper-case hex digits, as ASCII bytes.
    /// </summary>
    public static void GetBytesAsHex(this Span<byte> bytes, Span<byte> asciiHex)
    {
        for (int i = 0; i < bytes.Length; i++)
        {
            asciiHex[2 * i] = (byte)HexDigits[bytes[i] >> 4];
            asciiHex[2 * i + 1] = (byte)HexDigits[bytes[i] & 0xF];
        }
    }

    /// <summary>
    /// Writes each byte as two upper-case hex digits.
    /// </summary>
    public static void GetBytesAsHex(this Span<byte> bytes, Span<char> hex)
    {
        for (int i = 0; i < bytes.Length; i++)
        {
            hex[2 * i] = HexDigits[bytes[i] >> 4];
            hex[2 * i + 1] = HexDigits[bytes[i] & 0xF];
        }
    }

    /// <summary>
    /// Writes the characters as ASCII bytes from <paramref name="offset"/>; returns the count.
    /// </summary>
    public static int WriteAsciiBytes(this ReadOnlySpan<char> text, Span<byte> bytes, int offset)
    {
        for (int i = 0; i < text.Length; i++)
        {
            bytes[offset + i] = (byte)text[i];
        }
        return text.Length;
    }

    public static int WriteAsciiBytes(this string text, Span<byte> bytes, int offset) =>
        text.AsSpan().WriteAsciiBytes(bytes, offset);
}
