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
	FleetTracking
}
