/*
 * Represents one NMEA sentence as a span over its content between the introducer and '*', together
 * with the introducer, the transmitted checksum byte and a field count. TryRead finds a sentence
 * in raw characters and slices it out without copying, while Create builds one from bare content
 * by computing its checksum. ToString and CopyTo render either kind back as introducer, content,
 * '*' and two uppercase hex digits. Because it is a ref struct, it cannot outlive the characters
 * it points into.
 */
namespace Zalvedor.Nautical.Nmea
{
    using System;
    using System.Buffers.Text;
    using System.Globalization;

    public readonly ref struct NmeaSentence
    {
        private readonly ReadOnlySpan<char> _content;

        /// <summary>
        /// Counts fields as commas plus one and feeds every content character into NmeaChecksum, so
        /// the returned sentence carries a checksum taken from its own content.
        /// </summary>
        public static NmeaSentence Create(
            ReadOnlySpan<char> content, 
            char introducer = '$'
        )
        {
            var nFields = 1;
            var checksum = default(NmeaChecksum);
            foreach (var c in content)
            {
                checksum.Add(c);
                if (c == ',')
                {
                    nFields++;
                }
            }

            return new NmeaSentence(introducer, content, (byte) checksum, nFields);
        }

        internal NmeaSentence(
            char introducer, 
            ReadOnlySpan<char> content, 
            byte checksum,
            int nFields
        )
        {
            Introducer = introducer;
            _content = content;
            NumberOfFields = nFields;
            Checksum = checksum;
        }

        internal int NumberOfFields { get; }

        public char Introducer { get; }

        public byte Checksum { get; }

        public ReadOnlySpan<char> Content => _content;

        public bool IsChecksumValid => NmeaChecksum.Verify(Content, Checksum);

        /// <summary>
        /// Counts the introducer, the content, the '*' and the two hex digits; content
        /// "GPHDT,1.0,T" of 11 characters gives 15.
        /// </summary>
        public int Length => 1 + Content.Length + 1 + 2;

        public override string ToString()
        {
            Span<char> s = stackalloc char[Length];
            CopyTo(s);
            return new string(s);
        }

        public void CopyTo(Span<char> destination)
        {
            if (destination.Length < Length)
            {
                var message = $"Destination span must have length {Length}";
                throw new ArgumentException(message);
            }

            // Trims a longer destination so the from-end indices below address the end of the
            // rendered sentence rather than the end of the buffer.
            destination = destination[..Length];
            destination[0] = Introducer;
            Content.CopyTo(destination[1..^3]);
            destination[^3] = '*';

            Checksum.TryFormat(destination[^2..], out _, "X2", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Scans to the first '$' or '!', counts fields up to '*', and then takes the next two
        /// characters as the checksum without verifying it. For "ab$GPHDT,1.0,T*2B\r\n",
        /// charsConsumed ends at 17 and the line break is left unread.
        /// </summary>
        public static bool TryRead(
            ReadOnlySpan<char> chars, 
            out NmeaSentence sentence, 
            out int charsConsumed
        )
        {
            sentence = default;
            charsConsumed = 0;

            while (charsConsumed < chars.Length)
            {
                if (chars[charsConsumed] == '$' || chars[charsConsumed] == '!')
                    break;
                charsConsumed++;
            }
            if (charsConsumed == chars.Length)
                return false;

            var start = charsConsumed;
            var nFields = 1;
            var contentLength = 0;
            

            charsConsumed++;
            while (charsConsumed < chars.Length)
            {
                // Gives up once more than 90 characters past the introducer have been scanned
                // without finding a '*'.
                if (charsConsumed - start > 90)
                    return false;

                if (chars[charsConsumed] == ',')
                    nFields++;
                else if (chars[charsConsumed] == '*')
                    break;
                contentLength++;
                charsConsumed++;
            }

            if (charsConsumed == chars.Length)
                return false;

            // Steps over the '*' and the two checksum characters; fewer than two characters after
            // '*' fails.
            charsConsumed += 3;
            if (charsConsumed > chars.Length)
                return false;

            var checksumSlice = chars[(charsConsumed - 2)..charsConsumed];
            var checkSum = NmeaChecksum.GetChecksum(checksumSlice);
            // Rejects any GetChecksum result outside 0..255. The accepted value is only compared
            // with the content when IsChecksumValid is read.
            if (checkSum < 0 || checkSum > byte.MaxValue)
                return false;

            sentence = new NmeaSentence(
                chars[start],
                chars.Slice(start + 1, contentLength),
                (byte) checkSum,
                nFields
            );
            return true;
        }
    }
}
