/*
 * Factory methods that build ILicenceProvider instances deciding whether a cell is licensed,
 * either from a fixed predicate or from a permit file.
 */
using Zalvedor.Core.S63;
using Zalvedor.Nautical.Ucsx.Model;
using System;
using System.IO;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
    public static class Licence
    {
        public static ILicenceProvider Everything()
        {
            // Every cell counts as licensed.
            return new LicenceProvider(cell => true);
        }

        public static ILicenceProvider AvcsPays()
        {
            // Licensed only when the cell's provider is AVCS and it carries the "PAYSF" tag.
            return new LicenceProvider(cell => cell.Provider.Guid == Providers.AVCS && cell.HasTag("PAYSF"));
        }

        public static ILicenceProvider FromPermits(Guid providerGuid, string pathToPermitFile)
        {
            return new PermitLicenceProvider(providerGuid, pathToPermitFile);
        }

        public static ILicenceProvider FromPermits(Guid providerGuid, Stream permit)
        {
            return new PermitLicenceProvider(providerGuid, permit);
        }

        public static ILicenceProvider FromPermits(Guid providerGuid, PermitFile permitFile)
        {
            return new PermitLicenceProvider(providerGuid, permitFile);
        }
    }

    /// <summary>
    /// Wraps a predicate, and IsLicensed just evaluates it for the given cell.
    /// </summary>
    internal class LicenceProvider : ILicenceProvider
    {
        private readonly Predicate<ICell> _isLicensed;

        public LicenceProvider(Predicate<ICell> isLicensed)
        {
            _isLicensed = isLicensed;
        }

        public bool IsLicensed(ICell cell)
        {
            return _isLicensed(cell);
        }
    }
}
