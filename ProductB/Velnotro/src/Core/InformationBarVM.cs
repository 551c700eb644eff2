using System;
using Velnotro.Abstractions.Services;
using Velnotro.Core.Events;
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
/// When creating in design-time, use the <see cref="InformationBarVM()"/> constructor, when in application use the <see cref="InformationBarVM(ErrorDisplayTarget)"/> constructor.
/// 
/// RECEIVING MESSAGES
/// Message the message bar using <see cref="DisplayInformationEvent"/> or <see cref="ClearInformationEvent"/>. 
/// Use <see cref="ErrorDisplayExtensions"/> for helper functions.
/// </remarks>
internal partial class InformationBarVM : ObservableRecipient
{
    /// <summary>
    /// Design time constructor
    /// </summary>
    public InformationBarVM()
    {
        // Sample text for the designer; running outside the designer throws instead.
        if (DesignModeHelper.IsInDesignMode)
        {
            Message = "Things didn't go as planned";
            Solution = "Heres what you could try instead";
            Visible = true;
        }
        else
        {
            throw new InvalidOperationException("InformationBarVM design time should not be used in application code, use other constructor");
        }
    }

    public InformationBarVM(ErrorDisplayTarget target)
    {
        // Only display and clear messages whose target equals this one are acted on.
        Target = target;

        // Registered for both information messages through the recipient's messenger.
        Messenger.Register<ClearInformationEvent>(this, OnClearEvent);
        Messenger.Register<DisplayInformationEvent>(this, OnDisplayEvent);

        HideErrorBarCommand = new RelayCommand(OnHide);
    }

    /// <summary>
    /// Clears both texts on hide, so the next display never mixes a new message with an old
    /// solution.
    /// </summary>
    private void OnHide()
    {
        Visible = false;
        Solution = string.Empty;
        Message = string.Empty;
    }

    /// <summary>
    /// A new message replaces whatever is shown on this target.
    /// </summary>
    private void OnDisplayEvent(object recipient, DisplayInformationEvent obj)
    {
        if (obj.DisplayTarget == Target)
        {
            Solution = obj.Solution;
            Message = obj.Message;
            Visible = true;
        }
    }

    private void OnClearEvent(object recipient, ClearInformationEvent obj)
    {
        if (obj.DisplayTarget == Target)
        {
            OnHide();
        }
    }

    private ErrorDisplayTarget Target { get; }

    public RelayCommand HideErrorBarCommand { get; }

    [ObservableProperty]
    private bool _visible;

    [ObservableProperty]
    private string _solution = string.Empty;

    [ObservableProperty]
    private string _message = string.Empty;
}
