/*
 * One queued job: its priority, a delegate that takes a cancellation token, and a tag that JobQ
 * matches when superseding.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Velnotro.Abstractions.Services;

namespace Velnotro.Core.ApplicationFramework;

internal class Job
{
    /// <summary>
    /// Adapts a delegate without a token by discarding the token, so every job stores one delegate
    /// type.
    /// </summary>
    public Job(JobPriority priority, Func<Task> func, string tag) 
        : this(priority, _ => func(), tag)
    {}

    public Job(JobPriority priority, Func<CancellationToken, Task> func, string tag)
    {
        Priority = priority;
        Func = func;
        Tag = tag;
    }
    public JobPriority Priority { get; private set; }
    public Func<CancellationToken, Task> Func { get; private set; }
    public string Tag { get; private set; }
    /// <summary>
    /// Set by the queue instead of removing the job; a flagged job is skipped when dequeued.
    /// </summary>
    public bool Superseded { get; set; }
}
