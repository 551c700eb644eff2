/*
 * Wraps a caller-supplied cell predicate as a want; SatisfiedBy invokes the stored delegate, which
 * the constructor rejects when null.
 */
using System;
using System.Collections.Generic;
using Zalvedor.Core.Geo;
using Zalvedor.Nautical.Ucsx.Collections;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
	internal class PredicateWant : Want
	{
		readonly Predicate<ICell> _fn;

		internal PredicateWant(Predicate<ICell> fn)
		{
			if (fn == null)
			{
				throw new System.ArgumentNullException(nameof(fn));
			}
			_fn = fn;
		}

		/// <inheritdoc/>
		public override bool SatisfiedBy(ICell c) => _fn(c);


		/// <summary>
		/// With no spatial pre-filter, Filter returns the whole collection, and combined wants
		/// treat this want as unable to narrow it.
		/// </summary>
		public override bool DoesFiltering => false;

		public override IEnumerable<ICell> Filter(SpatiallyIndexedCellCollection cells) => cells;

	}
}
