/*
 * Represents one permit line: a CellPermit plus an optional service level, edition number, data
 * server ID and comment, and whether the line came from the ENC or ECS section. Parse reads the
 * comma-separated fields that may follow the 64-character permit. ToString and WriteTo write the
 * fields in the same order that Parse reads them, leaving absent fields empty between commas.
 * CharLength gives the byte count WriteTo needs and must stay in step with it.
 */
using System;
using System.Linq;
using System.Text;

namespace Zalvedor.Core.S63
{
    /// <summary>
    /// Unknown stands for an empty field and is never written; Subscription and SinglePurchase are
    /// written as the digits 0 and 1.
    /// </summary>
    public enum ServiceLevelIndicator
    {
        Unknown = -1,
        Subscription,
        SinglePurchase
    }
    public readonly struct PermitRecord
    {
        public CellPermit Permit { get; }
        public ServiceLevelIndicator ServiceLevel { get; }
        public int? OptionalEditionNumber { get; }
        public string DataServerID { get; }
        public string Comment { get; }
        public bool IsEnc { get; }
        public PermitRecord(bool isEnc, CellPermit permit, ServiceLevelIndicator serviceLevelIndicator = ServiceLevelIndicator.Unknown,
            int? optionalEditionNumber = null, Memory.AutoInternedString dataServerId = default, string comment = null)
        {
            IsEnc = isEnc;
            Permit = permit;
            ServiceLevel = serviceLevelIndicator;
            OptionalEditionNumber = optionalEditionNumber;

            // intern strings
            DataServerID = (string)dataServerId;

            Comment = comment;
        }
        public static PermitRecord Parse(bool isEnc, ReadOnlySpan<char> line)
        {
            line = line.Trim();

            // Anything shorter than a permit is rejected. A bare 64-character line yields a record
            // with all optional fields unset.
            if (line.Length < 64)
            {
                throw new FormatException("Expected cell permit");
            }
            var permit = new CellPermit(line.Slice(0, 64));
            if (line.Length == 64)
            {
                return new PermitRecord(isEnc, permit);
            }

            // Skips the permit and the separator character at index 64.
            line = line.Slice(65);
            ServiceLevelIndicator sli = ServiceLevelIndicator.Unknown;
            int? edtn = null;
            Memory.AutoInternedString dataServerID = Memory.AutoInternedString.Empty;
            string comment = null;
            // The three Split calls take the service level, edition and data server fields in
            // turn, and everything left, commas included, becomes the comment. For example,
            // '<permit>,1,5,AB,note' gives SinglePurchase, edition 5, data server 'AB' and comment
            // 'note'.
            var sliSlice = line.Split(',', ref line);
            var edtnSlice = line.Split(',', ref line);
            var dataServerSlice = line.Split(',', ref line);
            var commentSlice = line;
            if (sliSlice.Length > 0)
            {
                // Only the first character is read, and it is mapped by its digit value, so '0'
                // gives Subscription and '1' gives SinglePurchase.
                sli = (ServiceLevelIndicator)(sliSlice[0] - '0');
            }
            if (edtnSlice.Length > 0)
            {
                edtn = edtnSlice.ParseInt();
            }
            if (dataServerSlice.Length > 0)
            {
                dataServerID = (Memory.AutoInternedString)dataServerSlice;
            }
            if (commentSlice.Length > 0)
            {
                comment = commentSlice.ToString();
            }
            return new PermitRecord(isEnc, permit, sli, edtn, dataServerID, comment);
        }

        private static byte AsciiByte(int n)
        {
            if (n < 0 || n > 9)
            {
                throw new FormatException("Invalid digit");
            }
            return (byte)('0' + n);
        }
        internal int WriteTo(Span<byte> asciiBytes)
        {
            const int PERMIT_END = 64;
            // Callers must supply at least CharLength bytes; the offsets below rely on that space.
            if (asciiBytes.Length < CharLength)
            {
                throw new InvalidOperationException();
            }
            Permit.WriteTo(asciiBytes);
            int offset = PERMIT_END;
            asciiBytes[offset++] = (byte)',';
            if (ServiceLevel != ServiceLevelIndicator.Unknown)
            {
                asciiBytes[offset++] = AsciiByte((int)ServiceLevel);
            }
            asciiBytes[offset++] = (byte)',';
            // A null edition becomes -1, so only non-negative editions are written.
            int edtnNum = OptionalEditionNumber ?? -1;
            if (edtnNum >= 0)
            {
                WriteEdtn(edtnNum, asciiBytes, ref offset);
            }
            asciiBytes[offset++] = (byte)',';
            offset += DataServerID.AsSpan().WriteAsciiBytes(asciiBytes, offset);
            asciiBytes[offset++] = (byte)',';
            offset += Comment.AsSpan().WriteAsciiBytes(asciiBytes, offset);

            return offset;
        }
        void WriteEdtn(int editionNumber, Span<byte> asciiBytes, ref int offset)
        {

            // Editions of three or more digits fall back to ToString. Smaller ones are written
            // digit by digit, so 42 gives '4' then '2'.
            if (editionNumber >= 100)
            {
                var editionChars = System.Text.Encoding.ASCII.GetBytes(editionNumber.ToString());
                for (int i = 0; i < editionChars.Length; ++i)
                {
                    byte c = editionChars[i];
                    asciiBytes[offset++] = c;
                }
                return;
            }
            if (editionNumber >= 10)
            {
                asciiBytes[offset++] = AsciiByte(editionNumber / 10);
                editionNumber %= 10;
            }
            asciiBytes[offset++] = AsciiByte(editionNumber);
        }
        public int CharLength
        {
            get
            {
                // 65 covers the permit and its first comma, then each optional field adds its
                // length and one more comma. For example, a service level, edition 12, data server
                // 'AB' and no comment give 65+1+1+2+1+2+1+0 = 73.
                return 65 + (ServiceLevel != ServiceLevelIndicator.Unknown ? 1 : 0) + 1 + OptionalEditionNumberLength + 1 + (DataServerID?.Length ?? 0) + 1 + (Comment?.Length ?? 0);
            }
        }
        private int OptionalEditionNumberLength => NumberLength(OptionalEditionNumber);
        /// <summary>
        /// The integer cast truncates log10(n)+1 to the digit count, so 123 gives 3. For 0, log10
        /// is negative infinity and Max raises the result to 1.
        /// </summary>
        internal static int NumberLength(int? n) => !n.HasValue ? 0 : (int)Math.Max(Math.Log10(n.Value) + 1, 1);

        public string ToString(Encoding encoding)
        {

            // The encoding only sets the initial builder capacity; the text built below is the
            // same for any encoding.
            var features = encoding.GetByteCount(ServiceLevel.ToString()) + encoding.GetByteCount(Comment ?? "") + encoding.GetByteCount(DataServerID ?? "") + OptionalEditionNumberLength;
            StringBuilder builder = new StringBuilder(features + 52);
            builder.Append(Permit.ToString());
            builder.Append(',');
            if (ServiceLevel != ServiceLevelIndicator.Unknown)
            {
                builder.Append((int)ServiceLevel);
            }

            builder.Append(',');
            if (OptionalEditionNumber != null)
            {
                builder.Append(OptionalEditionNumber.Value);
            }

            builder.Append(',');
            if (DataServerID != null)
            {
                builder.Append(DataServerID);
            }
            builder.Append(',');
            if (Comment != null)
            {
                builder.Append(Comment);
            }

            return builder.ToString();
        }
        public override string ToString() => ToString(Encoding.ASCII);
    }
}
