/*
 * Wraps an inner ICommand and adds extra boolean guards; it can execute only when the inner
 * command and every guard agree. CanExecuteChanged is re-raised when the inner command raises it,
 * when a guard is added, when the command is replaced, and when a registered messenger message
 * type arrives. Every notification is queued onto the WPF dispatcher.
 */
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace Velnotro.Core;

public class VelnotroCommand : IRelayCommand
{
    private List<Func<bool>>? _canExecute = null;
    private readonly IMessenger _mess;
    private ICommand? _command;

    public ICommand Command
    {
        // Null until a command is assigned.
        get => _command!;
        set
        {
            // Unhooking the previous command stops it from raising notifications after
            // replacement.
            if (_command != null)
            {
                _command.CanExecuteChanged -= ChildCanExecuteChanged;
            }

            _command = value;
            _command.CanExecuteChanged += ChildCanExecuteChanged;
            NotifyCanExecuteChanged();
        }
    }

    public VelnotroCommand(IMessenger messenger)
    {
        _mess = messenger;
    }

    public void AddCanExecute(Func<bool> canExecute)
    {
        (_canExecute ??= []).Add(canExecute);
        NotifyCanExecuteChanged();
    }

    public void RaiseCanExecuteChangedOn<TEvent>()
        where TEvent : class
    {
        // Registers this instance as recipient; the shared static handler casts the recipient back
        // to raise the notification.
        _mess.Register<TEvent>(this, MessageHandlers<TEvent>.Handler);
    }

    private void ChildCanExecuteChanged(object? sender, EventArgs e)
    {
        NotifyCanExecuteChanged();
    }
    
    public void NotifyCanExecuteChanged()
    {
        // Queued asynchronously on the UI dispatcher, so callers on any thread can notify, but the
        // event fires later rather than inline.
        Application.Current.Dispatcher.InvokeAsync(() =>
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        });
    }

    public event EventHandler? CanExecuteChanged;

    public bool CanExecute(object? parameter)
    {
        // With no inner command assigned the command is never executable.
        if (_command == null || !_command.CanExecute(parameter))
        {
            return false;
        }

        if (_canExecute != null)
        {
            foreach (Func<bool> func in _canExecute)
            {
                if (!func())
                {
                    return false;
                }
            }
        }

        return true;
    }

    public void Execute(object? parameter)
    {
        // Guards are not rechecked here; only CanExecute consults them.
        _command!.Execute(parameter);
    }
    
    private static class MessageHandlers<TEvent>
        where TEvent : class
    {
        /// <summary>
        /// One cached non-capturing delegate per message type, shared by all instances.
        /// </summary>
        public static MessageHandler<object, TEvent> Handler { get; } = static (o, e) =>
            (o as VelnotroCommand)?.NotifyCanExecuteChanged();
    }
}
