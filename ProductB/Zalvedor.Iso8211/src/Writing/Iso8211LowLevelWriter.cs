/*
 * Extends BinaryWriter with the ISO 8211 text primitives: zero-padded numbers, field and unit
 * terminators, leaders, entry maps, directories, format lists and single subfield values. Because
 * Write(string) is overridden, strings go out as raw bytes in the given encoding with no length
 * prefix. Higher writers build records by calling these in leader, directory, field-area order,
 * and the digit widths in the entry map must match what WriteDirectory writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using System.Text;

namespace Zalvedor.Iso8211.Writing
{
    public class Iso8211LowLevelWriter : BinaryWriter
    {
        public Encoding Encoding { get; private set; }

        public Iso8211LowLevelWriter(Stream stream, Encoding encoding) : base(stream, encoding)
        {
            Encoding = encoding;
        }

        /// <summary>
        /// Null or empty strings write nothing, so optional parts can be passed unchecked; the
        /// bytes carry no BinaryWriter length prefix.
        /// </summary>
        public override void Write(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                Write(Encoding.GetBytes(value));
            }
        }

        /// <summary>
        /// Uses the D specifier: 42 with width 5 gives 00042, a wider number such as 123456 keeps
        /// all six digits, and width 0 gives the plain digits.
        /// </summary>
        public void Write(int value, int zeroPadWidth)
        {
            var format = string.Format("D{0}", zeroPadWidth);
            var svalue = value.ToString(format);

            Write(EncodedString(svalue));
        }

        /// <summary>
        /// Same padding for longs; a uint passed with a width also lands here through implicit
        /// conversion to long.
        /// </summary>
        public void Write(long value, int zeroPadWidth)
        {
            var format = string.Format("D{0}", zeroPadWidth);
            var svalue = value.ToString(format);

            Write(EncodedString(svalue));
        }

        private byte[] EncodedString(string s)
        {
            return Encoding.GetBytes(s);
        }
        
        /// <summary>
        /// Write a string followed by a field terminator
        /// </summary>
        public void WriteField(string s)
        {
            Write(EncodedString(s));
            WriteFieldTerminator();
        }

        /// <summary>
        /// Write a 5 byte, zero padded record length
        /// </summary>
        public void WriteRecordLength(int length)
        {
            Write(length, 5);
        }

        #region terminators
        /// <summary>
        /// Ends fields and the directory.
        /// </summary>
        private const byte FieldTerminator = 0x1e;
        internal void WriteFieldTerminator()
        {
            Write(FieldTerminator);
        }

        /// <summary>
        /// Ends variable-length subfields and separates the parts of a field description.
        /// </summary>
        private const byte UnitTerminator = 0x1f;
        internal void WriteUnitTerminator()
        {
            Write(UnitTerminator);
        }
        #endregion

        #region support writing leaders, maps etc etc

        /// <summary>
        /// Writes the DDR leader parts in order, field control length as 2 digits and base address
        /// as 5; the caller writes the record length ahead of this.
        /// </summary>
        public void WriteDDRLeader(RecordLeader leader)
        {
            Write(leader.InterchangeLevel);
            Write(leader.LeaderIdentifier);
            Write(leader.InlineCodeExtensionIndicator);
            Write(leader.VersionNumber);
            Write(leader.ApplicationIndicator);
            Write(leader.FieldControlLength, 2);
            Write(leader.BaseAddressOfFieldArea, 5);
            Write(leader.ExtendedCharacterSetIndicator);

            WriteEntryMap(leader.EntryMap);
        }

        /// <summary>
        /// Writes 19 characters: five single-character slots with D second, two blank field-control
        /// digits, the 5-digit base address, three blanks and the 4-digit entry map; with the
        /// 5-digit record length before it this makes the 24-character leader.
        /// </summary>
        public void WriteDRLeader(int baseAddressOfFieldArea, EntryMap entryMap)
        {
            Write(" ");
            Write("D");
            Write(" ");
            Write(" ");
            Write(" ");
            Write("  ");                // field control length
            Write(baseAddressOfFieldArea, 5);
            Write("   ");               // extended character set indicator
            WriteEntryMap(entryMap);
        }

        /// <summary>
        /// Four single digits: length size, position size, a 0, tag size; sizes 3, 4 and 4 give
        /// 3404. Each size must be 0 to 9 to stay one character.
        /// </summary>
        private void WriteEntryMap(EntryMap entryMap)
        {
            this.Write(entryMap.SizeOfLengthField, 1);
            this.Write(entryMap.SizeOfPositionField, 1);
            this.Write(0, 1);
            this.Write(entryMap.SizeOfTagField, 1);
        }

        /// <summary>
        /// Tags are joined with an exclamation mark, so A, B and C give A!B!C.
        /// </summary>
        public void WriteArrayDescriptor(IEnumerable<string> tags)
        {
            Write(string.Join("!", tags));
        }

        /// <summary>
        /// Merges runs of adjacent identical formats under a count prefix: A, A, I(3), A gives
        /// (2A,I(3),A); only neighbours merge, and an empty list writes nothing, not even the
        /// parentheses.
        /// </summary>
        public void WriteFormats(IEnumerable<string> formats)
        {
            List<string> substrings = new List<string>();
            List<string> format_item = new List<string>();

            foreach (var format in formats)
            {
                if(format_item.Any() && format_item.Last() != format)
                {
                    // new section.
                    if (format_item.Count > 1)
                    {
                        substrings.Add(string.Format("{0}{1}", format_item.Count, format_item.Last()));
                    }
                    else
                    {
                        substrings.Add(format_item.Last());
                    }
                    format_item.Clear();
                }

                format_item.Add(format);
            }

            if (format_item.Any())
            {
                if (format_item.Count > 1)
                {
                    substrings.Add(string.Format("{0}{1}", format_item.Count, format_item.Last()));
                }
                else
                {
                    substrings.Add(format_item.Last());
                }
            }

            if (substrings.Any())
            {
                Write("(");
                Write(string.Join(",", substrings));
                Write(")");
            }
        }

        /// <summary>
        /// Each entry is the tag verbatim, then length and position zero-padded to the map's sizes;
        /// map 3, 4, 4 with tag 0001, length 12 and position 0 gives 00010120000. A tag whose
        /// length differs from the map's tag size throws before that entry is written.
        /// </summary>
        public void WriteDirectory(EntryMap em, IEnumerable<DirectoryEntry> recordDirectory)
        {
            foreach (var directoryEntry in recordDirectory)
            {
                if (directoryEntry.FieldTag.Length != em.SizeOfTagField)
                {
                    throw new InvalidOperationException("Tag is incorrect length for entry map");
                }
                
                Write(directoryEntry.FieldTag);
                Write(directoryEntry.FieldLength, em.SizeOfLengthField);
                Write(directoryEntry.FieldPosition, em.SizeOfPositionField);
            }
        }

        /// <summary>
        /// Dispatches on the subfield's format; the value must be the boxed type the branch casts
        /// to (string, uint, double, or uint or int for binary), otherwise the cast throws.
        /// </summary>
        public void WriteSingleValue(object value, SubFieldDefinition sfd)
        {
            var fnt = sfd.FormatTypeCode;
            int width = sfd.SubFieldWidth;
            switch (fnt)
            {
                case FormatTypeCode.CharacterData:
                    // Fixed width: the text is right-aligned with leading spaces, so ab in width 5
                    // gives three spaces then ab, and null gives five spaces; the width counts
                    // characters, not encoded bytes.
                    if (width > 0)
                    {
                        var s = (string)value;
                        var l = (s == null) ? 0 : s.Length;
                        var diffl = width - l;
                        if (diffl < 0)
                        {
                            // not enough space
                            throw new InvalidOperationException("Character data too wide");
                        }
                        else
                        {
                            // pad out with spaces
                            Write(new string(' ', diffl));
                            if (s != null)
                            {
                                Write(s);
                            }
                        }
                    }
                    else
                    {
                        // variable length.
                        Write((string)value);
                        // A null or empty string writes nothing above, so the subfield is then
                        // just this terminator.
                        WriteUnitTerminator();
                    }
                    break;

                case FormatTypeCode.ImplicitPoint: 
                {
                    // Unboxes a uint, so a null value throws; width 0 or less gives plain digits
                    // followed by a unit terminator.
                    var uv = (uint)value;
                    Write(uv, width);
                    if (width <= 0)
                    {
                        // variable length.
                        WriteUnitTerminator();
                    }
                    break;
                }

                case FormatTypeCode.ExplicitPoint:
                {
                    // Invariant culture keeps a period as the decimal separator, so 1.5 writes
                    // 1.5; null writes only the terminator, which follows whatever the width.
                    if (value != null)
                    {
                        double v = (double)value;
                        Write(v.ToString(CultureInfo.InvariantCulture));
                    }

                    WriteUnitTerminator();
                    break;
                }
				
                case FormatTypeCode.LsofBinaryForm:
                {
                    WriteLsofBinaryForm(value, sfd.SubFieldWidth, sfd.BinaryFormSubType, sfd.BinaryFormPrecision);
                    break;
                }

                default:
                    throw new NotSupportedException(fnt.ToString());
            }
        }

        /// <summary>
        /// Writes BitConverter bytes in machine order, least significant first on little-endian
        /// machines.
        /// </summary>
        private void WriteLsofBinaryForm(object value, int width, ExtendedBinaryForm extendedBinaryForm, int precision)
        {
            switch (extendedBinaryForm)
            {
                case ExtendedBinaryForm.IntegerUnsigned:
                {
                    if (precision > 4)
                    {
                        throw new NotImplementedException("Only handle unsigned Ints 4 bytes or less");
                    }
                        
                    // Keeps the first precision bytes, so 258 with precision 2 writes 02 01 on
                    // little-endian; higher bytes are dropped, and precision 0 writes nothing.
                    var uv = (uint)value;
                    Write(BitConverter.GetBytes(uv).Take(precision).ToArray());
                    break;
                }

                case ExtendedBinaryForm.IntegerSigned:
                {
                    if (precision != 4)
                    {
                        throw new NotImplementedException("Only handle Signed Ints of 4 bytes");
                    }
                        
                    var iv = (int)value;
                        
                    Write(BitConverter.GetBytes(iv));
                    break;
                }

                default:
                    throw new NotImplementedException("Unhandled LsofBinaryForm");
            }
        }

        #endregion
    }
}
