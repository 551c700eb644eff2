/*
 * Converts both ways between raw key bytes and dashed base-32 key text. Encoding appends a CRC and
 * a schema byte to the data, encrypts the whole with a table derived from a 64-bit code, and
 * formats the result in groups of five. Decoding sanitises and parses the text, reads the schema
 * from the last byte, decrypts, and checks the CRC before exposing the data. Both directions must
 * use the same code, or the CRC check fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Velnotro.Hardware
{
    internal class Key
    {
        private const int CharsPerGroup = 5;

        /// <summary>
        /// Round values for the cipher. 25 entries cover the 24 used by 12 rounds (indices 0–23).
        /// </summary>
        private uint[] _table;

        // EXTERNAL INTERFACE
        //
        public Key(ulong code, string cipherText) : this(code)
        {
            // The schema is read before decryption because the cipher windows stop one byte short
            // of the end, so the last byte is never encrypted.
            IList<byte> bytes = BinaryFromString(cipherText);
            Schema = bytes[bytes.Count - 1];
            if (Schema == 0)
            {
                throw new FormatException("Schema is invalid " + cipherText);
            }
            List<byte> decrypted = Decrypt(bytes);
            // The plaintext is laid out as data, two CRC bytes, then the schema, and pos points at
            // the first CRC byte.
            int pos = decrypted.Count - 3;
            ushort recordedChecksum = (ushort)(decrypted[pos + 1] | (decrypted[pos] << 8));
            List<byte> input = new List<byte>(decrypted.GetRange(0, pos));
            ushort calculatedChecksum = Crc.Crc16(input);
            // A wrong code or damaged text almost always ends here, and DecodeKeys relies on this
            // FormatException to move on to the next identity.
            if (recordedChecksum != calculatedChecksum)
            {
                throw new FormatException("CRC failure " + cipherText);
            }
            Data = new KeyData(input);
        }

        public Key(ulong code, KeyData keyData, int schema) : this(code)
        {
            Data = keyData;
            Schema = schema;
        }

        /// <summary>
        /// The table comes from the low and high 32-bit halves of the code, XORed into an array
        /// that starts zeroed.
        /// </summary>
        private Key(ulong code)
        {
            uint lo = (uint)code;
            uint hi = (uint)(code >> 32);
            _table = new uint[25];
            _table.Initialize();
            for (int n = 0; n < 25; ++n)
            {
                _table[n] ^= PsuedoRand(lo);
            }
            for (int n = 0; n < 25; ++n)
            {
                _table[n] ^= PsuedoRand(hi);
            }
        }

        public KeyData Data { get; private set; }

        public int Schema { get; private set; }

        public string CipherText()
        {
            return StringFromBinary(CipherBinary());
        }

        /// <summary>
        /// Pads the second part on the left with '0' so the combined length is a multiple of five;
        /// for example "AB" and "1" give length 3, become "AB001", and format as "AB001".
        /// </summary>
        public static string FormatKey(string csFirstPart, string csSecondPart)
        {
            string sanitisedFirstPart = SanitiseKey(csFirstPart);
            string sanitisedSecondPart = SanitiseKey(csSecondPart);
            int len = sanitisedFirstPart.Length + sanitisedSecondPart.Length;
            int num = (5 - (len % 5)) % 5;
            return AddSeparators(sanitisedFirstPart + sanitisedSecondPart.PadLeft(sanitisedSecondPart.Length + num, Base32.Base32Set[0]));
        }

        /// <summary>
        /// The output is Data.Length + 3 bytes, and the CRC covers only the data bytes.
        /// </summary>
        public List<byte> CipherBinary()
        {
            List<byte> bytes = new List<byte>(Data.Length + 3);
            bytes.AddRange(Data.Bytes);
            ushort crc16 = Crc.Crc16(bytes);
            bytes.Add((byte)(crc16 >> 8));
            bytes.Add((byte)crc16);
            bytes.Add((byte)Schema);

            return Encrypt(bytes);
        }

        // INTERNALS
        //
        private string StringFromBinary(List<byte> encrypted)
        {
            // Padding on the left with '0' up to a multiple of five keeps the numeric value
            // unchanged and meets AddSeparators' length rule.
            Base32 b32 = new Base32(encrypted);
            string key = b32.EncodedString();

            key = PadToLength(key);
            key = AddSeparators(key);

            return key;
        }

        private IList<byte> BinaryFromString(string key)
        {
            // Sanitising first means dashes, spaces and look-alike letters in typed keys are
            // tolerated.
            Base32 b32 = new Base32(SanitiseKey(key));
            return b32.Data();
        }

        // CIPHER
        //
        private List<byte> Encrypt(IEnumerable<byte> bytes)
        {
            // Slides an 8-byte window one byte at a time from offset 0 to n-9. Each window's two
            // little-endian words go through 12 rounds of XOR, data-dependent left rotation and a
            // table add, and are written back before the next window. As a result the last byte is
            // never changed, and inputs shorter than 9 bytes come back unchanged.
            byte[] arr = bytes.ToArray();
            int n = arr.Length;
            const int NumOfCipherIterations = 12;
            const int NumOfCipherBytes = 8;

            for (int i = 0, j = n - 1 - NumOfCipherBytes + 1; i < j; ++i)
            {
                uint x = BitConverter.ToUInt32(arr, i) + _table[0];
                uint y = BitConverter.ToUInt32(arr, i + 4) + _table[1];

                for (int iterations = 0; iterations < NumOfCipherIterations; ++iterations)
                {
                    uint z = x ^ y;
                    uint tempx = RotateLeft32(z, (int)(y & 31)) + _table[2 * iterations];
                    uint tempy = y ^ tempx;
                    uint tempz = RotateLeft32(tempy, (int)(tempx & 31)) + _table[2 * iterations + 1];
                    x = tempx;
                    y = tempz;
                }

                var xb = BitConverter.GetBytes(x);
                var yb = BitConverter.GetBytes(y);

                for (int k = 0; k < xb.Length; ++k)
                {
                    arr[i + k] = xb[k];
                    arr[i + k + 4] = yb[k];
                }
            }

            return arr.ToList();
        }

        private List<byte> Decrypt(IEnumerable<byte> bytes)
        {
            byte[] arr = bytes.ToArray();
            int n = arr.Length;
            const int NumOfCipherIterations = 12;
            const int NumOfCipherBytes = 8;

            // Windows are undone from last to first because each encrypted window overlaps the
            // next by seven bytes. Each inner step reverses one Encrypt round by subtracting the
            // table value, rotating right and XORing.
            for (int i = n - 1 - NumOfCipherBytes; i >= 0; --i)
            {
                uint a = BitConverter.ToUInt32(arr, i);
                uint b = BitConverter.ToUInt32(arr, i + 4);

                for (int j = NumOfCipherIterations - 1; j >= 0; --j)
                {
                    uint tempz = a;
                    uint tempx = b - _table[2 * j + 1];
                    uint tempy = RotateRight32(tempx, (int)(tempz & 31)) ^ tempz;
                    uint x = tempz - _table[2 * j];
                    a = RotateRight32(x, (int)(tempy & 31)) ^ tempy;
                    b = tempy;
                }

                uint xn = a - _table[0];
                uint yn = b - _table[1];

                var xnb = BitConverter.GetBytes(xn);
                var ynb = BitConverter.GetBytes(yn);

                for (int k = 0; k < xnb.Length; ++k)
                {
                    arr[i + k] = xnb[k];
                    arr[i + k + 4] = ynb[k];
                }
            }

            return arr.ToList();
        }

        private uint PsuedoRand(uint val)
        {
            const uint Multiplier = 1103515245;
            const uint Increment = 12345;
            return val * Multiplier + Increment;
        }

        private uint RotateLeft32(uint val, int shift)
        {
            // Shift counts are masked to five bits, so a rotation by 0 returns the value
            // unchanged.
            return (val << shift) | (val >> (32 - shift));
        }

        private uint RotateRight32(uint val, int shift)
        {
            return (val >> shift) | (val << (32 - shift));
        }

        // FORMATTING
        //
        internal static string PadToLength(string key, int length)
        {
            // Pads on the left with '0' to an explicit width, which leaves the base-32 value
            // unchanged.
            return key.PadLeft(length, Base32.Base32Set[0]);
        }

        private string PadToLength(string key)
        {
            // For example "ABCDEFG" becomes "000ABCDEFG".
            while (key.Length % CharsPerGroup != 0)
            {
                key = Base32.Base32Set[0] + key;
            }
            return key;
        }

        /// <summary>
        /// The length must be a multiple of five or Substring throws, which is why callers pad
        /// first; "000ABCDEFG" becomes "000AB-CDEFG".
        /// </summary>
        private static string AddSeparators(string key)
        {
            StringBuilder sb = new StringBuilder();
            while (key.Length > 0)
            {
                if (sb.Length > 0)
                {
                    sb.Append('-');
                }
                sb.Append(key.Substring(0, CharsPerGroup));
                key = key.Substring(CharsPerGroup, key.Length - CharsPerGroup);
            }
            return sb.ToString();
        }

        public static string SanitiseKey(string key)
        {
            StringBuilder sb = new StringBuilder(key.Length);
            foreach (char ch in key.ToUpperInvariant().ToCharArray())
            {
                if (!Base32.Base32Set.Contains(ch.ToString()))
                {
                    switch (ch)
                    {
                        case 'O':
                            sb.Append("0");
                            break;
                        case 'I':
                        case 'L':
                            sb.Append("1");
                            break;
                        case 'S':
                            sb.Append("5");
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    sb.Append(ch);
                }
            }

            return sb.ToString().TrimStart('0');
        }
    }
}
