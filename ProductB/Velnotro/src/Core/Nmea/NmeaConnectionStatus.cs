/*
 * Tracks the health of the NMEA relay feed from a rolling, time-windowed record of received
 * messages and exposes it as observable status text. AddMessage stores each parsed message with
 * its raw sentence, trims entries older than the window, recounts totals, health diagnostics, null
 * parses and flagged health reports, and refreshes the recent-sentence text. CalculateHealth is
 * called separately and turns the stored counts and the time of the last message into a signal
 * strength, description and tooltip. The queue must exist before AddMessage runs, which the
 * constructor ensures.
 */
using Zalvedor.Nautical.Nmea;
using CommunityToolkit.Mvvm.ComponentModel;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Velnotro.Core.Nmea;

public partial class NmeaConnectionStatus : ObservableObject, INmeaHealth
{
    /// <summary>
    /// The toolkit's source generator turns each of these fields into a public property that raises
    /// change notifications.
    /// </summary>
    [ObservableProperty]
    private NmeaSignalStrength _signalStrength;
    [ObservableProperty]
    private string _signalDescription;
    [ObservableProperty]
    private string _signalToolTip;
    [ObservableProperty]
    private string _recentMessages;

    /// <summary>
    /// Entries are queued in arrival order with a UTC timestamp, so the oldest is always at the
    /// front; Message is null when a sentence could not be parsed.
    /// </summary>
    Queue<(DateTimeOffset Time, NmeaMessage Message, string sentence)> _messages;
    Velnotro.Settings.ISettings<NmeaOptions> _settings;
    int _messageCount;
    int _healthCount;
    int _nullCount;
    int _invalidMessageCount;
    DateTimeOffset _lastMessageTime;

    int seccondsToListenFor = 10;

    public NmeaConnectionStatus(Velnotro.Settings.ISettings<NmeaOptions> settings)
    {
        InitializeQueues();
        RecentMessages = "No messages received";
        _settings = settings;
    }

    public void AddMessage(NmeaMessage message, string sentence)
    {
        // Caps the queue before the time-based trim, so a burst within the window cannot grow it
        // without limit.
        if (_messages.Count > 100)
        {
            // make sure we don't have too many messages
            _messages.Dequeue();
        }
        // add our message
        _messages.Enqueue((DateTimeOffset.UtcNow, message, sentence));
        _lastMessageTime = DateTimeOffset.UtcNow;

        // dump all but the last 10 seccondsToListenFor messages
        ClearOutOldMessages();

        // caclulate our health
        _messageCount = 0; // total messages (some may include health diagnostics)
        _healthCount = 0; // number of messages that are health diagnostic messages
        _nullCount = 0; // number of entries with a null message (can't parse maybe)
        _invalidMessageCount = 0; // number of health messages that have invalid messages
        // The counts are rebuilt from the whole window on every call, so they describe only what
        // is still queued.
        foreach (var me in _messages)
        {
            _messageCount++;
            var m = me.Message;
            if (m is IHealthMessage hm)
            {
                _healthCount++;
                if (hm.NumberOfInvalidMessages > 0)
                {
                    _invalidMessageCount++;
                }
            }
            if (m == null)
            {
                _nullCount++;
            }
        }

        // build current messages for display
        var recentMessageCount = _messageCount < 5 ? _messageCount : 5;
        // Takes the last five entries that have a non-empty sentence; the limit comes from the
        // total count, so fewer lines show when some entries lack a sentence.
        if (recentMessageCount > 0)
        {
            var recentMessages = _messages.Where(m =>
            {
                return !string.IsNullOrEmpty(m.sentence);
            }).TakeLast(recentMessageCount);
            var sb = new StringBuilder();
            foreach (var recent in recentMessages)
            {
                sb.AppendLine(recent.sentence.TrimEnd());
            }
            RecentMessages = sb.ToString();
        }
    }

    public void InitializeQueues()
    {
        _messages = new Queue<(DateTimeOffset Time, NmeaMessage Message, string sentence)>();
    }

    /// <summary>
    /// Stops at the first entry still inside the window, which relies on time-ordered queuing; an
    /// entry received 11 seconds ago is removed, one received exactly 10 seconds ago is kept.
    /// </summary>
    private void ClearOutOldMessages()
    {
        while (_messages.Count > 0)
        {
            if (_messages.Peek().Time < DateTimeOffset.UtcNow.AddSeconds(-seccondsToListenFor))
            {
                _messages.Dequeue();
            }
            else
            {
                break;
            }
        }
    }


    /// <summary>
    /// Reads the counts left by the last AddMessage. Before any message arrives _lastMessageTime
    /// holds its default, so the silence check reports no connection.
    /// </summary>
    public void CalculateHealth()
    {

        try
        {
            // no messages in N seconds
            if (_lastMessageTime < DateTimeOffset.UtcNow.AddSeconds(-5))
            {
                // no recieve
                SignalStrength = NmeaSignalStrength.None;
                SignalDescription = "No connection";
                SignalToolTip = $"Please ensure the NMEA relay is running on port {_settings.Value.RelayPort}";
                return;
            }

            // non health only received OR no data received
            if (_messageCount > 0)
            {
                // Checked in order: only heartbeats gives Weak; then Fair if at least two health
                // reports, or all of them, flag invalid messages, or if at least two entries, or
                // all of them, failed to parse; otherwise Strong. For example, 8 entries with 3
                // health reports, one flagged and no nulls, give Strong; a second flagged report
                // makes it Fair.
                if (_healthCount == _messageCount)
                {
                    // only heartbeats are being recieved
                    SignalStrength = NmeaSignalStrength.Weak;
                    SignalDescription = "No NMEA messages";
                    SignalToolTip = "Only receiving connection information from relay";
                    return;
                }
                else if ((_healthCount > 0 && (_invalidMessageCount >= 2 || _invalidMessageCount == _healthCount)) ||
                    (_nullCount >= 2 || _nullCount == _messageCount))
                {
                    // connected but somthing up
                    SignalStrength = NmeaSignalStrength.Fair;
                    SignalDescription = "NMEA degraded";
                    SignalToolTip = "Unable to parse some messages";
                    return;
                }
                else
                {
                    // messages are being parsed
                    SignalStrength = NmeaSignalStrength.Strong;
                    SignalDescription = "Receiving NMEA";
                    SignalToolTip = "Strong connection";

                }
            }
        }
        catch (Exception ex)
        {
            // The exception is logged and the status properties keep their previous values.
            Log.Warning(ex, "NMEA service health exception");
        }
    }

}
