using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace Zalvedor.Xdt
{
    /// <summary>
    /// Applies an XML document transform (the xdt: attributes of
    /// http://schemas.microsoft.com/XML-Document-Transform) to a document, walking the transform
    /// from its root down.
    /// <para>
    /// An element without xdt:Transform navigates: its xdt:Locator, if any, picks the element its
    /// children apply to. A navigation step that finds no element stops the transform with an
    /// InvalidOperationException. SetAttributes(names) and RemoveAttributes(names) change the
    /// located elements and navigate on like a plain element. Replace, Remove (the first match),
    /// RemoveAll, Insert (as last child), InsertAtStart (as first child, this engine's own),
    /// InsertBefore(xpath) and InsertAfter(xpath) act on the elements that match; when nothing
    /// matches they leave the document as it is.
    /// </para>
    /// </summary>
    public static class XdtTransformer
    {
        internal const string XdtNamespace = "http://schemas.microsoft.com/XML-Document-Transform";
        private const string XmlnsNamespace = "http://www.w3.org/2000/xmlns/";

        /// <summary>
        /// Where a plain element of the transform leads: its name and locator.
        /// </summary>
        internal class NavigationNode
        {
            public NavigationNode(string elementPath, XdtLocator locator)
            {
                ElementPath = elementPath;
                Locator = locator;
            }

            public string ElementPath { get; private set; }

            public XdtLocator Locator { get; private set; }
        }

        /// <summary>
        /// What a transforming element acts on: its name with the locator's predicate, e.g.
        /// cell[@name = 'GB1'].
        /// </summary>
        internal class TreeNode
        {
            public TreeNode(string name, XdtLocator locator)
            {
                XPredicate = locator == null ? name : name + "[" + locator.XPredicate + "]";
            }

            public string XPredicate { get; private set; }
        }

        public static XmlDocument Apply(Stream existing, Stream transform)
        {
            var document = new XmlDocument();
            document.Load(existing);

            var xdt = new XmlDocument();
            xdt.Load(transform);

            ApplyElement(new TransformContext(document), xdt.DocumentElement, document);
            return document;
        }

        private static void ApplyElement(TransformContext context, XmlElement element, XmlDocument document)
        {
            var locator = XdtLocator.Parse(element.GetAttribute("Locator", XdtNamespace));
            var transform = element.GetAttribute("Transform", XdtNamespace);
            var open = transform.IndexOf('(');
            var name = open < 0 ? transform : transform.Substring(0, open);
            var argument = open < 0 ? null : transform.Substring(open + 1, transform.LastIndexOf(')') - open - 1);

            switch (name)
            {
                case "":
                case "SetAttributes":
                case "RemoveAttributes":
                    if (name.Length > 0)
                    {
                        foreach (var target in context.Match(new TreeNode(element.Name, locator)).ToList())
                        {
                            ApplyAttributes(name == "SetAttributes", element, target, argument);
                        }
                    }

                    var children = element.ChildNodes.OfType<XmlElement>().ToList();
                    if (children.Count == 0)
                    {
                        break;
                    }

                    TransformContext childContext;
                    try
                    {
                        childContext = context.Navigate(new NavigationNode(element.Name, locator));
                    }
                    catch (ArgumentNullException)
                    {
                        // TransformContext takes no missing element.
                        throw new InvalidOperationException(string.Format("No element {0} matches {1} {2}", element.Name, locator, context));
                    }

                    foreach (var child in children)
                    {
                        ApplyElement(childContext, child, document);
                    }

                    break;

                case "Replace":
                    foreach (var target in context.Match(new TreeNode(element.Name, locator)).ToList())
                    {
                        target.ParentNode.ReplaceChild(ImportContent(element, document), target);
                    }

                    break;

                case "Remove":
                case "RemoveAll":
                    var removals = context.Match(new TreeNode(element.Name, locator)).ToList();
                    foreach (var target in name == "Remove" ? removals.Take(1) : removals)
                    {
                        target.ParentNode.RemoveChild(target);
                    }

                    break;

                case "Insert":
                case "InsertAtStart":
                    // The element the context stands on is the parent; at the document there is
                    // none, as a document has one root.
                    var parent = context.Match(".").FirstOrDefault();
                    if (parent != null)
                    {
                        if (name == "Insert")
                            parent.AppendChild(ImportContent(element, document));
                        else
                            parent.PrependChild(ImportContent(element, document));
                    }

                    break;

                case "InsertBefore":
                case "InsertAfter":
                    var reference = context.Match(argument).FirstOrDefault();
                    if (reference != null)
                    {
                        if (name == "InsertBefore")
                            reference.ParentNode.InsertBefore(ImportContent(element, document), reference);
                        else
                            reference.ParentNode.InsertAfter(ImportContent(element, document), reference);
                    }

                    break;

                default:
                    throw new NotSupportedException("Transform " + transform);
            }
        }

        /// <summary>
        /// Without a name list SetAttributes copies every attribute of the transform element.
        /// </summary>
        private static void ApplyAttributes(bool set, XmlElement element, XmlElement target, string argument)
        {
            var names = argument == null
                ? element.Attributes.OfType<XmlAttribute>().Where(a => !IsXdt(a)).Select(a => a.Name).ToList()
                : argument.Split(',').Select(n => n.Trim()).ToList();

            foreach (var attributeName in names)
            {
                if (set)
                    target.SetAttribute(attributeName, element.GetAttribute(attributeName));
                else
                    target.RemoveAttribute(attributeName);
            }
        }

        /// <summary>
        /// A copy of the transform element for the document, without its xdt: attributes and
        /// namespace declaration.
        /// </summary>
        private static XmlElement ImportContent(XmlElement element, XmlDocument document)
        {
            var copy = (XmlElement)document.ImportNode(element, true);
            foreach (var attribute in copy.Attributes.OfType<XmlAttribute>().Where(IsXdt).ToList())
            {
                copy.Attributes.Remove(attribute);
            }

            return copy;
        }

        private static bool IsXdt(XmlAttribute attribute)
        {
            return attribute.NamespaceURI == XdtNamespace
                || (attribute.NamespaceURI == XmlnsNamespace && attribute.Value == XdtNamespace);
        }
    }
}
