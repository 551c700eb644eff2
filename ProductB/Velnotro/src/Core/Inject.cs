/*
 * Creates view models and other objects from a static service provider set once through Use, and
 * also works as a XAML markup extension that resolves its Type. Requests without extra arguments
 * try the container first, then fall back to VelnotroActivator, which receives the provider and
 * any extra constructor arguments; in design mode design-time activation is used instead.
 * Activator-based creation and markup resolution are timed with PerfTimer. The markup path returns
 * null rather than throwing when resolution fails, logging the error outside design mode.
 */
using System.Diagnostics.Contracts;
using Velnotro.Abstractions.Services;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using System.Windows.Markup;
using Velnotro.Core.WpfFramework;

namespace Velnotro.Core;

public class Inject : MarkupExtension
{
    /// <summary>
    /// Stays null until Use is called; CreateInstance then passes null to the activator and
    /// ProvideValue falls back to design-time activation.
    /// </summary>
    static IServiceProvider? _sp;
    public static void Use(IServiceProvider ioc)
    {
        _sp = ioc;
    }

    public static T ViewModel<T>() where T: new()
    {
        return ViewModel<T>(Array.Empty<object>());
    }

    public static T ViewModel<T>(params object[] extraArgs) where T: new()
    {
        // Extra arguments bypass the container, whose GetService takes none.
        if (extraArgs.Length == 0 && _sp is not null)
        {
            var service = _sp.GetService<T>();

            if (service is not null)
            {
                return service;
            }
        }

        return CreateInstance<T>(extraArgs);
    }

    public static T Activity<T>(params object[] extraArgs) where T : IBusyActivity
    {
        return CreateInstance<T>(extraArgs);
    }

    public static T CreateInstance<T>(params object[] extraArgs)
    {
        var type = typeof(T);
        using (PerfTimer.StartNew("Activating " + type.Name))
        {
            if (DesignModeHelper.IsInDesignMode)
            {
                return (T) VelnotroActivator.ActivateDesignTime(type);
            }
            return (T)VelnotroActivator.Activate(_sp, type, extraArgs);
        }
    }

    public Inject()
    {
    }

    public Inject(Type type)
    {
        Type = type;
    }

    public Type? Type { get; set; }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        try
        {
            using var timmer = PerfTimer.StartNew($"Injecting {Type?.Name ?? "Client will Provide"}");

            if (Type is null)
                throw new InvalidOperationException("Type not set");

            if (_sp is null)
                return VelnotroActivator.ActivateDesignTime(Type);

            var result = _sp.GetService(Type);
            if (result is not null) return result;

            result = VelnotroActivator.Activate(_sp, Type);
            if (result !=  null) return result;

            throw new InvalidOperationException($"Resolver didn't provide a value for {Type}");
        }
        catch (Exception t)
        {
            if (!DesignModeHelper.IsInDesignMode)
            {
                var message = $"Couldn't provide a value of type {Type}";
                Log.Logger.Error(t, message);
            }
            // Returns null to XAML instead of throwing out of ProvideValue.
            return default!;
        }
    }
}
