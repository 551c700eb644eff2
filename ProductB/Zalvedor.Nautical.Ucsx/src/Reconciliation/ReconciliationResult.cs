using System.Collections.Generic;
using Zalvedor.Nautical.Ucsx.Download;
using System.Linq;
using Zalvedor.Nautical.Ucsx.Model;
using Zalvedor.Nautical.FrameworkExt.Extensions;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
	/// <summary>
	/// Holds a set of cell updates and unlicensed cells.
	/// </summary>
	/// <remarks>
	/// A new image is generally made up of a combination of cells from a previous image, and cells that have been updated.
	/// This object holds what amounts to a 'diff' from said old image.
	/// </remarks>
	public class ReconciliationResult
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Zalvedor.Nautical.Ucsx.Reconciliation.ReconciliationResult"/> class.
		/// </summary>
		public ReconciliationResult()
		{
			// Empty arrays rather than nulls, so the LINQ in Combine, GetDownloads and AllCells
			// can enumerate any property of a fresh result without null checks.
			UpdatedVersions = new ICellVersion[0];
			UpdatedUnlicensedVersions = new ICellVersion[0];
			CellsRequiringUpdate = new ReconciledCell[0];
			UpToDateCells = new ICell[0];
			MissingLicenses = new ICell[0];
		}

		/// <summary>
		/// Combines one or more reconciliation results into one.
		/// </summary>
		/// <returns>All given reconciliations merged in to one.</returns>
		/// <param name="results">Reconciliation results to combine into one result.</param>
		public static ReconciliationResult Combine(IEnumerable<ReconciliationResult> results)
		{
			// MissingLicenses is not merged, so a combined result always reports no missing
			// licenses. Versions and up-to-date cells are de-duplicated by their own equality;
			// cells requiring update keep only the first entry per original cell, in the order the
			// results are given.
			return new ReconciliationResult
			{
				UpdatedVersions = results.SelectMany(r => r.UpdatedVersions).Distinct().ToList(),
				UpdatedUnlicensedVersions = results.SelectMany(r => r.UpdatedUnlicensedVersions).Distinct().ToList(),
				CellsRequiringUpdate = results.SelectMany(r => r.CellsRequiringUpdate).DistinctBy(rc => rc.OriginalCell).ToList(),
				UpToDateCells = results.SelectMany(r => r.UpToDateCells).Distinct().ToList()
			};
		}

		/// <summary>
		/// Gets a collection of all the cell updates reconciled.
		/// </summary>
		public IEnumerable<ICellVersion> UpdatedVersions { get; internal set; }

		/// <summary>
		/// Gets a collection of all the unlicensed cell updates reconciled.
		/// </summary>
		public IEnumerable<ICellVersion> UpdatedUnlicensedVersions { get; internal set; }

		/// <summary>
		/// Gets a collection of the updated cells for which no valid licenses were present.
		/// </summary>
		public IEnumerable<ICell> MissingLicenses { get; internal set; }

		/// <summary>
		/// Gets a collection of the cells (old and new versions) that must be swapped out of the image.
		/// </summary>
		/// <remarks>When combining an old image with a collection of updated cells, this list contains all the cells in the old image that are now outdated, along with the new version of the cell.</remarks>
		public IEnumerable<ReconciledCell> CellsRequiringUpdate { get; internal set; }

		/// <summary>
		/// Gets a collection of the cells (old versions) that are still utilize-able and can transfer over to the new collection without modification.
		/// </summary>
		public IEnumerable<ICell> UpToDateCells { get; internal set; }

		/// <summary>
		/// Gets collection of download operations for the cells requiring updates.
		/// </summary>
		/// <remarks>By default, cells which there are no licenses available to access are excluded - use includeUnlicensed to override this.</remarks>
		/// <returns>The downloads.</returns>
		/// <param name="includeUnlicensed">If set to <c>true</c> include unlicensed cells.</param>
		public DownloadCollection GetDownloads(bool includeUnlicensed = false) =>
			new DownloadCollection(includeUnlicensed ? UpdatedVersions.Concat(UpdatedUnlicensedVersions) : UpdatedVersions);

		/// <summary>
		/// Gets a collection containing all the cells held in this reconciliation.
		/// </summary>
		/// <remarks>For indexed collection retrieval of spatially-varying cells, place the result of this property in to a SpatiallyIndexedCellCollection.</remarks>
		public IEnumerable<ICell> AllCells => UpToDateCells.Concat(UpdatedVersions.Select(cv => cv.Cell).Distinct()).Concat(MissingLicenses);
	}
}
