/*
 * Pairs a comparable value with a text label so entries sort by value; EntriesHolder is simply a
 * list of them.
 */
using System;

namespace VelnoTro.Modules.RBF
{
    class Entry : IComparable
    {
        public Entry(IComparable value, string label)
        {
            Value = value;
            Label = label;
        }

        public IComparable Value { get; set; }

        public string Label { get; set; }

        public int CompareTo(object obj)
        {
            Entry e = obj as Entry;
            // Anything that is not an Entry, null included, sorts before this one.
            if (e == null) return -1;
            return Value.CompareTo(e.Value);
        }
    }

    class EntriesHolder : System.Collections.Generic.List<Entry>
    { }
}
