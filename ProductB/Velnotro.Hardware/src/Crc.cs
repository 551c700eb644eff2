/*
 * Computes a 16-bit CRC with the reflected CCITT polynomial 0x8408, initial value 0xFFFF and a
 * final complement, then returns it with its two bytes swapped.
 */
using System.Collections.Generic;

namespace Velnotro.Hardware
{
    internal class Crc
    {
        public static ushort Crc16(List<byte> bytes)
        {
            ushort crc = 0xffff;

            // Empty input returns 0 straight away.
            if (bytes.Count == 0)
            {
                return (ushort)~crc;
            }
            foreach (byte b in bytes)
            {
                ushort d = (ushort)(0xFF & b);
                for (int i = 0; i < 8; i++, d >>= 1)
                {
                    if (((crc & 0x0001) ^ (d & 0x0001)) > 0)
                    {
                        crc = (ushort)((crc >> 1) ^ 0x8408);
                    }
                    else
                    {
                        crc >>= 1;
                    }
                }
            }
            crc = (ushort)~crc;
            ushort tmp = crc;
            // Swaps the bytes, so 0x1234 becomes 0x3412. Key writes the high and then the low byte
            // of this swapped value and reads them back in the same way.
            return (ushort)((crc << 8) | ((tmp >> 8) & 0xff));
        }
    }
}
