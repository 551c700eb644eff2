using System.Text;

namespace Zalvedor.Nautical.Nmea;

/// <summary>
/// Base AIS message, from which all other messages are based
/// </summary>
public abstract record AisMessage : IAisMessage
{
    /// <param name="isOwnShip">
    /// True if the message is from this AIS receiver, false if it's from another ship
    /// </param>
    /// <param name="messageType">
    /// Identifier for this message; Various values depending upon position report format
    /// </param>
    /// <param name="repeatIndicator">
    /// Used by the repeater to indicate how many times a message has been repeated;
    /// 0-3, with 3 indicating don’t repeat any more
    /// </param>
    /// <param name="mmsi">
    /// 30 bit Maritime Mobile Service Identity, a unique number used to identify a
    /// transceiver. The first three digits are the MID, or Maritime Identification
    /// Digits of the nationality (eg, 338 is United States, 366, 367 and 368 are also
    /// United States). The remaining six digits individually identify the transceiver.
    /// </param>
    protected AisMessage(bool isOwnShip, byte messageType, byte repeatIndicator, uint mmsi)
    {
        IsOwnShip = isOwnShip;
        Mmsi = mmsi;
        // Cast without validation: a type number with no named member is kept as its numeric
        // value.
        MessageType = (AisMessageType)messageType;
        RepeatIndicator = repeatIndicator;
    }

    public bool IsOwnShip { get; }

    public AisMessageType MessageType { get; }

    public byte RepeatIndicator { get; }

    public uint Mmsi { get; }

    /// <summary>
    /// Timestamp that this instance was received by the AIS device reading from the sensor
    /// or transceiver
    /// </summary>
    public DateTimeOffset ReceivedTimestamp { get; internal set; } = DateTimeOffset.UtcNow;

    public override string ToString()
    {
        StringBuilder builder = new();
        builder.Append("AisMessage");
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }
        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// Root of the PrintMembers chain. It always writes members and returns true, so each derived
    /// level adds ", " before its own.
    /// </summary>
    protected virtual bool PrintMembers(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException when the stack is nearly exhausted, instead
        // of letting deep member printing overflow it.
        System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();

        builder.Append("IsOwnShip = ");
        builder.Append(IsOwnShip.ToString());
        builder.Append(", MessageType = ");
        builder.Append(MessageType.ToString());
        builder.Append(", RepeatIndicator = ");
        builder.Append(RepeatIndicator.ToString());
        builder.Append(", Mmsi = ");
        builder.Append(Mmsi.ToString());
        builder.Append(", ReceivedTimestamp = ");
        // Holds the construction time in UTC unless it is set internally after receipt. It prints
        // in the current culture's format.
        builder.Append(ReceivedTimestamp.ToString());
        return true;
    }
}
