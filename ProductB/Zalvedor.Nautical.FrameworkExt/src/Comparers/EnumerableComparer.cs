/*
 * Orders two sequences lexicographically, element by element, with the given element comparer or
 * Comparer<T>.Default. The first unequal pair decides, and a sequence that runs out first sorts
 * before the longer one.
 */
using System.Collections.Generic;

namespace Zalvedor.Nautical.FrameworkExt.Comparers
{
	internal class EnumerableComparer<T> : IComparer<IEnumerable<T>>
	{
		private IComparer<T> comp;

		public EnumerableComparer()
		{
			comp = Comparer<T>.Default;
		}

		public EnumerableComparer(IComparer<T> comparer)
		{
			comp = comparer;
		}

		public int Compare(IEnumerable<T> x, IEnumerable<T> y)
		{
			using (var e1 = x.GetEnumerator())
			using (var e2 = y.GetEnumerator())
				for (int result; ; )
				{
					bool b1 = e1.MoveNext();
					bool b2 = e2.MoveNext();
					if (!b1 && !b2) return 0;
					// Example: {1,2} vs {1,2,3} match twice, then only y advances, giving -1.
					if (!b1) return -1;
					if (!b2) return 1;
					result = comp.Compare(e1.Current, e2.Current);
					if (result != 0) return result;
				}
		}
	}
}
