using System;
using System.Text.RegularExpressions;

namespace Velnotro.Core.Activation
{
    public class MachineId
    {
        /// <summary>
        /// Makes a machine id from the sanitised machine name and the given upn.
        /// </summary>
        /// <param name="upn"></param>
        /// <returns></returns>
        public static string MakeOld(string upn)
        {
            return SanitisedMachineName(Environment.MachineName) + "-" + upn;
        }

        public static string Make(string upn)
        {
            // Combines the SDK version, the sanitised machine name and the upn,
            // truncated to 50 characters.
            //
            // The implication is that MachineName should not include a backslash.

            var sanitisedMachineName = SanitisedMachineName(Environment.MachineName);
            // Example: machine "MY PC" and upn "a@b" give "SDK11-MY-PC-a@b". Longer results keep
            // only the first 50 characters, so the end of the upn is lost.
            string val = $"{AenpSdkVersionString}-{sanitisedMachineName}-{upn}";
            if (val.Length > 50)
            {
                val = val[..50];
            }

            return val;
        }
        /// <summary>
        /// Each run of other characters collapses to one hyphen, so "a_.b" becomes "a-b".
        /// </summary>
        public static string SanitisedMachineName(string windowsMachineName)
        {
            // [^0-9a-zA-Z-]+ will replace every "\" (and any other such character) in the MachineName with "-".
            return Regex.Replace(windowsMachineName, "[^0-9a-zA-Z-]+", "-");
        }

        /// <summary>
        /// Changing this prefix changes every id that Make produces.
        /// </summary>
        private static string AenpSdkVersionString { get { return "SDK11"; } }
    }
}
