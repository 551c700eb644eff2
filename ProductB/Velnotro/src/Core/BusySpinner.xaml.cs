/*
 * Code-behind for a WPF user control whose layout is defined in XAML.
 */
using System.Windows.Controls;

namespace Velnotro.Core;

public partial class BusySpinner : UserControl
{
    public BusySpinner() => InitializeComponent(); 
}
