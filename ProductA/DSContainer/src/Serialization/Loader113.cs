/*
 * Sets up the shared Loader for format version 113, whose variable format records are 12 bytes
 * wide in the header.
 */
using System.IO;

namespace DSContainer.Serialization
{
    using Core.Serialization;

    internal class Loader113 : Loader
    {
        protected override StataFileFormat StataFormat { get { return StataFileFormat.Version113; } }
        protected override int FormatRecordLength { get { return 12; } }

        internal Loader113(BinaryReader reader, int codePage)
            : base(reader, codePage)
        {
        }
    }
}
