namespace Zalvedor.Core.Draw.Projection;

/// <summary>
/// A point in projected (chart) coordinates: metres on the Mercator plane, x east and y north.
/// </summary>
public readonly struct ProjectedPointD
{
    public ProjectedPointD(double x, double y)
    {
        X = x;
        Y = y;
    }

    public double X { get; }

    public double Y { get; }

    public override string ToString() => $"{X:0.###}, {Y:0.###}";
}
