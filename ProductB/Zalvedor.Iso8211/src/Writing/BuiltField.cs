/*
 * Pairs a field tag with its encoded bytes, field terminator included, for DataRecordBuilder to
 * lay out.
 */
namespace Zalvedor.Iso8211.Writing
{
    public class BuiltField
    {
        internal BuiltField(string tag, byte[] bytes)
        {
            Tag = tag;
            Bytes = bytes;
        }

        public string Tag { get; private set; }

        public byte[] Bytes { get; private set; }
    }
}
