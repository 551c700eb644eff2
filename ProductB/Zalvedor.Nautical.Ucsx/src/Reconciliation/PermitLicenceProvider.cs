/*
 * Licenses cells by name using the cell permits in a permit file, optionally limited to one
 * provider. Each constructor gathers the permit cell names into a sorted set. IsLicensed then
 * checks the provider and looks up the cell's upper-cased name in that set.
 */
using Zalvedor.Core.S63;
using Zalvedor.Nautical.Ucsx.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
    internal class PermitLicenceProvider : ILicenceProvider
    {
        /// <summary>
        /// Duplicate permits for one cell collapse into a single name. The constructors replace
        /// both field initialisers.
        /// </summary>
        private readonly SortedSet<string> _licensedCells = new SortedSet<string>();
        private readonly Guid _providerGuid = Guid.Empty;

        public PermitLicenceProvider(Guid providerGuid, string pathToPermitsDotTxt)
        {
            _providerGuid = providerGuid;

            var pf = PermitFile.FromFile(pathToPermitsDotTxt);
            _licensedCells = new SortedSet<string>(pf.CellPermits.Select(p => p.Permit.CellName));
        }

        public PermitLicenceProvider(Guid providerGuid, Stream permit)
        {
            _providerGuid = providerGuid;

            var pf = PermitFile.FromStream(permit);
            _licensedCells = new SortedSet<string>(pf.CellPermits.Select(p => p.Permit.CellName));
        }

        public PermitLicenceProvider(Guid providerGuid, PermitFile permitFile)
        {
            _providerGuid = providerGuid;
            _licensedCells = new SortedSet<string>(permitFile.CellPermits.Select(p => p.Permit.CellName));
        }

        #region ILicenceProvider Members

        bool ILicenceProvider.IsLicensed(ICell cell)
        {
            // An empty provider Guid accepts cells from any provider. Only the cell's name is
            // upper-cased before lookup, and the set uses the default case-sensitive string
            // comparison, so a permit name matches only if it is stored in upper case.
            return (Guid.Empty == _providerGuid || cell.Provider.Guid == _providerGuid) && _licensedCells.Contains(cell.Name.ToUpperInvariant());
        }

        #endregion
    }
}
