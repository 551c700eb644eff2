/*
 * Combines wants with AND: a cell must satisfy every child, and the pre-filter intersects the sets
 * from the children that can filter.
 */
using System.Collections.Generic;
using System.Linq;
using Zalvedor.Core.Geo;
using Zalvedor.Nautical.Ucsx.Collections;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
	internal class WantAll : Want
	{
		Want[] wants;

		internal WantAll(Want [] wants)
		{
			this.wants = wants;
		}

		public override bool DoesFiltering => wants.Any(w => w.DoesFiltering);

		public override IEnumerable<ICell> Filter(SpatiallyIndexedCellCollection cells)
		{
			if (DoesFiltering == false)
			{
				return cells;
			}

			// Leaving out the children that cannot filter drops no matching cell, because
			// SatisfiedBy still tests every child afterwards.
			var sets = wants.Where(w => w.DoesFiltering)
							.Select(w => new ProviderCellSet(w.Filter(cells))).ToArray();
			return ProviderCellSet.IntersectAll(sets);
		}

		public override bool SatisfiedBy(ICell c) => wants.All(w => w.SatisfiedBy(c));

	}
}
