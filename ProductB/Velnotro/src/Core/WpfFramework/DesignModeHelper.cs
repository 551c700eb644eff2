using System;
using System.ComponentModel;
using System.Windows;

namespace Velnotro.Core.WpfFramework;

/// <summary>
/// Common code so we don't have to repeat it in every control
/// </summary>
public static class DesignModeHelper
{
    /// <summary>
    /// The check runs once and is cached for the rest of the process.
    /// </summary>
    static Lazy<bool> _inDesignMode = new Lazy<bool>(() => CheckIsInDesignMode());

    static bool CheckIsInDesignMode()
    {
        try
        {
            // A throwaway DependencyObject is enough to read the design-mode flag; any exception
            // counts as not in design mode.
            return DesignerProperties.GetIsInDesignMode(new DependencyObject());
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Whether WPF is in design mode.
    /// </summary>
    public static bool IsInDesignMode => _inDesignMode.Value;
}
