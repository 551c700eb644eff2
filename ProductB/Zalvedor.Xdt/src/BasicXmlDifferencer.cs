/*
 * Computes the edits that turn a source XML document into a target one, as a lazily produced
 * sequence of transform instructions addressed by XPath. Starting at the two root elements, each
 * element pair is compared through its children: leaves by inner text and attributes, runs of
 * same-named siblings as keyed arrays, and mixed children by name and position. One XPathStack is
 * shared down the recursion, and within it every Push is matched by a Pop, so the path is back at
 * the parent when a level returns. When the edits for a level reach a size threshold, one replace
 * of the whole element is emitted instead of the individual edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Zalvedor.Xdt
{
    internal class BasicXmlDifferencer : XmlDifferencer
    {
        /// <summary>
        /// Maps an element name to an XPath selector that is tried first as the key when a run of
        /// siblings with that name is compared as an array.
        /// </summary>
        private Dictionary<string, string> _keyHints = new Dictionary<string, string>();

        public BasicXmlDifferencer(XmlDocument source, XmlDocument target) : base(source, target)
        {
        }
        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated node name, so each element name
        /// can carry only one hint.
        /// </summary>
        public void AddKeyHint(string nodeName, string keySelector)
        {
            _keyHints.Add(nodeName, keySelector);
        }
        /// <summary>
        /// Pushing the root name first makes every emitted path start at the document element.
        /// </summary>
        internal override IEnumerable<TransformInstruction> GetInstructions()
        {
            var xpath = new XPathStack();
            xpath.Push(Source.DocumentElement.Name);
            return CompareElements(xpath, Source.DocumentElement, Target.DocumentElement);
        }
        /// <summary>
        /// True when the element has no element children, whatever text or attributes it holds.
        /// </summary>
        private bool IsDataNode(XmlElement xmlElement)
        {
            return !xmlElement.ChildNodes.OfType<XmlElement>().Any();
        }
        /// <summary>
        /// CompareChildren decides whether this pair is handled as a leaf, an array or a set of
        /// mixed children.
        /// </summary>
        private IEnumerable<TransformInstruction> CompareElements(XPathStack xpath, XmlElement xmlElement1, XmlElement xmlElement2)
        {
            foreach (var tn in CompareChildren(xpath, xmlElement1, xmlElement2))
                yield return tn;
        }
        /// <summary>
        /// Matches attributes by name: one missing from the target is removed, and one whose value
        /// differs or that exists only in the target is added. For source a="1" b="2" and target
        /// a="3" c="4", additions are a="3" and c="4", and removals are b.
        /// </summary>
        private IEnumerable<TransformInstruction> CompareAttributes(XPathStack xpath, XmlElement xmlElement1, XmlElement xmlElement2)
        {
            var attrs1 = xmlElement1.Attributes.OfType<XmlAttribute>().ToDictionary(a => a.Name);
            var attrs2 = xmlElement2.Attributes.OfType<XmlAttribute>().ToDictionary(a => a.Name);
            var additions = new List<XmlAttribute>();
            var removals = new List<XmlAttribute>();

            foreach (var kvp in attrs1.ToList())
            {
                var key = kvp.Key;
                var value1 = kvp.Value.Value;
                XmlAttribute attr2;
                if (!attrs2.TryGetValue(kvp.Key, out attr2))
                    removals.Add(kvp.Value);
                else
                {
                    if (attr2.Value != value1)
                        additions.Add(attr2);
                    // Dropping each matched name leaves attrs2 holding only attributes that the
                    // source lacks, which the next loop adds.
                    attrs2.Remove(key);
                }
            }
            foreach (var kvp in attrs2.ToList())
                additions.Add(kvp.Value);

            // All changed and added attributes go into one replace instruction and all removed
            // ones into one remove instruction, each at the current path and emitted only when
            // non-empty.
            if (additions.Any())
                yield return new AttributeReplaceInstruction(xpath.GetXPath(), additions);
            if (removals.Any())
                yield return new AttributeRemoveInstruction(xpath.GetXPath(), removals.ToArray());
        }
        private IEnumerable<TransformInstruction> CompareChildren(XPathStack xpath, XmlElement xmlElement1, XmlElement xmlElement2)
        {
            var child1 = xmlElement1.ChildNodes.OfType<XmlElement>().ToList();
            var child2 = xmlElement2.ChildNodes.OfType<XmlElement>().ToList();

            // When neither side has element children, the leaf comparison runs, every instruction
            // it yields is emitted, and the method stops there.
            if (child1.Count == 0 && child2.Count == 0)
            {
                foreach (var done in CompareLeaf(xpath, xmlElement1, xmlElement2))
                {
                    yield return done;
                }
                yield break;
            }

            // Children are grouped by element name, keeping document order inside each group.
            var grouped1 = child1.GroupBy(xe => xe.Name).ToDictionary(g => g.Key, g => g.ToList());
            var grouped2 = child2.GroupBy(xe => xe.Name).ToDictionary(g => g.Key, g => g.ToList());

            // When both sides use at most one child name and together exactly one, such as three
            // <add> against two <add>, the children form an array and are matched by key rather
            // than by position.
            if (grouped1.Count <= 1 && grouped2.Count <= 1)
            {
                var c = grouped1.Concat(grouped2).Select(kvp => kvp.Key).Distinct().ToList();
                if (c.Count == 1)
                {
                    foreach (var ch in CompareArray(xpath, child1, child2, xmlElement2))
                        yield return ch;
                    yield break;
                }
            }

            var insertions = new List<TransformInstruction>();
            var deletions = new List<TransformInstruction>();
            var modifications = new List<TransformInstruction>();

            foreach (var x in grouped1)
            {
                // A lone element of a name is addressed by the bare name, and several by name and
                // 1-based index, so the second of three <add> elements gets index "2".
                foreach (var path in x.Value.Count == 1 ? x.Value.Select(xe => new PathElement(xe.Name)) : x.Value.Select((xe, i) => new PathElement(xe.Name, (i+1).ToString())))
                {
                    xpath.Push(path);
                    if (grouped2.ContainsKey(path.NodeName))
                    {
                        var restList = grouped2[path.NodeName];

                        // The same relative path is evaluated on both parents to pair the elements
                        // that share a name and position.
                        var element1 = xmlElement1.SelectSingleNode(path.ToString()) as XmlElement;
                        var element2 = xmlElement2.SelectSingleNode(path.ToString()) as XmlElement;
                        // The target has fewer elements of this name. With three source <item> and
                        // one target <item>, the lookup of index 2 fails, so one delete of item
                        // with predicate position() > 1 covers the rest and the loop over this
                        // name ends.
                        if (element2 == null)
                        {
                            xpath.Pop();
                            deletions.Add(new DeleteInstruction(xpath.GetXPath().Append(new PathElement(path.NodeName, "position() > " + child2.Count(e => e.Name == path.NodeName)))));
                            break;
                        }
                        // The nested sequence is enumerated in full before the Pop below, because
                        // instructions read the shared path at the moment they are created.
                        foreach (var xform in CompareElements(xpath, element1, element2))
                            modifications.Add(xform);
                        // Removing the matched target element leaves in grouped2 only target
                        // elements without a source counterpart, which become insertions below.
                        restList.Remove(element2);
                        xpath.Pop();
                    }
                    else
                    {
                        xpath.Pop();
                        // The target has no element of this name at all, so one delete by bare
                        // name covers the whole group.
                        deletions.Add(new DeleteInstruction(xpath.GetXPath().Append(new PathElement(path.NodeName))));
                        break;
                    }
                }
            }

            // Each unmatched target element is inserted relative to its own previous sibling in
            // the target document, or at the start of the parent when it has none.
            foreach (var elem in grouped2.SelectMany(kvp => kvp.Value))
            {
                var sibling = elem.PreviousSibling;
                if (sibling == null)
                    insertions.Add(new InsertInstruction(xpath.GetXPath(), elem, InsertInstruction.InsertMode.AtStart, null));
                else {
                    var insertMode = (sibling == elem.NextSibling) ? InsertInstruction.InsertMode.Before : InsertInstruction.InsertMode.After;
                    insertions.Add(new InsertInstruction(xpath.GetXPath(), elem, insertMode, sibling));
                }
            }

            // For example, with two target children, three insertions and deletions together
            // exceed that count, so the parent is replaced with the target element as a whole.
            if (insertions.Count + deletions.Count > child2.Count)
            {
                // it would be quicker to remove all the children and then re-add them
                yield return new ReplaceInstruction(xpath.GetXPath(), xmlElement2);
            }
            else
            {
                // Otherwise the edits run in a fixed order: attributes of this element, then
                // nested changes, then deletions, then insertions.
                foreach (var c in CompareAttributes(xpath, xmlElement1, xmlElement2))
                    yield return c;
                foreach (var mod in modifications)
                    yield return mod;
                foreach (var del in deletions)
                    yield return del;
                foreach (var ins in insertions)
                    yield return ins;
            }
        }
        private IEnumerable<Tuple<string, XmlElement>> KeyedElements(string xpath, List<XmlElement> elems)
        {
            int i = 1;
            System.Xml.XPath.XPathExpression xpe = null;
            foreach (var elem in elems)
            {
                if (xpath == "position()")
                    yield return Tuple.Create(string.Format("{0}", i++), elem);
                else
                {
                    // The selector is compiled once, on the first element that needs it, and
                    // reused for the rest.
                    if (xpe == null)
                        xpe = System.Xml.XPath.XPathExpression.Compile(xpath);
                    var key = GetXPathStringValue(xpe, elem);
                    yield return Tuple.Create(string.Format("{0} = {1}", xpath, key), elem);
                }
            }
        }

        /// <summary>
        /// Matches two lists of same-named siblings by a chosen key. Pairs that share a key are
        /// compared recursively, source-only keys are deleted, and target-only keys are inserted
        /// after their previous sibling.
        /// </summary>
        private IEnumerable<TransformInstruction> CompareArray(XPathStack xpath, List<XmlElement> fromChildElements, List<XmlElement> toChildElements, XmlElement parentElement)
        {
            // find a key
            var key = DetermineKey(fromChildElements, toChildElements);

            // The key comes from DetermineKey, which yields either positions or a selector checked
            // to be unique on both lists, so ToDictionary sees no repeated key.
            var fromKeyed = KeyedElements(key, fromChildElements).ToDictionary(tup => tup.Item1, tup => tup.Item2);
            var toKeyed = KeyedElements(key, toChildElements).ToDictionary(tup => tup.Item1, tup => tup.Item2);
            // The copy loses each matched key, so it ends up holding only the elements to insert.
            var toKeyedCopy = toKeyed.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

            var insertions = new List<TransformInstruction>();
            var deletions = new List<TransformInstruction>();
            var compares = new List<TransformInstruction>();

            foreach (var fromKvp in fromKeyed)
            {
                // The key string is pushed as the predicate, so nested paths and deletions address
                // the element by its key.
                xpath.Push(fromKvp.Value.Name, fromKvp.Key);
                if (toKeyed.ContainsKey(fromKvp.Key))
                {
                    var toElem = toKeyed[fromKvp.Key];
                    toKeyedCopy.Remove(fromKvp.Key);

                    foreach (var compare in CompareElements(xpath, fromKvp.Value, toElem))
                        compares.Add(compare);
                }
                else
                {
                    deletions.Add(new DeleteInstruction(xpath.GetXPath()));
                }
                xpath.Pop();
            }
            foreach (var toKvp in toKeyedCopy)
            {
                var elem = toKvp.Value;
                var sibling = elem.PreviousSibling;
                if (sibling == null)
                    insertions.Add(new InsertInstruction(xpath.GetXPath(), elem, InsertInstruction.InsertMode.AtStart, null));
                else
                    insertions.Add(new InsertInstruction(xpath.GetXPath(), elem, InsertInstruction.InsertMode.After, sibling));
            }

            // Nested compare instructions count as well. With three target children, one insertion
            // and two compares reach 3, so the parent element is replaced instead.
            if (insertions.Count + deletions.Count + compares.Count >= toChildElements.Count)
            {
                // it would be quicker to remove all the children and then re-add them
                yield return new ReplaceInstruction(xpath.GetXPath(), parentElement);
            }
            else
            {
                foreach (var c in compares)
                    yield return c;
                foreach (var d in deletions)
                    yield return d;
                foreach (var i in insertions)
                    yield return i;
            }
        }
        /// <summary>
        /// A selector qualifies only if every element yields a non-empty value of at most 15
        /// characters and no two values repeat. An empty list qualifies.
        /// </summary>
        private bool IsPlausibleKey(IEnumerable<XmlElement> elements, string selector)
        {
            var values = new SortedSet<string>();
            var xpe = System.Xml.XPath.XPathExpression.Compile(selector);
            
            foreach (var element in elements)
            {
                var value = GetXPathStringValue(xpe, element);
                if (string.IsNullOrEmpty(value))
                    return false;
                if (value.Length > 15)
                    return false;
                if (values.Contains(value))
                    return false;
                values.Add(value);
            }
            return true;
        }
        /// <summary>
        /// Evaluates the selector against one element and returns its value as text, quoted unless
        /// numeric, or null when nothing is found.
        /// </summary>
        private string GetXPathStringValue(System.Xml.XPath.XPathExpression xpe, XmlElement elem)
        {
            var result = elem.CreateNavigator().Evaluate(xpe);
            if (result == null)
                return null;
            string returnValue = null;
            switch (xpe.ReturnType)
            {
                // XPathResultType.Navigator has the same value as String, so string-valued
                // selectors take this branch and are wrapped in single quotes.
                case System.Xml.XPath.XPathResultType.Navigator:
                    returnValue = string.Format(System.Globalization.CultureInfo.InvariantCulture, "'{0}'", (string)result);
                    break;
                case System.Xml.XPath.XPathResultType.Number:
                    // The number is written in invariant culture without group separators, so
                    // 1234.6 stays "1234.6".
                    returnValue = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", (double)result);
                    break;
                // For a node-set, only the first node's value is used, quoted. An empty set leaves
                // the result null.
                case System.Xml.XPath.XPathResultType.NodeSet:
                    var n = ((System.Xml.XPath.XPathNodeIterator)result).OfType<System.Xml.XPath.XPathNavigator>().FirstOrDefault();
                    if (n!=null)
                        returnValue = string.Format(System.Globalization.CultureInfo.InvariantCulture, "'{0}'", n);
                    break;
                // Other result types, such as Boolean, cannot serve as keys and throw.
                default:
                    throw new InvalidOperationException();
            }
            return returnValue;

        }
        private IEnumerable<string> CandidateKeys(IList<XmlElement> elems1, IList<XmlElement> elems2)
        {
            if (!elems1.Any())
                yield break;
            string hint;
            if (_keyHints.TryGetValue(elems1[0].Name, out hint) && IsPlausibleKey(elems1, hint) && IsPlausibleKey(elems2, hint))
                yield return hint;

            var firstOne = elems1[0];
            var attributeXPaths = firstOne.Attributes.OfType<XmlAttribute>().Select(n => "@" + n.Name);
            foreach (var k in attributeXPaths)
                if (IsPlausibleKey(elems1, k) && IsPlausibleKey(elems2, k))
                    yield return k;

            var childXPaths = firstOne.ChildNodes.OfType<XmlElement>().Select(elem => elem.Name + "/text()");
            foreach (var k in childXPaths)
                if (IsPlausibleKey(elems1, k) && IsPlausibleKey(elems2, k))
                    yield return k;
        }
        private string DetermineKey(IEnumerable<XmlElement> elements1, IEnumerable<XmlElement> elements2)
        {
            var list1 = elements1.ToList();
            var list2 = elements2.ToList();

            // Small arrays are matched by position. With two elements on each side the total is 4,
            // so "position()" is used without searching for a key.
            if (list1.Count + list2.Count >= 5)
            {
                var pkey = CandidateKeys(list1, list2).FirstOrDefault();
                if (pkey != null)
                    return pkey;
            }
            return "position()";
        }
        /// <summary>
        /// Differing inner text replaces the whole element with the target. Only when the text is
        /// equal are attributes compared.
        /// </summary>
        private IEnumerable<TransformInstruction> CompareLeaf(XPathStack xpath, XmlElement xmlElement1, XmlElement xmlElement2)
        {
            if (xmlElement1.InnerText != xmlElement2.InnerText)
            {
                yield return new ReplaceInstruction(xpath.GetXPath(), xmlElement2);
            }
            else {
                foreach (var done in CompareAttributes(xpath, xmlElement1, xmlElement2))
                    yield return done;
            }
        }
    }
}
