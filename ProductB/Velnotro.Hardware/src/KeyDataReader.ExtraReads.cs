/*
 * Reads fixed-size values from the shared _bitStream buffer at _readPosition and moves that cursor
 * past each value, so calls must follow the order of the fields in the buffer; it also unpacks a
 * 32-bit packed date.
 */
using System;

namespace Velnotro.Hardware
{
    internal partial class KeyDataReader
    {
        public ulong ReadUlong()
        {
            ulong result = BitConverter.ToUInt64(_bitStream, _readPosition);
            
            _readPosition += 8;
            return result;
        }

        public ushort ReadUshort()
        {
            ushort result = BitConverter.ToUInt16(_bitStream, _readPosition);

            _readPosition += 2;
            return result;
        }

        public char ReadChar()
        {
            char result =  BitConverter.ToChar(_bitStream, _readPosition);
            _readPosition += 2;
            return result;
        }

        #region Private methods

        DateTime UnpackDateTime(uint packedDt)
        {
            ushort pack16 = (ushort)(packedDt >> 0x10);
            // In the high 16 bits, the low 7 bits are years after 2000, and bit 7 upward gives a
            // one-based day of the year.
            int year = (pack16 & 0x7f) + 2000;
            int part2 = (byte)((byte)(pack16 & 0x80) >> 0x7) | (pack16 >> 0x7);
            // The low 16 bits count two-second steps, so 30 gives 60 seconds.
            double part3 = (double)((ushort)packedDt * 2);
            DateTime result = new DateTime(year, 1, 1);
            // Day 1 adds nothing here, which gives January 1.
            result = result.AddDays(part2 - 1);
            result = result.AddSeconds(part3);
            return result;
        }

        #endregion
    }
}
