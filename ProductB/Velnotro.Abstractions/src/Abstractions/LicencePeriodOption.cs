using System.ComponentModel;
using Zalvedor.Core.Geo;

namespace Velnotro.Abstractions;

/// <summary>
/// Values equal the number of months, so a cast to int gives the period length, e.g. SixMonths is
/// 6.
/// </summary>
public enum LicencePeriodOption
{
	[Description("3 Months")]
	ThreeMonths = 3,
	[Description("6 Months")]
	SixMonths = 6,
	[Description("9 Months")]
	NineMonths = 9,
	[Description("12 Months")]
	TwelveMonths = 12,
	/// <summary>
	/// Other names for the twelve-month period, as the settings use them.
	/// </summary>
	[Description("12 Months")]
	Twelve = TwelveMonths,
	[Description("12 Months")]
	OneYear = TwelveMonths
}
