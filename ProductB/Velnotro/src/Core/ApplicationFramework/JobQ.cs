using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Velnotro.Abstractions.Services;

namespace Velnotro.Core.ApplicationFramework;

/// <summary>
/// One worker thread runs high-priority jobs in a batch, and low-priority ones one per tick.
/// </summary>
public class JobQ : IJobQ
{
    private Thread? _thread;
    private AutoResetEvent _priorityJobQueued = new(initialState: false);
    private CancellationTokenSource _shutdownRequested = new();
    private TaskCompletionSource _queueDrained = new();
    private TimeSpan _tickSize;

    public JobQ(TimeSpan backgroundTick)
        : this(log: null, backgroundTick)
    {
    }

    public JobQ(Action<string>? log, TimeSpan backgroundTick)
    {
        Log = log;
        _tickSize = backgroundTick;
    }

    private ConcurrentQueue<Job> _priorityQ = new();
    private ConcurrentQueue<Job> _backgroundQ = new();

    public Action<string>? Log { private get; set; }
    public Action<Exception>? LogException { private get; set; }
    public bool IsRunningJob { get; private set; }

    public void Start()
    {
        if (_thread != null)
            throw new InvalidOperationException("JobQ has already started");

        if (_shutdownRequested.IsCancellationRequested)
            throw new InvalidOperationException("JobQ can't be restarted after it's been stopped");

        // The starting thread's sync context is passed in, so jobs can be sent back to it.
        _thread = new Thread((syncContext) =>
        {
            // Inside this runnable, we're ready to receive messages.
            // There's no race condition here - messages can queue up,
            // but they won't be processed until this method ends.
            SynchronizationContext.SetSynchronizationContext(syncContext as SynchronizationContext);

            Thread.CurrentThread.Name = "JobQ";
            DoLog("Job queue started");
            var waits = new[]
            {
                _shutdownRequested.Token.WaitHandle,
                _priorityJobQueued,
            };

            while (!_shutdownRequested.Token.IsCancellationRequested)
            {
                // Wakes on shutdown, on a newly queued high-priority job, or on timeout, so
                // background jobs run at least once every tick.
                var whichEvent = WaitHandle.WaitAny(waits, millisecondsTimeout: (int)_tickSize.TotalMilliseconds);

                if (whichEvent == 0)
                    break; // Shutdown requested.

                // whichever of us triggered, it's time for a job tick.
                Tick().Wait();
            }
            DoLog("Job queue completed");
            // StopAsync completes only after the loop exits, and a running job is always finished
            // before that.
            _queueDrained.SetResult();
        });
        _thread.Start(SynchronizationContext.Current);
    }

    public void RequestStop()
    {
        if (!_shutdownRequested.IsCancellationRequested)
        {
            _shutdownRequested.Cancel();
            DoLog("Job queue stopping");
        }
    }

    public Task StopAsync()
    {
        RequestStop();
        return _queueDrained.Task;
    }

    private void Enqueue(Job job)
    {
        // We use a concurrent queue here, because typically
        // we'll want to queue this sort of high-priority thing
        // from a thread other than the one we're running on.
        if (job.Priority == JobPriority.High)
        {
            _priorityQ.Enqueue(job);
            _priorityJobQueued.Set();
        }
        else
        {
            _backgroundQ.Enqueue(job);
        }
    }

    private void Supersede(Job job)
    {
        // Older queued jobs are only flagged, not taken out; they stay in the queue until dequeued
        // and skipped.
        TryRemove(job.Tag);
        Enqueue(job);
    }

    internal void TryRemove(string tag)
    {
        Remove(_priorityQ, tag);
        Remove(_backgroundQ, tag);
    }

    private void Remove(ConcurrentQueue<Job> q, string tag)
    {
        // Tag must not be null here, or Equals throws.
        var same = q.Where(j => tag.Equals(j.Tag));
        foreach (var job in same)
            job.Superseded = true;
    }

    internal async Task Tick()
    {
        if (_shutdownRequested.IsCancellationRequested)
            return;
        try
        {
            // always do priority jobs first!
            if (_priorityQ.Any())
            {
                await RunQ(_priorityQ);
            }
            else
            {
                await RunQ(_backgroundQ);
            }
        }
        catch (Exception x)
        {
            Log($"Exception on job tick. Details:\n{x}");
        }
    }

    private Task InvokeJob(Job job)
    {
        Task task = null;
        if (SynchronizationContext.Current != null)
        {
            // For the case where we are driven by the WPF Dispatcher. This is used by
            // Garnenix, where it is important only one thing is running on the UI thread.
            // The Send here ensures that the background job runs on the UI thread.
            SynchronizationContext.Current.Send(async _ =>
            {
                task = job.Func(_shutdownRequested.Token);
            }, null);
        }
        else
        {
            // For the case where we have our own thread. This is used by earlier versions
            // of Expression Media, where the UI could in fact be smooth.
            task = job.Func(_shutdownRequested.Token);
        }

        return task;
    }

    private async Task RunQ(ConcurrentQueue<Job> q)
    {
        while (true)
        {
            var anyLeft = q.TryDequeue(out var job);
            if (!anyLeft)
                break;
            if (_shutdownRequested.IsCancellationRequested)
                break;
            if (job.Superseded)
                continue;
            try
            {
                DoLog($"Starting '{job.Tag}', Priority {job.Priority}.");
                var sw = Stopwatch.StartNew();

                IsRunningJob = true;
                await InvokeJob(job);
                DoLog($"Completed '{job.Tag}' in {sw.ElapsedMilliseconds}ms");
                // Low priority yields after one job so waiting priority jobs are checked between
                // background jobs.
                if (job.Priority == JobPriority.Low)
                {
                    // We only do one low priority job at a time. We'll do
                    // another one in a mo.
                    break;
                }
                // continue through the loop, receiving more jobs.
                continue;
            }
            catch (OperationCanceledException)
            {
                DoLog($"Job '{job.Tag}' was cancelled");
            }
            catch (Exception x)
            {
                DoLog(job, x);
            }
            finally
            {
                IsRunningJob = false;
            }
        }
    }

    private void DoLog(string message)
    {
        if (Log != null)
            Log(message);
    }

    private void DoLog(Job job, Exception x)
    {
        if (LogException == null)
        {
            DoLog(
                $"Exception whilst running job\n" + 
                $"Tag {job.Tag}, Priority {job.Priority}. Details:\n{x}");
        }
        else
        {
            DoLog(
                $"Exception whilst running job\n" +
                $"Tag {job.Tag}, Priority {job.Priority}");
            LogException(x);
        }
    }

    public void Enqueue(JobPriority priority, Func<CancellationToken, Task> func, string tag)
    {
        Enqueue(new Job(priority, func, tag));
    }

    public void Supersede(JobPriority priority, Func<CancellationToken, Task> func, string tag)
    {
        Supersede(new Job(priority, func, tag));
    }
}
