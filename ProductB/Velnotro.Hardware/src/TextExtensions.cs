/*
 * Converts hexadecimal text to bytes, two digits per byte.
 */
using System;

namespace Velnotro.Hardware
{
    public static class TextExtensions
    {
        /// <summary>
        /// Expects an even number of hex digits in either case; "0AFF" gives {0x0A, 0xFF}.
        /// </summary>
        public static byte[] GetHexAsBytes(this string hex)
        {
            int len = hex.Length;
            byte[] bytes = new byte[len / 2];
            for (int i = 0; i < len; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }
            return bytes;
        }
    }
}
