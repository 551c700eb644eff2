using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Windows;
using System.Windows.Threading;

namespace Velnotro.Core
{
    /// <summary>
    /// This class allows you to access the UI thread Dispatcher from your ViewModel.
    /// </summary>
    public static class DispatcherHelper
    {
        #region Public Properties

        /// <summary>
        /// Captured once at type initialisation; if no WPF Application exists then, it stays null.
        /// </summary>
        public static Dispatcher CurrentDispatcher { get; private set; } = System.Windows.Application.Current?.Dispatcher;

        #endregion

        #region Public Methods

        public static void BeginInvokeOnUI(System.Action action)
        {
            // With no dispatcher, or already on the UI thread, the action runs synchronously
            // rather than being queued.
            if (CurrentDispatcher == null || CurrentDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                CurrentDispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// Post an IMessenger message on the dispatcher
        /// </summary>
        /// <typeparam name="TMessage"></typeparam>
        /// <param name="messenger"></param>
        /// <param name="message"></param>
        public static void PostToUI<TMessage>(this IMessenger messenger, TMessage message) where TMessage : class
        {
            // Sending goes through BeginInvokeOnUI, so recipients run on the UI thread, possibly
            // after this returns.
            BeginInvokeOnUI(() => messenger.Send(message));
        }
        #endregion
    }
}
