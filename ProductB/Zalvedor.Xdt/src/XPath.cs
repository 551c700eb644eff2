using System.Collections.Generic;
using System.Linq;

namespace Zalvedor.Xdt
{
    /// <summary>
    /// One step of a path: an element name with an optional predicate, e.g. item[2] or
    /// cell[@name = 'GB1'].
    /// </summary>
    internal class PathElement
    {
        public PathElement(string nodeName) : this(nodeName, null)
        {
        }

        public PathElement(string nodeName, string key)
        {
            NodeName = nodeName;
            Key = key;
        }

        public string NodeName { get; private set; }

        /// <summary>
        /// The predicate, or null for a bare name.
        /// </summary>
        public string Key { get; private set; }

        public override string ToString()
        {
            return Key == null ? NodeName : NodeName + "[" + Key + "]";
        }
    }

    /// <summary>
    /// A path from the document element down, written as a relative XPath, e.g. root/a/item[2].
    /// </summary>
    internal class XPath
    {
        private readonly List<PathElement> _elements;

        public XPath(IEnumerable<PathElement> elements)
        {
            _elements = elements.ToList();
        }

        public IReadOnlyList<PathElement> Elements { get { return _elements; } }

        /// <summary>
        /// Returns a new path one step longer; this one is unchanged.
        /// </summary>
        public XPath Append(PathElement element)
        {
            return new XPath(_elements.Concat(new[] { element }));
        }

        public override string ToString()
        {
            return string.Join("/", _elements);
        }
    }

    /// <summary>
    /// The path of the element being compared, pushed on the way down and popped on the way up.
    /// </summary>
    internal class XPathStack
    {
        private readonly List<PathElement> _stack = new List<PathElement>();

        public void Push(string nodeName)
        {
            Push(new PathElement(nodeName));
        }

        public void Push(string nodeName, string key)
        {
            Push(new PathElement(nodeName, key));
        }

        public void Push(PathElement element)
        {
            _stack.Add(element);
        }

        public void Pop()
        {
            _stack.RemoveAt(_stack.Count - 1);
        }

        /// <summary>
        /// A copy of the current path, which later pushes and pops leave alone.
        /// </summary>
        public XPath GetXPath()
        {
            return new XPath(_stack);
        }
    }
}
