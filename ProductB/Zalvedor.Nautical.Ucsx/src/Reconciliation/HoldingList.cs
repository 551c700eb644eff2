/*
 * Tracks which versions of each chart cell are held, keyed by upper-cased cell name, so lookups
 * ignore case. Each Add overload feeds the same per-cell sorted set of base and update versions.
 * GetHoldingInfo turns that set into the latest base plus the updates newer than it, and
 * enumeration yields one such summary per stored name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
    public class HoldingList : IHolding, IEnumerable<HeldCellInfo>, System.Collections.IEnumerable
    {

        public void Add(Model.ICellVersion cellVersion)
        {
            Add(cellVersion.Cell.Name, cellVersion.VersionNumber, cellVersion.IsBase);
        }
        public void Add(string cellName, Model.CellVersionNumber cellVersionNumber, bool isBase)
        {
            // Upper-casing here and in GetHoldingInfo keeps "ab123" and "AB123" in one entry.
            cellName = cellName.ToUpperInvariant();
            SortedSet<HeldVersion> versionSet;
            if (!_holding.TryGetValue(cellName, out versionSet))
            {
                versionSet = new SortedSet<HeldVersion>();
                _holding[cellName] = versionSet;
            }
            // A version already present with the same base flag is ignored by the set.
            versionSet.Add(new HeldVersion(cellVersionNumber, isBase));
        }

        public void Add(string cellName, int editionNo, int updateNo, bool isBase)
        {
            this.Add(cellName, new Model.CellVersionNumber(editionNo, updateNo), isBase);
        }

        public void Add(HeldCellInfo cellInfo)
        {
            // The base is added only when LatestBase has a value; every held update is added as a
            // non-base version.
            if (cellInfo.HoldingInfo.LatestBase.HasValue)
                this.Add(cellInfo.CellName, cellInfo.HoldingInfo.LatestBase, true);
            foreach (Model.CellVersionNumber update in cellInfo.HoldingInfo.HeldUpdates)
                this.Add(cellInfo.CellName, update, false);
        }

        public HoldingInfo GetHoldingInfo(string cellName)
        {
            SortedSet<HeldVersion> versionSet;
            if (!_holding.TryGetValue(cellName.ToUpperInvariant(), out versionSet))
                return HoldingInfo.NotHeld;

            Model.CellVersionNumber baseEd = default(Model.CellVersionNumber);
            List<Model.CellVersionNumber> updates = new List<Model.CellVersionNumber>();
            // Walks newest to oldest, collecting updates until the first base. For example,
            // holding base 2.0 with updates 2.1 and 2.2 gives base 2.0 and updates [2.2, 2.1], in
            // that descending order. With no base held, the base stays at its default and every
            // update is returned.
            foreach (HeldVersion version in versionSet.Reverse())
            {
                if (version.IsBase)
                {
                    baseEd = version.VersionNumber;
                    break;
                }
                else
                    updates.Add(version.VersionNumber);
            }
            return new HoldingInfo(baseEd, updates);
        }

        private readonly Dictionary<string, SortedSet<HeldVersion>> _holding = new Dictionary<string, SortedSet<HeldVersion>>();

        #region IEnumerable<HeldCellInfo> Members

        public IEnumerator<HeldCellInfo> GetEnumerator()
        {
            // Names are yielded in their stored, upper-cased form.
            foreach (string cellName in _holding.Keys)
                yield return new HeldCellInfo() { CellName = cellName, HoldingInfo = this.GetHoldingInfo(cellName) };
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region Nested types

        internal class HeldVersion : System.IComparable<HeldVersion>
        {
            public Model.CellVersionNumber VersionNumber { get; private set; }

            public bool IsBase { get; private set; }

            internal HeldVersion(Model.CellVersionNumber version, bool isBase)
            {
                this.VersionNumber = version;
                this.IsBase = isBase;
            }

            /// <summary>
            /// At an equal version number, false sorts before true, so a base sorts after an
            /// update. The reverse walk therefore meets the base first and stops before collecting
            /// that update.
            /// </summary>
            public int CompareTo(HeldVersion other)
            {
                int cmp = this.VersionNumber.CompareTo(other.VersionNumber);
                if (cmp == 0)
                    cmp = this.IsBase.CompareTo(other.IsBase);
                return cmp;
            }
        }

        #endregion
    }
}
