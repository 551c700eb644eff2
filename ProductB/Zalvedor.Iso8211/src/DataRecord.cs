/*
 * Holds one parsed ISO 8211 data record: its leader, its directory entries and the fields those
 * entries describe, all settable.
 */
using System.Collections.Generic;

namespace Zalvedor.Iso8211
{
    public class DataRecord
    {
        public RecordLeader Leader { get; set; }

        public List<DirectoryEntry> Directory { get; set; } = new List<DirectoryEntry>();

        /// <summary>
        /// In directory order.
        /// </summary>
        public List<DataField> Fields { get; set; } = new List<DataField>();
    }
}
