using System.Collections.Generic;

namespace Zalvedor.Iso8211
{
    /// <summary>
    /// The first record of a file: the field descriptions that every data record follows.
    /// </summary>
    public class DataDescriptiveRecord
    {
        public RecordLeader Leader { get; set; }

        public List<DirectoryEntry> Directory { get; set; } = new List<DirectoryEntry>();

        public FieldCollection Fields { get; set; } = new FieldCollection();
    }
}
