namespace Zalvedor.Core.Geo;

/// <summary>
/// How a leg between two points runs.
/// </summary>
public enum LineKind
{
    Rhumb,
    GreatCircle
}
