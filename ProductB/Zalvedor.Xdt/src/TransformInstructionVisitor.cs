namespace Zalvedor.Xdt
{
    /// <summary>
    /// One Visit per kind of instruction; TransformInstruction.Accept picks the overload.
    /// </summary>
    internal abstract class TransformInstructionVisitor
    {
        public abstract void Visit(DeleteInstruction instruction);

        public abstract void Visit(AttributeRemoveInstruction instruction);

        public abstract void Visit(AttributeReplaceInstruction instruction);

        public abstract void Visit(ReplaceInstruction instruction);

        public abstract void Visit(InsertInstruction instruction);
    }
}
