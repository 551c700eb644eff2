/*
 * Base filter that decides whether a hardware property value read through WMI is distinctive
 * enough to use as an identity. It rejects blank values, a bare "0", values containing
 * placeholder-like words, and short values that are mostly a manufacturer name. Subclasses
 * override ShouldUse to add checks on the WMI object itself and call this version as part of their
 * test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace Velnotro.Hardware.IdentityReading
{
    internal class WmiFilter
    {
        private static readonly IReadOnlyList<string> ForbiddenWords = new List<string>
        {
            // This is a list of words that are downright suspicious when they appear in a hardware attribute.
            // They can turn up when a hardware looks nonexistent, as in no information about it can be obtained.
            // This list doesn't preclude a manufacturer name appearing in an attribute.
            // Also, no "*inc*" words here as many manufacturers' USB devices don't want to report their name.
            "completed",
            "component",    
            "error",
            "filled",
            "logical",
            "none",
            "nothing",
            "null",
            "number",
            "physical",
            "populated",
            "serial",
            "support",
            "tech",
            "to be",
            "virtual",
            "windows",
            "wine"
        };

        /// <summary>
        /// Matched as lowercase substrings, but a name only causes a rejection when the value is
        /// shorter than the name plus six characters.
        /// </summary>
        private static readonly IReadOnlyList<string> ManufacturerNames = new List<string>
        {
            "acer",
            "apple",
            "asus",
            "benq",
            "cisco",
            "compaq",
            "dell",
            "lled",
            "fujitsu",
            "foxconn",
            "gigabyte",
            "google",
            "hewlett",
            "hitachi",
            "hp",
            "ibm",
            "intel",
            "lenovo",
            "lg",
            "microsoft",
            "motorola",
            "msi",
            "nvidia",
            "packard",
            "panasonic",
            "phillips",
            "qualcomm",
            "samsung",
            "sony",
            "toshiba"
        };

        /// <summary>
        /// Checks run in order and the first failing one returns false.
        /// </summary>
        public virtual bool ShouldUse(ManagementObject wmiObject, string foundProperty)
        {
            if (string.IsNullOrWhiteSpace(foundProperty))
            {
                return false;
            }

            // The comparison is an exact match that ignores case, so values such as "00" are not
            // rejected by this step.
            var rejects = new[] {"0"};
            if (rejects.Any(s => foundProperty.Equals(s, System.StringComparison.InvariantCultureIgnoreCase)))
            {
                return false;
            }

            if (ContainsSuspiciousWords(foundProperty))
            {
                return false;
            }

            if (ResemblesManufacturerName(foundProperty))
            {
                return false;
            }

            return true;
        }

        private static bool ContainsSuspiciousWords(string foundProperty)
        {
            string fpLower = foundProperty.ToLowerInvariant();
            // Plain substring test, so words inside longer tokens also count; "Serial123" and
            // "NoneSuch" are both rejected.
            return ForbiddenWords.Any(word => fpLower.Contains(word));
        }

        private static bool ResemblesManufacturerName(string foundProperty)
        {
            string fpLower = foundProperty.ToLowerInvariant();
            // For example "dell" has 4 letters, so "Dell Inc." (9 characters) is rejected while
            // "DELL-1234ABCD" (13) is kept, and "HP12345" (7, under 2+6) is rejected.
            return ManufacturerNames.Any(name => fpLower.Contains(name) && fpLower.Length < name.Length + 6);
        }
    }
}
