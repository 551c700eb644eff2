/*
 * Exposes a single read-only string, UPN, for a user permit.
 */
namespace Velnotro.Abstractions.Services;

public interface IUserPermit
{
	string UPN { get; }
}
