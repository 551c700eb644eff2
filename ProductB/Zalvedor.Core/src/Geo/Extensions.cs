namespace Zalvedor.Core.Geo;

public static class Extensions
{
    /// <summary>
    /// Each point paired with the next: n points give n - 1 lines.
    /// </summary>
    public static IEnumerable<Tuple<SPoint, SPoint>> LinesFromCollectionOfPoints(this IList<SPoint> points)
    {
        for (int i = 0; i < points.Count - 1; i++)
        {
            yield return Tuple.Create(points[i], points[i + 1]);
        }
    }
}
