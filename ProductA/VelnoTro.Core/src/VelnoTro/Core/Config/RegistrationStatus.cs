namespace VelnoTro.Core.Config
{
	/// <summary>
	/// State of the e-mail registration (RegStatus). NotRegistered is the name the main window uses for Unregistered.
	/// </summary>
	public enum RegistrationStatus
	{
		Unregistered,
		NotRegistered = Unregistered,
		Pending,
		Anonymous,
		Registered
	}
}
