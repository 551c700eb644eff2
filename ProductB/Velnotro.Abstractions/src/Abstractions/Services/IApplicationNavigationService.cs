/*
 * Combines chart fly-to movement and key-based navigation with opening the nav-warning, AENP and
 * order tabs, each optionally focused on one item.
 */
using Velnotro.OverlayModel;
using Zalvedor.Core.Geo;
using Zalvedor.Nautical.Ukho.Catalogue;

namespace Velnotro.Abstractions.Services;

public interface IApplicationNavigationService : IFlyTo, IUINavigator
{
	void ShowNavAreaWarningsTab(string messageId = null);

	void ShowAenpTab(string catalogueNumber = null);

	void ShowOrderTab(DigitalProductType digitalProductType, string catalogueNumber = null);
}
