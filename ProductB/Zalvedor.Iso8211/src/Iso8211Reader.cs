using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Zalvedor.Iso8211
{
    /// <summary>
    /// Reads the data descriptive record when constructed, then one data record per
    /// ReadDataRecord call. Text is read as UTF-8, as the writer writes it.
    /// </summary>
    public class Iso8211Reader : IDisposable
    {
        private const byte FieldTerminator = 0x1e;
        private const byte UnitTerminator = 0x1f;
        private const int LeaderLength = 24;

        private readonly Stream _stream;
        private readonly Encoding _encoding = Encoding.UTF8;

        public Iso8211Reader(Stream stream)
        {
            _stream = stream;

            var bytes = ReadRecordBytes();
            if (bytes == null)
            {
                throw new EndOfStreamException("No data descriptive record");
            }

            DataDescriptiveRecord = ReadDataDescriptiveRecord(bytes);
        }

        public DataDescriptiveRecord DataDescriptiveRecord { get; private set; }

        /// <summary>
        /// Returns null at the end of the stream.
        /// </summary>
        public DataRecord ReadDataRecord()
        {
            var bytes = ReadRecordBytes();
            if (bytes == null)
            {
                return null;
            }

            var dr = new DataRecord();
            dr.Leader = ReadLeader(bytes);
            dr.Directory = ReadDirectory(bytes, dr.Leader);

            foreach (var entry in dr.Directory)
            {
                var ddf = DataDescriptiveRecord.Fields.GetFieldByTag(entry.FieldTag) as DataDescriptiveField;
                if (ddf == null)
                {
                    throw new InvalidDataException("No field description for " + entry.FieldTag);
                }

                dr.Fields.Add(ReadDataField(ddf, FieldBytes(bytes, dr.Leader, entry)));
            }

            return dr;
        }

        public void Dispose()
        {
            _stream.Dispose();
        }

        #region records, leaders and directories

        /// <summary>
        /// The record length is the first five characters; null when the stream ends before a
        /// record starts.
        /// </summary>
        private byte[] ReadRecordBytes()
        {
            var lengthBytes = new byte[5];
            int read = _stream.ReadAtLeast(lengthBytes, 5, false);
            if (read == 0)
            {
                return null;
            }

            if (read < 5)
            {
                throw new EndOfStreamException("Truncated record length");
            }

            int length = ParseInt(Encoding.ASCII.GetString(lengthBytes));
            var bytes = new byte[length];
            lengthBytes.CopyTo(bytes, 0);
            _stream.ReadExactly(bytes, 5, length - 5);
            return bytes;
        }

        private RecordLeader ReadLeader(byte[] record)
        {
            var s = Encoding.ASCII.GetString(record, 0, LeaderLength);

            return new RecordLeader
            {
                RecordLength = ParseInt(s.Substring(0, 5)),
                InterchangeLevel = s[5],
                LeaderIdentifier = s[6],
                InlineCodeExtensionIndicator = s[7],
                VersionNumber = s[8],
                ApplicationIndicator = s[9],
                FieldControlLength = ParseInt(s.Substring(10, 2)),
                BaseAddressOfFieldArea = ParseInt(s.Substring(12, 5)),
                ExtendedCharacterSetIndicator = s.Substring(17, 3),
                // Position 22 is reserved and always 0.
                EntryMap = new EntryMap(ParseInt(s.Substring(20, 1)), ParseInt(s.Substring(21, 1)), ParseInt(s.Substring(23, 1)))
            };
        }

        /// <summary>
        /// The directory runs from the leader to the field terminator just before the field area;
        /// each entry is tag, length and position, sized by the entry map.
        /// </summary>
        private List<DirectoryEntry> ReadDirectory(byte[] record, RecordLeader leader)
        {
            var em = leader.EntryMap;
            int entrySize = em.SizeOfTagField + em.SizeOfLengthField + em.SizeOfPositionField;
            var s = _encoding.GetString(record, LeaderLength, leader.BaseAddressOfFieldArea - 1 - LeaderLength);

            var directory = new List<DirectoryEntry>();
            for (int i = 0; i + entrySize <= s.Length; i += entrySize)
            {
                directory.Add(new DirectoryEntry
                {
                    FieldTag = s.Substring(i, em.SizeOfTagField),
                    FieldLength = ParseInt(s.Substring(i + em.SizeOfTagField, em.SizeOfLengthField)),
                    FieldPosition = ParseInt(s.Substring(i + em.SizeOfTagField + em.SizeOfLengthField, em.SizeOfPositionField))
                });
            }

            return directory;
        }

        /// <summary>
        /// The bytes of one field without its field terminator.
        /// </summary>
        private static ArraySegment<byte> FieldBytes(byte[] record, RecordLeader leader, DirectoryEntry entry)
        {
            int length = entry.FieldLength;
            if (length > 0 && record[leader.BaseAddressOfFieldArea + entry.FieldPosition + length - 1] == FieldTerminator)
            {
                length--;
            }

            return new ArraySegment<byte>(record, leader.BaseAddressOfFieldArea + entry.FieldPosition, length);
        }

        private static int ParseInt(string s)
        {
            // Blank counts as 0, as in the field control length of a data record.
            return string.IsNullOrWhiteSpace(s) ? 0 : int.Parse(s, CultureInfo.InvariantCulture);
        }

        #endregion

        #region the data descriptive record

        private DataDescriptiveRecord ReadDataDescriptiveRecord(byte[] record)
        {
            var ddr = new DataDescriptiveRecord();
            ddr.Leader = ReadLeader(record);
            ddr.Directory = ReadDirectory(record, ddr.Leader);

            foreach (var entry in ddr.Directory)
            {
                ddr.Fields.Add(ReadFieldDescription(entry.FieldTag, FieldBytes(record, ddr.Leader, entry), ddr.Leader.FieldControlLength));
            }

            return ddr;
        }

        /// <summary>
        /// Field controls first (structure, type, two auxiliary characters, the printable
        /// terminators, then any escape sequence), then the unit-terminated parts: title and tag
        /// pairs for the file control field, otherwise name, array descriptor and formats.
        /// </summary>
        private Field ReadFieldDescription(string tag, ArraySegment<byte> bytes, int fieldControlLength)
        {
            var s = _encoding.GetString(bytes);
            var controls = s.Substring(0, fieldControlLength);
            var parts = s.Substring(fieldControlLength).Split((char)UnitTerminator);

            Field field;
            if (tag.All(c => c == '0'))
            {
                field = new FileControlField
                {
                    ExternalFileTitle = parts[0],
                    ListOfFieldTagPairs = parts.Length > 1 ? parts[1] : ""
                };
            }
            else
            {
                var ddf = new DataDescriptiveField { DataFieldName = parts[0] };
                var descriptor = parts.Length > 1 ? parts[1] : "";
                var formats = ExpandFormats(parts.Length > 2 ? parts[2] : "");

                // A leading '*' marks the subfields as repeating; a Single field has no
                // descriptor, and its one subfield gets the empty tag.
                var tags = descriptor.Length == 0 ? new[] { "" } : descriptor.TrimStart('*').Split('!');
                for (int i = 0; i < tags.Length && formats.Count > 0; i++)
                {
                    // A shorter format list is reused from its start.
                    ddf.SubFieldDefinitions.Add(ParseSubFieldDefinition(tags[i], formats[i % formats.Count]));
                }

                field = ddf;
            }

            field.Tag = tag;
            field.DataStructureCode = (DataStructureCode)(controls[0] - '0');
            field.DataTypeCode = (DataTypeCode)(controls[1] - '0');
            field.FieldTerminatorPrintableGraphic = controls[4];
            field.UnitTerminatorPrintableGraphic = controls[5];
            field.TruncatedEscapeSequence = controls.Substring(6);
            return field;
        }

        /// <summary>
        /// Expands repeat counts, e.g. "(A(2),3A,2(I,R))" gives A(2), A, A, A, I, R, I, R.
        /// </summary>
        private static List<string> ExpandFormats(string formats)
        {
            var result = new List<string>();
            formats = formats.Trim();
            if (formats.StartsWith("(") && formats.EndsWith(")"))
            {
                formats = formats.Substring(1, formats.Length - 2);
            }

            foreach (var item in SplitTopLevel(formats))
            {
                int digits = item.TakeWhile(char.IsDigit).Count();
                int count = digits == 0 ? 1 : int.Parse(item.Substring(0, digits), CultureInfo.InvariantCulture);
                var format = item.Substring(digits);
                var expanded = format.StartsWith("(") ? ExpandFormats(format) : new List<string> { format };

                for (int i = 0; i < count; i++)
                {
                    result.AddRange(expanded);
                }
            }

            return result;
        }

        private static IEnumerable<string> SplitTopLevel(string s)
        {
            int depth = 0;
            int start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')') depth--;
                else if (s[i] == ',' && depth == 0)
                {
                    yield return s.Substring(start, i - start).Trim();
                    start = i + 1;
                }
            }

            if (s.Length > start)
            {
                yield return s.Substring(start).Trim();
            }
        }

        /// <summary>
        /// A, I, R, S, C, X take an optional "(width)"; "B(bits)" is a bit string; "b" and "B"
        /// followed by two digits are binary forms, least or most significant byte first: the
        /// subtype, then the byte count.
        /// </summary>
        private static SubFieldDefinition ParseSubFieldDefinition(string tag, string format)
        {
            var sfd = new SubFieldDefinition { Tag = tag, Format = format };
            char code = format[0];
            var rest = format.Substring(1);
            int width = rest.StartsWith("(") ? int.Parse(rest.Trim('(', ')'), CultureInfo.InvariantCulture) : 0;

            switch (code)
            {
                case 'A': sfd.FormatTypeCode = FormatTypeCode.CharacterData; break;
                case 'I': sfd.FormatTypeCode = FormatTypeCode.ImplicitPoint; break;
                case 'R': sfd.FormatTypeCode = FormatTypeCode.ExplicitPoint; break;
                case 'S': sfd.FormatTypeCode = FormatTypeCode.ExplicitPointScaled; break;
                case 'C': sfd.FormatTypeCode = FormatTypeCode.CharacterModeBitString; break;
                case 'X': sfd.FormatTypeCode = FormatTypeCode.UnusedCharacterPositions; break;
                case 'B':
                case 'b':
                    if (code == 'B' && rest.StartsWith("("))
                    {
                        sfd.FormatTypeCode = FormatTypeCode.BitStringData;
                        width = width / 8;
                        break;
                    }

                    sfd.FormatTypeCode = code == 'b' ? FormatTypeCode.LsofBinaryForm : FormatTypeCode.MsofBinaryForm;
                    sfd.BinaryFormSubType = (ExtendedBinaryForm)(rest[0] - '0');
                    sfd.BinaryFormPrecision = int.Parse(rest.Substring(1), CultureInfo.InvariantCulture);
                    width = sfd.BinaryFormPrecision;
                    break;
                default:
                    throw new NotSupportedException("Format " + format);
            }

            sfd.SubFieldWidth = width;
            return sfd;
        }

        #endregion

        #region data fields

        private DataField ReadDataField(DataDescriptiveField ddf, ArraySegment<byte> bytes)
        {
            var field = new DataField(ddf.Tag);
            int pos = 0;

            if (ddf.DataStructureCode == DataStructureCode.Single)
            {
                field.Value = ReadSubField(ddf.SubFieldDefinitions.Single(), bytes, ref pos).GetValue();
                return field;
            }

            // The subfields repeat, one group per pass, until the field ends.
            while (pos < bytes.Count)
            {
                var group = new SubFieldGroup();
                foreach (var sfd in ddf.SubFieldDefinitions)
                {
                    group.Add(ReadSubField(sfd, bytes, ref pos));
                }

                field.SubFieldGroups.Add(group);
            }

            return field;
        }

        /// <summary>
        /// A fixed-width subfield takes its width; a variable one runs to the next unit
        /// terminator, which is passed over, or to the end of the field. An empty variable
        /// subfield has no value.
        /// </summary>
        private SubField ReadSubField(SubFieldDefinition sfd, ArraySegment<byte> bytes, ref int pos)
        {
            ArraySegment<byte> raw;
            if (sfd.SubFieldWidth > 0)
            {
                raw = bytes.Slice(pos, sfd.SubFieldWidth);
                pos += sfd.SubFieldWidth;
            }
            else
            {
                int end = pos;
                while (end < bytes.Count && bytes[end] != UnitTerminator)
                {
                    end++;
                }

                raw = bytes.Slice(pos, end - pos);
                pos = end < bytes.Count ? end + 1 : end;
            }

            if (raw.Count == 0)
            {
                return new SubField(sfd.Tag, null, false);
            }

            return new SubField(sfd.Tag, ConvertValue(sfd, raw), true);
        }

        /// <summary>
        /// Values come back as the writer takes them: string for character data, uint for
        /// implicit points (int when negative), double for explicit points, uint or int for binary
        /// integers, and the bytes themselves for anything else.
        /// </summary>
        private object ConvertValue(SubFieldDefinition sfd, ArraySegment<byte> raw)
        {
            switch (sfd.FormatTypeCode)
            {
                case FormatTypeCode.ImplicitPoint:
                {
                    var s = _encoding.GetString(raw).Trim();
                    uint uv;
                    if (uint.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out uv))
                    {
                        return uv;
                    }

                    return int.Parse(s, CultureInfo.InvariantCulture);
                }

                case FormatTypeCode.ExplicitPoint:
                case FormatTypeCode.ExplicitPointScaled:
                    return double.Parse(_encoding.GetString(raw).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);

                case FormatTypeCode.LsofBinaryForm:
                case FormatTypeCode.MsofBinaryForm:
                {
                    var b = raw.ToArray();
                    bool signed = sfd.BinaryFormSubType == ExtendedBinaryForm.IntegerSigned;
                    if ((sfd.BinaryFormSubType != ExtendedBinaryForm.IntegerUnsigned && !signed) || b.Length > 4)
                    {
                        return b;
                    }

                    if (sfd.FormatTypeCode == FormatTypeCode.MsofBinaryForm)
                    {
                        Array.Reverse(b);
                    }

                    // Least significant byte first; a signed value extends its top bit.
                    long v = 0;
                    for (int i = b.Length - 1; i >= 0; i--)
                    {
                        v = (v << 8) | b[i];
                    }

                    if (signed)
                    {
                        int shift = 64 - 8 * b.Length;
                        return (int)((v << shift) >> shift);
                    }

                    return (uint)v;
                }

                case FormatTypeCode.BitStringData:
                    return raw.ToArray();

                default:
                    return _encoding.GetString(raw);
            }
        }

        #endregion
    }
}
