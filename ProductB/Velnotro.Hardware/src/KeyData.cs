/*
 * Growable byte buffer in which key payloads are built. Append overloads write each value in its
 * binary form, and CreateDataReader hands readers an array copy of the bytes.
 */
using System;
using System.Collections.Generic;

namespace Velnotro.Hardware
{
    internal class KeyData
    {
        private readonly List<byte> _dataBytes;

        public KeyData()
        {
            _dataBytes = new List<byte>();
        }

        public KeyData(IEnumerable<byte> dataBytes)
        {
            _dataBytes = new List<byte>(dataBytes);
        }

        public int Length
        {
            get { return _dataBytes.Count; }
        }

        public IEnumerable<byte> Bytes
        {
            // Returns a copy, so callers cannot change the stored bytes.
            get { return new List<byte>(_dataBytes); }
        }

        public KeyDataReader CreateDataReader()
        {
            return new KeyDataReader(_dataBytes.ToArray());
        }

        public void Insert(int index, byte data)
        {
            _dataBytes.Insert(0, data);
        }

        public void Append(byte data)
        {
            _dataBytes.Add(data);
        }

        public void Append(string hexData)
        {
            _dataBytes.AddRange(hexData.GetHexAsBytes());
        }

        public void Append(uint data)
        {
            // BitConverter writes in machine byte order, which is little-endian on the usual
            // platforms.
            _dataBytes.AddRange(BitConverter.GetBytes(data));
        }

        public void Append(ushort sixteenBitUnsigned)
        {
            _dataBytes.AddRange(BitConverter.GetBytes(sixteenBitUnsigned));
        }

        public void Append(bool data)
        {
            _dataBytes.Add(Convert.ToByte(data));
        }

        public void Append(DateTime data)
        {
            _dataBytes.AddRange(PackDateTime(data));
        }

        public void Append(List<byte> data)
        {
            _dataBytes.AddRange(data);
        }

        /// <summary>
        /// Packs a date into 4 bytes. The high 16 bits hold year-2000 in bits 0–6 and the day of
        /// year in bits 7–15, so years 2000–2127 fit. The low 16 bits hold seconds since midnight
        /// halved. Example: 2024-03-01 10:00:00 gives 24 | 61&lt;&lt;7 = 7832 and 36000/2 = 18000.
        /// </summary>
        private byte[] PackDateTime(DateTime val)
        {
            var year = val.Year - 2000;
            if (year < 0)
            {
                throw new Exception("Cannot pack dates before the year 2000");
            }
            var doy = val.DayOfYear;
            var yearAndDoy = (ushort)(year | (doy << 7));

            var backing = (uint)yearAndDoy << 16;

            // Halving keeps the largest value, 86399 seconds, under 65536, at the cost of dropping
            // odd seconds.
            var tenOClock = ((val.Hour * 60 + val.Minute) * 60 + val.Second) / 2;

            backing |= (ushort)tenOClock;

            var bytes = BitConverter.GetBytes(backing);

            return bytes;
        }
    }
}
