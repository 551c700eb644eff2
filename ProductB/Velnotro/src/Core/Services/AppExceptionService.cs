/*
 * Routes errors to logging and to the UI: Clear and Display publish messenger events aimed at an
 * ErrorDisplayTarget, and Display and Log write the exception text to the Serilog logger.
 * NonLoggedMessageException marks errors that Log drops.
 */
using Velnotro.Abstractions.Services;
using Velnotro.Core.Events;
using CommunityToolkit.Mvvm.Messaging;
using Serilog;

namespace Velnotro.Core.Services;

public class AppExceptionService : IExceptionService
{
    public AppExceptionService(IMessenger messenger)
    {
        Messenger = messenger;
    }

    private IMessenger Messenger { get; }

    public void Clear(ErrorDisplayTarget target)
    {
        Messenger.Send(new ClearExceptionDisplayEvent(target));
    }

    /// <summary>
    /// Logs first and then sends the display event; a failure in either step is caught and logged
    /// instead of thrown. Unlike Log, this also logs NonLoggedMessageException.
    /// </summary>
    public void Display(ErrorDisplayTarget target, string whilst, Exception x)
    {
        try
        {
            Serilog.Log.Logger.Error("Error whilst " + whilst + "\n" + x.ToString());
            Messenger.Send(new DisplayExceptionEvent(x, target, whilst));
        }
        catch (Exception exc2)
        {
            Serilog.Log.Logger.Error("Error during error handing " + exc2.ToString());
        }
    }

    public void Log(string whilst, Exception x)
    {
        if (x is NonLoggedMessageException)
        {
            return;
        }

        Serilog.Log.Logger.Error("Error whilst " + whilst + "\n" + x.ToString());
    }
}

public class NonLoggedMessageException : Exception
{
    public NonLoggedMessageException(string message) : base(message)
    { }
}
