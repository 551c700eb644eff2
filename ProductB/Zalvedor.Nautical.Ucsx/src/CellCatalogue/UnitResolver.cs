/*
 * Maps cell names to unit names and each unit to its cells, both built once from the catalogue's
 * cells; duplicate cell names make construction throw.
 */
namespace Zalvedor.Nautical.Ucsx.CellCatalogue
{
    using System.Collections.Generic;
    using System.Linq;

    public class UnitResolver
    {
#pragma warning disable IDE0052 // Remove unread private members
        private Catalogue _cat;
#pragma warning restore IDE0052 // Remove unread private members
        private Dictionary<string, string> _unitMapping;
        private ILookup<string, string> _cellMapping;

        public UnitResolver(Catalogue cat)
        {
            this._unitMapping = cat.Cells.ToDictionary(c => c.Name, c => c.Unit);
            this._cellMapping = this._unitMapping.ToLookup(c => c.Value, c => c.Key);
        }

        /// <summary>
        /// A cell name gives its unit, a unit name with cells gives itself, and anything else gives
        /// null; cells are checked first.
        /// </summary>
        public string ResolveUnitName(string cellName)
        {
            if (this._unitMapping.TryGetValue(cellName, out string unit))
            {
                return unit;
            }

            if (this._cellMapping.Contains(cellName))
            {
                return cellName;
            }

            return null;
        }

        /// <summary>
        /// An unknown unit gives an empty sequence, not null.
        /// </summary>
        public IEnumerable<string> ResolveUnitCells(string unitName)
        {
            if (this._cellMapping.Contains(unitName))
            {
                return this._cellMapping[unitName];
            }

            return Enumerable.Empty<string>();
        }
    }
}
