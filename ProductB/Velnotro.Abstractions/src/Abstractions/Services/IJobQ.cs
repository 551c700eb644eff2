using System;
using System.Threading;
using System.Threading.Tasks;

namespace Velnotro.Abstractions.Services;

/// <summary>
/// A task queue that ensures there can never be more than
/// one task executing at any one point. The task queue
/// also uses priorities to determine which order to execute
/// tasks. Used to dispatch off load commands and resulstStore
/// actions
/// </summary>
public interface IJobQ
{
	/// <summary>
	/// Tag identifies the job, for example when a later job supersedes it.
	/// </summary>
	void Enqueue(JobPriority priority, Func<CancellationToken, Task> func, string tag);
	/// <summary>
	/// Replaces queued work with this job; which jobs are replaced depends on the implementation.
	/// </summary>
	void Supersede(JobPriority priority, Func<CancellationToken, Task> func, string tag);
	bool IsRunningJob { get; }
	void Start();
	void RequestStop();
	/// <summary>
	/// Awaitable counterpart to RequestStop.
	/// </summary>
	Task StopAsync();
}

public enum JobPriority
{
	/// <summary>
	/// Listed first, so its underlying value is the lower one.
	/// </summary>
	UserRequest,
	Background,
	/// <summary>
	/// The names the job queue and its extensions use: High for user requests, Low for background
	/// work.
	/// </summary>
	High = UserRequest,
	Low = Background
}
