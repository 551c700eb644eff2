/*
 * Navigates by type argument, passing typeof(TKey); a null navigator is ignored.
 */
namespace Velnotro.Abstractions.Services;

public static class UINavigatorExtensions
{
    public static void NavigateTo<TKey>(this IUINavigator service)
    {
        if (null != service)
        {
            service.NavigateTo(typeof(TKey));
        }
    }
}
