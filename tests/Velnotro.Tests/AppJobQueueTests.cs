/*
 * Checks how JobQ orders jobs, replaces superseded ones, survives failing jobs and stops, by
 * recording job names in a ConcurrentQueue. Each test enqueues jobs before starting, starts the
 * queue through Task.Run, waits until the expected number of names is recorded and then compares
 * their order.
 */
using System.Collections.Concurrent;
using Velnotro.Abstractions.Services;
using Velnotro.Core.ApplicationFramework;

namespace Velnotro.Tests;

/// <summary>
/// Velnotro's job queue: one job at a time, user requests before background work, a superseded job
/// dropped, and stopping waits for the job that is running.
/// </summary>
public class AppJobQueueTests
{
    /// <summary>
    /// Builds a job that only records its name and ignores the token.
    /// </summary>
    private static Func<CancellationToken, Task> Record(ConcurrentQueue<string> ran, string name) => _ =>
    {
        ran.Enqueue(name);
        return Task.CompletedTask;
    };

    /// <summary>
    /// Started off any synchronisation context, as the queue runs on its own thread.
    /// </summary>
    private static async Task StartAsync(JobQ q) => await Task.Run(q.Start);

    [Fact]
    public async Task Jobs_run_by_priority_a_superseded_job_is_dropped_and_stop_waits_for_the_running_job()
    {
        // A 20 ms interval lets the background jobs run one after another within the wait.
        var q = new JobQ(TimeSpan.FromMilliseconds(20));
        var ran = new ConcurrentQueue<string>();
        q.Enqueue(JobPriority.Low, Record(ran, "background 1"), "b1");
        q.Supersede(JobPriority.High, Record(ran, "old redraw"), "redraw");
        q.Enqueue(JobPriority.High, Record(ran, "user"), "user");
        q.Enqueue(JobPriority.Low, Record(ran, "background 2"), "b2");
        // This uses the same "redraw" key as before. The old redraw never runs, and the new one
        // runs after "user" instead of taking the old one's place before it.
        q.Supersede(JobPriority.High, Record(ran, "new redraw"), "redraw");

        await StartAsync(q);
        AppServicesTestBed.WaitFor(() => ran.Count == 4);
        Assert.Equal(new[] { "user", "new redraw", "background 1", "background 2" }, ran);

        var release = new TaskCompletionSource();
        var finished = false;
        q.Enqueue(JobPriority.High, async _ => { await release.Task; finished = true; }, "long");
        // Stop is requested only once the long job is seen running.
        AppServicesTestBed.WaitFor(() => q.IsRunningJob);

        var stopped = q.StopAsync();
        await Task.Delay(100);
        // After 100 ms the unfinished job still holds the stop back.
        Assert.False(stopped.IsCompleted);
        release.SetResult();
        await stopped.WaitAsync(TimeSpan.FromSeconds(5));
        Assert.True(finished);
    }

    [Fact]
    public async Task A_failing_or_cancelled_job_does_not_stop_the_queue_and_a_stopped_queue_runs_nothing_more()
    {
        var q = new JobQ(TimeSpan.FromMilliseconds(20));
        var ran = new ConcurrentQueue<string>();
        Exception logged = null;
        // Each logged exception overwrites the last, so finding "broken" at the end shows that
        // nothing was logged for the cancelled job that ran after it.
        q.LogException = x => logged = x;
        q.Enqueue(JobPriority.High, _ => throw new InvalidOperationException("broken"), "broken");
        q.Enqueue(JobPriority.High, _ => throw new OperationCanceledException(), "cancelled");
        q.Enqueue(JobPriority.High, Record(ran, "after"), "after");

        await StartAsync(q);
        AppServicesTestBed.WaitFor(() => ran.Count == 1);
        Assert.Equal("broken", logged.Message);

        await q.StopAsync().WaitAsync(TimeSpan.FromSeconds(5));
        q.Enqueue(JobPriority.High, Record(ran, "too late"), "late");
        await Task.Delay(100);
        Assert.Equal(new[] { "after" }, ran);
        // A stopped queue cannot be started again.
        Assert.Throws<InvalidOperationException>(() => q.Start());
    }

    [Fact]
    public async Task Only_one_background_job_runs_per_tick_so_a_user_request_queued_meanwhile_goes_next()
    {
        var q = new JobQ(TimeSpan.FromMilliseconds(200));
        var ran = new ConcurrentQueue<string>();
        q.Enqueue(JobPriority.Low, Record(ran, "background 1"), "b1");
        q.Enqueue(JobPriority.Low, Record(ran, "background 2"), "b2");

        await StartAsync(q);
        AppServicesTestBed.WaitFor(() => ran.Count == 1);
        // This is queued after the first background job has run, and before the 200 ms interval
        // brings on the second.
        q.Enqueue(JobPriority.High, Record(ran, "user"), "user");
        AppServicesTestBed.WaitFor(() => ran.Count == 3);
        await q.StopAsync();

        Assert.Equal(new[] { "background 1", "user", "background 2" }, ran);
    }
}
