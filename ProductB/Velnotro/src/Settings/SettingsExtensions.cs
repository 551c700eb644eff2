/*
 * The Action overload mutates and rewrites the current instance; the Func overload writes whatever
 * instance updater returns.
 */
namespace Velnotro.Settings;

public static class SettingsExtensions
{
    public static void Update<T>(this ISettings<T> settings, Action<T> updater) where T : class, new()
    {
        var value = settings.Value;
        updater(value);
        settings.Set(value);
    }

    public static void Update<T>(this ISettings<T> settings, Func<T, T> updater) where T : class, new()
    {
        var value = settings.Value;
        settings.Set(updater(value));
    }
}
