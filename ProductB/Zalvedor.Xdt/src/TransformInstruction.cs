/*
 * Defines the instructions that a differencer emits and a visitor consumes. Each instruction holds
 * an XPath selector for the element it acts on, and Accept calls the visitor's Visit overload for
 * its own concrete type. Deletes carry only the selector, attribute instructions carry lists of
 * attributes, and a replace carries the node that takes the element's place.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Zalvedor.Xdt
{
    internal abstract class TransformInstruction
    {
        public abstract void Accept(TransformInstructionVisitor visitor);
        protected TransformInstruction(XPath selector)
        {
            Selector = selector;
        }
        public XPath Selector { get; private set; }
        public override string ToString()
        {
            // The null-conditional means a missing selector prints only the type name and colon.
            return this.GetType().Name + ": " + Selector?.ToString();
        }
    }

    internal class DeleteInstruction : TransformInstruction
    {

        public DeleteInstruction(XPath selector) : base(selector)
        {
        }

        public override void Accept(TransformInstructionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }


    internal class AttributeRemoveInstruction : TransformInstruction
    {
        public AttributeRemoveInstruction(XPath selector, IEnumerable<XmlAttribute> attributes) : base(selector)
        {
            // ToList copies the given sequence once, so later changes to the caller's collection
            // are not seen, though the XmlAttribute objects themselves are shared.
            Attributes = attributes.ToList().AsReadOnly();
        }
        public IReadOnlyList<XmlAttribute> Attributes { get; private set; }

        public override void Accept(TransformInstructionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    internal class AttributeReplaceInstruction : TransformInstruction
    {
        public IReadOnlyList<XmlAttribute> NewAttributes { get; private set; }
        public AttributeReplaceInstruction(XPath selector, IEnumerable<XmlAttribute> attributeValues) : base(selector)
        {
            // The list holds target attributes whose names and values are to be set on the
            // selected element.
            NewAttributes = attributeValues.ToList().AsReadOnly();
        }

        public override void Accept(TransformInstructionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    internal class ReplaceInstruction : TransformInstruction
    {
        public XmlNode NewNode { get; private set; }
        public ReplaceInstruction(XPath selector, XmlNode newNode) : base(selector)
        {
            NewNode= newNode;
        }
        public override string ToString()
        {
            // The new node's full markup follows on a second line, which can be long when a whole
            // subtree is replaced.
            return base.ToString() + "\n" + NewNode.OuterXml;
        }
        public override void Accept(TransformInstructionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

}
