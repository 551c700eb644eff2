namespace Zalvedor.Core.Geo;

/// <summary>
/// Something with a bounding rectangle, that a <see cref="SpatialIndex{T}"/> can hold.
/// </summary>
public interface ISpatialObject
{
    CylRect BoundingBox { get; }
}
