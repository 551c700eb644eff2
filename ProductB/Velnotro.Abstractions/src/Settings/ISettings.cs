namespace Velnotro.Settings;

/// <summary>
/// Something which can persist a value and inform other things
/// about it (settings services may do this)
/// </summary>
public interface ISettings<TSettings> where TSettings: class, new()
{
	/// <summary>
	/// Just the value
	/// </summary>
	TSettings Value { get; }

	/// <summary>
	/// Change the stored value
	/// </summary>
	void Set(TSettings value);

	/// <summary>
	/// Subscribe for value changes
	/// </summary>
	void Subscribe(IConfigurable<TSettings> thing, bool configureImmediately = true);

	/// <summary>
	/// Remove subscriber
	/// </summary>
	/// <param name="thing">the thing to remove</param>
	void Detach(IConfigurable<TSettings> thing);
}
