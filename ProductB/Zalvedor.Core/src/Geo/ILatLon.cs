namespace Zalvedor.Core.Geo;

/// <summary>
/// Marks a type that holds a latitude and longitude.
/// </summary>
public interface ILatLon
{
}
