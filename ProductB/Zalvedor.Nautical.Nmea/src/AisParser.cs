/*
 * Collects VD sentence fragments into lists, one slot per message ID, and returns the assembled
 * AIS message when the final fragment completes its list; otherwise Receive returns null.
 */
namespace Zalvedor.Nautical.Nmea;

public sealed partial class AisParser
{
    private List<VdMessage>?[] _buffer;

    public AisParser()
        : this(16)
    {
    }

    public AisParser(int bufferSize)
    {
        _buffer = new List<VdMessage>[bufferSize];
    }

    public AisMessage? Receive(VdMessage message)
    {
        if (message.FragmentCount > 10)
        {
            return null;
        }

        AisMessage? aisMessage = null;
        // Messages without an ID use slot 0; with 16 slots, IDs 3 and 19 share a slot.
        int index = (message.MessageID ?? 0) % _buffer.Length;
        ref List<VdMessage>? entry = ref _buffer[index];
        if (message.FragmentNumber == 1)
        {
            (entry ??= new((int)message.FragmentCount)).Clear();
        }

        // Fragments must arrive in order; a skipped fragment leaves this list stuck until the next
        // fragment 1.
        if (entry?.Count == message.FragmentNumber - 1)
        {
            entry.Add(message);
            if (message.FragmentCount == message.FragmentNumber &&
                entry.Count == message.FragmentCount)
            {
                aisMessage = AssembleMessage(entry);
                entry.Clear();
            }
        }

        return aisMessage;
    }
}
