using Zalvedor.Core.Geo;

namespace Velnotro.Abstractions.Services;

public interface IFlyTo
{
	/// <summary>
	/// Given a position in lat/lon, translate the chart to display it
	/// preferably also selecting it
	/// </summary>
	/// <param name="position">The position to go to</param>
	void FlyToPosition(SPoint position);

	/// <summary>
	/// Overload that also sets the chart display scale.
	/// </summary>
	void FlyToPosition(SPoint position, long scale);

	/// <summary>
	/// Given a rect in lat/lon, translate the chart to show it
	/// preferably also selecting it
	/// </summary>
	/// <param name="cr">The bounds to go to</param>
	void FlyToBounds(CylRect cr);
}
