using Velnotro.OverlayModel;
using Zalvedor.Core.Geo;

namespace Velnotro.Abstractions.Services;

public interface IDragEditService
{
	/// <summary>
	/// Call this to notify the drag service that something has happened. Returns true if the drag service
	/// wants to indicate that mouse events are being diverted elsewhere for now
	/// </summary>
	bool LeftMouseDown(object cursorInfo);
	/// <summary>
	/// Each create call takes a displayer so failures during the drag reach the matching error
	/// target.
	/// </summary>
	void CreateLineAtPoint(SPoint startPosition, ExceptionDisplayer exceptionDisplayer);
	/// <summary>
	/// The classification is passed through untyped.
	/// </summary>
	void CreateAreaAtPoint(SPoint startPosition, ExceptionDisplayer exceptionDisplayer, object classification);
	void CreateRouteAtPoint(SPoint startPosition, ExceptionDisplayer exceptionDisplayer);
	/// <summary>
	/// Continues an existing route rather than starting a new one.
	/// </summary>
	void AppendToRoute(RouteLine route, ExceptionDisplayer exceptionDisplayer);
	/// <summary>
	/// Cancels any edit in progress.
	/// </summary>
	void Abort();
}
