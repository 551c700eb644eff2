using System;
using System.Globalization;
using System.Text;

namespace VelnoTro.Utils
{
    /// <summary>
    /// Number formats and the UU-encoding in which the project and settings files keep free text
    /// (labels, paths, URLs) as one token without spaces.
    /// </summary>
    public static class UFormat
    {
        /// <summary>
        /// The decimal separator of the user's culture.
        /// </summary>
        public static string DecimalSeparator
        {
            get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }

        /// <summary>
        /// Numbers are stored with a dot, whatever the culture.
        /// </summary>
        public static string DecimalToString(decimal value, int decimalPlaces)
        {
            return value.ToString("F" + decimalPlaces, CultureInfo.InvariantCulture);
        }

        public static decimal ToDecimal(string value)
        {
            return decimal.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static bool IsNumber(string value)
        {
            double d;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        /// <summary>
        /// UU-encodes the UTF-8 bytes of the text: lines of up to 45 bytes, each a length
        /// character and 4 characters per 3 bytes, zero written as '`', joined without line breaks.
        /// An empty (or null) text gives "`".
        /// </summary>
        public static string UUEncode(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            var sb = new StringBuilder();
            int pos = 0;
            do
            {
                int n = Math.Min(45, bytes.Length - pos);
                sb.Append(UUChar(n));
                for (int i = 0; i < n; i += 3)
                {
                    int b0 = bytes[pos + i];
                    int b1 = i + 1 < n ? bytes[pos + i + 1] : 0;
                    int b2 = i + 2 < n ? bytes[pos + i + 2] : 0;
                    sb.Append(UUChar(b0 >> 2));
                    sb.Append(UUChar(((b0 << 4) | (b1 >> 4)) & 63));
                    sb.Append(UUChar(((b1 << 2) | (b2 >> 6)) & 63));
                    sb.Append(UUChar(b2 & 63));
                }
                pos += n;
            } while (pos < bytes.Length);
            return sb.ToString();
        }

        /// <summary>
        /// Inverse of UUEncode; throws FormatException on text that is not UU-encoded.
        /// </summary>
        public static string UUDecode(string encoded)
        {
            var bytes = new System.Collections.Generic.List<byte>();
            int pos = 0;
            do
            {
                int n = UUValue(encoded, pos++);
                if (n > 45) throw new FormatException("Not a UU-encoded text");
                for (int i = 0; i < n; i += 3)
                {
                    int c0 = UUValue(encoded, pos), c1 = UUValue(encoded, pos + 1),
                        c2 = UUValue(encoded, pos + 2), c3 = UUValue(encoded, pos + 3);
                    pos += 4;
                    bytes.Add((byte)((c0 << 2) | (c1 >> 4)));
                    if (i + 1 < n) bytes.Add((byte)(((c1 << 4) | (c2 >> 2)) & 255));
                    if (i + 2 < n) bytes.Add((byte)(((c2 << 6) | c3) & 255));
                }
            } while (pos < encoded.Length);
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        private static char UUChar(int value)
        {
            return value == 0 ? '`' : (char)(value + 32);
        }

        private static int UUValue(string encoded, int index)
        {
            if (index >= encoded.Length || encoded[index] < 32 || encoded[index] > 96)
                throw new FormatException("Not a UU-encoded text");
            return (encoded[index] - 32) & 63;
        }
    }
}
