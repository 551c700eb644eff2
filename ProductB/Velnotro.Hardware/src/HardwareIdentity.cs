/*
 * Returns this machine's encoded hardware identities, read through the shared WMI reader in
 * OrderedIdentities' priority order.
 */
using System.Collections.Generic;
using Velnotro.Hardware.IdentityReading;

namespace Velnotro.Hardware
{
    public static class HardwareIdentity
    {
        public static List<ulong> Read()
        {
            var ids = new OrderedIdentities(WmiReader.Shared);
            return ids.Identities;
        }
    }
}
