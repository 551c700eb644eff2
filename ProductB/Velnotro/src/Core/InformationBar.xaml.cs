/*
 * Setting Target injects an InformationBarVM for it as the data context, with sample text in
 * design mode, or clears the context when null.
 */
using System.Windows.Controls;
using Velnotro.Abstractions.Services;
using Velnotro.Core.WpfFramework;

namespace Velnotro.Core;

public partial class InformationBar : UserControl
{
  private ErrorDisplayTarget? _target;

  public ErrorDisplayTarget? Target
  {
    get => _target;
    set
    {
      _target = value;
      if (value == null)
      {
        DataContext = null;
        return;
      }

      var viewModel = Inject.ViewModel<InformationBarVM>(value);
      if (DesignModeHelper.IsInDesignMode)
      {
        viewModel.Message = $"Info about {value}";
      }

      DataContext = viewModel;
    }
  }

  public InformationBar()
  {
    InitializeComponent();
  }
}
