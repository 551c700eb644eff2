/*
 * Tracks whether the application may go online, with the flag held in an ISettings<OnlineOptions>
 * store. Setting OnlineEnabled updates the settings record, sends OnlineEnabledChangedEvent
 * through the messenger and raises PropertyChanged, but only when the value actually changes.
 * PromptForOnline asks the user with a message box when offline and switches online on OK, and the
 * extension runs an action only if the result is online. RequireOnline throws instead of asking.
 */
using Velnotro.Core.Events;
using Velnotro.Settings;
using CommunityToolkit.Mvvm.Messaging;

namespace Velnotro.Core;

public interface IOnlineStatus
{
    /// <summary>
    /// Go online if offline, prompt to go online.
    /// </summary>
    bool PromptForOnline();
    bool OnlineEnabled { get; set; }

    /// <summary>
    /// Throws if the application is offline.
    /// </summary>
    void RequireOnline();
}

public static class OnlineExtensions
{
    public static void PromptForOnline(this IOnlineStatus online, Action action)
    {
        if (online.PromptForOnline())
        {
            action.Invoke();
        }
    }
}

public class OnlineStatus : CommunityToolkit.Mvvm.ComponentModel.ObservableObject, IOnlineStatus
{
    private readonly ISettings<OnlineOptions> _settings;
    private readonly IMessenger _mess;

    public OnlineStatus(ISettings<OnlineOptions> settings, IMessenger mess)
    {
        _settings = settings;
        _mess = mess;
    }

    public bool OnlineEnabled
    {
        get { return _settings.Value.Enabled; }

        set
        {
            // Comparing first avoids redundant settings writes, messages and change notifications.
            if (OnlineEnabled != value)
            {
                // The record is replaced via a with-expression, keeping other OnlineOptions
                // fields.
                _settings.Update(oo => oo with
                {
                    Enabled = value
                });
                _mess.Send(new OnlineEnabledChangedEvent(value));
                OnPropertyChanged(nameof(OnlineEnabled));
            }
        }
    }

    public bool PromptForOnline()
    {
        if (!OnlineEnabled)
        {
            if (System.Windows.MessageBox.Show($"This action requires access to the Internet.\nWould you like to go online and continue?", "Internet access required", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Warning) == System.Windows.MessageBoxResult.OK)
            {
                OnlineEnabled = true;
            }
        }
        // Re-reading gives false after Cancel and true after a successful switch.
        return OnlineEnabled;
    }

    public void RequireOnline()
    {
        if (!OnlineEnabled)
            throw new InvalidOperationException("Cannot do this while the application is offline");
    }
}
