/*
 * Keeps the identifier and the raw field text of a sentence that no specific parser produced a
 * message for.
 */
namespace Zalvedor.Nautical.Nmea
{
    public sealed class UnknownMessage : NmeaMessage
    {
        public UnknownMessage(string identifier, string message) : base(identifier)
        {
            Message = message;
        }

        public string Message { get; }

        public override string ToString() => $"Unknown identifier: {Identifier}, raw content: {Message}";
    }
}
