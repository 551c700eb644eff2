using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.Collections;
using Zalvedor.Nautical.Ucsx.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
    /// <summary>
    /// Combines catalogues, wants, not-wants, licences and holdings into a download plan. Reconcile
    /// recomputes everything from the current lists on each call.
    /// </summary>
    public class Reconciler
    {
        private readonly bool _excludeWithdrawnCells;

        public Reconciler()
        {
            // Withdrawn cells are excluded by default.
            _excludeWithdrawnCells = true;
        }

        public Reconciler(bool excludeWithdrawnCells)
        {
            _excludeWithdrawnCells = excludeWithdrawnCells;
        }

        private readonly List<Catalogue> _cats = new List<Catalogue>();

        public Reconciler AddCatalogue(Catalogue cat)
        {
            if (cat != null)
                _cats.Add(cat);
            return this;
        }

        private readonly List<Want> _wants = new List<Want>();
        private readonly List<Want> _notWants = new List<Want>();

        public Reconciler AddWant(Predicate<ICell> predicate)
        {
            this.AddWant(new PredicateWant(predicate));
            return this;
        }

        public Reconciler AddWant(Want want)
        {
            if (want != null)
                _wants.Add(want);
            return this;
        }

        public Reconciler AddNotWant(Want notWant)
        {
            if (notWant != null)
                _notWants.Add(notWant);
            return this;
        }

        private readonly List<ILicenceProvider> _licensed = new List<ILicenceProvider>();

        public Reconciler AddLicences(ILicenceProvider licences)
        {
            if (licences != null)
                _licensed.Add(licences);
            return this;
        }

        private readonly List<IHolding> _holdings = new List<IHolding>();

        public Reconciler AddHolding(IHolding holding)
        {
            if (holding != null)
                _holdings.Add(holding);
            return this;
        }

        private IEnumerable<Want> Wants
        {
            get
            {
                // With no wants, every catalogue cell is wanted.
                if (_wants.Count == 0)
                {
                    return new List<Want>()
                    {
                        Want.Everything()
                    };
                }
                return _wants;
            }
        }

        private IEnumerable<Want> NotWants
        {
            get
            {
                // With no not-wants, a never-matching want leaves the wanted set unchanged.
                if (_notWants.Count == 0)
                {
                    return new List<Want>()
                    {
                        new PredicateWant(c => false)
                    };
                }
                return _notWants;
            }
        }

        public ReconciliationResult Reconcile()
        {
            var result = new ReconciliationResult();

            // Intentions
            var available = new ProviderCellSet();
            var wanted = new ProviderCellSet();

            // Who do we want?
            foreach (var want in this.Wants)
            {
                // Find the cells that we want - this may be across multiple providers
                var wa = new ProviderCellSet(
                    _cats.SelectMany(
                        cat => want.Filter(cat.IndexedCells)
                        )
                    );
                // Available keeps every cell the filter returned, even ones the predicate rejects,
                // so purchases are drawn from the wider set.
                available = ProviderCellSet.UnionAll(available, wa);

                // There may be multiple catalogues, for different providers, so filter back down
                // to wanted cells that satisfy the predicate
                var wn = new ProviderCellSet(wa.Where(want.SatisfiedBy));
                wanted = ProviderCellSet.UnionAll(wanted, wn);
            }

            // Who do we not want?
            foreach (var notWant in this.NotWants)
            {
                // Identify the cells that we don't want
                var wnt = new ProviderCellSet(
                    new ProviderCellSet(
                        _cats.SelectMany(
                            cat => notWant.Filter(cat.IndexedCells)
                            )
                        ).Where(notWant.SatisfiedBy)
                    );
                // Remove them from the set that we want
                wanted = wanted.Except(wnt);
            }

            // Must run before the holding and download steps: those look cells up by name only and
            // would merge the versions of two providers.
            EnsureSingleProviderPerCell(wanted);

            // which cells do we hold?
            var held = new ProviderCellSet(wanted.Where(this.IsCellHeld));

            // Whats available for purchase
            var purchases = new ProviderCellSet(available.Where(this.IsCellLicensed));

            // Now, if we're excluding withdrawn cells, need to handle removing withdrawals from held and wanted
            // WRT purchases
            if (_excludeWithdrawnCells)
                this.HandleWithdrawals(wanted, held);

            // figure out what we will download
            var toDownload = ProviderCellSet.IntersectAll(wanted, purchases);

            // Wanted cells without a licence, listed as MissingLicenses and given their own
            // version list.
            var wantButCantBuy = wanted.Except(purchases);
            // and any downloads that we don't own mean the whole cell cannot be sent (e.g. too expensive), and can be
            // removed from the list
            RemoveUnavailable(wantButCantBuy);

            var dc = new List<Model.ICellVersion>();
            GetTheVersionsWeNeedToDownload(dc, toDownload);
            result.UpdatedVersions = dc;

            var upToDate = new ProviderCellSet(held);
            // A held cell that needs no version download counts as up to date.
            upToDate.ExceptWith(result.UpdatedVersions.Select(cv => cv.Cell));
            result.UpToDateCells = upToDate;

            result.MissingLicenses = wantButCantBuy.ToArray();

            var ulc = new List<Model.ICellVersion>();
            GetTheVersionsWeNeedToDownload(ulc, wantButCantBuy);
            result.UpdatedUnlicensedVersions = ulc;

            // Built lazily from UpdatedVersions, so enumerating twice makes new ReconciledCell
            // objects.
            result.CellsRequiringUpdate = result.UpdatedVersions.GroupBy(cv => cv.Cell).Select(grp => new ReconciledCell(grp.Key, grp));

            return result;
        }

        private void HandleWithdrawals(ProviderCellSet wanted, ProviderCellSet held)
        {
            // A withdrawn cell is kept only if held or licensed, so a holder can still be told of
            // the withdrawal; a cell that is not withdrawn is dropped when suppressed.
            foreach (var withdrawn in wanted.Where(c => c.IsWithdrawn() ? !(held.Contains(c) || this.IsCellLicensed(c))
                                                    : c.Suppressed).ToList() /* The ToList is important to avoid collection modified issues */)
            {
                wanted.Remove(withdrawn);
            }
        }

        private void RemoveUnavailable(ProviderCellSet purchases)
        {
            // Unlicensed cells are dropped if suppressed or withdrawn, whether held or not.
            foreach (var c in purchases.Where(c => c.Suppressed || c.IsWithdrawn()).ToList())
                purchases.Remove(c);
        }

        private bool IsCellLicensed(ICell cell)
        {
            // Unencrypted providers need no licence.
            return !cell.Provider.Encrypted
                || _licensed.Any(lp => lp.IsLicensed(cell));
        }

        private bool IsCellHeld(ICell cell)
        {
            // Held in any one holding is enough.
            return _holdings.Any(hldg => hldg.GetHoldingInfo(cell.Name).Held);
        }

        private void GetTheVersionsWeNeedToDownload(IList<Model.ICellVersion> outputCellVersions, IEnumerable<ICell> cellsToUpdate)
        {
            foreach (var cellToUpdate in cellsToUpdate)
            {
                // for all the holdings, find the latest base and all the updates, these we have
                var heldUpdates = new SortedSet<Model.CellVersionNumber>();
                // Default version means nothing held, so the whole path back to the latest base is
                // required.
                Model.CellVersionNumber heldBase = new Model.CellVersionNumber();
                foreach (var holding in _holdings)
                {
                    var hi = holding.GetHoldingInfo(cellToUpdate.Name);
                    foreach (var u in hi.HeldUpdates)
                        heldUpdates.Add(u);
                    // The newest base across all holdings wins; updates are pooled from every
                    // holding.
                    heldBase = Model.CellVersionNumber.Max(heldBase, hi.LatestBase);
                }

                // now figure out what we need to download to update it to the
                AddCellUpdatePathToDownloads(cellToUpdate, heldBase, heldUpdates, outputCellVersions);
            }
        }

        private void AddCellUpdatePathToDownloads(ICell cell, Model.CellVersionNumber heldBase, SortedSet<Model.CellVersionNumber> heldVersions, IList<Model.ICellVersion> dc)
        {
            // Walks newest first, collecting versions until it reaches the held base or a base to
            // start from.
            var reversedWantedVersions = cell.Versions.OrderBy(cv => cv.VersionNumber).Reverse();

            var missing = new List<Model.ICellVersion>();
            foreach (var wanted in reversedWantedVersions)
            {
                // Anything at or below the held base is already covered.
                if (wanted.VersionNumber <= heldBase)
                    break;
                else if (heldVersions.Contains(wanted.VersionNumber))
                {
                    // A held base is a start point; a held update is skipped but older versions
                    // are still checked.
                    if (wanted.IsBase)
                        break;
                    else // try and find a way to pull this from a holding if it is already there (e.g. might have been downloaded)
                        continue;
                }
                else if (wanted.IsBase)
                {
                    // A missing base ends the walk: later updates are applied on top of it.
                    missing.Add(wanted);
                    break;
                }
                missing.Add(wanted);
            }
            // Restores oldest-first order, so a base comes before its updates.
            missing.Reverse();
            foreach (var cv in missing)
                dc.Add(cv);
        }

        private void EnsureSingleProviderPerCell(ProviderCellSet cells)
        {
            foreach (var grp in cells.GroupBy(c => c.Name))
            {
                // The same name in two catalogues is rejected, not merged.
                if (grp.Count() > 1)
                    throw new InvalidOperationException("Reconciling against multiple provider catalogues is unsupported. The cell " + grp.Key + " is in multiple catalogues");
            }
        }
    }
}
