/*
 * Provides the typed base that concrete NMEA parsers derive from, together with the reader that
 * hands them a sentence's fields. A parser is first asked CanUnderstand with the identifier, which
 * by default is matched against IdentifierPattern. It is then given Parse with a SentenceReader,
 * whose indexer slices each field out of the content on demand. The static helpers convert hhmmss
 * time, ddmmyy date and ddmm/dddmm position fields, reporting most failures through a false
 * return.
 */
namespace Zalvedor.Nautical.Nmea
{
    using System;
    using System.Globalization;

    public abstract class SentenceParser<TMessage> : ISentenceParser
        where TMessage : NmeaMessage
    {
        public abstract TMessage? Parse(ref SentenceReader fields);

        /// <summary>
        /// This explicit implementation lets callers that hold only ISentenceParser receive the
        /// typed result as an NmeaMessage.
        /// </summary>
        NmeaMessage? ISentenceParser.Parse(ref SentenceReader fields) => Parse(ref fields);

        /// <summary>
        /// Format is $xxRRR where xx is the Talker ID and RRR is the sentence formatter. A valid pattern is RRR.
        /// If the sentence includes $ilRMC, this indicates a custom 3-letter identifier.
        /// Sentence Identifer uses id. This combination gives sentences like $GPZDA, $IIRSA, $SDGLL [AB].
        /// </summary>
        protected virtual string? IdentifierPattern
            => throw new InvalidOperationException(
                "No identifier pattern specified. Override either IdentifierPattern or CanUnderstand.");

        /// <summary>
        /// Tests whether the specified identificator matches the expected pattern.
        /// </summary> 
        public virtual bool CanUnderstand(ReadOnlySpan<char> identifier)
        {
            // IdentifierPattern throws unless it is overridden, so a subclass must override either
            // it or this method; a null pattern never matches.
            if (identifier.IsEmpty || IdentifierPattern is null)
            {
                return false;
            }

            // Patterns of five or more characters must equal the whole identifier.
            if (IdentifierPattern.Length >= 5)
            {
                return identifier.SequenceEqual(IdentifierPattern);
            }

            // Shorter patterns match the end of a five-character identifier that does not start
            // with 'P'. For example, "OSD" matches "INOSD" but neither "PXOSD" nor "GPOSDX".
            if (identifier.Length != 5 || identifier[0] == 'P')
            {
                return false;
            }

            return identifier.EndsWith(IdentifierPattern);
        }

        protected static bool TryConvertToTimeSpan(ReadOnlySpan<char> timeString, out TimeSpan timeSpan)
        {
            timeSpan = TimeSpan.Zero;

            // Expects hhmmss, optionally followed by one separator and a fraction; the character
            // at index 6 is skipped without being checked.
            if (timeString.IsEmpty || timeString.IsWhiteSpace() || timeString.Length < 6)
            {
                return false;
            }

            var hh = timeString[..2];
            var mm = timeString.Slice(2, 2);
            var ss = timeString.Slice(4, 2);

            if (!int.TryParse(hh, out var h)
                || !int.TryParse(mm, out var m)
                || !int.TryParse(ss, out var s))
            {
                return false;
            }

            // The fraction is cut to three digits and scaled to milliseconds: "123456.5" reads 5
            // and becomes 500, while "123456.12345" gives 123.
            var ms = 0;
            if (timeString.Length > 7)
            {
                var f = timeString[7..];
                if (f.Length > 3)
                {
                    f = f[..3];
                }

                if (!int.TryParse(f, out ms))
                {
                    return false;
                }

                for (var n = f.Length; n < 3; n++)
                {
                    ms *= 10;
                }
            }

            timeSpan = new TimeSpan(0, h, m, s, ms);
            return true;
        }

        protected static bool TryConvertToDateTime(
            ReadOnlySpan<char> dateString, 
            TimeSpan timeSpan, 
            out DateTimeOffset dateTime
        )
        {
            dateTime = DateTimeOffset.MinValue;

            if (dateString.IsEmpty || dateString.IsWhiteSpace() || dateString.Length < 6)
            {
                return false;
            }

            var dd = dateString[..2];
            var mm = dateString[2..4];
            var yy = dateString.Slice(4, 2);

            if (!int.TryParse(dd, out var d)
                || !int.TryParse(mm, out var m)
                || !int.TryParse(yy, out var y))
            {
                return false;
            }

            // The two-digit year always lands in 2000–2099 with zero offset. A day or month
            // outside the calendar makes the DateTimeOffset constructor throw
            // ArgumentOutOfRangeException.
            dateTime = new DateTimeOffset(2000 + y, m, d, 0, 0, 0, TimeSpan.Zero) + timeSpan;
            return true;
        }

        protected static bool TryConvertToLatitude(ReadOnlySpan<char> latString, ReadOnlySpan<char> ns,
            out double latitude)
        {
            latitude = double.NaN;

            if (latString.IsEmpty || latString.IsWhiteSpace() || latString.Length < 4
                || ns.IsEmpty || ns.IsWhiteSpace() || ns.Length != 1)
            {
                return false;
            }

            // Takes two degree digits followed by minutes: "4807.038" with 'N' gives 48 + 7.038 /
            // 60 = 48.1173, and 'S' negates it.
            var hh = latString[..2];
            var mm = latString[2..];
            if (!int.TryParse(hh, out var d))
            {
                return false;
            }

            if (!double.TryParse(mm, NumberStyles.Any, CultureInfo.InvariantCulture, out var m))
            {
                return false;
            }

            if (ns[0] == 'N')
            {
                latitude = (d + (m / 60.0));
            }
            else if (ns[0] == 'S')
            {
                latitude = -(d + (m / 60.0));
            }
            else
            {
                // Any hemisphere letter other than 'N' or 'S' fails and leaves latitude as NaN.
                return false;
            }

            return true;
        }

        protected static bool TryConvertToLongitude(
            ReadOnlySpan<char> lonString,
            ReadOnlySpan<char> ew,
            out double longitude
        )
        {
            longitude = double.NaN;

            if (lonString.IsEmpty || lonString.IsWhiteSpace() || lonString.Length < 5
                || ew.IsEmpty || ew.IsWhiteSpace() || ew.Length != 1)
            {
                return false;
            }

            // Longitude uses three degree digits: "01131.000" with 'W' gives -(11 + 31 / 60) ≈
            // -11.5167.
            var hh = lonString[..3];
            var mm = lonString[3..];
            if (!int.TryParse(hh, out var d))
            {
                return false;
            }

            if (!double.TryParse(mm, NumberStyles.Any, CultureInfo.InvariantCulture, out var m))
            {
                return false;
            }

            if (ew[0] == 'E')
            {
                longitude = (d + (m / 60.0));
            }
            else if (ew[0] == 'W')
            {
                longitude = -(d + (m / 60.0));
            }
            else
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Exposes a sentence's fields by index without allocating. Each Range, built by NmeaParser
    /// against the content, is resolved to a slice only when read, and Length is the field count.
    /// </summary>
    public ref struct SentenceReader
    {
        private ReadOnlySpan<char> _span;
        private ReadOnlySpan<Range> _ranges;

        internal SentenceReader(ReadOnlySpan<char> span, ReadOnlySpan<Range> ranges)
        {
            _span = span;
            _ranges = ranges;
        }

        public NmeaField this[int i]
        {
            get
            {
                var range = _ranges[i];
                var s = _span;
                var length = s.Length;
                // GetOffset resolves from-end indexes, such as the ^0 used for the last field,
                // against the content length.
                var start = range.Start.GetOffset(length);
                var size = range.End.GetOffset(length) - start;
                return new NmeaField(s.Slice(start, size));
            }
        }

        public int Length => _ranges.Length;
    }
}
