/*
 * Arbitrary-length unsigned integer held as little-endian bytes, used to convert between raw key
 * bytes and text in a 32-character alphabet that has no I, L, O or S. Parsing text builds the
 * number with base-256 multiply and add. Encoding builds a second number whose bytes are base-32
 * digits (0–31), then maps each digit through Base32Set, most significant first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Velnotro.Hardware
{
    internal class Base32
    {
        /// <summary>
        /// A character's index in this string is its digit value. Key's padding and SanitiseKey
        /// rely on index 0 being '0'.
        /// </summary>
        internal static string Base32Set = "0123456789ABCDEFGHJKMNPQRTUVWXYZ";
        /// <summary>
        /// Index 0 is the least significant byte. In EncodedString's res, each entry is a base-32
        /// digit instead of a byte.
        /// </summary>
        private List<byte> _bytes;

        public Base32()
        {
            _bytes = new List<byte>();
        }

        public Base32(List<byte> bytes)
        {
            _bytes = bytes;
        }

        public Base32(string encodedString) : this()
        {
            Base32 multiplier = new Base32(1);
            Base32 tmp = new Base32(32);

            // Digits are taken least significant first, with the multiplier growing by 32 each
            // step, so "10" gives 0*1 + 1*32 = 32. A character outside the set throws
            // ArgumentException.
            foreach (char ch in encodedString.ToCharArray().Reverse())
            {
                int val = CharAsInt(Base32Set, ch);
                if (val < 0)
                {
                    throw new ArgumentException("Not a valid Base32 digit: " + ch, "encodedString");
                }
                Base32 summand = new Base32(val);
                summand.MultiplyBy(multiplier);
                Add(summand);
                multiplier.MultiplyBy(tmp);
            }
        }

        /// <summary>
        /// Little-endian four-byte form of n; for example 32 becomes {32,0,0,0}.
        /// </summary>
        private Base32(int n)
        {
            _bytes = new List<byte>(4);
            for (int i = 0; i < 4; ++i)
            {
                _bytes.Add((byte)n);
                n >>= 8;
            }
        }

        public IList<byte> Data()
        {
            return new List<byte>(_bytes);
        }

        /// <summary>
        /// Bit j of byte k adds 2^(8k+j), kept in base-32 digits, to res. For example {33} has bits
        /// 0 and 5 set, which adds 1 and 32 to give digits {1,1,0,0} and the text "0011". Leading
        /// '0's follow the digit width, and empty input yields "".
        /// </summary>
        public string EncodedString()
        {
            Base32 powersOf256 = new Base32(1);
            Base32 res = new Base32();
            foreach (byte b in _bytes)
            {
                byte b2 = b;
                for (int i = 0; i < 8; ++i)
                {
                    if ((b2 & 1) != 0)
                    {
                        res.AddBase32(powersOf256);
                    }
                    powersOf256.AddBase32(powersOf256);
                    b2 >>= 1;
                }
            }

            StringBuilder sb = new StringBuilder();
            foreach (byte b in res.Data().Reverse())
            {
                sb.Append(Base32Set[b]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Adds in base 32: each position wraps at 32 and carries one, and a final carry appends a
        /// new top digit of 1. The largest position sum, 31+31+1, still fits in a byte.
        /// </summary>
        private void AddBase32(Base32 other)
        {
            int len = _bytes.Count > other._bytes.Count ? _bytes.Count : other._bytes.Count;
            byte[] tmp = new byte[len];

            bool carry = false;
            for (int i = 0; i < len; ++i)
            {
                if (i < _bytes.Count)
                {
                    tmp[i] = _bytes[i];
                }
                if (i < other._bytes.Count)
                {
                    tmp[i] += other._bytes[i];
                }
                if (carry)
                {
                    ++tmp[i];
                }
                if (tmp[i] >= 32)
                {
                    tmp[i] -= 32;
                    carry = true;
                }
                else
                {
                    carry = false;
                }
            }
            List<byte> res = new List<byte>(tmp);
            if (carry)
            {
                res.Add(1);
            }
            _bytes = res;
        }

        /// <summary>
        /// Adds in base 256, using a 16-bit sum so the carry shows up in bit 8. A carry out of the
        /// top byte appends 1, so the result can grow by one byte.
        /// </summary>
        private void Add(Base32 other)
        {
            int len = _bytes.Count > other._bytes.Count ? _bytes.Count : other._bytes.Count;
            byte[] arr = new byte[len];

            bool carry = false;
            for (int i = 0; i < len; ++i)
            {
                ushort sum16 = 0;    // We'll represent the sum of two bytes as a 16 bit integer
                if (i < _bytes.Count)
                {
                    sum16 = _bytes[i];
                }
                if (i < other._bytes.Count)
                {
                    sum16 += other._bytes[i];
                }
                if (carry)
                {
                    ++sum16;
                }
                arr[i] = (byte)(sum16);
                carry = (sum16 & 0x100) != 0;
            }
            List<byte> res = new List<byte>(arr);
            if (carry)
            {
                res.Add(1);
            }
            _bytes = res;
        }

        /// <summary>
        /// Shift-and-add: for each set bit of this number it adds other shifted by that bit's
        /// position, obtained by doubling tmp each step. tmp is a separate copy, so other keeps its
        /// value.
        /// </summary>
        private void MultiplyBy(Base32 other)
        {
            Base32 res = new Base32();
            Base32 tmp = new Base32(new List<byte>(other.Data()));
            for (int i = 0; i < _bytes.Count; ++i)
            {
                byte b = _bytes[i];
                for (int j = 0; j < 8; ++j)
                {
                    if ((b & 1) != 0)
                    {
                        res.Add(tmp);
                    }
                    tmp.Add(tmp);
                    b >>= 1;
                }
            }
            _bytes = res._bytes;
        }

        /// <summary>
        /// Linear search; returns -1 for any character not in the set.
        /// </summary>
        private int CharAsInt(string charSet, char ch)
        {
            for (int i = 0; i < charSet.Length; ++i)
            {
                if (ch == charSet[i])
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
