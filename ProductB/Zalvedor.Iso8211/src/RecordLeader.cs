namespace Zalvedor.Iso8211
{
    /// <summary>
    /// The 24-character leader that starts every record. Data records leave the field control
    /// length blank, which reads as 0.
    /// </summary>
    public class RecordLeader
    {
        public int RecordLength { get; set; }

        public char InterchangeLevel { get; set; }

        /// <summary>
        /// 'L' for the data descriptive record, 'D' for a data record.
        /// </summary>
        public char LeaderIdentifier { get; set; }

        public char InlineCodeExtensionIndicator { get; set; }

        public char VersionNumber { get; set; }

        public char ApplicationIndicator { get; set; }

        public int FieldControlLength { get; set; }

        /// <summary>
        /// Offset of the first field from the start of the record; directory positions count from
        /// here.
        /// </summary>
        public int BaseAddressOfFieldArea { get; set; }

        public string ExtendedCharacterSetIndicator { get; set; }

        public EntryMap EntryMap { get; set; }
    }
}
