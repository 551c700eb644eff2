/*
 * Declares one method mapping an index and integer array to an integer array.
 */
namespace Out.Editable
{
    #region IAttributeIterator
    public interface IAttributeIterator
    {
        int[] GetCombination(int index, int[] attributesCapacity);
    }
    #endregion
}
