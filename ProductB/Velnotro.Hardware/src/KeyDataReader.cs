/*
 * Reads values one after another from a byte array with a single cursor, which each read moves
 * past the bytes it used, so fields must be read in the order they were stored. The other part of
 * this partial class adds readers that share the same cursor.
 */
using System;

namespace Velnotro.Hardware
{
    internal partial class KeyDataReader
    {
        private byte[] _bitStream;
        /// <summary>
        /// Offset of the next unread byte; it starts at zero and only moves forward.
        /// </summary>
        private int _readPosition;

        internal KeyDataReader(byte[] bitStream)
        {
            _bitStream = bitStream;
            _readPosition = 0;
        }

        internal uint ReadUint()
        {
            var result = BitConverter.ToUInt32(_bitStream, _readPosition);
            _readPosition += sizeof (uint);
            return result;
        }

        internal ushort ReadWord()
        {
            var result = BitConverter.ToUInt16(_bitStream, _readPosition);
            _readPosition += sizeof (ushort);
            return result;
        }

        internal byte ReadByte()
        {
            var result = _bitStream[_readPosition];
            _readPosition += sizeof (byte);
            return result;
        }

        internal bool ReadBool()
        {
            // Any non-zero byte reads as true.
            return ReadByte() > 0 ? true : false;
        }

        public DateTime ReadDateTime()
        {
            var valRaw = BitConverter.ToUInt32(_bitStream, _readPosition);
            _readPosition += sizeof (uint);

            // Example: raw 0x0098001E has low word 30, so 60 seconds, and high word 0x98, so year
            // 24 and day 1, giving 1 January 2024 00:01:00.
            var time = (valRaw & 65535)*2;

            valRaw >>= 16;

            var yearAndDayOfYear = (ushort) valRaw;
            var doy = yearAndDayOfYear >> 7;
            var year = yearAndDayOfYear & 127;

            var result = new DateTime(year + 2000, 1, 1).AddDays(doy - 1).AddSeconds(time);
            return result;
        }
    }
}
