/*
 * Exposes the application's name, data folder, registry path and short name, along with its
 * distributor details.
 */
using Velnotro.OverlayModel;

namespace Velnotro.Abstractions.Services;

public interface IBrandingService
{
	string ApplicationName { get; }
	string ApplicationDataFolder { get; }
	string RegistryPath { get; }
	string ShortName { get; }
	Distributor Distributor { get; }
}
