/*
 * Wants the cells whose extent intersects a rhumb-bounded area. Filter uses the spatial index to
 * take cells meeting the area's bounding box, and SatisfiedBy then tests against the area itself.
 */
using Zalvedor.Core.Geo;
using System.Collections.Generic;
using Zalvedor.Nautical.Ucsx.Collections;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.Reconciliation
{
    class GeoWant: Want
    {
        GeoArea_Rhumb _area;
        internal GeoWant(GeoArea_Rhumb area)
        {
            _area = area;
        }

        public override bool DoesFiltering => true;

        public override IEnumerable<ICell> Filter(SpatiallyIndexedCellCollection cells)
        {
            return cells.CellsIntersectingRect(_area.BoundingBox);
        }

        public override bool SatisfiedBy(ICell c)
        {
            return c.Extent.Intersects(_area);
        }
    }
}
