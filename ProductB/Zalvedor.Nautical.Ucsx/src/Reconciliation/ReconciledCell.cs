/*
 * Presents an existing cell with its version list replaced by only the versions that must be
 * downloaded. All other ICell members pass straight through to the wrapped cell, which
 * OriginalCell also exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
    public class ReconciledCell : Model.ICell, IEquatable<Model.ICell>
    {
        private readonly Model.ICell _cell;
        private readonly List<Model.ICellVersion> _versions;

        internal ReconciledCell(Model.ICell cell, IEnumerable<Model.ICellVersion> requiredVersions)
        {
            _cell = cell;
            // The required versions are copied and sorted ascending once here. For example, 3.2,
            // 3.0 and 3.1 become [3.0, 3.1, 3.2], so Versions returns them in apply order.
            _versions = requiredVersions.OrderBy(cv => cv.VersionNumber).ToList();
        }

        public Model.ICell OriginalCell
        {
            get { return _cell; }
        }

        #region ICell Members

        public Model.IProvider Provider
        {
            get { return _cell.Provider; }
        }

        public string Name
        {
            get { return _cell.Name; }
        }

        public string Title
        {
            get { return _cell.Title; }
        }

        public long? Scale
        {
            get { return _cell.Scale; }
        }

        public string Unit
        {
            get { return _cell.Unit; }
        }

        public string Tags
        {
            get { return _cell.Tags; }
        }

        public bool Suppressed
        {
            get { return _cell.Suppressed; }
        }

        public Model.Extent Extent
        {
            get { return _cell.Extent; }
        }

        public IReadOnlyList<Model.ICellVersion> Versions
        {
            // Each call returns a new read-only wrapper over the same sorted list.
            get { return _versions.AsReadOnly(); }
        }

        #endregion

        #region IEquatable<ICell> Members

        public bool Equals(Model.ICell other)
        {
            // Providers must be the same instance, not merely equal, and names are compared
            // case-sensitively. Versions are not compared, so a wrapper equals any cell with the
            // same provider instance and name.
            return object.ReferenceEquals(this.Provider, other.Provider) && this.Name == other.Name;
        }

        #endregion
    }
}
