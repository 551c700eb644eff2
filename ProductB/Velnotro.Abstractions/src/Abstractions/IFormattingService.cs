/*
 * Declares how navigation quantities are turned into display text: distances, depths, heights,
 * speeds, bearings, positions, durations and arrival times for chart labels.
 */
using Zalvedor.Core.Geo;
using System;

namespace Velnotro.Abstractions
{
	public interface IFormattingService
	{
		string FormatDistance(Distance length);

		string FormatDepth(Distance depth);

		string FormatHeight(Distance height);

		string FormatSpeed(Speed speed);

		string FormatETAForChartLabel(DateTimeOffset arrivalTime);

		string FormatBearing(Bearing brg);

		string FormatPosition(SPoint value);

		string FormatDuration(TimeSpan duration);
	}
}
