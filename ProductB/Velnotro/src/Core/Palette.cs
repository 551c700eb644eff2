/*
 * Points themed application resources at their light or dark variants. For each base name, the key
 * "Themed" plus the name receives the resource under the plain name in light mode, or under "Dark"
 * plus the name otherwise. For example, ThemedWarningBrush gets WarningBrush or DarkWarningBrush.
 */
using System.Windows;
using Telerik.Windows.Controls.Navigation;

namespace Velnotro.Core {
    public static class Palette {
        public static void SetThemedResources (bool light) {
            void SetResourceName (string resourceName, string lightName, string darkName) {
                SetResource (resourceName,
                                light ? Application.Current.Resources [ lightName]
                                     : Application.Current.Resources [ darkName]);
            }
            void SetThemedResource (string resourceName) {
                SetResourceName ($"Themed{resourceName}", resourceName, $"Dark{resourceName}");
            }

            SetThemedResource ("WarningBrush");
            SetThemedResource ("SevereWarningBrush");

            SetThemedResource ("WarningColor");
            SetThemedResource ("SevereWarningColor");
        }

        /// <summary>
        /// Assigning through the indexer replaces any existing entry under that key, or adds one.
        /// </summary>
        internal static void SetResource<T> (string resourceName, T resource) {
            Application.Current.Resources [resourceName] = resource;
        }
    }
}
