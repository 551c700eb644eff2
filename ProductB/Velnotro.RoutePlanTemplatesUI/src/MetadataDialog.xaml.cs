/*
 * Shows a modal metadata dialog whose OK handler sets DialogResult to true and closes the window,
 * so a ShowDialog caller receives true.
 */
using System.Windows;
using System.Windows.Controls;

namespace Velnotro.RoutePlanTemplatesUI
{
    /// <summary>
    /// Interaction logic for MetadataDialog.xaml
    /// </summary>
    public partial class MetadataDialog : Window
    {
        public MetadataDialog()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }
    }
}
