/*
 * Helpers for reaching typed settings through a store or a service provider.
 */
using System;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Velnotro.Settings;

namespace Velnotro.Abstractions.Services
{
    public static class SettingsExtensions
    {
        public static ISettings<T> GetSettings<T>(this ISettingsStore store) where T : class, new()
        {
            // Creates a Setting<T> with no messenger, so subscriptions made through it never
            // register. Its key comes from T's SettingAttribute.
            return new Setting<T>(store, null);
        }

        /// <summary>
        /// Reads the current value, lets updater change it in place, then writes the same instance
        /// back.
        /// </summary>
        public static void Update<T>(this ISettingsStore store, Action<T> updater) where T : class, new()
        {
            var ss = store.GetSettings<T>();
            var v = ss.Value;
            updater(v);
            ss.Set(v);
        }

        public static ISettings<T> GetSettings<T>(this IServiceProvider sp) where T : class, new()
        {
            // Throws if no ISettings<T> is registered.
            return sp.GetRequiredService<ISettings<T>>();
        }
    }
}
