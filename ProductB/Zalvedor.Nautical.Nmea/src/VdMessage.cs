/*
 * Holds the immutable result of an AIS VDM or VDO sentence: fragment counters, an optional message
 * id, the channel character, and the undecoded payload text with its fill-bit count.
 */
namespace Zalvedor.Nautical.Nmea
{
    public sealed class VdMessage : NmeaMessage
    {
        /// <summary>
        /// True when the identifier ends in 'O', which VdParser accepts only as "AIVDO".
        /// </summary>
        public bool OwnShip => Identifier[^1] == 'O';

        public VdMessage(
            string identifier,
            byte fragmentCount,
            byte fragmentNumber,
            int? messageID,
            char radioChannelCode,
            string dataPayload,
            byte nFillBits
            ) : base(identifier)
        {
            FragmentCount = fragmentCount;
            FragmentNumber = fragmentNumber;
            MessageID = messageID;
            RadioChannelCode = radioChannelCode;
            DataPayload = dataPayload;
            NFillBits = nFillBits;
        }

        public byte FragmentCount { get; }

        public byte FragmentNumber { get; }

        public int? MessageID { get; }

        public char RadioChannelCode { get; }

        public string DataPayload { get; }

        public byte NFillBits { get; }
    }
}
