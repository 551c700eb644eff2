/*
 * Assembles one data record from fields added by tag against a DDR. AddField looks up each tag's
 * definition and keeps the returned FieldBuilder in insertion order. Write builds every field,
 * sizes the entry map from the built bytes, lays out a directory of lengths and consecutive
 * positions, and emits record length, leader, directory and field area as one byte array. The
 * directory is written twice: once to measure it for the base address, and once into the record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Zalvedor.Iso8211.Writing
{
    public class DataRecordBuilder
    {
        private List<FieldBuilder> _fields = new List<FieldBuilder>();
        public DataRecordBuilder(DataDescriptiveRecord ddr)
        {
            this._ddr = ddr;
        }

        /// <summary>
        /// Throws InvalidOperationException carrying the tag when the DDR has no field with that
        /// tag or the field is not a DataDescriptiveField.
        /// </summary>
        public FieldBuilder AddField(string tag)
        {
            var ddf = this._ddr.Fields.GetFieldByTag(tag) as DataDescriptiveField;
            
            if (ddf == null)
            {
                throw new InvalidOperationException(tag);
            }

            FieldBuilder fb = new FieldBuilder(ddf);

            _fields.Add(fb);

            return fb;
        }

        /// <summary>
        /// Shortcut for fields with a Single structure; SetValue throws for any other structure.
        /// </summary>
        public void AddField(string tag, object value)
        {
            AddField(tag).SetValue(value);
        }

        /// <summary>
        /// Decimal digits needed for a non-negative number: 0 gives 1, 999 gives 3, 1000 gives 4.
        /// </summary>
        private int DigitsRequired(int number)
        {
            if (number == 0)
            {
                return 1;
            }

            return (int)Math.Log10(number) + 1;
        }

        /// <summary>
        /// After the loop, fieldSize holds the last field's size, so fieldPosition minus it is the
        /// last and largest start position; fields of 10, 250 and 7 bytes give 3 length digits and
        /// 3 position digits (position 260). The tag size is the longest tag, and WriteDirectory
        /// rejects any tag of another length. With no fields the map is 1, 1, 0.
        /// </summary>
        private EntryMap DetermineEntryMap(IEnumerable<BuiltField> fields)
        {
            int tagLength = 0;
            int fieldPosition = 0;
            int fieldSize = 0;
            int maxFieldLength = 0;

            // figure out the maximum tag length first.
            
            foreach (var bf in fields)
            {
                tagLength = Math.Max(tagLength, bf.Tag.Length);
                fieldSize = bf.Bytes.Length;
                maxFieldLength = Math.Max(maxFieldLength, fieldSize);

                fieldPosition += fieldSize;
            }

            return new EntryMap(DigitsRequired(maxFieldLength), DigitsRequired(fieldPosition - fieldSize), tagLength);
        }

        private List<DirectoryEntry> BuildDirectory(IEnumerable<BuiltField> fields)
        {
            List<DirectoryEntry> directory = new List<DirectoryEntry>();

            int fieldPosition = 0;

            foreach (var bf in fields)
            {
                var fieldSize = bf.Bytes.Length;
                directory.Add(new DirectoryEntry()
                              {
                                  FieldLength = fieldSize,
                                  FieldPosition = fieldPosition,
                                  FieldTag = bf.Tag
                              }
                );
                
                fieldPosition += fieldSize;
            }

            return directory;
        }

        public void Write(BinaryWriter w)
        {
            List<BuiltField> builtFields = new List<BuiltField>(_fields.Select(fb => fb.Build()));

            var em = DetermineEntryMap(builtFields);
            List<DirectoryEntry> dirEntries = BuildDirectory(builtFields);

            byte[] dirBytes;
            using (var dir = new MemoryStream())
            using (var dw = new Iso8211LowLevelWriter(dir, Encoding.UTF8))
            {
                dw.WriteDirectory(em, dirEntries);
                dw.WriteFieldTerminator();
                dirBytes = dir.ToArray();
            }

            using (MemoryStream strFieldArea = new MemoryStream())
            using (Iso8211LowLevelWriter fwa = new Iso8211LowLevelWriter(strFieldArea, Encoding.UTF8))
            {
                // 24 is the leader: these five record-length digits plus the 19 characters
                // WriteDRLeader writes; the field area starts right after the directory and its
                // terminator.
                fwa.Write(24 + dirBytes.Length + builtFields.Sum(bf => bf.Bytes.Length) , 5);
                int fieldAreaStart = 24 + dirBytes.Length;
                fwa.WriteDRLeader(fieldAreaStart, em);
                fwa.WriteDirectory(em, dirEntries);
                fwa.WriteFieldTerminator();

                foreach (var bf in builtFields)
                {
                    fwa.Write(bf.Bytes);
                }

                w.Write(strFieldArea.ToArray());
            }
        }

        public DataDescriptiveRecord _ddr { get; set; }
    }
}
