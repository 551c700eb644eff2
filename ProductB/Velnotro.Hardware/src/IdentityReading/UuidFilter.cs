/*
 * Rejects the all-zero GUID, then applies the general WmiFilter checks.
 */
using System;
using System.Management;

namespace Velnotro.Hardware.IdentityReading
{
    internal class UuidFilter : WmiFilter
    {
        public override bool ShouldUse(ManagementObject wmiObject, string foundProperty)
        {
            // The string is parsed as a GUID before any other check, so null or a non-GUID string
            // throws here instead of returning false.
            var zero = new Guid(foundProperty);
            if (zero.Equals(Guid.Empty))
            {
                return false;
            }

            return base.ShouldUse(wmiObject, foundProperty);
        }
    }
}
