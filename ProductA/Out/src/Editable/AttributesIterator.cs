/*
 * Splits a flat index into one choice per attribute, a mixed-radix split where attribute 0 varies
 * fastest; indexes past the product of capacities wrap around.
 */
using System;

namespace Out.Editable
{
    class AttributesIterator : IAttributeIterator
    {
        public int[] GetCombination(int index, int[] attributesCapacity)
        {
            int attrCount = attributesCapacity.Length;

            int M = 1; // общее количество комбинаций
            for (int h = 0; h < attrCount; h++)
                M *= attributesCapacity[h];

            while (index >= M) // циклически перебираем комбинации
                index -= M;

            int[] comb = new int[attrCount];

            // Example: capacities {2,3}, index 4, so M=6; h=1: L=2, comb[1]=2, index 0; h=0: L=1,
            // comb[0]=0, giving {0,2}.
            for (int h = attrCount - 1; h >= 0; h--)
            {
                int L = 1; // размер текущего блока
                for (int g = 0; g < h; g++)
                    L *= attributesCapacity[g];
                comb[h] = (int)Math.Floor(1.0 * index / L);
                index -= comb[h] * L;
            }

            return comb;
        }
    }
}
