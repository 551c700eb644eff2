namespace Zalvedor.Nautical.Nmea;

/// <summary>
/// The fix status a position sentence gives: 'A' is Valid, 'V' is Warning, none is Unspecified.
/// </summary>
public enum PositionQuality
{
	Unspecified,
	Valid,
	Warning
}
