namespace Out.Editable
{
    class AttributesIteratorParallel : IAttributeIterator
    {
        /// <summary>
        /// Attributes 0 and 1 move together: both take the same value, and the remaining attributes
        /// follow after them. This needs at least two capacities.
        /// </summary>
        public int[] GetCombination(int index, int[] attributesCapacity)
        {
            int attrCount = attributesCapacity.Length;

            int[] subAttributesCapacity = new int[attrCount - 1];
            for (int i = 0; i < subAttributesCapacity.Length; i++)
            {
                subAttributesCapacity[i] = attributesCapacity[i + 1];
            }

            // Capping attribute 1 at attribute 0's capacity keeps the shared value a valid choice
            // for attribute 0. For capacities {2,3,4}, the choices cycle over {2,4}.
            if (attributesCapacity[0] < subAttributesCapacity[0])
            {
                // если первый атрибут встречается меньше раз чем второй
                // (например, "ytd" и "yoy" гдето в листе, но формат один и тот же)
                // то формат с номером тот же что и предыдущий.
                subAttributesCapacity[0] = attributesCapacity[0];
            }

            var itr = new AttributesIterator();
            int[] comb = itr.GetCombination(index, subAttributesCapacity);

            int[] result = new int[attrCount];
            for (int i = 0; i < comb.Length; i++)
            {
                result[i + 1] = comb[i];
            }

            // Attribute 0 copies attribute 1's choice, so the two change in step.
            result[0] = comb[0];
            return result;
        }
    }
}
