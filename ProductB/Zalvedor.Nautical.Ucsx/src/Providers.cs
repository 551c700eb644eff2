/*
 * Maps the five known chart provider GUIDs to display names and back, and maps short dataset codes
 * to providers. Lookups by GUID fall back softly, while lookups by name or by code throw
 * ArgumentOutOfRangeException for anything unrecognised.
 */
using System;

namespace Zalvedor.Nautical.Ucsx
{
    /// <summary>
    /// Known providers
    /// </summary>
    public static class Providers
    {
        /// <summary>
        /// PRIMAR
        /// </summary>
        public static Guid PRIMAR = Guid.Parse("430eb492-4993-46b0-bad5-82a160e39f52");
        /// <summary>
        /// NOAA
        /// </summary>
        public static Guid NOAA = Guid.Parse("4992116e-75d6-44a9-bb0e-6c1524c336ae");
        /// <summary>
        /// AVCS
        /// </summary>
        public static Guid AVCS = Guid.Parse("6cf81354-fccb-4fdf-9a23-c06fc16f553e");
        /// <summary>
        /// UKCS
        /// </summary>
        public static Guid UKCoastal = Guid.Parse("f3602d87-434e-4fb7-9a9e-29bb0e717bc9");

        /// <summary>
        /// AIO
        /// </summary>
        public static Guid AIO = Guid.Parse("3a1fefbc-2658-436b-ab1a-b99baa170600");

        /// <summary>
        /// A human-readable name for the GUID identifier of a provider.
        /// </summary>
        /// <param name="providerGuid"></param>
        /// <returns></returns>
        public static string ProviderName(Guid providerGuid)
        {
            // An unknown GUID falls back to its string form, so some text is always returned.
            if(providerGuid == PRIMAR)
            {
                return "PRIMAR";
            }
            if(providerGuid == NOAA)
            {
                return "NOAA";
            }
            if (providerGuid == AVCS)
            {
                return "AVCS";
            }
            if (providerGuid == UKCoastal)
            {
                return "UKCoastal";
            }
            if (providerGuid == AIO)
            {
                return "AIO";
            }
            return providerGuid.ToString();
        }

        /// <summary>
        /// True only for the five GUIDs declared above.
        /// </summary>
        public static bool IsRecognised(Guid providerGuid)
        {
            if (providerGuid == PRIMAR)
            {
                return true;
            }
            if (providerGuid == NOAA)
            {
                return true;
            }
            if (providerGuid == AVCS)
            {
                return true;
            }
            if (providerGuid == UKCoastal)
            {
                return true;
            }
            if (providerGuid == AIO)
            {
                return true;
            }
            return false;
        }

        public static Guid FromProviderName(string name)
        {
            // Case-insensitive, so "ukcoastal" and "UKCoastal" both map to UKCoastal. A null name
            // throws before the switch, and an unrecognised name is passed as the exception's
            // parameter name.
            switch(name.ToUpperInvariant())
            {
                case "PRIMAR":
                    return PRIMAR;
                case "AVCS":
                    return AVCS;
                case "NOAA":
                    return NOAA;
                case "UKCOASTAL":
                    return UKCoastal;
                case "AIO":
                    return AIO;
                default:
                    throw new ArgumentOutOfRangeException(name, "Provider not recognised");
            }
        }

        public static Guid ProviderFromDsid(string dsid)
        {
            // Codes match exactly and case-sensitively, for example "PM" gives PRIMAR. No code
            // maps to AIO, so this method never returns it.
            switch(dsid)
            {
                case "PM":
                    return PRIMAR;
                case "GB":
                    return AVCS;
                case "NOAA":
                    return NOAA;
                case "9A":
                    return UKCoastal;
                default:
                    // The unrecognised code becomes the exception's parameter name, which surfaces
                    // it in the error message.
                    throw new ArgumentOutOfRangeException(dsid, "Provider not recognised");
            }
        }
    }
}
