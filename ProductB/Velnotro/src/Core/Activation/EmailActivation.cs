/*
 * Builds a base64 email-activation request. MachineId.Make turns sky into an AENP machine id, and
 * TryGetAenpActivation runs the lightweight viewer for a registration token. ActivationXml packs
 * these, with the other arguments, into an "ea" XML element carrying schema attribute "1". That
 * text is encoded as UTF-8 and then base64.
 */
using System;
using System.Text;
using System.Xml.Linq;

namespace Velnotro.Core.Activation
{
    internal class EmailActivation
    {
        public static string EmailActivationRequestBase64(string sky, string machineId, string akr, string applicationVersion)
        {
            var aenpMachineId = MachineId.Make(sky);
            // Any failure to get a token leaves this as an empty string, so the request is still
            // built without AENP data.
            var aenp = TryGetAenpActivation();
            var plainTextXml = ActivationXml(sky, machineId, akr, aenp, applicationVersion, aenpMachineId);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainTextXml));
        }
        private static string ActivationXml(string sky, string machineId, string akr, string aenp, string applicationVersion, string aenpMachineId)
        {
            return new XElement("ea",
                    new XAttribute("sch", "1"),
                    new XElement("sky", sky),
                    new XElement("nm", machineId),
                    new XElement("akr", akr),
                    new XElement("aenp", aenp),
                    new XElement("aenp-mid", aenpMachineId),
                    new XElement("ver", applicationVersion))
                .ToString();
        }

        private static string TryGetAenpActivation()
        {
            try
            {
                LightweightViewerResult viewerResult = LightweightViewerResult.RequestRegistrationToken();

                // A non-zero exit code or an empty output are both turned into exceptions so that
                // the single catch below handles them.
                if (viewerResult.ExitCode != 0)
                {
                    //AENPViewerWrapper cannot process AENP data
                    throw new Exception(viewerResult.Details);
                }

                // viewerResult.Details is autocollected stdout: an AENP activation request (containing a token)
                string aenp = viewerResult.Details; // in base64 format

                if (string.IsNullOrEmpty(aenp))
                {
                    throw new Exception("Received an exit code of 0 from LVA, but there was no token retrieved from the response");
                }

                return aenp;
            }
            catch
            {
                // Every exception ends here, including the TimeoutException from a viewer that
                // runs past ten minutes.
                return String.Empty;
            }
        }
    }
}
