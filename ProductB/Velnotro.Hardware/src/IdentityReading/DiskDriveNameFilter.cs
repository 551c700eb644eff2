/*
 * Accepts a disk drive serial only when the general WmiFilter checks pass and the drive reports a
 * fixed-disk media type on an IDE or SCSI interface.
 */
using System.Management;

namespace Velnotro.Hardware.IdentityReading
{
    internal class DiskDriveNameFilter : WmiFilter
    {
        public override bool ShouldUse(ManagementObject wmiObject, string foundProperty)
        {
            if (!base.ShouldUse(wmiObject, foundProperty))
            {
                return false;
            }
            var mediaType = PropertyValue(wmiObject, "MediaType");
            if (string.IsNullOrWhiteSpace(mediaType)) return false;
            // Both tests are case-sensitive substring matches.
            if (!mediaType.Contains("Fixed hard disk") && !mediaType.Contains("Fixed hard disk media")) return false;
            var ifType = PropertyValue(wmiObject, "InterfaceType");
            if (string.IsNullOrWhiteSpace(ifType)) return false;
            if (!ifType.Contains("IDE") && !ifType.Contains("SCSI")) return false;
            return true;
        }

        /// <summary>
        /// A missing property becomes an empty string, which ShouldUse treats as a rejection. A
        /// value that is present is cast straight to string.
        /// </summary>
        private string PropertyValue(ManagementObject wmiObject, string propertyName)
        {
            var rawValue = wmiObject[propertyName];

            if (null == rawValue)
            {
                return string.Empty;
            }

            return (string) rawValue;
        }
    }
}
