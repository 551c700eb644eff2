using System;
using System.Collections.Generic;
using System.Linq;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.Collections
{
    /// <summary>
    /// A HashSet for ICell that defines the intersection, union and except
    /// operators, but compares on provider and cell name only
    /// </summary>
    internal class ProviderCellSet : HashSet<ICell>
    {

        /// <summary>
        /// Make with comparer
        /// </summary>
        /// <param name="cells"></param>
        public ProviderCellSet(IEnumerable<ICell> cells) : base(cells, new ProviderCellNameComparer())
        {
        }

        public ProviderCellSet() : base(new ProviderCellNameComparer())
        {
        }

        public ProviderCellSet Intersect(ProviderCellSet other)
        {
            var result = new ProviderCellSet();
            foreach(var cell in this)
            {
                // The copy kept is the one from this set, not the matching cell in other.
                if(other.Contains(cell))
                {
                    result.Add(cell);
                }
            }
            return result;
        }


        public ProviderCellSet Except(ProviderCellSet other)
        {
            var result = new ProviderCellSet();
            foreach(var cell in this)
            {
                if(!other.Contains(cell))
                {
                    result.Add(cell);
                }
            }
            return result;
        }

        /// <summary>
        /// Return the intersection of more than one set (instead of just the
        /// two with the operator version)
        /// </summary>
        /// <param name="sets"></param>
        /// <returns></returns>
        public static ProviderCellSet IntersectAll(params ProviderCellSet[] sets)
        {
            var intersection = new ProviderCellSet();
            // With no sets the result is empty.
            if(!sets.Any())
            {  
                return intersection;
            }
            // The result holds the first set's copies of cells found in every other set; a single
            // set gives a copy of it.
            var first = sets.First();
            var others = sets.Skip(1).ToArray();
            foreach(var cell in first)
            {
                if(others.All(set => set.Contains(cell)))
                {
                    intersection.Add(cell);
                }
            }
            return intersection;
        }

        /// <summary>
        /// Return the union of all provider sets
        /// </summary>
        /// <param name="sets"></param>
        /// <returns></returns>
        public static ProviderCellSet UnionAll(params ProviderCellSet[] sets)
        {
            var result = new ProviderCellSet();
            foreach(var set in sets)
            {
                foreach(var cell in set)
                {
                    // On duplicates the cell from the earliest set is kept, since Add ignores
                    // later equal cells.
                    result.Add(cell);
                }
            }
            return result;
        }

        /// <summary>
        /// An implementation of comparer/equalitycomparer that
        /// does not compare formats, just provider and cell name, 
        /// which is how we want to union/intersect/except with cell
        /// formats in mind
        /// </summary>
        internal class ProviderCellNameComparer : IComparer<ICell>, IEqualityComparer<ICell>
        {
            public int Compare(ICell x, ICell y)
            {
                var comp = x.Provider.Guid.CompareTo(y.Provider.Guid);
                if(comp != 0)
                {
                    return comp;
                }
                // Name compare is culture sensitive, while GetHashCode uses ordinal string
                // hashing.
                return x.Name.CompareTo(y.Name);
            }

            public bool Equals(ICell x, ICell y)
            {
                return Compare(x, y) == 0;
            }

            public int GetHashCode(ICell obj)
            {
                // Provider hash is multiplied by 397 before the XOR, so swapping name and provider
                // values does not give the same hash.
                return obj.Name.GetHashCode() ^ obj.Provider.GetHashCode() * 397;
            }
        }

    }
}
