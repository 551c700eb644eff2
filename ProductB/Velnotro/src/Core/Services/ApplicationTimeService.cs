/*
 * Supplies the application's current time, which is either the live clock or a time the user
 * configured and that is persisted in TimeOptions settings. Setting ConfiguredTime normalises the
 * value, stores it, writes it to settings and raises Tick. With no configured time, a one-second
 * dispatcher timer raises Tick whenever the value returned by CurrentTime changes.
 */
using Velnotro.Core.Settings;
using Velnotro.Settings;
using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace Velnotro.Core.Services;

public partial class ApplicationTimeService : ObservableObject, IApplicationTime, INotifyPropertyChanged
{
    private readonly DispatcherTimer _timer;
    private readonly ISettings<TimeOptions> _settings;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CurrentTime))]
    [NotifyPropertyChangedFor(nameof(IsTimeSet))]
    private DateTimeOffset? _internalTime;

    public ApplicationTimeService(ISettings<TimeOptions> time)
    {
        // _settings must be assigned before InternalTime, because a stored non-null time changes
        // the property here and runs OnInternalTimeChanged, which calls _settings.Update.
        _settings = time;
        InternalTime = time.Value.Time;
        if (Application.Current?.Dispatcher is not null)
        {
            DateTimeOffset? lastTime = time.Value.Time;
            // This overload starts the timer at once. Without a WPF dispatcher, no timer exists
            // and Tick fires only when the configured time changes.
            _timer = new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.Background, (o, e) =>
            {
                var dt = CurrentTime;

                // A configured time is fixed, so timer pulses are ignored until it is cleared.
                if (InternalTime is null)
                {
                    if (lastTime != dt)
                    {
                        InvokeTick();
                        lastTime = dt;
                    }
                }
            }, Application.Current.Dispatcher);
        }
    }

    public bool IsTimeSet => InternalTime is not null;

    public DateTimeOffset CurrentTime
    {
        get
        {
            if (InternalTime is null)
            {
                return DateTimeOffset.Now.NormaliseMinutes();
            }

            return InternalTime.Value;
        }
    }

    public event EventHandler<DateTimeOffset>? Tick;

    private void InvokeTick()
    {
        var dt = CurrentTime;
        Tick?.Invoke(this, dt);
        // Workaround - notify anyone bound to clock UI that time changed
        OnPropertyChanged(nameof(CurrentTime));
    }

    public DateTimeOffset? ConfiguredTime
    {
        get
        {
            return InternalTime;
        }

        set
        {
            if (value is DateTimeOffset nonNullDT)
            {
                value = nonNullDT.NormaliseMinutes();
            }

            InternalTime = value;
        }
    }

    partial void OnInternalTimeChanged(DateTimeOffset? value)
    {
        _settings.Update(to => to.Time = value);
        InvokeTick();
    }
}
