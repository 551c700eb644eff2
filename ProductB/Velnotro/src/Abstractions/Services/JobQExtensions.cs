/*
 * Wraps IBusyActivity instances as jobs on an IJobQ. User activities get High priority and
 * background activities get Low. Each job is named by the activity's full type name. The Supersede
 * variants call q.Supersede, while the Queue variants call q.Enqueue.
 */
using Velnotro.Core;
using Serilog;

namespace Velnotro.Abstractions.Services;

public static class JobQExtensions
{
    public static void SupersedeUserActivity(this IJobQ q, IBusyActivity activity)
    {
        q.Supersede(JobPriority.High, activity.Execute, activity.GetType().FullName);
    }

    public static void SupersedeBackgroundActivity(this IJobQ q, IBusyActivity activity)
    {
        q.Supersede(JobPriority.Low, activity.Execute, activity.GetType().FullName);
    }

    public static void QueueUserActivity(this IJobQ q, IBusyActivity activity)
    {
        q.Enqueue(JobPriority.High, activity.Execute, activity.GetType().FullName);
    }

    /// <summary>
    /// Obtains the activity from Inject.Activity, then queues it at High priority like the
    /// non-generic overload.
    /// </summary>
    public static void QueueUserActivity<TActivity>(this IJobQ q) where TActivity : IBusyActivity
    {
        QueueUserActivity(q, Inject.Activity<TActivity>());
    }

    /// <summary>
    /// Activities are enqueued one at a time in enumeration order; an empty sequence enqueues
    /// nothing.
    /// </summary>
    public static void QueueUserActivities(this IJobQ q, IEnumerable<IBusyActivity> acts)
    {
        foreach (var act in acts)
        {
            q.Enqueue(JobPriority.High, act.Execute, act.GetType().FullName);
        }
    }

    public static void QueueBackgroundActivity(this IJobQ q, IBusyActivity activity)
    {
        q.Enqueue(JobPriority.Low, activity.Execute, activity.GetType().FullName);
    }

    /// <summary>
    /// Obtains the activity from Inject.Activity, then queues it at Low priority.
    /// </summary>
    public static void QueueBackgroundActivity<TActivity>(this IJobQ q) where TActivity : IBusyActivity
    {
        QueueBackgroundActivity(q, Inject.Activity<TActivity>());
    }

    public static void QueueBackgroundActivities(this IJobQ q, IEnumerable<IBusyActivity> acts)
    {
        foreach (var act in acts)
        {
            q.Enqueue(JobPriority.Low, act.Execute, act.GetType().FullName);
        }
    }
}
