/*
 * Combines wants with OR: a cell matches when any child accepts it, and the pre-filter is the
 * union of the children's filtered sets.
 */
using System.Collections.Generic;
using System.Linq;
using Zalvedor.Core.Geo;
using Zalvedor.Nautical.Ucsx.Collections;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
	internal class WantAny : Want
	{
		internal Want[] Wants;

		internal WantAny(Want [] wants)
		{
			Wants = wants;
		}

		public override bool DoesFiltering => Wants.Any(w => w.DoesFiltering);

		public override IEnumerable<ICell> Filter(SpatiallyIndexedCellCollection cells)
		{
			// If even one child cannot filter, any cell could satisfy it, so narrowing would lose
			// matches and the whole collection is returned.
			if (DoesFiltering == false || Wants.Any(w => w.DoesFiltering == false))
			{
				return cells;
			}

			// Every child filters here, so the union of their results covers all cells
			// that SatisfiedBy would accept.
			var sets = Wants.Where(w => w.DoesFiltering)
							.Select(w => new ProviderCellSet(w.Filter(cells))).ToArray();
			return ProviderCellSet.UnionAll(sets);
		}

		public override bool SatisfiedBy(ICell c) => Wants.Any(w => w.SatisfiedBy(c));

	}
}
