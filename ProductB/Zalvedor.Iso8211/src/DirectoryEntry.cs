namespace Zalvedor.Iso8211
{
    public class DirectoryEntry
    {
        public string FieldTag { get; set; }

        public int FieldLength { get; set; }

        /// <summary>
        /// Relative to the base address of the field area.
        /// </summary>
        public int FieldPosition { get; set; }
    }
}
