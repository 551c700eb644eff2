using Velnotro.Abstractions.Services;

namespace Velnotro.Core.Services;

/// <summary>
/// The application's licensing service, with its own licence type.
/// </summary>
public interface ILicensingService : ILicensingService<Licence>
{
}
