/*
 * Decodes comma-separated activation key text by trying each key against each hardware identity
 * until one decrypts, passes its CRC and is schema 3, then exposes the expiry, the component mask
 * and a hex form of the embedded uid. Key does the base-32 parsing, decryption and checksum test,
 * and KeyDataReader then reads the payload fields in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velnotro.Hardware
{
    public class ActivationKey
    {
        internal uint _uid;

        /// <summary>
        /// Blank entries are dropped and whitespace is trimmed. Keys form the outer loop, so the
        /// first key that matches any identity wins, and null means no pair matched. Only
        /// FormatException counts as a mismatch; any other exception propagates to the caller.
        /// </summary>
        public static ActivationKey DecodeKeys(string csvKeys, IEnumerable<ulong> identities)
        {
            string[] keys = csvKeys.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim())
                .ToArray();

            foreach (string key in keys)
            {
                foreach (ulong identity in identities)
                {
                    try
                    {
                        return new ActivationKey(key, identity);
                    }
                    catch (FormatException)
                    {
                        continue;
                    }
                }
            }

            return null;
        }

        internal ActivationKey(string keytext, ulong identity)
        {
            var key = new Key(identity, keytext);
            if (key.Schema != 3)
            {
                throw new FormatException("Key was not of schema 3");
            }

            // The reader is positional, so fields must be read in exactly this order, and the
            // discarded reads still advance past their bytes. The trailing date is present only
            // when the flag before it is true.
            KeyDataReader reader = key.Data.CreateDataReader();
            reader.ReadDateTime();
            DateTime expiry = reader.ReadDateTime();
            reader.ReadUint();
            reader.ReadBool();
            uint uid = reader.ReadUint();
            reader.ReadByte();
            uint components = reader.ReadUint();
            if (reader.ReadBool())
            {
                reader.ReadDateTime();
            }

            _uid = uid;
            Expiry = expiry;
            Components = components;
        }

        public bool IsValid { get; }

        public string HWID
        {
            get
            {
                // The bytes are reordered and a zero byte is put in front, so on a little-endian
                // machine a _uid of 0x12345678 becomes "0012345678": ten hex digits.
                var b = BitConverter.GetBytes(_uid);
                return BitConverter.ToString(new byte[] { 0, b[3], b[2], b[1], b[0] }, 0)
                    .Replace("-", string.Empty);
            }
        }

        public DateTime Expiry { get; }

        public uint Components { get; }
    }
}
