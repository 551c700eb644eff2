namespace Velnotro.Settings;

/// <summary>
/// Implemented by something that knows how to store and retrieve
/// settings by name
/// </summary>
public interface ISettingsStore
{
	/// <summary>
	/// Values are limited to reference types, so a Read result can be null.
	/// </summary>
	void Write<T>(string name, T value) where T : class;

	T Read<T>(string name) where T : class;

	/// <summary>
	/// Takes an entry as well as a name, unlike Read and Write.
	/// </summary>
	void Delete(string name,string entry);
}
