using System.Collections.Generic;

namespace Zalvedor.Nautical.Ucsx.Model
{
    /// <summary>
    /// A chart cell of a provider's catalogue, with its versions oldest first.
    /// </summary>
    public interface ICell
    {
        IProvider Provider { get; }
        string Name { get; }
        string Title { get; }
        long? Scale { get; }
        string Unit { get; }
        bool Suppressed { get; }
        string Tags { get; }
        IReadOnlyList<ICellVersion> Versions { get; }
        Extent Extent { get; }
    }
}
