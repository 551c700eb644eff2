using System.Collections.Generic;
using System.Linq;
using Zalvedor.Core.Geo;
using Zalvedor.Nautical.Ucsx.Model;
using System;

namespace Zalvedor.Nautical.Ucsx.Collections
{
    /// <summary>
    /// A read-only list of cells that supports spatial queries. This allows
    /// quick checks to see if a cell is present in the enumeration
    /// </summary>
    public class SpatiallyIndexedCellCollection : IEnumerable<ICell>
    {
        private readonly List<ICell> _list;

        /// <summary>
        /// The index covers the whole world, so any cell extent can be added.
        /// </summary>
        private readonly SpatialIndex<CellItem> _spatialIndex = new SpatialIndex<CellItem>(CylRect.World());

        internal SpatiallyIndexedCellCollection(IEnumerable<ICell> cells)
        {
            // Copied at construction; later changes to the source are not reflected.
            _list = new List<ICell>(cells);
            foreach(var c in _list.Select(c => new CellItem(c)))
            {
                _spatialIndex.Add(c);
            }
        }

        /// <summary>
        /// Enumerate cells
        /// </summary>
        /// <returns></returns>
        public IEnumerator<ICell> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        /// <summary>
        /// Get cells that fit within a bounding rect
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public IEnumerable<ICell> CellsIntersectingRect(CylRect rect)
        {
            // The index gives candidates only; the exact intersection test on each bounding box
            // removes false hits.
            return _spatialIndex.PossiblyIntersecting(ref rect)
                .Where(ci => ci.BoundingBox.Intersects(ref rect))
                .Select(ci => ci.Cell);
        }
        
        /// <summary>
        /// Implicit interface implementation of GetEnumerator
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// A class to hold cells in the spatial index
        /// </summary>
        internal class CellItem : ISpatialObject, IEquatable<CellItem>
        {
            public CellItem(ICell cell)
            {
                Cell = cell;
            }

            public ICell Cell { get; private set; }

            public CylRect BoundingBox
            {
                get
                {
                    return Cell.Extent.BoundingCylRect;
                }
            }

            /// <summary>
            /// Equal when both wrap equal cells; null is never equal.
            /// </summary>
            public bool Equals(CellItem other)
            {
                return other != null ? Cell.Equals(other.Cell) : false;
            }
        }
        
    }
}
