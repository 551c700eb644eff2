/*
 * Parses and formats a fixed 64-character cell permit: an 8-character cell name, a yyyyMMdd expiry
 * date, two 16-hex-character encrypted cell keys and a 16-hex-character CRC field. The
 * constructors check length and date and keep the keys and CRC as HexBlob values. WriteTo lays the
 * same fields out again as ASCII bytes at the same offsets, and ToString decodes that buffer, so a
 * parsed permit formats back to the same layout.
 */
using System;
using System.Globalization;
using System.IO;

namespace Zalvedor.Core.S63
{
    public class CellPermit
    {
        private const int PERMIT_LENGTH = 64;

        private Memory.AutoInternedString _cellName;
        public CellPermit(string line) : this(line.AsSpan())
        {
        }

        public CellPermit(ReadOnlySpan<char> span)
        {
            // Any other length is rejected before slicing, so every Slice below stays in range.
            if (span.Length != PERMIT_LENGTH)
            {
                throw new InvalidDataException("Cell permit is an incorrect length");
            }
            _cellName = (Memory.AutoInternedString)span.Slice(0, 8);
            try
            {
                // Year, month and day come from offsets 8, 12 and 14. An impossible month or day
                // makes the DateTime constructor throw, and that is reported as invalid data.
                ExpiryDate = (new DateTime(span.Slice(8, 4).ParseInt(), span.Slice(12, 2).ParseInt(), span.Slice(14, 2).ParseInt(), 0, 0, 0, DateTimeKind.Utc)).Date;
            }
            catch (ArgumentOutOfRangeException)
            {
                throw new InvalidDataException("Cell permit expiry date is invalid");
            }
            EncryptedCellKey1 = new HexBlob(span.Slice(16, 16));
            EncryptedCellKey2 = new HexBlob(span.Slice(32, 16));
            Crc = new HexBlob(span.Slice(48, 16));
        }

        public bool IsExpired(DateTime utcNow)
        {
            if (utcNow.Kind != DateTimeKind.Utc)
            {
                throw new ArgumentException("Must be passed a UTC time");
            }
            // Compares whole days only, so a permit is still valid on its expiry date and counts
            // as expired from the next UTC day.
            return utcNow.Date > ExpiryDate.Date;
        }
        public bool IsExpired(DateTimeOffset now)
        {
            // UtcDateTime has UTC kind, so the overload above accepts it.
            return IsExpired(now.UtcDateTime.Date);
        }
        public string CellName { get { return (string)_cellName; } }
        public DateTime ExpiryDate { get; }
        internal HexBlob EncryptedCellKey1 { get; }
        internal HexBlob EncryptedCellKey2 { get; }
        internal HexBlob Crc { get; }


        internal void WriteTo(Span<byte> bytes)
        {
            if (bytes.Length < PERMIT_LENGTH)
            {
                throw new InvalidOperationException();
            }
            CellName.WriteAsciiBytes(bytes, 0);
            ExpiryDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture).WriteAsciiBytes(bytes, 8);
            EncryptedCellKey1.WriteHexChars(bytes.Slice(16, 16));
            EncryptedCellKey2.WriteHexChars(bytes.Slice(32, 16));
            Crc.WriteHexChars(bytes.Slice(48, 16));
        }

        unsafe private string Format()
        {
            Span<byte> asciiChars = stackalloc byte[PERMIT_LENGTH];
            WriteTo(asciiChars);
            fixed (byte* bytes = asciiChars)
            {
                return System.Text.Encoding.ASCII.GetString(bytes, PERMIT_LENGTH);
            }
        }
        public override string ToString()
        {
            return Format();
        }
    }
}
