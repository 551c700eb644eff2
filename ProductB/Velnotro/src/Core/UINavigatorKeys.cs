using System.Runtime.CompilerServices;

namespace Velnotro.Core;

/// <summary>
/// Stable keys to use with UINavigator
/// </summary>
public static class UINavigatorKeys
{
    /// <summary>
    /// Each call returns a new string instance, so keys compare by reference as distinct objects
    /// even where text matches.
    /// </summary>
    static object Make([CallerMemberName] string? caller = null) => new string(caller!);

    public static object DownloadProgress { get; } = Make();
    public static object OnlineSetting { get; } = Make();
    public static object ChartsInArea { get; } = Make();
}
