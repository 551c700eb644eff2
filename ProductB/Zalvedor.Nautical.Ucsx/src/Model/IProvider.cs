using System;

namespace Zalvedor.Nautical.Ucsx.Model
{
    /// <summary>
    /// A chart data provider; cells of an encrypted provider need a licence (permit).
    /// </summary>
    public interface IProvider
    {
        Guid Guid { get; }
        string Name { get; }
        bool Encrypted { get; }
    }
}
