/*
 * Sets up the shared Loader for format version 114, whose variable format records are 49 bytes
 * wide in the header.
 */
using System.IO;

namespace DSContainer.Serialization
{
    using Core.Serialization;

    internal class Loader114 : Loader
    {
        protected override StataFileFormat StataFormat { get { return StataFileFormat.Version114; } }
        protected override int FormatRecordLength { get { return 49; } }

        internal Loader114(BinaryReader reader, int codePage)
            : base(reader, codePage)
        {
        }
    }

}
