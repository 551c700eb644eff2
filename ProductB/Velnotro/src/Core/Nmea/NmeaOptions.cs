using Velnotro.Settings;

namespace Velnotro.Core.Nmea;

[Setting("NMEA")]
public class NmeaOptions
{
    /// <summary>
    /// Gets or sets whether to show Raw NMEA data on the overlay window
    /// </summary>
    public bool NmeaEnabled { get; set; }

    /// <summary>
    /// Show a floating window with NMEA info on it
    /// </summary>
    public bool ShowNmeaToolWindow { get; set; }

    /// <summary>
    /// Show a floating window with AIS target info on it
    /// </summary>
    public bool ShowAisTargetsWindow { get; set; }

    // don't configure for now, just look for a single relay at 127.0.0.1, 10110
    public int RelayPort { get; set; } = 10110;

    /// <summary>
    /// Gets and sets whether we want to use our AIS transponders position as our own ship position
    /// in the overlay. This assumes the transponder is configued with our position. 
    /// </summary>
    public bool UseAisForOwnShipPosition { get; set; }

    /// <summary>
    /// The WIDTH offset to use when using AIS as the position source
    /// </summary>
    public int AisWidthOffset { get; set; }

    /// <summary>
    /// The LENGTH offset to use when using AIS as the position source
    /// </summary>
    public int AisLengthOffset { get; set; }

    /// <summary>
    /// Gets and sets the time out extension to use if View NMEA reports terribly long refresh rates (Advanced option :/)
    /// </summary>
    public int TimeOutExtensionInSeconds { get; set; }

    public bool ExpandNmeaUI { get; set; } = true;
}
