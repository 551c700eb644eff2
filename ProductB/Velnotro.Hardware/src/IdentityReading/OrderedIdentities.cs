/*
 * Collects encoded hardware identities from a WMI reader in a fixed priority order: MAC addresses,
 * disk serials, system board, BIOS, product UUID, processor ID. It exposes the first two as the
 * primary and secondary identities that an activation key request carries. Changing this order
 * changes which identities a request sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velnotro.Hardware.IdentityReading
{
    internal class OrderedIdentities
    {
        internal List<ulong> Identities { get; private set; } = new List<ulong>();

        internal OrderedIdentities(WmiReader reader)
        {
            foreach (var mac in reader.MacAddresses)
            {
                TryAddEncodedIdentity(mac, IdentityType.MAC);
            }

            foreach (var disk in reader.DiskDriveSerialNumbers)
            {
                TryAddEncodedIdentity(disk, IdentityType.HardDisk);
            }

            TryAddEncodedIdentity(reader.SystemBoardSerialNumber, IdentityType.SystemBoard);
            TryAddEncodedIdentity(reader.BiosSerialNumber, IdentityType.BiosSerialNumber);
            TryAddEncodedIdentity(reader.ComputerSystemProductUUID, IdentityType.ComputerSystemProductUUID);
            TryAddEncodedIdentity(reader.ProcessorId, IdentityType.ProcessorId);
        }

        private OrderedIdentities()
        {
        }

        /// <summary>
        /// Null or empty values are skipped, which also keeps CodeIdentity from dividing by zero on
        /// an empty string.
        /// </summary>
        private void TryAddEncodedIdentity(string id, IdentityType type)
        {
            if (!string.IsNullOrEmpty(id))
            {
                Identities.Add(IdentityEncoding.EncryptAndMarkIdentityString(id, type));
            }
        }

        internal bool HasIdentity => Identities.Any();

        internal ulong Primary
        {
            get
            {
                // Throws when the reader yielded no usable identity, so building an activation key
                // request fails instead of producing one without any identity.
                if (!HasIdentity)
                {
                    throw new InvalidOperationException("Cannot make activation key request");
                }

                return Identities.First();
            }
        }

        internal ulong Secondary
        {
            get
            {
                if (Identities.Count > 1)
                {
                    return Identities[1];
                }

                // When only one identity exists, the secondary repeats the primary.
                return Primary;
            }
        }

        /// <summary>
        /// Returns an instance with no identities, built without touching WMI.
        /// </summary>
        internal static OrderedIdentities ForTest() => new OrderedIdentities();
    }
}
