namespace Zalvedor.Core.Geo;

/// <summary>
/// A grid index over a rectangle: each object is listed in every grid square its bounding box
/// touches, so a query only looks at the squares it touches. Objects outside the indexed
/// rectangle are kept apart and always offered.
/// </summary>
public class SpatialIndex<T> where T : ISpatialObject
{
    private const int Columns = 36;
    private const int Rows = 18;

    private readonly CylRect _bounds;
    private readonly List<T> _items = new List<T>();
    private readonly List<int>[] _squares = new List<int>[Columns * Rows];
    private readonly List<int> _outside = new List<int>();

    public SpatialIndex(CylRect bounds)
    {
        _bounds = bounds;
        for (int i = 0; i < _squares.Length; i++) _squares[i] = new List<int>();
    }

    public void Add(T item)
    {
        var box = item.BoundingBox;
        if (box.IsEmpty) return;
        int index = _items.Count;
        _items.Add(item);
        var squares = Squares(ref box);
        if (squares is null)
        {
            _outside.Add(index);
            return;
        }
        foreach (var s in squares) _squares[s].Add(index);
    }

    /// <summary>
    /// The objects whose boxes may meet the rectangle, each once, in the order added. Callers
    /// test the exact boxes themselves.
    /// </summary>
    public IEnumerable<T> PossiblyIntersecting(ref CylRect rect)
    {
        if (rect.IsEmpty) return Enumerable.Empty<T>();
        var found = new SortedSet<int>(_outside);
        var squares = Squares(ref rect);
        if (squares is null)
        {
            // A query reaching outside the grid looks at every object.
            return _items.ToList();
        }
        foreach (var s in squares) found.UnionWith(_squares[s]);
        return found.Select(i => _items[i]).ToList();
    }

    /// <summary>
    /// The grid squares a box touches, or null when it is not wholly inside the bounds.
    /// </summary>
    private List<int>? Squares(ref CylRect box)
    {
        double south = _bounds.SouthGeodeticDegrees, north = _bounds.NorthGeodeticDegrees;
        double west = _bounds.SouthWest.LonDegs, range = _bounds.LonRange.Degrees;
        if (box.SouthGeodeticDegrees < south || box.NorthGeodeticDegrees > north) return null;
        double boxWest = EastOffset(west, box.SouthWest.LonDegs);
        if (range < 360.0 && boxWest + box.LonRange.Degrees > range) return null;

        double rowHeight = Math.Max(north - south, 1e-9) / Rows, columnWidth = Math.Max(range, 1e-9) / Columns;
        int row0 = Math.Clamp((int)((box.SouthGeodeticDegrees - south) / rowHeight), 0, Rows - 1);
        int row1 = Math.Clamp((int)((box.NorthGeodeticDegrees - south) / rowHeight), 0, Rows - 1);
        int column0 = (int)(boxWest / columnWidth);
        int columns = Math.Min((int)((boxWest + box.LonRange.Degrees) / columnWidth) - column0 + 1, Columns);
        var result = new List<int>();
        for (int r = row0; r <= row1; r++)
        {
            for (int c = 0; c < columns; c++)
            {
                result.Add(r * Columns + (column0 + c) % Columns);
            }
        }
        return result;
    }

    private static double EastOffset(double from, double to)
    {
        var d = (to - from) % 360.0;
        return d < 0 ? d + 360.0 : d;
    }
}
