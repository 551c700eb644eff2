/*
 * Runs an action and passes any exception to the exception service's Display for the given target
 * rather than rethrowing it.
 */
using Velnotro.Abstractions.Services;

namespace Velnotro.Core;

public static class ExceptionServiceExtensions
{
    public static void Try(this IExceptionService exceptions, ErrorDisplayTarget target, string whilst, Action action)
    {
        try
        {
            action();
        }
        catch (Exception t)
        {
            exceptions.Display(target,whilst, t);
        }
    }

    public static async Task Try(this IExceptionService exceptions, ErrorDisplayTarget target, string whilst, Func<Task> func)
    {
        try
        {
            // Awaiting inside the try also catches faults of the returned task.
            await func();
        }
        catch (Exception t)
        {
            exceptions.Display(target, whilst, t);
        }
    }

}
