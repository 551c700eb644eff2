/*
 * Holds one XML node as the current position while instructions are applied, and resolves paths
 * relative to it. Navigate moves to a child element by plain path, by an XPath predicate, or by a
 * key value looked up in an Index. Each call returns a new context, or this one when no path is
 * given. Indexes are built once for each element name and key selector and cached on the context
 * that built them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;

namespace Zalvedor.Xdt
{
    internal class TransformContext
    {
        private XmlNode xmlElement;

        private Dictionary<string, Index> _indexes = new Dictionary<string, Index>();

        /// <summary>
        /// A lookup from key value to element, filled eagerly in the constructor from the elements
        /// that elementName selects under the parent.
        /// </summary>
        internal class Index
        {
            public string ElementName { get; private set; }
            public string KeySelector { get; private set; }
            private Dictionary<string, XmlElement> _index = new Dictionary<string, XmlElement>();
            public Index(string elementName, string keySelector, XmlElement parent)
            {
                var k = System.Xml.XPath.XPathExpression.Compile(keySelector);
                foreach (var x in parent.SelectNodes(elementName).OfType<XmlElement>())
                {
                    var nav = x.CreateNavigator();
                    string key;
                    // A numeric key becomes the number's string form. A string key loses its
                    // surrounding single quotes, so 'abc' is stored as abc. A node-set key uses
                    // the first node's value.
                    switch (k.ReturnType)
                    {
                        case System.Xml.XPath.XPathResultType.Number:
                            key = nav.Evaluate(k).ToString();
                            break;
                        case System.Xml.XPath.XPathResultType.Navigator:
                            key = ((string)nav.Evaluate(k)).Trim(new char[] { '\'' });
                            break;
                        case System.Xml.XPath.XPathResultType.NodeSet:
                            key = nav.Select(k).OfType<System.Xml.XPath.XPathNavigator>().First().Value;
                            break;
                        default:
                            throw new InvalidOperationException(k.ReturnType.ToString());
                    }
                    // Empty keys are rejected, and Dictionary.Add throws on a repeated key, so
                    // each key maps to exactly one element.
                    if (string.IsNullOrEmpty(key))
                        throw new InvalidOperationException("Invalid key: " + elementName + ", " + keySelector);
                    _index.Add(key, x);
                }
            }
            /// <summary>
            /// Returns null when no indexed element has the key.
            /// </summary>
            public XmlElement Lookup(string key)
            {
                XmlElement elem = null;
                _index.TryGetValue(key, out elem);
                return elem;
            }
        }


        public TransformContext(XmlNode xmlElement)
        {
            if (xmlElement == null)
                throw new ArgumentNullException();
            this.xmlElement = xmlElement;
        }

        /// <summary>
        /// When the element or key lookup finds nothing, the null reaches the constructor and
        /// surfaces as ArgumentNullException.
        /// </summary>
        internal TransformContext Navigate(XdtTransformer.NavigationNode navigationNode)
        {
            if (navigationNode.ElementPath != null)
            {
                if (navigationNode.Locator != null)
                    return new TransformContext(NavigateByLocator(navigationNode.ElementPath, navigationNode.Locator));
                else
                    return new TransformContext(NavigateByElement(navigationNode.ElementPath));
            }
            return this;
        }
        private XmlElement NavigateByElement(string p)
        {
            return xmlElement.SelectSingleNode(p) as XmlElement;
        }

        private XmlElement NavigateByLocator(string p, XdtLocator xdtLocator)
        {
            if (xdtLocator.IsKey)
            {
                var index = GetIndex(p, xdtLocator.KeySelector);
                return index.Lookup(xdtLocator.KeyValue);
            }
            // The predicate is appended in brackets, so path add with predicate @name='x' becomes
            // add[@name='x'].
            var xp = string.Format(CultureInfo.InvariantCulture, "{0}[{1}]", p, xdtLocator.XPredicate);
            return xmlElement.SelectSingleNode(xp) as XmlElement;

        }

        private Index GetIndex(string elem, string keySelector)
        {
            // The cache key joins element path and selector, so the same path with another
            // selector builds a separate index.
            var key = string.Format(CultureInfo.InvariantCulture, "{0}:{1}", elem, keySelector);
            Index index;
            if (!_indexes.TryGetValue(key, out index))
            {
                index = new Index(elem, keySelector, (XmlElement)xmlElement);
                _indexes[key] = index;
            }
            return index;
        }

        public IEnumerable<XmlElement> Match(XdtTransformer.TreeNode tn)
        {
            return Match(tn.XPredicate);
        }

        /// <summary>
        /// Only element nodes among the matches are returned. Text or attribute matches are
        /// dropped.
        /// </summary>
        public IEnumerable<XmlElement> Match(string xpath)
        {
            var nodes = xmlElement.SelectNodes(xpath).OfType<XmlElement>();
            return nodes;
         }
        public override string ToString()
        {
            return string.Format("at element {0}", xmlElement.Name);
        }

    }

}
