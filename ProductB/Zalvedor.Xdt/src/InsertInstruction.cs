using System.Xml;

namespace Zalvedor.Xdt
{
    /// <summary>
    /// Inserts NewNode, taken from the target document, into the element at Selector: first, or
    /// before or after Sibling, the target-document node beside it.
    /// </summary>
    internal class InsertInstruction : TransformInstruction
    {
        public enum InsertMode
        {
            AtStart,
            Before,
            After
        }

        public InsertInstruction(XPath selector, XmlNode newNode, InsertMode mode, XmlNode sibling) : base(selector)
        {
            NewNode = newNode;
            Mode = mode;
            Sibling = sibling;
        }

        public XmlNode NewNode { get; private set; }

        public InsertMode Mode { get; private set; }

        public XmlNode Sibling { get; private set; }

        public override void Accept(TransformInstructionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
