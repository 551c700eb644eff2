/*
 * Setting Target builds an ErrorBarVM for that target and makes it the data context, or clears the
 * context when Target is null.
 */
using System.Windows.Controls;
using Velnotro.Abstractions.Services;
using Velnotro.Core.WpfFramework;

namespace Velnotro.Core;

public partial class ErrorBar : UserControl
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

      var viewModel = Inject.ViewModel<ErrorBarVM>(value);
      // In the designer, sample origin and message text fill the view model.
      if (DesignModeHelper.IsInDesignMode)
      {
        viewModel.Origin  = $"Whilst using {value}";
        viewModel.Message = $"A bad thing happened in {value}";
      }

      DataContext = viewModel;
    }
  }

  public ErrorBar()
  {
    InitializeComponent();
  }
}
