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

		/// <summary>
		/// True when at least one child filters.
		/// </summary>
		public override bool DoesFiltering => Wants.Any(w => w.DoesFiltering);

		public override IEnumerable<ICell> Filter(SpatiallyIndexedCellCollection cells)
		{
			if (DoesFiltering == false)
			{
				return cells;
			}

			// Only filtering children are unioned, so cells matched solely by a non-filtering
			// child are left out of the candidates even though SatisfiedBy would accept them.
			var sets = Wants.Where(w => w.DoesFiltering)
							.Select(w => new ProviderCellSet(w.Filter(cells))).ToArray();
			return ProviderCellSet.UnionAll(sets);
		}

		public override bool SatisfiedBy(ICell c) => Wants.Any(w => w.SatisfiedBy(c));

	}
}
