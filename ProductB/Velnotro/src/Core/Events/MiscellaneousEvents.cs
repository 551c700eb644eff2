/*
 * Immutable event payload classes, grouped by region for ADP/AENP updates, busy state, error and
 * information display, licence changes and system time changes. Apart from SystemTimeChangedEvent,
 * each class stores its constructor arguments in properties that cannot be reassigned from
 * outside. They carry no behaviour of their own.
 */
using Velnotro.Abstractions.Services;
using Velnotro.Core.Services;

namespace Velnotro.Core.Events;

#region AdpEnc
/// <summary>
/// Carries only the kind of ADP change; TypeOfChange has a private setter and is assigned nowhere
/// but the constructor.
/// </summary>
public class AdpUpdatedEvent
{
    public AdpChange TypeOfChange { get; private set; }

    public AdpUpdatedEvent(AdpChange change)
    {
        this.TypeOfChange = change;
    }
}
#endregion AdpEnc

#region AdpEnc
/// <summary>
/// Same shape as AdpUpdatedEvent, but it carries an AenpChange.
/// </summary>
public class AenpUpdatedEvent
{
    public AenpChange TypeOfChange { get; private set; }

    public AenpUpdatedEvent(AenpChange change)
    {
        this.TypeOfChange = change;
    }
}
#endregion AdpEnc

#region BusyService
public class BusyChangedEvent
{
    /// <summary>
    /// Carries the reporting service alongside the activity and its new busy flag, so a handler can
    /// tell which service raised it.
    /// </summary>
    public BusyChangedEvent(IBusyService busyService, IBusyActivity activity, bool busy)
    {
        Service = busyService;
        Busy = busy;
        Activity = activity;
    }

    public IBusyService Service { get; }
    public bool Busy { get; }
    public IBusyActivity Activity { get; }
}
#endregion BusyService

#region Errors
internal class DisplayExceptionEvent
{
    /// <summary>
    /// Message is copied from x.Message at construction, so a null exception throws
    /// NullReferenceException here. Whilst is the caller's description of the operation that
    /// failed.
    /// </summary>
    internal DisplayExceptionEvent(Exception x, ErrorDisplayTarget target, string whilst)
    {
        Whilst = whilst;
        Message = x.Message;
        Exception = x;
        DisplayTarget = target;
    }

    internal ErrorDisplayTarget DisplayTarget { get; }
    internal string Whilst { get; }
    internal string Message { get; }
    internal Exception Exception { get; }
}

internal class ClearExceptionDisplayEvent
{
    /// <summary>
    /// Carries only the target, with no message.
    /// </summary>
    internal ClearExceptionDisplayEvent(ErrorDisplayTarget target)
    {
        DisplayTarget = target;
    }

    internal ErrorDisplayTarget DisplayTarget { get; }
}

internal class DisplayInformationEvent
{
    /// <summary>
    /// The constructor takes target first, then message, then solution, while the properties are
    /// declared in a different order.
    /// </summary>
    internal DisplayInformationEvent(ErrorDisplayTarget target, string message, string solution)
    {
        Message = message;
        Solution = solution;
        DisplayTarget = target;
    }

    internal ErrorDisplayTarget DisplayTarget { get; }
    internal string Solution { get; }
    internal string Message { get; }
}

internal class ClearInformationEvent
{
    internal ClearInformationEvent(ErrorDisplayTarget target)
    {
        DisplayTarget = target;
    }

    internal ErrorDisplayTarget DisplayTarget { get; }
}
#endregion Errors

#region Licence
public class AcceptChangedLicenceEvent
{
    /// <summary>
    /// Holds the licence before and after the change; the parameter order is old first, then new.
    /// </summary>
    public AcceptChangedLicenceEvent(Licence old, Licence newLicence)
    {
        this.OldLicence = old;
        this.NewLicence = newLicence;
    }

    public Licence OldLicence { get; }
    public Licence NewLicence { get; }
}

public class LicenceChangeCompletedEvent
{
    public LicenceChangeCompletedEvent(Licence old, Licence newLicence)
    {
        this.OldLicence = old;
        this.NewLicence = newLicence;
    }

    public Licence OldLicence { get; }
    public Licence NewLicence { get; }
}
#endregion Licence

#region System
/// <summary>
/// Has no data; the event type alone is the signal.
/// </summary>
public class SystemTimeChangedEvent
{
    public SystemTimeChangedEvent()
    {

    }
}
#endregion
