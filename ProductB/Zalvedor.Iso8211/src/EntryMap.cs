namespace Zalvedor.Iso8211
{
    /// <summary>
    /// The last four characters of a leader: how many digits each directory entry gives to the
    /// field length and position, and how many characters to the tag.
    /// </summary>
    public class EntryMap
    {
        public EntryMap(int sizeOfLengthField, int sizeOfPositionField, int sizeOfTagField)
        {
            SizeOfLengthField = sizeOfLengthField;
            SizeOfPositionField = sizeOfPositionField;
            SizeOfTagField = sizeOfTagField;
        }

        public int SizeOfLengthField { get; private set; }

        public int SizeOfPositionField { get; private set; }

        public int SizeOfTagField { get; private set; }
    }
}
