/*
 * Collects record builders that share one DDR and writes the DDR followed by each record in the
 * order added, buffering everything in memory before copying it to the caller's writer.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Zalvedor.Iso8211.Writing
{
    public class Iso8211DatasetBuilder
    {
        private List<DataRecordBuilder> _drbs = new List<DataRecordBuilder>();

        public Iso8211DatasetBuilder(DataDescriptiveRecord ddr)
        {
            this.DataDescriptiveRecord = ddr;
        }

        public DataRecordBuilder AddRecord()
        {
            var drb = AddEmptyRecord();

            // The count already includes the new record, so the first record gets 1 in field 0001;
            // AddField throws if the DDR defines no 0001 field.
            drb.AddField("0001", (uint)this._drbs.Count);

            return drb;
        }

        public DataRecordBuilder AddEmptyRecord()
        {
            DataRecordBuilder drb = new DataRecordBuilder(this.DataDescriptiveRecord);
            _drbs.Add(drb);
            return drb;
        }
        
        public DataDescriptiveRecord DataDescriptiveRecord { get; private set; }

        public void Write(BinaryWriter bw)
        {
            using (var msDdr = new MemoryStream())
            using (var iw = new Iso8211Writer(msDdr, Encoding.UTF8))
            {
                // The DDR goes first so that the records follow it in the same in-memory stream.
                iw.Write(this.DataDescriptiveRecord);

                foreach (var drb in this._drbs)
                {
                    drb.Write(iw);
                }

                bw.Write(msDdr.ToArray());
            }
        }
    }
}
