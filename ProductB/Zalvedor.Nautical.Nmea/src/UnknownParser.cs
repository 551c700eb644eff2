/*
 * Accepts any identifier and rebuilds the fields after the identifier as one comma-joined string.
 */
namespace Zalvedor.Nautical.Nmea
{
    using System;
    using System.Text;

    public class UnknownParser : SentenceParser<UnknownMessage>
    {
        /// <summary>
        /// Because it matches everything, it has to come after every specific parser in the
        /// collection, as it does in StandardParsers.
        /// </summary>
        public override bool CanUnderstand(ReadOnlySpan<char> identifier) => true;

        public override UnknownMessage Parse(ref SentenceReader fields)
        {
            var message = new StringBuilder();

            // Starting at 1 drops the identifier; a sentence with only an identifier yields an
            // empty Message.
            for (var i = 1; i < fields.Length; i++)
            {
                if (i > 1)
                {
                    message.Append(",");
                }

                message.Append(fields[i].AsSpan());
            }

            return new UnknownMessage(fields[0].ToString(), message.ToString());
        }
    }
}
