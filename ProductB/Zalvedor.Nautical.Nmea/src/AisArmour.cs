/*
 * Unpacks AIS armoured text into a packed bit buffer. Each character is mapped to a 6-bit value,
 * then Doff writes those values most significant bit first through a BitPlayer, dropping padding
 * bits from the last character.
 */
using System;

namespace Zalvedor.Nautical.Nmea
{
    internal static class AisArmour
    {
        public static void Decode6Bit(Span<byte> payload)
        {
            for (var i = 0; i < payload.Length; ++i)
            {
                // '0' (48) becomes 0 and 'W' (87) becomes 39; '`' (96) gives 48, above 40, so 8
                // more is removed to give 40, and 'w' ends at 63.
                payload[i] -= 48;
                if(payload[i] > 40)
                    payload[i] -= 8;
            }
        }

        public static void Doff(ReadOnlySpan<byte> armouredPayload, int paddingBits, ref BitPlayer bitter)
        {
            // The input span is read-only, so the in-place decoding runs on a stack copy.
            Span<byte> decodedPayload = stackalloc byte[armouredPayload.Length];
            armouredPayload.CopyTo(decodedPayload);
            
            Decode6Bit(decodedPayload);

            for (var i = 0; i < decodedPayload.Length; i++)
            {
                // stop either when done with this pack or if we're on the last and we wish to skip some padding bits
                var endBit = i != decodedPayload.Length - 1 ? 0 : paddingBits;

                for (var bit = 5; bit >= endBit; bit--)
                {
                    var offset = 1 << bit;
                    // Each pass yields one bit as 0 or 1; with paddingBits 2 the last character
                    // gives only bits 5 down to 2.
                    var mask = (decodedPayload[i] & offset) >> bit;
                    bitter.WriteBit((byte) mask);
                }
            }
        }

        public static byte[] Doff(ReadOnlySpan<byte> armouredPayload, int paddingBits = 0)
        {
            // Bits are rounded up to whole bytes: 28 characters with no padding give 168 bits, so
            // 21 bytes.
            var result = new byte[(armouredPayload.Length * 6 - paddingBits + 7) / 8];

            var parser = new BitPlayer(result);
            Doff(armouredPayload, paddingBits, ref parser);

            return result;
        }
    }
}
