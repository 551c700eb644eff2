using System;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet
{
    /// <summary>
    /// A user's S-63 permit: its PERMIT.TXT text for one provider.
    /// </summary>
    public interface IPermit
    {
        string Name { get; }
        Guid Provider { get; }
        string UserPermit { get; }
        string PermitTxt { get; }
    }
}
