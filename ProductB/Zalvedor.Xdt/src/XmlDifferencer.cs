using System.Collections.Generic;
using System.Xml;

namespace Zalvedor.Xdt
{
    /// <summary>
    /// Works out the instructions that turn Source into Target.
    /// </summary>
    internal abstract class XmlDifferencer
    {
        protected XmlDifferencer(XmlDocument source, XmlDocument target)
        {
            Source = source;
            Target = target;
        }

        public XmlDocument Source { get; private set; }

        public XmlDocument Target { get; private set; }

        internal abstract IEnumerable<TransformInstruction> GetInstructions();
    }
}
