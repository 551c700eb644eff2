using Zalvedor.Nautical.Ucsx.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
    /// <summary>
    /// Represents which of a cell's versions we currently hold locally.
    /// </summary>
    public sealed class HoldingInfo
    {
        /// <summary>
        /// A shared instance with no base and no updates; Held is false for it.
        /// </summary>
        private static HoldingInfo _notHeld = new HoldingInfo();
        /// <summary>
        /// Get a HoldingInfo instance representing a total lack of information about one
        /// cell.
        /// </summary>
        public static HoldingInfo NotHeld => _notHeld;

        private CellVersionNumber _latestBase;
        private List<CellVersionNumber> _heldUpdates;

        /// <summary>
        /// Construct an instance holding the given base cell and optionally some updates.
        /// </summary>
        /// <param name="baseVersion">The version number of the base cell implied by the data.</param>
        /// <param name="updates">Updates held, which need not be in update number order.</param>
        public HoldingInfo(CellVersionNumber baseVersion, IEnumerable<CellVersionNumber> updates)
        {
            _latestBase = baseVersion;
            _heldUpdates = new List<CellVersionNumber>(updates);
        }

        /// <summary>
        /// Construct an instance holding the given base cell and optionally some updates.
        /// </summary>
        /// <param name="baseVersion">The version number of the base cell implied by the data.</param>
        /// <param name="updates">Updates held, which need not be in update number order.</param>
        public HoldingInfo(CellVersionNumber baseVersion, params CellVersionNumber[] updates) : this(baseVersion, updates.OfType<CellVersionNumber>())
        {
        }

        private HoldingInfo()
        {
            _heldUpdates = new List<CellVersionNumber>();
        }

        /// <summary>
        /// Whether the store holds any data on this cell
        /// </summary>
        public bool Held => _latestBase.HasValue;

        /// <summary>
        /// The number of the latest base cell held.
        /// </summary>
        public CellVersionNumber LatestBase => _latestBase;

        /// <summary>
        /// The number of the latest version of the cell held, including updates.
        /// </summary>
        public CellVersionNumber LatestVersion
        {
            get
            {
                if (_heldUpdates.Any())
                {
                    // The highest update number wins regardless of list order; if two entries
                    // share that number, the first in list order is returned.
                    return _heldUpdates.OrderByDescending(u => u.UpdateNo).First() ;
                }
                return _latestBase;
            }
        }

        /// <summary>
        /// Enumeration of all the held updates for the cell concerned.
        /// </summary>
        public IEnumerable<CellVersionNumber> HeldUpdates => _heldUpdates;

        /// <summary>
        /// The complete enumeration of Base and Update version numbers this instance holds
        /// for the cell concerned.
        /// </summary>
        public IEnumerable<CellVersionNumber> HeldVersions
        {
            get
            {
                // When no base is held, only the updates are enumerated.
                if (_latestBase.HasValue)
                    yield return _latestBase;

                foreach (var update in _heldUpdates)
                    yield return update;
            }
        }

        public bool HoldsVersion(CellVersionNumber version)
        {
            // Exact equality is used, so a version is matched only if the base or one listed
            // update equals it.
            return _latestBase == version || _heldUpdates.Contains(version);
        }
    }
}
