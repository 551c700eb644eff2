/*
 * Accepts a network adapter's MAC address only if the general WmiFilter checks pass, the adapter
 * is Ethernet 802.3 by type ID or by type name, and its Plug and Play device ID starts with PCI.
 */
using System;
using System.Management;

namespace Velnotro.Hardware.IdentityReading
{
    internal class MacAddressFilter : WmiFilter
    {
        public override bool ShouldUse(ManagementObject wmiObject, string foundProperty)
        {
            if (!base.ShouldUse(wmiObject, foundProperty))
            {
                return false;
            }
            if (!AdapterEthernet802pt3(wmiObject))
            {
                return false;
            }
            if (!ReportedOnPCI(wmiObject))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Type ID 0 is checked first. The name comparison, which ignores case, is only a fallback
        /// when the ID is missing or non-zero. If both properties are missing, the adapter is
        /// rejected.
        /// </summary>
        private static bool AdapterEthernet802pt3(ManagementObject wmiObject)
        {
            var typeId = wmiObject["AdapterTypeID"];
            if (null != typeId)
            {
                if ((ushort) typeId == 0)
                {
                    return true;
                }
            }

            var typeString = wmiObject["AdapterType"];
            if (null != typeString)
            {
                if (((string) typeString).Equals("Ethernet 802.3", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        private bool ReportsPhysicalAdapter(ManagementObject wmiObject)
        {
            var isPhysical = wmiObject["PhysicalAdapter"];

            if (isPhysical == null)
            {
                return false;
            }

            return (bool) isPhysical;
        }

        /// <summary>
        /// A missing device ID rejects the adapter. Only the first three characters are compared
        /// and case is ignored, so "pci\..." also passes.
        /// </summary>
        private bool ReportedOnPCI(ManagementObject wmiObject)
        {
            var pnpDeviceId = wmiObject["PNPDeviceID"];
            if (null == pnpDeviceId)
            {
                return false;
            }

            return ((string) pnpDeviceId).Substring(0, 3)
                .Equals("PCI", StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
