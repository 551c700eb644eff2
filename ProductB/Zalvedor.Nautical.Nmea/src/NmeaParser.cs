namespace Zalvedor.Nautical.Nmea
{
    using System;
    using System.Collections.Generic;

    // http://www.catb.org/gpsd/NMEA.html

    /// <summary>
    /// Attempts to parse an NMEA sentence taking care as to which prefix was used as the sentence starting character. Calculates and compares the checksum for any additional security.
    /// </summary>
    public sealed class NmeaParser
    {
        /// <summary>
        /// Inputs longer than this are rejected before any stack buffer is allocated, which bounds
        /// the stackalloc in the byte overload.
        /// </summary>
        private const int MaxMessageLength = 160;

        /// <summary>
        /// use <see cref="CreateDefault"/> in most cases
        /// </summary>
        public NmeaParser() : this(Array.Empty<ISentenceParser>()) { }

        /// <summary>
        /// The given parsers are copied, so later changes to the source sequence do not affect this
        /// instance.
        /// </summary>
        public NmeaParser(IEnumerable<ISentenceParser> sentenceParsers)
        {
            ParserCollection = new List<ISentenceParser>(sentenceParsers);
        }

        public IList<ISentenceParser> ParserCollection { get; }

        public NmeaParser AddParser(ISentenceParser messageParser)
        {
            // New parsers go to the front so they are tried before the standard ones, including
            // the catch-all UnknownParser that accepts every identifier.
            ParserCollection.Insert(0, messageParser);
            return this;
        }

        /// <summary>
        /// Transforms the ASCII-encoded, zero-terminated line collected from the bus into an .NET string. Checks the NMEA 0183
        /// checksum to assert the correct transmission of the message.
        /// </summary>
        /// <param name="sentence">the sentence to parse</param>
        public bool TryParse(ReadOnlySpan<byte> sentence, out NmeaMessage message)
        {
            // The length check must come before the stackalloc below, so a large input cannot
            // allocate an unbounded stack buffer.
            if (sentence.Length > MaxMessageLength)
            {
                message = null;
                return false;
            }

            // ASCII maps one byte to one char, so a buffer of the same length holds the decoded
            // text exactly.
            Span<char> chars = stackalloc char[sentence.Length];
            System.Text.Encoding.ASCII.GetChars(sentence, chars);

            return TryParse(chars, out message);
        }

        /// <summary>
        /// Transforms the ASCII-encoded, zero-terminated line collected from the bus into an .NET string. Checks the NMEA 0183
        /// checksum to assert the correct transmission of the message.
        /// </summary>
        /// <param name="sentence">the sentence to parse</param>
        public bool TryParse(ReadOnlySpan<char> sentence, out NmeaMessage? message)
        {
            message = null;
            return sentence.Length <= MaxMessageLength
                   && NmeaSentence.TryRead(sentence, out var nmea, out _)
                   && TryParse(nmea, out message);
        }

        /// <summary>
        /// The checksum is checked first, so no parser ever sees a corrupted sentence.
        /// </summary>
        private bool TryParse(NmeaSentence sentence, out NmeaMessage? nmeaMessage)
        {
            if (!sentence.IsChecksumValid)
            {
                nmeaMessage = null;
                return false;
            }

            // Each range is an offset into Content, so fields are sliced without copying;
            // NumberOfFields is always at least 1.
            Span<Range> ranges = stackalloc Range[sentence.NumberOfFields];
            int start = 0;
            ReadOnlySpan<char> message = sentence.Content;

            for (int i = 0; i < sentence.NumberOfFields - 1; i++)
            {
                var endIndex = message.IndexOf(',');
                // Every field but the last is followed by a comma, because NumberOfFields counts
                // commas plus one, so IndexOf never returns -1 here.
                ranges[i] = new Range(start, start + endIndex);

                var sliceStart = endIndex + 1;
                message = message[sliceStart..];

                // start keeps the absolute offset in Content while message shrinks to the unread
                // remainder.
                start += sliceStart;
            }

            // finally add the last which doesn't end with a comma
            ranges[^1] = new Range(start, ^0);

            var fields = new SentenceReader(sentence.Content, ranges);

            // The first portion of the sentence is the message identifier.
            var identifier =  fields[0];

            if (!identifier.AsSpan().IsEmpty)
            {
                // Parsers are tried in list order, and the first that returns a message wins; a
                // null result or an exception moves on to the next parser.
                foreach (var parser in ParserCollection)
                {
                    if (parser.CanUnderstand(identifier))
                    {
                        try
                        {
                            if (parser.Parse(ref fields) is { } parsed)
                            {
                                nmeaMessage = parsed;
                                return true;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            nmeaMessage = null;
            return false;
        }

        /// <summary>
        /// UnknownParser is last in the standard list, so any checksum-valid sentence with a
        /// non-empty identifier yields at least an UnknownMessage.
        /// </summary>
        public static NmeaParser CreateDefault() => new NmeaParser(StandardParsers);

        private static IEnumerable<ISentenceParser> StandardParsers { get; } = new ISentenceParser[]
        {
            new GgaParser(),
            new RmcParser(),
            new GllParser(),
            new HdmParser(),
            new HdtParser(),
            new OsdParser(),
            new ZdaParser(),
            new VtgParser(),
            new VdParser(),
            new UnknownParser()
        };

        /// <summary>
        /// One instance is shared across callers; adding parsers to it changes the behaviour for
        /// every user of Shared.
        /// </summary>
        public static NmeaParser Shared { get; } = CreateDefault();


        /// <summary>
        /// Returns the text between the first '$' (or '!' if there is no '$') and the first comma,
        /// e.g. "$GPRMC,..." gives "GPRMC"; empty if either is missing or the comma comes first.
        /// </summary>
        public static ReadOnlySpan<char> GetMessageType(ReadOnlySpan<char> msg)
        {
            int start = msg.IndexOf('$');
            if (start < 0)
                start = msg.IndexOf('!');
            int end = msg.IndexOf(',');
            if (start < 0 || end < start)
                return default;
            return msg.Slice(start + 1, end - start - 1);
        }

        /// <summary>
        /// This checks the framing and the checksum only; no field parser is run.
        /// </summary>
        public static bool IsValid(ReadOnlySpan<char> sentence)
        {
            //check the sentence validity
            return NmeaSentence.TryRead(sentence, out var nmea, out _)
                   && nmea.IsChecksumValid;
        }
    }
}
