// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls), a commercial library that is not served
// here. It holds only the controls and members that Velnotro calls, each built on the stock WPF control
// that does the same work.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    /// <summary>A button (stock <see cref="Button"/>).</summary>
    public class RadButton : Button
    {
    }

    /// <summary>A drop-down list (stock <see cref="ComboBox"/>).</summary>
    public class RadComboBox : ComboBox
    {
    }

    /// <summary>
    /// A date and time picker on the stock <see cref="DatePicker"/>: SelectedValue is the picked
    /// date and time (the text box takes a time as well), SelectionChanged fires when it changes.
    /// </summary>
    public class RadDateTimePicker : DatePicker
    {
        public RadDateTimePicker()
        {
            SelectedDateChanged += (s, e) => SelectionChanged?.Invoke(this, e);
        }

        public DateTime? SelectedValue
        {
            get => SelectedDate;
            set => SelectedDate = value;
        }

        public event SelectionChangedEventHandler SelectionChanged;
    }

    /// <summary>A context menu (stock <see cref="ContextMenu"/>).</summary>
    public class RadContextMenu : ContextMenu
    {
    }

    /// <summary>A menu item (stock <see cref="MenuItem"/>).</summary>
    public class RadMenuItem : MenuItem
    {
    }

    /// <summary>A separator line between menu items: a menu item drawn as a stock <see cref="Separator"/>.</summary>
    public class RadMenuSeparatorItem : RadMenuItem
    {
        public RadMenuSeparatorItem()
        {
            IsEnabled = false;
            Template = new ControlTemplate(typeof(MenuItem)) { VisualTree = new FrameworkElementFactory(typeof(Separator)) };
        }
    }

    /// <summary>An icon drawn from a font glyph (a <see cref="TextBlock"/> showing the glyph).</summary>
    public class RadGlyph : TextBlock
    {
        public string Glyph
        {
            get => Text;
            set => Text = value;
        }
    }

    /// <summary>A callout bubble (a <see cref="ContentControl"/> shown by <see cref="CalloutPopupService"/>).</summary>
    public class RadCallout : ContentControl
    {
    }

    public class CalloutPopupSettings
    {
        public PlacementMode Placement { get; set; } = PlacementMode.Bottom;

        /// <summary>The popup closes by itself when the user clicks elsewhere.</summary>
        public bool AutoClose { get; set; }
    }

    /// <summary>Shows a callout in a stock <see cref="Popup"/> placed against an element.</summary>
    public static class CalloutPopupService
    {
        public static void Show(RadCallout callout, FrameworkElement placementTarget, CalloutPopupSettings settings)
        {
            if (callout.Parent is Popup old)
            {
                old.Child = null;
            }
            var popup = new Popup
            {
                Child = callout,
                PlacementTarget = placementTarget,
                Placement = settings?.Placement ?? PlacementMode.Bottom,
                StaysOpen = !(settings?.AutoClose ?? false),
                AllowsTransparency = true,
            };
            popup.Closed += (s, e) => popup.Child = null;
            popup.IsOpen = true;
        }
    }

    /// <summary>A tab control (stock <see cref="System.Windows.Controls.TabControl"/>) whose SelectionChanged carries <see cref="RadSelectionChangedEventArgs"/>.</summary>
    public class RadTabControl : System.Windows.Controls.TabControl
    {
        public new event RadSelectionChangedEventHandler SelectionChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new RadSelectionChangedEventArgs(e.RemovedItems, e.AddedItems) { Source = this });
        }
    }

    /// <summary>A tab (stock <see cref="TabItem"/>).</summary>
    public class RadTabItem : TabItem
    {
    }

    public delegate void RadSelectionChangedEventHandler(object sender, RadSelectionChangedEventArgs e);

    public class RadSelectionChangedEventArgs : RoutedEventArgs
    {
        public RadSelectionChangedEventArgs(IList removedItems, IList addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList AddedItems { get; }

        public IList RemovedItems { get; }
    }

    /// <summary>A data grid (stock <see cref="DataGrid"/>) whose SelectionChanged carries <see cref="SelectionChangeEventArgs"/>.</summary>
    public class RadGridView : DataGrid
    {
        public new event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new SelectionChangeEventArgs(e.AddedItems, e.RemovedItems));
        }
    }

    public class SelectionChangeEventArgs : EventArgs
    {
        public SelectionChangeEventArgs(IList addedItems, IList removedItems)
        {
            AddedItems = addedItems;
            RemovedItems = removedItems;
        }

        public IList AddedItems { get; }

        public IList RemovedItems { get; }
    }
}

// Namespaces that Velnotro names in usings without calling their types: a namespace exists in an
// assembly only through a type in it.
namespace Telerik.Windows.Controls.GridView
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.TabControl
{
    internal static class NamespaceMarker
    {
    }
}

namespace Telerik.Windows.Controls.Navigation
{
    internal static class NamespaceMarker
    {
    }
}
