using System;
using Zalvedor.Nautical.Ucsx.Collections;
using Zalvedor.Nautical.Ucsx.Model;
using System.Linq;
using Zalvedor.Core.Geo;
using System.Collections.Generic;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{

	/// <summary>
	/// A 'want' provides a predicate for a cell and can (optionally) filter a set of cells down to a quick-lookup
	/// subset for looking up using the predicate.
	/// </summary>
	/// <remarks>
	/// It's generally most efficient to use the Want object when 1) searching large numbers of items with a fixed
	/// predicate or 2) combining large numbers of predicates with AND or OR operations. In all other situations
	/// use of Want passed through to a LINQ extension method will result in similar performance.
	/// </remarks>
	public abstract class Want
	{
		/// <summary>
		/// A want that matches all cells from the given provider.
		/// </summary>
		/// <returns>The 'pays' match for AVCS providers only.</returns>
		public static Want AvcsPays() => new PredicateWant(c => c.HasTag("PAYSF") && c.Provider.Guid == Providers.AVCS);

		/// <summary>
		/// A want that matches all cells.
		/// </summary>
		/// <returns>The 'everything' match.</returns>
		public static Want Everything() => new PredicateWant(c => true);

		/// <summary>
		/// A want that matches all cells within the given area.
		/// </summary>
		/// <param name="area">Area.</param>
		public static Want Area(GeoArea_Rhumb area) => new GeoWant(area);
		

		/// <summary>
		/// A want the matches all cells 'owned' by a given holding collection.
		/// </summary>
		public static Want ToUpdate(IHolding holdingList) => new PredicateWant(c => holdingList.GetHoldingInfo(c.Name).Held);

		/// <summary>
		/// A want which matches all cells against a set of combined filters, using AND operation.
		/// </summary>
		/// <param name="wants">Wants.</param>
		public static Want AllOf(params Want[] wants) => new WantAll(wants);
		

		/// <summary>
		/// A want which matches all cells against a set of combined filters, using OR operation.
		/// </summary>
		/// <param name="wants">Wants.</param>
		public static Want AnyOf(params Want[] wants) => new WantAny(wants);

		/// <summary>
		/// A want which matches all cells which are not suppressed.
		/// </summary>
		public static Want Unsuppressed() => new PredicateWant(c => !c.Suppressed);
		
		/// <summary>
		/// A want which matches all cells by the given cell name only.
		/// </summary>
		/// <param name="cellName">Cell name.</param>
		public static Want Specifically(string cellName) => new PredicateWant(c => cellName == c.Name);

		/// <summary>
		/// Protected so instances come from the factory methods or the nested want types.
		/// </summary>
		protected Want()
		{

		}

		/// <summary>
		/// Returns true if the 'want' can act as a pre-filter before the final SatisfiedBy() method, false if it merely
		/// returns all cells as-is and that SatisfiedBy similates the have functionality.
		/// </summary>
		public abstract bool DoesFiltering { get; }

		/// <summary>
		/// Filters a set of cells down to a smaller set of pre-filtered cells, based on the properties of the 'want'.
		/// </summary>
		/// <returns>The filtered set of cells.</returns>
		/// <param name="cells">The set of cells to filter from.</param>
		public abstract IEnumerable<ICell> Filter(SpatiallyIndexedCellCollection cells);

		/// <summary>
		/// Determines whether the given cell satisfies the predicate the Want represents, or not.
		/// </summary>
		/// <returns><c>true</c> if the cell satisfies the predicate, <c>false</c> otherwise.</returns>
		/// <param name="c">The cell to test.</param>
		public abstract bool SatisfiedBy(ICell c);

	}
}
