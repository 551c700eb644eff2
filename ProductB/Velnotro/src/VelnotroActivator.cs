using Microsoft.Extensions.DependencyInjection;

namespace Velnotro.Core;

/// <summary>
/// Creates view models and activities that the container does not hold.
/// </summary>
internal static class VelnotroActivator
{
    /// <summary>
    /// With a container the constructor's other parameters are taken from it, the extra arguments
    /// fill the ones they match; without one the constructor must take exactly the extra arguments.
    /// </summary>
    public static object Activate(IServiceProvider? serviceProvider, Type type, params object[] extraArgs)
    {
        if (serviceProvider is not null)
            return ActivatorUtilities.CreateInstance(serviceProvider, type, extraArgs);
        return Activator.CreateInstance(type, extraArgs)!;
    }

    /// <summary>
    /// The designer's instance, from the parameterless (design-time) constructor.
    /// </summary>
    public static object ActivateDesignTime(Type type) => Activator.CreateInstance(type)!;
}
