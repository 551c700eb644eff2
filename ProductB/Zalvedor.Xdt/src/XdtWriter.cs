/*
 * Builds an XDT transform document from an XmlDifferencer's instructions by visiting each one in
 * order and growing a single XmlDocument. Each instruction's selector is a list of path steps
 * whose first step is the root. Navigate walks or creates elements for the steps, reusing the last
 * child when it leads to the same step, so consecutive instructions on one subtree share
 * navigating elements and keep their order. Each Visit then attaches a leaf or sets an
 * xdt:Transform value on the element it reached. The xdt prefix is declared on the root, and again
 * when a Replace swaps the root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Zalvedor.Xdt
{
    /// <summary>
    /// Writes a differencer's instructions as a transform document for XdtTransformer.Apply:
    /// each path step becomes a navigating element (keyed and positional steps get a
    /// Condition locator), and each instruction a transforming element or attribute transform
    /// at the end of its path.
    /// </summary>
    internal class XdtWriter : TransformInstructionVisitor
    {
        /// <summary>
        /// The transform being built; every Visit adds to it, and Write returns it once all
        /// instructions are applied.
        /// </summary>
        private readonly XmlDocument _xdt = new XmlDocument();

        private XdtWriter(string rootName)
        {
            _xdt.AppendChild(_xdt.CreateElement(rootName));
            DeclareXdt(_xdt.DocumentElement);
        }

        public static XmlDocument Write(XmlDifferencer differencer)
        {
            // The transform's root takes the source root's name so that it matches that root.
            var writer = new XdtWriter(differencer.Source.DocumentElement.Name);
            foreach (var instruction in differencer.GetInstructions())
            {
                // The order matters because Navigate reuses only the last child, so the
                // instruction order decides which elements are shared.
                instruction.Accept(writer);
            }

            return writer._xdt;
        }

        public override void Visit(DeleteInstruction instruction)
        {
            var steps = instruction.Selector.Elements;
            // Reaches the parent of the removed element: every step except the last.
            var parent = Navigate(steps, steps.Count - 1);
            var leaf = CreateLeaf(steps.Last(), "RemoveAll");

            // Removals under one parent go in reverse, so removing item[3] cannot shift item[4]
            // out of reach.
            var first = parent.LastChild as XmlElement;
            // Walks back from the last child over an unbroken run of RemoveAll siblings to the
            // first one. e.g. with [nav, R(item[3])], R(item[4]) goes before R(item[3]); a later
            // R(item[5]) goes before R(item[4]), giving the descending order 5, 4, 3.
            while (first != null && Transform(first) == "RemoveAll" && first.PreviousSibling is XmlElement previous && Transform(previous) == "RemoveAll")
            {
                first = previous;
            }

            // When the last child is not a removal, or there is no child, the new leaf is appended
            // and starts a new run.
            if (first != null && Transform(first) == "RemoveAll")
                parent.InsertBefore(leaf, first);
            else
                parent.AppendChild(leaf);
        }

        public override void Visit(AttributeRemoveInstruction instruction)
        {
            var element = NavigateForAttributes(instruction.Selector.Elements);
            // Attribute names are joined with commas, e.g. RemoveAttributes(a,b).
            SetTransform(element, "RemoveAttributes(" + string.Join(",", instruction.Attributes.Select(a => a.Name)) + ")");
        }

        public override void Visit(AttributeReplaceInstruction instruction)
        {
            var element = NavigateForAttributes(instruction.Selector.Elements);
            // The new values are written onto this element because SetAttributes takes them from
            // the transform element.
            foreach (var attribute in instruction.NewAttributes)
            {
                element.SetAttribute(attribute.Name, attribute.Value);
            }

            SetTransform(element, "SetAttributes(" + string.Join(",", instruction.NewAttributes.Select(a => a.Name)) + ")");
        }

        public override void Visit(ReplaceInstruction instruction)
        {
            var steps = instruction.Selector.Elements;
            // ImportNode makes a deep copy owned by this document; the cast requires NewNode to be
            // an element.
            var content = (XmlElement)_xdt.ImportNode(instruction.NewNode, true);

            if (steps.Count == 1)
            {
                // The whole document changes: the transform's root replaces it.
                DeclareXdt(content);
                // Replaces the whole transform root, dropping whatever earlier instructions built.
                // The namespace is declared first because the new root must carry the xdt
                // declaration.
                _xdt.ReplaceChild(content, _xdt.DocumentElement);
                SetTransform(content, "Replace");
                return;
            }

            // The replacement sits under the parent and carries the last step's locator, so it
            // matches only the intended element.
            SetLocator(content, steps.Last());
            SetTransform(content, "Replace");
            Navigate(steps, steps.Count - 1).AppendChild(content);
        }

        public override void Visit(InsertInstruction instruction)
        {
            var steps = instruction.Selector.Elements;
            var content = (XmlElement)_xdt.ImportNode(instruction.NewNode, true);

            // The sibling is named by its position among its same-named siblings in the target.
            var sibling = instruction.Sibling;
            // Steps back over text, comment and other non-element nodes to the nearest element;
            // with none left, the content is inserted at the start.
            while (sibling != null && !(sibling is XmlElement))
            {
                sibling = sibling.PreviousSibling;
            }

            if (sibling == null || instruction.Mode == InsertInstruction.InsertMode.AtStart)
            {
                SetTransform(content, "InsertAtStart");
            }
            else
            {
                // The position is 1-based among preceding element siblings of the same name, e.g.
                // a sibling that is the third <item> gives "InsertAfter(item[3])".
                int position = 1;
                for (var n = sibling.PreviousSibling; n != null; n = n.PreviousSibling)
                {
                    if (n is XmlElement && n.Name == sibling.Name)
                        position++;
                }

                // Any mode other than Before (AtStart is handled above) becomes InsertAfter.
                var mode = instruction.Mode == InsertInstruction.InsertMode.Before ? "InsertBefore" : "InsertAfter";
                SetTransform(content, string.Format("{0}({1}[{2}])", mode, sibling.Name, position));
            }

            // Here all the steps are navigated, because the selector names the parent that
            // receives the content.
            Navigate(steps, steps.Count).AppendChild(content);
        }

        /// <summary>
        /// The navigating element for the first count steps; the last child is reused when it
        /// leads to the same place, so instructions keep their order.
        /// </summary>
        private XmlElement Navigate(IReadOnlyList<PathElement> steps, int count)
        {
            // The document element already stands for step 0, so the loop starts at 1.
            var current = _xdt.DocumentElement;
            for (int i = 1; i < count; i++)
            {
                var last = current.LastChild as XmlElement;
                // Only the last child is reused, and only when it navigates; elements that
                // Replace, RemoveAll or Insert are never descended into.
                if (last != null && Leads(last, steps[i]) && IsNavigating(last))
                {
                    current = last;
                }
                else
                {
                    // A new navigating element: the step's name plus its locator when the step has
                    // a key.
                    var next = _xdt.CreateElement(steps[i].NodeName);
                    SetLocator(next, steps[i]);
                    current = (XmlElement)current.AppendChild(next);
                }
            }

            return current;
        }

        /// <summary>
        /// An element can carry one attribute transform, so a second one on the same element
        /// gets a navigating element of its own; the root has no room for that.
        /// </summary>
        private XmlElement NavigateForAttributes(IReadOnlyList<PathElement> steps)
        {
            var element = Navigate(steps, steps.Count);
            // An element with no transform yet takes this attribute transform itself.
            if (Transform(element) == "")
            {
                return element;
            }

            if (steps.Count == 1)
            {
                // A twin of the root would have to be a second document element, which XML does
                // not allow.
                throw new NotSupportedException("Setting and removing attributes of the root element together");
            }

            // The twin is a sibling with the same name and locator, so it matches the same target
            // element and carries the second attribute transform.
            var twin = _xdt.CreateElement(element.Name);
            SetLocator(twin, steps.Last());
            return (XmlElement)element.ParentNode.AppendChild(twin);
        }

        private XmlElement CreateLeaf(PathElement step, string transform)
        {
            var leaf = _xdt.CreateElement(step.NodeName);
            SetLocator(leaf, step);
            SetTransform(leaf, transform);
            return leaf;
        }

        private static bool Leads(XmlElement element, PathElement step)
        {
            // GetAttribute returns "" when the attribute is absent, so a step without a key
            // matches only elements that have no Locator.
            var locator = step.Key == null ? "" : "Condition(" + step.Key + ")";
            return element.Name == step.NodeName && element.GetAttribute("Locator", XdtTransformer.XdtNamespace) == locator;
        }

        private static bool IsNavigating(XmlElement element)
        {
            var transform = Transform(element);
            // Elements that change only attributes still match their target, so later steps can
            // navigate through them.
            return transform == "" || transform.StartsWith("SetAttributes", StringComparison.Ordinal) || transform.StartsWith("RemoveAttributes", StringComparison.Ordinal);
        }

        private static string Transform(XmlElement element)
        {
            return element.GetAttribute("Transform", XdtTransformer.XdtNamespace);
        }

        private void SetLocator(XmlElement element, PathElement step)
        {
            if (step.Key != null)
            {
                // The key is inserted into the Condition predicate as it is, without escaping.
                SetXdtAttribute(element, "Locator", "Condition(" + step.Key + ")");
            }
        }

        private void SetTransform(XmlElement element, string transform)
        {
            SetXdtAttribute(element, "Transform", transform);
        }

        private void SetXdtAttribute(XmlElement element, string name, string value)
        {
            // SetAttributeNode replaces an existing attribute of the same name and namespace, so a
            // second SetTransform overwrites the first.
            var attribute = _xdt.CreateAttribute("xdt", name, XdtTransformer.XdtNamespace);
            attribute.Value = value;
            element.SetAttributeNode(attribute);
        }

        private static void DeclareXdt(XmlElement element)
        {
            // The declaration is written as a plain xmlns:xdt attribute so that the xdt prefix
            // resolves in the saved text.
            element.SetAttribute("xmlns:xdt", XdtTransformer.XdtNamespace);
        }
    }
}
