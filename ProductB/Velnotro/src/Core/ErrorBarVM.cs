using System;
using Velnotro.Abstractions.Services;
using Velnotro.Core.Events;
using Velnotro.Core.SupportZip;
using Velnotro.Core.WpfFramework;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Velnotro.Core;

/// <summary>
/// ViewModel for the message bar hidden underneath the ribbon mostly at the top of the main window.
/// </summary>
/// <remarks>
/// INSTANCIATION
/// When creating in design-time, use the <see cref="ErrorBarVM()"/> constructor, when in application use the <see cref="ErrorBarVM(ErrorDisplayTarget)"/> constructor.
/// 
/// RECEIVING MESSAGES
/// Message the message bar using <see cref="DisplayExceptionEvent"/> or <see cref="ClearExceptionDisplayEvent"/>. 
/// Use <see cref="ErrorDisplayExtensions"/> for helper functions.
/// </remarks>
internal partial class ErrorBarVM : ObservableRecipient
{
    /// <summary>
    /// Design time constructor
    /// </summary>
    public ErrorBarVM()
    {
        // Design-time only; outside the designer this constructor throws so the bar cannot exist
        // without a display target.
        if (DesignModeHelper.IsInDesignMode)
        {
            Origin = "Whilst writing the application";
            Message = "This is a test error message. You have performed an illegal operation.";
            Visible = true;
        }
        else
        {
            throw new InvalidOperationException("ErrorBarVM design time should not be used in application code, use other constructor");
        }
    }

    public ErrorBarVM(ErrorDisplayTarget target)
    {
        // The target decides which of several bars reacts, since every bar receives every display
        // and clear message.
        Target = target;

        // Registration goes through the recipient's messenger; handlers ignore messages addressed
        // to other targets.
        Messenger.Register<ClearExceptionDisplayEvent>(this, OnClearEvent);
        Messenger.Register<DisplayExceptionEvent>(this, OnDisplayEvent);

        HideErrorBarCommand = new RelayCommand(OnHide);
        // Resolved once here, so every send command on this bar reuses the same support mail view
        // model.
        MakeSupportEmailVM = Inject.ViewModel<MakeSupportEmailVM>();
        SendSupportMessageCommand = new RelayCommand(() => { MakeSupportEmailVM.Start(); });
    }

    /// <summary>
    /// Hiding also blanks the text, so a later display never shows a stale origin beside a new
    /// message.
    /// </summary>
    private void OnHide()
    {
        Visible = false;
        Origin = string.Empty;
        Message = string.Empty;
    }

    /// <summary>
    /// A new display replaces any message already shown on this target rather than queuing it.
    /// </summary>
    private void OnDisplayEvent(object recipient, DisplayExceptionEvent obj)
    {
        if (obj.DisplayTarget == Target)
        {
            Origin = obj.Whilst;
            Message = obj.Message;
            Visible = true;
        }
    }

    private void OnClearEvent(object recipient, ClearExceptionDisplayEvent obj)
    {
        if (obj.DisplayTarget == Target)
        {
            OnHide();
        }
    }

    private ErrorDisplayTarget Target { get; }

    public RelayCommand HideErrorBarCommand { get; }

    public RelayCommand SendSupportMessageCommand { get; }

    public MakeSupportEmailVM MakeSupportEmailVM { get; set; }

    [ObservableProperty]
    private bool _visible;

    [ObservableProperty]
    private string _origin = string.Empty;

    [ObservableProperty]
    private string _message = string.Empty;
}
