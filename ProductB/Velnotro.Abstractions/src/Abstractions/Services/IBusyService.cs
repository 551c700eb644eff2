using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Velnotro.Abstractions.Services;

/// <summary>
/// Something capable of carrying out a busy activity
/// </summary>
public interface IBusyActivity
{
	/// <summary>
	/// A human-presentable description of the work being done
	/// </summary>
	string Description { get; }

	/// <summary>
	/// Carry out the work...
	/// </summary>
	Task Execute(CancellationToken ct);
}

/// <summary>
/// Service for storing busy "busy" activities
/// Activities can (un)register themselves as they start and
/// stop, along with a description of them
/// </summary>
public interface IBusyService
{
	/// <summary>
	/// Overwrite any existing work with this
	/// </summary>
	void SetBusyDoing(IBusyActivity work);

	/// <summary>
	/// Clears any work we had for the type of the activity
	/// </summary>
	void NoLongerBusy(IBusyActivity work);

	/// <summary>
	/// Convenience.
	/// </summary>
	void ChangeBusy(IBusyActivity work, bool busy);

	/// <summary>
	/// A list of all the typed activities that are currently in progress
	/// </summary>
	IEnumerable<IBusyActivity> CurrentActivities { get; }

	/// <summary>
	/// Something is busy right now
	/// </summary>
	public bool AnythingBusy { get; }

	/// <summary>
	/// Convenience.
	/// </summary>
	bool BusyDoing<T>();

	/// <summary>
	/// Returns the key of what is busy
	/// </summary>
	T GetBusy<T>();
}
