using System;
using System.Collections.Generic;
using System.Linq;
using Zalvedor.Core.Geo;
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
	/// <summary>
	/// Suggest a coverage for a route defined by one or more wants.
	/// </summary>
	public class RouteCoverageSuggestion
	{
		/// <summary>
		/// Gets the suggested cell holdings.
		/// </summary>
		public List<ICell> Suggested { get; private set; } = new List<ICell>();

		/// <summary>
		/// Initializes a new instance of the <see cref="Zalvedor.Nautical.Ucsx.Reconciliation.RouteCoverageSuggestion"/> class.
		/// </summary>
		/// <param name="want">Want tree to operate on.</param>
		/// <param name="catalogue">Catalogue to use in resolving the'wants' to holdings.</param>
		/// <param name="step">Minimum step between waypoints. Smaller values mean a tighter, more accurate result.</param>
		public RouteCoverageSuggestion(Want want, Catalogue catalogue, Distance step)
		{
			if (want is WantAny w)
			{
				// Only an OR tree yields a suggestion; any other want leaves Suggested empty and
				// SuggestionMade false. Sub-wants that are not route lines give nothing, and a
				// cell shared by several legs appears once.
				Suggested = w.Wants
							.SelectMany(subwant => SuggestionForWant(subwant, catalogue, step))
							.Distinct()
							.ToList();
				SuggestionMade = true;
			}
		}

		/// <summary>
		/// Gets a value indicating if a suggestion was made or not.
		/// </summary>
		public bool SuggestionMade { get; private set; }

		/// <summary>
		/// Produces a lookup of suggested holdings, keyed on the name of the holding.
		/// </summary>
		public ILookup<string, ICell> SuggestionsKeyedOnName() => Suggested.ToLookup(k => k.Name);

		internal static IEnumerable<ICell> CellsAtPoint(SPoint point, Catalogue cat)
		{
			// The rectangle is built from the point alone and used as a cheap index query; the
			// exact polygon test below then drops cells whose box touches the point but whose
			// coverage does not.
			var x = new CylRect(point);
			return cat.IndexedCells.CellsIntersectingRect(x)
					  .Where(c => CellCoverageContainsPoint(c, point));
		}

		static bool CellCoverageContainsPoint(ICell c, SPoint point)
		{
			foreach (var polygon in c.Extent.Polygons)
			{
				// Only exterior rings are tested, so a point inside a hole of a coverage polygon
				// still counts as covered.
				if (GeoPlane.Instance.PointInPolygon(ref point, polygon.Exterior))
				{
					return true;
				}
			}
			return false;
		}

		static int ParseCellUsage(ICell c)
		{
			// Reads the third character of the name as a digit. A null name, a non-digit there or
			// a name shorter than three characters ranks as 0, the lowest; a name shorter than
			// three characters makes Substring throw.
			if (Int32.TryParse(c.Name?.Substring(2, 1), out int val))
			{
				return val;
			}
			return 0;
		}

		/// <summary>
		/// Smallest scale value first, then highest usage digit breaks ties; null when no cell
		/// covers the point, which callers filter out.
		/// </summary>
		internal static ICell MostDetailedCellAtPoint(SPoint point, Catalogue cat) =>
				CellsAtPoint(point, cat).OrderBy(c => c.Scale)
									.ThenByDescending(c => ParseCellUsage(c))
									.FirstOrDefault();

		static IEnumerable<ICell> SuggestionForWant(Want want, Catalogue cat, Distance step)
		{
			if (want is RouteLineWant rlw)
			{
				return SuggestionForRouteLineWant(rlw, cat, step);
			}
			return Enumerable.Empty<ICell>();
		}

		internal static IEnumerable<ICell> SuggestionForRouteLineWant(RouteLineWant want, Catalogue cat, Distance step)
		{
			// Deferred query: points are sampled and the catalogue is searched again each time the
			// result is enumerated.
			var x = want.ToPoints(step)
						.Select(point => MostDetailedCellAtPoint(point, cat))
						.Where(c => c != null)
						.Distinct();
			return x;
		}
	}
}
