namespace Velnotro.Settings;

/// <summary>
/// Implemented by things that want to be configurable
/// </summary>
public interface IConfigurable<in TSettings> where TSettings : class
{
	/// <summary>
	/// Called when the configuration changes
	/// </summary>
	void Configure(TSettings newOptions);
}
