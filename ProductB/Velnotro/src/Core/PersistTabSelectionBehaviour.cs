using Velnotro.Settings;
using CommunityToolkit.Mvvm.DependencyInjection;
using Serilog.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TabControl;

namespace Velnotro.Core;

/// <summary>
/// SettingName keys the stored history, so controls sharing a name share history. FallbackTag may
/// be null, in which case no fallback tab is tried.
/// </summary>
public class PersistTabSelectionBehaviourOptions
{
    public string SettingName { get; set; }
    public string FallbackTag { get; set; }
}

/// <summary>
/// Remembers the active tab between sessions and makes the last visited tab the initial selected tab.
/// 
/// The choice defaults to the value of the "fallback" tag on the TabControl/
/// </summary>
public class PersistTabSelectionBehaviour
{
    /// <summary>
    /// Define a tab's options.
    /// </summary>
    public static readonly DependencyProperty OptionsProperty =
        DependencyProperty.RegisterAttached("Options", typeof(PersistTabSelectionBehaviourOptions), typeof(PersistTabSelectionBehaviour),
            new PropertyMetadata(default(PersistTabSelectionBehaviourOptions), OnOptionsChanged));

    public static PersistTabSelectionBehaviourOptions GetOptions(DependencyObject obj) => (PersistTabSelectionBehaviourOptions)obj.GetValue(OptionsProperty);
    public static void SetOptions(DependencyObject obj, PersistTabSelectionBehaviourOptions value) => obj.SetValue(OptionsProperty, value);

    private static void OnOptionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // The behaviour only works on a RadTabControl; any other host throws at once.
        if (d is not RadTabControl tabControl)
            throw new NotSupportedException($"can't use this on a {d.GetType()}");

        // Options can be set only once per control: replacing or clearing them throws. The
        // behaviour instance is kept alive only by the handlers it hooks.
        if (e.OldValue is null && e.NewValue is PersistTabSelectionBehaviourOptions options)
        {
            var behaviour = new PersistTabSelectionBehaviour(
                Ioc.Default.GetService<ISettings<TabPersistence>>(),
                options, 
                tabControl);
            behaviour.Attach();
        }
        else
        {
            throw new InvalidOperationException();
        }
    }

    private readonly ISettings<TabPersistence> _settings;
    private readonly PersistTabSelectionBehaviourOptions _options;
    private readonly RadTabControl _control;

    [SettingAttribute("TabPersistence")]
    internal record TabPersistence
    {
        /// <summary>
        /// Keep a tiny record of visited tabs. These be layered in naive order with length 2 so that if you visit Tab A, then Tab X then Tab A again, the tab that gets made visible while A is unselectable is tab X.
        /// </summary>
        public Dictionary<string, List<string>> History { get; set; } = new();

        /// <summary>
        /// Store a visit to the specified tab.
        /// 
        /// If there's >= 2 elements of history, the first is dropped on the ground.
        /// </summary>
        public void StoreHistory(string setting, string tag)
        {
            // Empty tags are never recorded.
            if (string.IsNullOrEmpty(tag))
                return;

            if (!History.TryGetValue(setting, out var settingHistory))
            {
                settingHistory = History[setting] = new List<string>();
            }

            // At most two entries are kept. Visiting A, X, A leaves [X, A], so X is the next
            // candidate if A is hidden.
            if (settingHistory.Count >= 2)
                settingHistory.RemoveAt(0);

            settingHistory.Add(tag);
        }

        /// <summary>
        /// Yields newest first, and an empty sequence for an unknown setting.
        /// </summary>
        public IEnumerable<string> GetHistory(string setting)
        {
            if (History.TryGetValue(setting, out var settingHistory))
            {
                for (var i = settingHistory.Count - 1; i >= 0; i--)
                    yield return settingHistory[i];
            }
        }
    }

    private PersistTabSelectionBehaviour(ISettings<TabPersistence> settings, PersistTabSelectionBehaviourOptions options, RadTabControl control)
    {
        _settings = settings;
        _options = options;
        _control = control;
    }

    private void Attach()
    {
        _control.Loaded += _control_Loaded;
    }

    private void _control_Loaded(object sender, RoutedEventArgs e)
    {
        // Unhooked so that Loaded firing again does not add duplicate handlers or restore again.
        _control.Loaded -= _control_Loaded;

        // React to changes in the selected tab.
        _control.SelectionChanged += SelectionChanged;

        // React to tabs appearing or disappearing.
        _control.IsVisibleChanged += Control_IsVisibleChanged;

        // React to containes tabs changing visibility.
        foreach (var tab in _control.Items.OfType<RadTabItem>())
            tab.IsVisibleChanged += Item_IsVisibleChanged;

        // Runs after SelectionChanged is hooked, so the restored tab is itself recorded as a
        // visit.
        RestoreFromSettings();
    }

    /// <summary>
    /// The TabControl might not be Visible in which case there's nothing we can do because we can't sensibly
    /// call Focus on a tab, and can't set its IsSelected = true
    /// </summary>
    private void Control_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Tests the control's own Visibility rather than IsVisible.
        if (_control.Visibility == Visibility.Visible)
        {
            if (_control.SelectedItem is RadTabItem item && item.Visibility != Visibility.Visible)
            {
                RestoreLatestVisibleTab();
            }
        }
    }

    /// <summary>
    /// If a selected tab just stopped being visible (maybe you logged on) then we want to fix that!
    /// </summary>
    private void Item_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Acts only when the selected tab itself has been hidden, not when an ancestor has.
        if (sender is RadTabItem rti)
            if (rti == _control.SelectedItem && e.NewValue is not true && rti.Visibility != Visibility.Visible)
                RestoreLatestVisibleTab();
    }

    /// <summary>
    /// Try to restore something visible or just focus the first visible tab
    /// </summary>
    private void RestoreLatestVisibleTab()
    {
        // Try to seek from the history.
        foreach (var tag in _settings.Value.GetHistory(_options.SettingName))
        {
            // SelectTab skips tabs that are not Visible, so a hidden tab's history entry falls
            // through to the older one.
            if (SelectTab(tag))
                return;
        }

        // Try to move onto the tab with the fallback tag.
        if (SelectTab(_options.FallbackTag))
            return;

        // I guess we can try the first visible tab.
        var rtiOption = _control.Items.OfType<RadTabItem>().FirstOrDefault(rti => rti.IsVisible);

        if (rtiOption is not null)
        {
            _control.SelectedItem = rtiOption;
        }
    }

    public void RestoreFromSettings()
    {
        // At start-up only the most recent history entry is tried before the fallback.
        if (_settings.Value.GetHistory(_options.SettingName).FirstOrDefault() is string settingItem && SelectTab(settingItem))
            return;

        // Try to move onto the tab with the fallback tag.
        if (_options.FallbackTag is not null)
            SelectTab(_options.FallbackTag);
    }

    private bool SelectTab(string reg_tag)
    {
        foreach (var obj in _control.Items)
        {
            // Tags match case-insensitively, and the first match wins. Items whose Tag is not a
            // string are ignored.
            if (obj is RadTabItem item && item.Tag is string tag && tag.Equals(reg_tag, StringComparison.InvariantCultureIgnoreCase) && item.Visibility == Visibility.Visible)
            {
                item.IsSelected = true;
                return true; 
            }
        }
        return false;
    }

    /// <summary>
    /// Store the newly selected tab to settings
    /// </summary>
    private void SelectionChanged(object sender, RadSelectionChangedEventArgs e)
    {
        // This event bubbles up the tree for some reason.
        if (_control != e.OriginalSource)
            return;

        var oldTab = e.RemovedItems.OfType<RadTabItem>().FirstOrDefault();
        var oldTag = oldTab?.Tag;

        if (_control.SelectedItem is not RadTabItem tab)
            return;

        // Tab tags must be strings or null; any other type makes this cast throw.
        var tag = (string)tab.Tag;

        if (!string.IsNullOrWhiteSpace(tag))
            _settings.Update(tp => tp.StoreHistory(_options.SettingName, tag));
    }
}
