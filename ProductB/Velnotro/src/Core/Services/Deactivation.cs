/*
 * Reads a deactivation XML document and decides whether it applies to a licence's machine name and
 * UPN. The constructor records whether the root element is Deactivation, in any letter case, and
 * reads the trimmed MachineName and UPN child elements. ShouldDeactivate then compares them
 * case-insensitively.
 */
using System.Xml.Linq;

namespace Velnotro.Core.Services;
internal class Deactivation
{
    public Deactivation(string xml)
    {
        var root = XElement.Parse(xml);

        IsDeactivation = root.Name.ToString().Equals("Deactivation", StringComparison.InvariantCultureIgnoreCase);

        if (!IsDeactivation)
        {
            return;
        }

        var machineNameElement = root.Element("MachineName");
        var upnElement = root.Element("UPN");

        if (machineNameElement is not null)
        {
            MachineName = ((string)machineNameElement).Trim();
        }

        if (upnElement is not null)
        {
            UPN = ((string)upnElement).Trim();
        }

        // A Deactivation root must name at least a machine or a UPN; any other root has already
        // returned and is never checked.
        if (string.IsNullOrEmpty(MachineName) && string.IsNullOrEmpty(UPN))
        {
            throw new FormatException("Badly formed deactivation file");
        }
    }

    public bool ShouldDeactivate(string licenceMachineName, string licenceUPN)
    {
        if (!IsDeactivation)
        {
            return false;
        }

        bool machineGiven = !string.IsNullOrWhiteSpace(MachineName);
        bool userGiven = !string.IsNullOrWhiteSpace(UPN);
        bool machineSame = MachineName.Equals(licenceMachineName, StringComparison.InvariantCultureIgnoreCase);
        bool userSame = UPN.Equals(licenceUPN, StringComparison.InvariantCultureIgnoreCase);

        // With both values given, both must match; with one given, only that one counts. For
        // example, a file naming machine PC1 alone returns true for licence (pc1, any UPN).
        if (machineGiven && userGiven)
        {
            return machineSame && userSame;
        }

        if (machineGiven && machineSame)
        {
            return true;
        }

        if (userGiven && userSame)
        {
            return true;
        }

        return false;
    }

    private string MachineName { get; set; } = string.Empty;
    private string UPN { get; set; } = string.Empty;
    bool IsDeactivation { get; set; }
}
