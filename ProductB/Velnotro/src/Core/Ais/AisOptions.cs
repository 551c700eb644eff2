/*
 * Settings stored under "AIS": an optional own-ship MMSI and a flag for decluttering Class B
 * targets.
 */
using Velnotro.Settings;

namespace Velnotro.Core.Ais;

[Setting("AIS")]
public class AisOptions
{
    public uint? OwnShipMmsi { get; set; }

    public bool DeclutterClassB { get; set; }
}
