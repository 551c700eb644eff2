using System.Windows;

namespace Velnotro.RoutePlanTemplatesUI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
