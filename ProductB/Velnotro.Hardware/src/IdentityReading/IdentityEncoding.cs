/*
 * Hashes a hardware identity string into a 64-bit value and stamps the type of identity into its
 * low four bits. A constant derived once in the static constructor is added into every round, so
 * the same string and type always give the same marked value.
 */
using System.Text;

namespace Velnotro.Hardware.IdentityReading
{
    internal static class IdentityEncoding
    {
        private static uint _cypherTableLol;

        static IdentityEncoding()
        {
            // Two linear congruential steps combined by XOR. The result stays fixed for the
            // process and feeds every addition in CodeIdentity.
            _cypherTableLol = PseudoRand(410475186);
            _cypherTableLol ^= PseudoRand(2981131453);
        }

        internal static ulong EncryptAndMarkIdentityString(string identity, IdentityType identityType)
        {
            var encoded = CodeIdentity(identity);
            // A zero hash is returned as 0 without a type mark.
            if (0 == encoded)
            {
                return 0;
            }

            return Mark(encoded, identityType);
        }

        private static uint PseudoRand(uint dw)
        {
            dw = dw * 1103515245 + 12345;
            return dw;
        }

        private static uint RotateLeft32(uint dwData, int dwShift)
        {
            // C# masks uint shift counts to five bits, so with a shift of 0 the right shift by 32
            // also shifts by 0 and the value comes back unchanged.
            return (dwData << dwShift) | (dwData >> (32 - dwShift));
        }

        private static uint RotateRight32(uint dwData, int dwShift)
        {
            return (dwData >> dwShift) | (dwData << (32 - dwShift));
        }

        /// <summary>
        /// The identity must be non-empty, because otherwise i % b.Length divides by zero;
        /// OrderedIdentities skips null or empty strings. Non-ASCII characters become '?'.
        /// </summary>
        internal static ulong CodeIdentity(string identity)
        {
            int n = 320;
            byte[] cbTemp = new byte[n];
            byte[] b = Encoding.ASCII.GetBytes(identity);
            // The ASCII bytes repeat to fill all 320 bytes, so "AB" becomes ABAB...AB.
            for (int i = 0; i < n; ++i)
            {
                cbTemp[i] = b[i % b.Length];
            }

            const int NumOfCipherIterations = 12;
            const int NumOfCipherBytes = 8;

            {
                // Overlapping 8-byte windows start at offsets 0 through 312. Each is mixed and
                // written back before the next, so every window sees the previous window's output.
                // The result is the first 8 bytes after all windows, read little-endian.
                int j = n - NumOfCipherBytes + 1;
                for (int i = 0; i < j; ++i)
                {
                    uint x = System.BitConverter.ToUInt32(cbTemp, i) + _cypherTableLol;
                    uint y = System.BitConverter.ToUInt32(cbTemp, i + 4) + _cypherTableLol;


                    for (int iterations = 0; iterations < NumOfCipherIterations; ++iterations)
                    {
                        uint tempx = RotateLeft32(x ^ y, (int)(y & 31)) + _cypherTableLol;
                        uint tempy = RotateLeft32(y ^ tempx, (int)(tempx & 31)) + _cypherTableLol;
                        x = tempx;
                        y = tempy;
                    }

                    System.BitConverter.GetBytes(x).CopyTo(cbTemp, i);
                    System.BitConverter.GetBytes(y).CopyTo(cbTemp, i + 4);
                }
            }

            return System.BitConverter.ToUInt64(cbTemp, 0);
        }

        internal static ulong Mark(ulong id, IdentityType identityType)
        {
            // Clears the low four bits and ORs in the type, so type values must fit in 0–15; for
            // example a hash ending in 0xAB with type 3 ends in 0xA3.
            return (id & ~15UL) | (ulong) identityType;
        }

        internal static IdentityType TypeFromMarked(ulong marked)
        {
            return (IdentityType) (marked & 15UL);
        }
    }
}
