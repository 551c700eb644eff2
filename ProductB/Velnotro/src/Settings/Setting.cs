/*
 * Gives typed access to one settings store entry whose key comes from T's SettingAttribute or is
 * passed in directly. Construction reads the entry and writes a fresh T when it is absent or
 * unreadable. Value re-reads the store on every access. Set writes to the store and sends no
 * message itself. Subscribe and Detach manage SettingsChangedEvent<T> registrations on the
 * messenger, when one is given.
 */
using System.Collections.Concurrent;
using CommunityToolkit.Mvvm.Messaging;
using Serilog;

namespace Velnotro.Settings;

public class Setting<T> : ISettings<T>
    where T : class, new()
{
    private readonly ISettingsStore _ss;
    private readonly string _key;
    private readonly IMessenger _mess;

    /// <summary>
    /// Shared by all Setting&lt;T&gt; instances, so each type's attribute is looked up once.
    /// </summary>
    private static ConcurrentDictionary<Type, string> _keys = new ConcurrentDictionary<Type, string>();

    public Setting(ISettingsStore ss, IMessenger mess) : this(ss, mess, DetermineKey())
    {
    }

    public Setting(ISettingsStore ss, IMessenger mess, string key)
    {
        _ss = ss;
        _key = key;
        _mess = mess;

        // A read failure is logged and handled like a missing entry, so the default T gets
        // written.
        T value = default;
        try
        {
            value = _ss?.Read<T>(_key);
        }
        catch (Exception e)
        {
            Log.Logger.Warning(e, "Failed to read setting {key} of type {type}", _key, typeof(T).Name);
        }

        if (value == null)
        {
            Set(new T());
        }
    }

    /// <summary>
    /// Changes to the returned instance persist only after Set. With no store, a new T is returned
    /// on each access.
    /// </summary>
    public T Value => _ss?.Read<T>(_key) ?? new T();

    public static Setting<T> Default => new();

    private Setting()
    {

    }

    /// <summary>
    /// Throws InvalidOperationException when T lacks SettingAttribute.
    /// </summary>
    private static string DetermineKey()
    {
        return _keys.GetOrAdd(typeof(T), type =>
        {
            return (type.GetCustomAttributes(typeof(SettingAttribute), false).FirstOrDefault() as SettingAttribute)?.Key
                   ?? throw new InvalidOperationException($"Apply {nameof(SettingAttribute)} to {type}");
        });
    }

    public void Set(T value)
    {
        _ss.Write(_key, value);
    }

    public void Subscribe(IConfigurable<T> thing, bool configureImmediately)
    {
        if (configureImmediately)
        {
            thing.Configure(Value);
        }

        // The handler casts the registered recipient back and configures it with the event's
        // NewValue.
        _mess?.Register<SettingsChangedEvent<T>>(thing, (o, ev) => { ((IConfigurable<T>)o).Configure(ev.NewValue); });
    }

    public void Detach(IConfigurable<T> thing)
    {
        _mess?.Unregister<SettingsChangedEvent<T>>(thing);
    }
}

[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
public sealed class SettingAttribute(string key) : Attribute
{
    public string Key { get; } = key;
}
