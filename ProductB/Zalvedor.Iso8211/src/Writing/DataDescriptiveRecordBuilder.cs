/*
 * Turns raw DDR bytes into a DataDescriptiveRecord by opening an Iso8211Reader over a memory
 * stream and returning the reader's record before both are disposed.
 */
using System.IO;

namespace Zalvedor.Iso8211.Writing
{
    public class DataDescriptiveRecordBuilder
    {
        private DataDescriptiveRecord dataDescriptiveRecord;

        public DataDescriptiveRecordBuilder(DataDescriptiveRecord dataDescriptiveRecord)
        {
            this.dataDescriptiveRecord = dataDescriptiveRecord;
        }

        public static DataDescriptiveRecord Parse(byte[] ddr)
        {
            using (MemoryStream ms = new MemoryStream(ddr))
            using (Iso8211Reader r = new Iso8211Reader(ms))
            {
                return r.DataDescriptiveRecord;
            }
        }
    }
}
