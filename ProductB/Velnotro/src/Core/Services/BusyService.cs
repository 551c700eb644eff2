using Velnotro.Abstractions.Services;
using Velnotro.Core.Events;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.Concurrent;

namespace Velnotro.Core.Services;
/// <summary>
/// Tracks the set of activities in progress and announces each start or end as a BusyChangedEvent.
/// Activities are held as keys of a concurrent dictionary, so the same object is stored once. A
/// second SetBusyDoing for that object still sends an event, and a single NoLongerBusy removes it.
/// </summary>
public class BusyService : IBusyService
{
    public BusyService(IMessenger messenger)
    {
        _messenger = messenger;
    }

    public bool AnythingBusy => _activities.Any();

    public bool BusyDoing<T>()
    {
        return _activities.Any(a => a.Key is T);
    }

    public T? GetBusy<T>()
    {
        // With no match, FirstOrDefault yields a default pair whose Key is null, so the result is
        // default. With several matches, the one picked follows the dictionary's enumeration
        // order.
        return (T?)_activities.Where(a => a.Key is T).FirstOrDefault().Key;
    }

    public IEnumerable<IBusyActivity> CurrentActivities => _activities.Keys;

    public void SetBusyDoing(IBusyActivity work)
    {
        _activities.TryAdd(work, work);
        _messenger?.Send(new BusyChangedEvent(this, work, true));
    }
    public void NoLongerBusy(IBusyActivity work)
    {
        _activities.TryRemove(work, out var _);
        _messenger?.Send(new BusyChangedEvent(this, work, false));
    }
    public void ChangeBusy(IBusyActivity work, bool busy)
    {
        if (busy)
        {
            SetBusyDoing(work);
        }
        else
        {
            NoLongerBusy(work);
        }
    }

    private IMessenger? _messenger;
    private ConcurrentDictionary<IBusyActivity, IBusyActivity> _activities = new ConcurrentDictionary<IBusyActivity, IBusyActivity>();
}
