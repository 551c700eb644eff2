/*
 * Copies a bound value to the clipboard when its button is clicked and, if the copy works, shows a
 * callout above the button that closes by itself.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Velnotro.Core
{
    /// <summary>
    /// Interaction logic for CopyButton.xaml
    /// </summary>
    public partial class CopyButton : UserControl
    {
        public static readonly DependencyProperty ClipboardDataProperty = DependencyProperty.Register("ClipboardData", typeof(object), typeof(CopyButton), new PropertyMetadata(null));

        public CopyButton()
        {
            InitializeComponent();
        }

        public object ClipboardData
        {
            get => GetValue(ClipboardDataProperty);
            set => SetValue(ClipboardDataProperty, value);
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            if (TrySet())
            {
                if (Resources["Callout"] is RadCallout callout)
                    CalloutPopupService.Show(callout, sender as FrameworkElement, settings);
            }
        }

        /// <summary>
        /// Objects that implement ICopyToClipboard are unwrapped by recursion, so content that
        /// returns another such object is unwrapped again until a plain value reaches
        /// ClipboardUtils.
        /// </summary>
        private bool TrySet(object? content)
        {
            if (content is ICopyToClipboard copy)
                return TrySet(copy.GetClipboardContent());

            return ClipboardUtils.TrySet(content);
        }

        private bool TrySet() => TrySet(ClipboardData);

        /// <summary>
        /// Static, so every CopyButton shares the same placement and auto-close setting.
        /// </summary>
        private static CalloutPopupSettings settings = new()
        {
            Placement = System.Windows.Controls.Primitives.PlacementMode.Top,
            AutoClose = true
        };
    }
}
