/*
 * Defines a column group descriptor and an extra information row. The row's cells come from ini
 * keys "col1", "col2" and so on, and are stored with zero-based indices.
 */
using System;
using System.Collections.Generic;

namespace PivotLibrary.Matrix
{
    public class ColumnGroup
    {
        public List<string> Variables { get; set; }
        public string Title { get; set; }
        public string Name { get; set; }
    }

    public class ExtraInfoRow
    {
        public string Code { get; set; }

        public List<MessageCell> Cells { get; set; }
        public int Count { get; private set; }

        public ExtraInfoRow(Dictionary<string, string> ini)
        {
            Count = 0;
            Cells = new List<MessageCell>();
            foreach (var p in ini)
            {
                int i;
                // A key like "col3" gives Index 2 and raises Count to 3; keys without a number
                // after "col" are ignored.
                if (p.Key.StartsWith("col") && int.TryParse(p.Key.Replace("col", ""), out i))
                {
                    Cells.Add(new MessageCell {Index = i - 1, Value = p.Value});
                    Count = Math.Max(Count, i);
                }
            }
        }

        public MessageCell this[int index]
        {
            get
            {
                // The lookup scans the cells for a matching zero-based index; columns with no
                // cell, and out-of-range indices, return null.
                if (index < 0 || index > Count)
                    return null;
                foreach (var p in Cells)
                    if (p.Index == index)
                        return p;
                return null;
            }
        }
    }
}
