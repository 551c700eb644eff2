using System.Threading.Tasks;

namespace Velnotro.Abstractions.Services;

/// <summary>
/// TLicence is the licence type chosen by the implementation.
/// </summary>
public interface ILicensingService<TLicence>
{
	/// <summary>
	/// Activated means we believe we're in possession of a valid licence key.
	/// False means that this application is not yet activated
	/// </summary>
	bool IsActivated { get; }

	/// <summary>
	/// Is the current subscription still live
	/// </summary>
	bool SubscriptionActive { get; }

	/// <summary>
	/// true if the subscription is about to expire
	/// </summary>
	bool SubscriptionExpiring { get; }

	/// <summary>
	/// Returns the current licence
	/// </summary>
	TLicence Licence { get; }

	/// <summary>
	/// Activate this application
	/// </summary>
	Task ActivateAsync(string email, string password);

	/// <summary>
	/// Check if there's an updated licence
	/// </summary>
	Task<bool> CheckForUpdatedLicence(bool tagAsUserRequested);

	/// <summary>
	/// send an email with a password-reset link in
	/// </summary>
	Task ForgotPasswordAsync(string email);

	/// <summary>
	/// Many webr requests we need a thing called a "token" which is really our
	/// credentials to do that request. That request will return the actual
	/// data we want/
	/// </summary>
	Task<string> GetWebsiteLoginToken();

	/// <summary>
	/// Returns text suitable for copying into a file
	/// </summary>
	string ActivationFileText(string startUpKey);

	/// <summary>
	/// Activate from supplied text (from a file)
	/// </summary>
	void ActivateFromFile(string fileContents);

	/// <summary>
	/// Returns the application version
	/// </summary>
	string ApplicationVersion { get; }

	/// <summary>
	/// Returns the text that the user needs to register online
	/// </summary>
	string ActivationKeyRequestText();

	/// <summary>
	/// Deactivate
	/// </summary>
	void Deactivate();
}
