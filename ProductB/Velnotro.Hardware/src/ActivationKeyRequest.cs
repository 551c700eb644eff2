/*
 * Builds the text a user sends to request activation: build date, current time, and the first two
 * hardware identities with an XOR of their identity checksums. The result is encrypted under a
 * fixed code with schema 1 and rendered as dashed base-32 groups.
 */
using System;
using System.Linq;
using Velnotro.Hardware.IdentityReading;

namespace Velnotro.Hardware
{
    public class ActivationKeyRequest
    {
        private string _akr;
        private const ulong ActivationKeyCode = 3041152675729288594UL;

        public ActivationKeyRequest(DateTime buildDate, DateTime utcNow)
        {
            var identities = new OrderedIdentities(WmiReader.Shared);
            _akr = MakeAkr(buildDate, utcNow, identities.Primary, identities.Secondary);
        }

        public override string ToString()
        {
            return _akr;
        }

        internal static string MakeAkr(DateTime buildDate, DateTime utcNow, ulong primary, ulong secondary)
        {
            // The payload is 4+4+8+8+2 = 26 bytes before Key appends its CRC and schema byte, and
            // the field order must match whatever reads it back.
            KeyData data = new KeyData();
            data.Append(buildDate);
            data.Append(utcNow);
            data.Append(BitConverter.GetBytes(primary).ToList());
            data.Append(BitConverter.GetBytes(secondary).ToList());
            ushort crc = (ushort)(CrcOfIdentity(primary) ^ CrcOfIdentity(secondary));
            data.Append(crc);
            Key key = new Key(ActivationKeyCode, data, 1);
            key.CipherText();
            return key.CipherText();
        }

        private static ushort CrcOfIdentity(ulong identity)
        {
            // The identity's hex digits are re-read as base-32 digits and the CRC is taken over
            // that number's bytes; for example 0x1F gives "1F" = 1*32+15 = 47.
            var base32ID = new Base32(Key.SanitiseKey($"{identity:X}".ToUpperInvariant()));
            return Crc.Crc16(base32ID.Data().ToList());
        }
    }
}
