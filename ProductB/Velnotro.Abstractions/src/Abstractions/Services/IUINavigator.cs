/*
 * Navigates the user interface to a destination identified by an untyped key.
 */
namespace Velnotro.Abstractions.Services;

public interface IUINavigator
{
	void NavigateTo(object navigatorKey);
}
