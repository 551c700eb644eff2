/*
 * Writes a whole ISO 8211 file: the DDR once, then data records checked against it. Each record is
 * assembled in a private Buffer over a memory stream and copied to the underlying stream on Flush,
 * so the DDR's length prefix can be computed from the buffered size before its bytes go out. The
 * stored DDR supplies the field definitions used to encode data record fields, so
 * Write(DataDescriptiveRecord) must come before any Write(DataRecord).
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Zalvedor.Iso8211.Writing
{
    public class Iso8211Writer : Iso8211LowLevelWriter
    {
        private DataDescriptiveRecord _ddr = null;

        public Iso8211Writer(Stream stream, Encoding encoding) : base(stream, encoding)
        {

        }

        public void Write(DataDescriptiveRecord ddr)
        {
            // A second call throws, so one writer holds at most one DDR.
            if (this._ddr != null)
            {
                throw new InvalidOperationException("DDR already written");
            }

            using (var buf = new Buffer(this, Encoding))
            {
                // get the low level buffer writer
                var blw = buf.Writer;
                
                // write the leader & directory.
                var leader = ddr.Leader;
                blw.WriteDDRLeader(leader);
                blw.WriteDirectory(leader.EntryMap, ddr.Directory);
                blw.WriteFieldTerminator();

                WriteDDFs(blw, ddr);
                
                // The length goes straight to this writer before Flush copies the buffer, so it
                // lands first; the added 5 covers its own digits, so 195 buffered bytes give
                // 00200. Length must be read before Flush, which drops the stream.
                this.Write(buf.Length + 5, 5);
                buf.Flush();
            }

            this._ddr = ddr;
        }

        private static void WriteDDFs(Iso8211LowLevelWriter w, DataDescriptiveRecord ddr)
        {
            // Fields are written in directory order, each looked up by its entry's tag.
            foreach (var directoryEntry in ddr.Directory)
            {
                var field = ddr.Fields.GetFieldByTag(directoryEntry.FieldTag);

                // Write the field controls
                w.Write((int)field.DataStructureCode, 1);
                w.Write((int)field.DataTypeCode, 1);
                // Two zero digits follow the structure and type codes; then come the printable
                // terminator graphics, and the escape sequence only when the leader's field
                // control length exceeds 6.
                w.Write(0, 2);
                w.Write(field.FieldTerminatorPrintableGraphic);
                w.Write(field.UnitTerminatorPrintableGraphic);
                if (ddr.Leader.FieldControlLength > 6)
                {
                    w.Write(field.TruncatedEscapeSequence);
                }

                // Write the RCS / ASDC
                if (field is FileControlField)
                {
                    // File control field: title and tag-pair list, separated by a unit terminator.
                    var fcf = (FileControlField)field;
                    w.Write(fcf.ExternalFileTitle);
                    w.WriteUnitTerminator();
                    w.Write(fcf.ListOfFieldTagPairs);
                }
                else if (field is DataDescriptiveField)
                {
                    var fddf = (DataDescriptiveField)field;
                    w.Write(fddf.DataFieldName);
                    w.WriteUnitTerminator();
                    // The array descriptor is omitted for Single fields, but the unit terminator
                    // after it is always written, so the descriptor slot stays empty.
                    if (fddf.DataStructureCode != DataStructureCode.Single)
                    {
                        w.WriteArrayDescriptor(fddf.SubFieldDefinitions.Select(sfd => sfd.Tag));
                    }

                    w.WriteUnitTerminator();
                    // Formats come from the subfield definitions in their order, compressed by
                    // WriteFormats.
                    w.WriteFormats(fddf.SubFieldDefinitions.Select(sfd => sfd.Format));
                }
                else
                {
                    throw new InvalidOperationException();

                }

                w.WriteFieldTerminator();
            }
        }

        public void Write(DataRecord dr)
        {
            // Requires the DDR first. Record length and base address come from the record's own
            // leader and are not recomputed, so they must already agree with the bytes written
            // here.
            if (this._ddr == null)
            {
                throw new InvalidOperationException("DDR not written");
            }

            using (var buf = new Buffer(this, Encoding))
            {
                // get the low level buffer writer
                var w = buf.Writer;

                // Write the record leader
                w.Write(dr.Leader.RecordLength, 5);
                w.WriteDRLeader(dr.Leader.BaseAddressOfFieldArea, dr.Leader.EntryMap);
                w.WriteDirectory(dr.Leader.EntryMap, dr.Directory);
                w.WriteFieldTerminator();
 
               // for each directory entry, write the field data.

                foreach (var x in dr.Directory.Zip(dr.Fields, Tuple.Create))
                 {
                    // Directory entries and fields are paired by position; Zip stops at the
                    // shorter list, and a tag mismatch at any pair throws.
                    var directoryEntry = x.Item1;
                    var field = x.Item2;
                    if (directoryEntry.FieldTag != field.Tag)
                    {
                        throw new InvalidOperationException();
                    }

                    // Definitions come from the DDR stored by the first Write.
                    var dataDescriptiveField = _ddr.Fields.GetFieldByTag(field.Tag) as DataDescriptiveField;

                    WriteField(w, field, dataDescriptiveField);
                }

                buf.Flush();
            }
        }

        private static void WriteField(Iso8211LowLevelWriter w, DataField field, DataDescriptiveField dataDescriptiveField)
        {
            // Only Single and Linear structures are written; others throw NotImplementedException.
            switch (dataDescriptiveField.DataStructureCode)
            {
                case DataStructureCode.Single:
                    WriteSingleField(w, field, dataDescriptiveField);
                    break;

                case DataStructureCode.Linear:
                    WriteLinearField(w, field, dataDescriptiveField);
                    break;

                default:
                    throw new NotImplementedException(dataDescriptiveField.DataStructureCode.ToString());
            }
        }

        private static void WriteLinearField(Iso8211LowLevelWriter w, DataField field, DataDescriptiveField dataDescriptiveField)
        {
            // Subfields are written in the order stored in each group, each matched to its
            // definition by tag; Single throws when a tag has no definition or several. One field
            // terminator closes all groups.
            foreach (var sfg in field.SubFieldGroups)
            {
                foreach (var sf in sfg)
                {
                    SubFieldDefinition sfd = dataDescriptiveField.SubFieldDefinitions.Single(def => def.Tag == sf.Tag);
                    w.WriteSingleValue(sf.HasValue ? sf.GetValue() : null, sfd);
                }
            }

            w.WriteFieldTerminator();
        }

        private static void WriteSingleField(Iso8211LowLevelWriter w, DataField field, DataDescriptiveField dataDescriptiveField)
        {
            // Single throws unless the definition list has exactly one entry.
            var sfd = dataDescriptiveField.SubFieldDefinitions.Single(); // there should be only one

            w.WriteSingleValue(field.Value, sfd);
            w.WriteFieldTerminator();
        }

        /// <summary>
        /// Collects bytes in its own writer and copies them to the outer writer on Flush, skipping
        /// an empty buffer. After Flush the state is nulled, so later Flush and Dispose calls do
        /// nothing, Writer returns null and Length fails.
        /// </summary>
        private class Buffer : IDisposable
        {
            private Iso8211LowLevelWriter _bw;
            private Iso8211LowLevelWriter _w;
            private MemoryStream _buf;
            private Encoding _encoding;

            public Buffer(Iso8211LowLevelWriter bw, Encoding encoding)
            {
                _bw = bw;
                _encoding = encoding;
                Clear();
            }

            public void Clear()
            {
                // Starts a fresh stream and writer, discarding anything buffered.
                _buf = new MemoryStream();
                _w = new Iso8211LowLevelWriter(_buf, _encoding);

            }

            public Iso8211LowLevelWriter Writer { get { return _w; } }

            public void Flush()
            {
                if (_buf != null)
                {
                    if (_buf.Length > 0)
                    {
                        _bw.Write(_buf.ToArray());
                    }

                    _w.Dispose();
                    _w = null;
                    _buf = null;
                }
            }

            public void Dispose()
            {
                Flush();
            }


            public long Length
            {
                get
                {
                    return this._buf.Length;
                }
            }
        }
    }
}
