/*
 * Parses AIVDM and AIVDO sentences of exactly seven fields into a VdMessage. It returns null when
 * the fragment count, the fragment number or the fill bits is not an integer.
 */
namespace Zalvedor.Nautical.Nmea
{
    using System;

    public sealed class VdParser : SentenceParser<VdMessage>
    {
        public override bool CanUnderstand(ReadOnlySpan<char> identifier) =>
            identifier.Length == 5
            && identifier.StartsWith("AIVD")
            && (identifier[^1] == 'M' || identifier[^1] == 'O');

        public override VdMessage? Parse(ref SentenceReader messageParts)
        {
            if (messageParts.Length != 7)
                return null;

            if (messageParts[1].ParseInt() is not { } fragmentCount)
                return null;

            if (messageParts[2].ParseInt() is not { } fragmentNumber)
                return null;

            // The message id may be empty, in which case it stays null instead of rejecting the
            // sentence.
            var messageId = messageParts[3].ParseInt();

            // An empty channel field becomes '\0' rather than failing.
            var channelCode = messageParts[4].Length > 0
                ? messageParts[4][0]
                : '\0';

            var dataPayload = messageParts[5].ToString();

            if (messageParts[6].ParseInt() is not { } nFillBits)
            {
                return null;
            }

            return new VdMessage(
                messageParts[0].ToString(),
                (byte) fragmentCount,
                (byte) fragmentNumber,
                messageId,
                channelCode,
                dataPayload,
                (byte) nFillBits
            );
        }
    }
}
