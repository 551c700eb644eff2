/*
 * Attached behaviour that scrolls a RadGridView to its selected item each time the selection
 * changes. Setting IsEnabled to true subscribes a handler; setting it back to false does not
 * unsubscribe it.
 */
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Velnotro.Core;

public class ScrollToSelectedItemBehaviour
{
    public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.RegisterAttached(
        "IsEnabled",
        typeof(bool),
        typeof(ScrollToSelectedItemBehaviour),
        new PropertyMetadata(false, OnIsEnabledChanged)
    );

    public static bool GetIsEnabled(DependencyObject obj) { return (bool)obj.GetValue(IsEnabledProperty); }

    public static void SetIsEnabled(DependencyObject obj, bool value) { obj.SetValue(IsEnabledProperty, value); }

    private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if ((bool)e.NewValue)
        {
            Attach(d);
        }
    }

    private static void Attach(DependencyObject d)
    {
        if (d is RadGridView gridView)
        {
            gridView.SelectionChanged += (sender, e) =>
            {
                if (sender == d)
                {
                    GridView_SelectionChanged(sender, e);
                }
            };
        }
        else
        {
            // Any element other than a RadGridView fails as soon as IsEnabled is set true on it.
            throw new NotImplementedException($"We don't support {d.GetType()}");
        }
    }

    private static void GridView_SelectionChanged(object sender, SelectionChangeEventArgs e)
    {
        // The cast is unchecked because only RadGridView instances reach this handler through
        // Attach.
        var grid = (sender as RadGridView)!;

        // Clearing the selection leaves the scroll position unchanged.
        if (grid.SelectedItem is not null)
        {
            grid.ScrollIntoView(grid.SelectedItem);
        }
    }
}
