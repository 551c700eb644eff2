using System.Windows.Controls;

namespace Velnotro.Core.SupportZip
{
  /// <summary>
  /// Interaction logic for MakeSupportEmail.xaml
  /// </summary>
  public partial class MakeSupportEmail : UserControl
  {
    public MakeSupportEmail()
    {
// Loads the XAML layout; named elements are usable only after this call.
InitializeComponent();
    }
  }
}
