/*
 * Collects catalogue entries in memory and writes them out as an ISO 8211 dataset, one CATD field
 * per entry, against a descriptive record parsed once from a fixed byte array. Callers add entries
 * with AddRecord in the order they should appear, then call Write, which numbers the records and
 * streams the dataset. The entry list is the only state the two methods share, and Write reads it
 * without clearing it.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using Zalvedor.Iso8211;
using Zalvedor.Iso8211.Writing;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Exporting
{
    internal class Catalog031Builder
    {
        /// <summary>
        /// Kept in insertion order with no deduplication, so adding the same entry twice writes it
        /// twice.
        /// </summary>
        List<Catalog031Record> _recs = new List<Catalog031Record>();

        public Catalog031Builder()
        {
        }

        public void AddRecord(Catalog031Record rec)
        {
            _recs.Add(rec);
        }

        public void Write(Stream s)
        {
            // The third argument leaves the stream open after the writer is disposed, so the
            // caller still owns it.
            using (BinaryWriter bw = new BinaryWriter(s, Encoding.UTF8, true))
            {
                Iso8211DatasetBuilder ds = new Iso8211DatasetBuilder(DDR);

                // Numbering restarts at 1 on every call and follows list order. The postfix
                // increment gives the first entry 1 and the second 2, so calling Write twice
                // repeats the same identifiers.
                uint i = 1;
                foreach (var rec in _recs)
                {
                    // Each record holds a single CATD field whose record name is always CD; the
                    // other subfields are copied from the entry unchanged.
                    ds.AddRecord()
                        .AddField("CATD")
                        .AddSubfield("RCNM", "CD")
                        .AddSubfield("RCID", i++)
                        .AddSubfield("FILE", rec.FILE)
                        .AddSubfield("LFIL", rec.LFIL)
                        .AddSubfield("VOLM", rec.VOLM)
                        .AddSubfield("IMPL", rec.IMPL)
                        .AddSubfield("SLAT", rec.SLAT)
                        .AddSubfield("WLON", rec.WLON)
                        .AddSubfield("NLAT", rec.NLAT)
                        .AddSubfield("ELON", rec.ELON)
                        .AddSubfield("CRCS", rec.CRCS)
                        .AddSubfield("COMT", rec.COMT);
                }

                // With no entries added, the loop adds nothing and the builder is written without
                // data records.
                ds.Write(bw);
            }
        }


        /// <summary>
        /// Parsed when the type is first used and shared by every Write call, which builds all its
        /// records against it.
        /// </summary>
        private readonly static DataDescriptiveRecord DDR = DataDescriptiveRecordBuilder.Parse(new byte[] { 48, 48, 50, 54, 50, 51, 76, 69, 49, 32, 48, 57, 48, 48, 48, 55, 51, 32, 32, 32, 54, 54, 48, 52, 48, 48, 48, 48, 48, 48, 48, 48, 49, 57, 48, 48, 48, 48, 48, 48, 48, 48, 48, 49, 48, 48, 48, 48, 52, 56, 48, 48, 48, 48, 49, 57, 67, 65, 84, 68, 48, 48, 48, 49, 50, 50, 48, 48, 48, 48, 54, 55, 30, 48, 48, 48, 48, 59, 38, 32, 32, 32, 31, 48, 48, 48, 49, 67, 65, 84, 68, 30, 48, 49, 48, 48, 59, 38, 32, 32, 32, 73, 83, 79, 47, 73, 69, 67, 32, 56, 50, 49, 49, 32, 82, 101, 99, 111, 114, 100, 32, 73, 100, 101, 110, 116, 105, 102, 105, 101, 114, 31, 31, 40, 73, 40, 53, 41, 41, 30, 49, 54, 48, 48, 59, 38, 32, 32, 32, 67, 97, 116, 97, 108, 111, 103, 117, 101, 32, 68, 105, 114, 101, 99, 116, 111, 114, 121, 32, 70, 105, 101, 108, 100, 31, 82, 67, 78, 77, 33, 82, 67, 73, 68, 33, 70, 73, 76, 69, 33, 76, 70, 73, 76, 33, 86, 79, 76, 77, 33, 73, 77, 80, 76, 33, 83, 76, 65, 84, 33, 87, 76, 79, 78, 33, 78, 76, 65, 84, 33, 69, 76, 79, 78, 33, 67, 82, 67, 83, 33, 67, 79, 77, 84, 31, 40, 65, 40, 50, 41, 44, 73, 40, 49, 48, 41, 44, 51, 65, 44, 65, 40, 51, 41, 44, 52, 82, 44, 50, 65, 41, 30 });
        private readonly static DataDescriptiveRecord DDRNew = DataDescriptiveRecordBuilder.Parse(new byte[] { 48, 48, 50, 52, 49, 51, 76, 69, 49, 32, 48, 57, 48, 48, 48, 53, 56, 32, 33, 32, 51, 52, 48, 52, 48, 48, 48, 48, 48, 49, 57, 48, 48, 48, 48, 48, 48, 48, 49, 48, 52, 52, 48, 48, 49, 57, 67, 65, 84, 68, 49, 50, 48, 48, 48, 54, 51, 30, 48, 48, 48, 48, 59, 38, 32, 32, 32, 31, 48, 48, 48, 49, 67, 65, 84, 68, 30, 48, 49, 48, 48, 59, 38, 32, 32, 32, 73, 83, 79, 32, 56, 50, 49, 49, 32, 82, 101, 99, 111, 114, 100, 32, 73, 100, 101, 110, 116, 105, 102, 105, 101, 114, 31, 31, 40, 73, 40, 53, 41, 41, 30, 49, 54, 48, 48, 59, 38, 32, 32, 32, 67, 97, 116, 97, 108, 111, 103, 32, 68, 105, 114, 101, 99, 116, 111, 114, 121, 32, 102, 105, 101, 108, 100, 31, 82, 67, 78, 77, 33, 82, 67, 73, 68, 33, 70, 73, 76, 69, 33, 76, 70, 73, 76, 33, 86, 79, 76, 77, 33, 73, 77, 80, 76, 33, 83, 76, 65, 84, 33, 87, 76, 79, 78, 33, 78, 76, 65, 84, 33, 69, 76, 79, 78, 33, 67, 82, 67, 83, 33, 67, 79, 77, 84, 31, 40, 65, 40, 50, 41, 44, 73, 40, 49, 48, 41, 44, 51, 65, 44, 65, 40, 51, 41, 44, 52, 82, 44, 50, 65, 41, 30 });
    }
}
