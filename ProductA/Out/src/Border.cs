/*
 * Holds one SideBorder for each of the four edges. The constructor sets them once, and code
 * outside the class can only read them.
 */
using SpreadsheetGear;

namespace Out
{
    public class Border
    {
        public SideBorder Left { get; private set; }
        public SideBorder Top { get; private set; }
        public SideBorder Right { get; private set; }
        public SideBorder Bottom { get; private set; }

        public Border(SideBorder left, SideBorder top, SideBorder right, SideBorder bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
