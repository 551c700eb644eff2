using System;
using System.Xml.Linq;

namespace Velnotro.Core.Activation
{
    /// <summary>
    /// Convenience wrapper over Xml output from activation server
    /// </summary>
    public class ActivateResponse
    {
        /// <summary>
        /// Creates a new ActivateResponse instance by parsing the xml
        /// </summary>
        public ActivateResponse(string xml)
        {
            // Malformed XML makes Parse throw. A wrong root name throws, and an Error element
            // throws with its text as the message.
            var doc = XElement.Parse(xml);
            if (doc.Name != "ActivationResponse")
            {
                throw new Exception("Couldn't understand response");
            }
            var e = doc.Element("Error");
            if (e != null)
            {
                Error = e.Value;
                throw new Exception(Error);
            }
            // StatusMessage and Status must be present, or reading Value throws
            // NullReferenceException.
            StatusMessage = doc.Element("StatusMessage").Value;
            Status = doc.Element("Status").Value;
            // The remaining fields are read only on success. ActivationKey is then required, and
            // missing optional elements become empty strings.
            if (Success)
            {
                AKY = doc.Element("ActivationKey").Value;
                var vn = doc.Element("VesselName");
                VesselName = vn == null ? String.Empty : vn.Value;
                var i = doc.Element("IMO");
                ImoNumber = i == null ? String.Empty : i.Value;
                var a = doc.Element("AENPPermits");
                AenpPermits = a == null ? String.Empty : a.Value;
                // Casting a null attribute yields null, so a missing element or attribute leaves
                // this null. A date that cannot be parsed throws FormatException.
                AenpLastUpdated = (DateTime?)a?.Attribute("LastUpdated");
            }
        }
        /// <summary>
        /// The time when the response was formulated (UTC)
        /// </summary>
        public string ResponseTime { get; private set; }
        /// <summary>
        /// True when activation was successful
        /// </summary>
        public bool Success
        {
            // The comparison is exact and case-sensitive, so an unknown status leaves all four
            // flags false.
            get { return Status == "SuccessfulActivation"; }
        }
        /// <summary>
        /// Indicates no valid licence was available to activate
        /// </summary>
        public bool NoValidLicence
        {
            get { return Status == "NoValidLicence"; }
        }
        /// <summary>
        /// Indicates the wrong flavour activation was attempted
        /// </summary>
        public bool WrongFlavour
        {
            get { return Status == "WrongFlavour"; }
        }
        /// <summary>
        /// There is no updated licence to download
        /// </summary>
        public bool NoUpdatedLicence
        {
            get { return Status == "NoUpdatedLicence"; }
        }
        /// <summary>
        /// A detailed message about the outcome of the request
        /// </summary>
        public string StatusMessage { get; private set; }
        /// <summary>
        /// The activation key, if successful
        /// </summary>
        public string AKY { get; private set; }
        /// <summary>
        /// Contains error information if the request could not be satisfied
        /// </summary>
        public string Error { get; private set; }
        /// <summary>
        /// The name of the vessel for the licence
        /// </summary>
        public string VesselName { get; private set; }
        /// <summary>
        /// The IMO number of the vessel
        /// </summary>
        public string ImoNumber { get; private set; }

        private string Status { get; set; }
        /// <summary>
        /// The list of activated AENP permits
        /// </summary>
        public string AenpPermits { get; private set; }
        /// <summary>
        /// The date the AENP permits were last updated.
        /// </summary>
        public DateTime? AenpLastUpdated { get; set; }
    }
}
