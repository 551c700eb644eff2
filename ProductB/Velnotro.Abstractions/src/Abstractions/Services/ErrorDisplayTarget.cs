namespace Velnotro.Abstractions.Services;

/// <summary>
/// Identifies which part of the UI shows or clears an error.
/// </summary>
public enum ErrorDisplayTarget
{
	ChartsPane,
	Settings,
	Other,
	Route,
	NewAutoRoute,
	Order,
	OverlayPane,
	TheChart,
	NavWarnings,
	AENP,
	EmailUpdates,
	ADP,
	PaperCharts,
	FleetTracking,
	/// <summary>
	/// Shown to the user wherever they are, not tied to one pane.
	/// </summary>
	User,
	/// <summary>
	/// Written to the log only.
	/// </summary>
	Log
}
