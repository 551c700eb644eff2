/*
 * Lets code bring a registered UI element into view by a key. Elements opt in through the attached
 * Key property, or through IsKey, which uses the element's own type as its key; each change to Key
 * updates a weak table from key to element. NavigateTo looks the key up, and MakeVisible selects
 * each RadTabItem among the element and its logical ancestors before asking the element to bring
 * itself into view.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using Serilog;
using Telerik.Windows.Controls;

namespace Velnotro.Core;

public static class UINavigator
{
    public static readonly DependencyProperty IsKeyProperty = DependencyProperty.RegisterAttached(
        "IsKey",
        typeof(bool),
        typeof(UINavigator),
        new PropertyMetadata(false, OnIsKeyChanged)
    );

    public static readonly DependencyProperty KeyProperty = DependencyProperty.RegisterAttached(
        "Key",
        // Can't use specific type for custom x:key it turns out
        typeof(object),
        typeof(UINavigator),
        new PropertyMetadata(default, OnKeyChanged)
    );

    public static bool GetIsKey(DependencyObject obj) { return (bool)obj.GetValue(IsKeyProperty); }
    public static void SetIsKey(DependencyObject obj, bool value) { obj.SetValue(IsKeyProperty, value); }

    static void OnIsKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if ((bool)e.NewValue)
        {
            // With IsKey the key is the Type object, so a later element of the same type replaces
            // the earlier one in the table.
            SetKey(d, d.GetType());
        }
    }

    public static object GetKey(DependencyObject obj) { return obj.GetValue(KeyProperty); }
    public static void SetKey(DependencyObject obj, object value) { obj.SetValue(KeyProperty, value); }

    public static ConditionalWeakTable<object, DependencyObject> _keyToElem = new();

    static void OnKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is UIElement el)
        {
            if (e.NewValue == null)
            {
                _keyToElem.Remove(e.OldValue);
            }
            else
            {
                _keyToElem.AddOrUpdate(e.NewValue, el);
            }
        }
    }

    public static void NavigateTo(object key)
    {
        if (_keyToElem.TryGetValue(key, out var el))
        {
            MakeVisible(el);
        }
        else
        {
            Log.Information("No element is registered with UINavigator.Key {key}", key);
        }
    }

    public static void MakeVisible(DependencyObject el)
    {
        FrameworkElement? fe = el as FrameworkElement;

        // Selection happens from the element outward, so nested tabs each get selected.
        while (el != null)
        {
            if (el is RadTabItem tab)
            {
                tab.IsSelected = true;
            }

            el = LogicalTreeHelper.GetParent(el);
        }

        // Only FrameworkElements can be scrolled into view; other elements just get their tabs
        // selected.
        fe?.BringIntoView();
    }
}
