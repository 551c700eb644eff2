using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zalvedor.Nautical.Ucsx.Model
{
    /// <summary>
    /// The formats of a cell version, read from the catalogue only when first asked for.
    /// </summary>
    internal class LazyFormatList : IReadOnlyList<CellFormat>
    {
        private readonly Lazy<List<CellFormat>> _formats;

        public LazyFormatList(IEnumerable<CellFormat> formats)
        {
            _formats = new Lazy<List<CellFormat>>(() => formats.ToList());
        }

        public CellFormat this[int index] => _formats.Value[index];

        public int Count => _formats.Value.Count;

        public IEnumerator<CellFormat> GetEnumerator() => _formats.Value.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
