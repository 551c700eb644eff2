using System.Collections.Concurrent;
using Velnotro.Abstractions.Services;
using Velnotro.Settings;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Zalvedor.Nautical.Nmea;
using Serilog;
using Serilog.Core;

namespace Velnotro.Core.Nmea;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Receives relayed sentences over UDP, logs each raw sentence, parses it and forwards it to the
/// messenger, own ship and connection status. Reconfiguration restarts the listener by cancelling
/// _cts.
/// </summary>
public class NmeaService : ObservableObject, IConfigurable<NmeaOptions>
{
    private int _relayPort;
    /// <summary>
    /// Shared by every instance; the added PcsParser makes PCSRS relay status sentences parse into
    /// PcsMessage.
    /// </summary>
    private static NmeaParser _parser = NmeaParser.CreateDefault().AddParser(new PcsParser());
    private readonly IMessenger _mess;
    private NmeaConnectionStatus _connectionStatus;
    private NmeaOwnShip _ownShip;

    public IOwnShip OwnShip => _ownShip;

    /// <summary>
    /// Parses the given NMEA sentence.
    /// </summary>
    /// <param name="sentence">The NMEA sentence string to parse.</param>
    /// <param name="message">The parsed NMEA message, or null if the sentence is invalid or unsupported.</param>
    /// <returns>True if the sentence was parsed; otherwise false.</returns>
    public static bool TryParse(string sentence, out NmeaMessage? message)
    {
        return _parser.TryParse(sentence, out message);
    }

    public NmeaService(ISettings<NmeaOptions> opts, ISettings<VesselOptions>vesselOptions, IMessenger mess, NmeaConnectionStatus nmeaConnectionStatus, IBrandingService brandingService)
    {
        // A disabled service is stored as port 0, which Monitor treats as "no listener", whatever
        // RelayPort holds.
        _relayPort = opts.Value.NmeaEnabled ? opts.Value.RelayPort : 0;
        _cts = new System.Threading.CancellationTokenSource();
        _mess = mess;
        _connectionStatus = nmeaConnectionStatus;
        _mess.RegisterAll(this);
        CreateLogFile(brandingService.ApplicationDataFolder);
        _ownShip = new NmeaOwnShip(mess, opts, vesselOptions);
        // Subscribed after _relayPort is set, so Configure sees the same port and does not cancel
        // a Monitor that has not started.
        opts.Subscribe(this, true);
        // Fire-and-forget; Monitor loops for the life of the process and never returns normally.
        Task.Run(Monitor);
    }

    private void PostMessage(NmeaMessage msg)
    {
        _mess.Send(msg);
    }

    public async Task Monitor()
    {
        try
        {
            while (true)
            {
                // A local copy is taken because Configure may replace _cts while this pass still
                // waits on the old token.
                CancellationTokenSource? cts = _cts;
                try
                {
                    // _relayPort <= 0 means "no UDP listener". Sleep instead of spinning;
                    // the Configure() path cancels _cts when the port changes, so the
                    // listener is picked up as soon as the port is set again.
                    if (_relayPort == 0)
                    {
                        await Task.Delay(TimeSpan.FromSeconds(2), cts.Token);
                        continue;
                    }
                    // A new socket is bound on every pass and disposed when the pass ends, so a
                    // port change rebinds cleanly.
                    using var listener = new UdpNmeaListener(_relayPort);
                    listener.StartListening(cts.Token);
                    await ProcessQueue(listener.Queue, cts.Token);
                }
                catch (OperationCanceledException)
                {
                    // A port change or shutdown of the pass ends up here; a fresh source is needed
                    // because a cancelled one cannot be reused.
                    _cts?.Dispose();
                    _cts = new CancellationTokenSource();
                }
                catch(Exception x)
                {
                    Log.Warning(x, "NMEA service exception");
                    // Any other failure, such as a port already taken, marks the link as dead and
                    // retries on the next loop after the same idle sleep; a port change cuts it short.
                    _connectionStatus.SignalStrength = NmeaSignalStrength.None;
                    await Task.Delay(TimeSpan.FromSeconds(2), cts.Token).ContinueWith(_ => { });
                }
             }
        }
        catch (Exception xx)
        {
            // This is serious. Need to know about it.
            Log.Warning(xx, "NMEA service completely broken");
        }
    }

    private async Task ProcessQueue(ConcurrentQueue<byte[]> incoming, CancellationToken ct)
    {
        // Two-second inactivity timer: reset whenever data arrives, and re-armed when it expires
        // with no data.
        CancellationTokenSource timeout = new CancellationTokenSource();
        Reset(ref timeout);

        while (!ct.IsCancellationRequested)
        {
            // Yield the thread so other work can make progress, then drain the
            // queue so its size stays bounded by burst size.
            await Task.Delay(1);

            bool processed = false;
            while (incoming.TryDequeue(out var msg))
            {
                ProcessMessage(msg);
                processed = true;
            }

            if (processed)
            {
                Reset(ref timeout);
            }
            else if (timeout.IsCancellationRequested)
            {
                Reset(ref timeout);
            }

            // Runs about once per millisecond tick whether or not anything arrived, so health can
            // fall while the link is silent.
            _connectionStatus.CalculateHealth();
        }
    }

    private void ProcessMessage(byte[] messageBytes)
    {
        try
        {
            string text = Encoding.ASCII.GetString(messageBytes);
            LogSentence(text);

            // Recorded as health even when parsing fails; msg is then null.
            if (TryParse(text, out var msg))
            {
                PostMessage(msg);
                _ownShip.Handle(msg);
            }

            _connectionStatus.AddMessage(msg, text);
        }
        catch (Exception x)
        {
            Log.Error(x, "Problem parsing NMEA message");
        }
    }

    private static void Reset(ref CancellationTokenSource cts)
    {
        // TryReset fails once the source has been cancelled, so fall back to a fresh one.
        if (!cts.TryReset())
        {
            cts.Dispose();
            cts = new CancellationTokenSource();
        }
        // 2000 ms matches the idle sleep in Monitor.
        cts.CancelAfter(2000);
    }

    private Logger _logger;

    private void CreateLogFile(string appDataFolder)
    {
        var fileName = Path.Combine(appDataFolder, "Nmea", "NMEAlog-.txt");
        // Rolls daily to files such as NMEAlog-<date>.txt, keeps 7, caps each at 1 GiB, and writes
        // each line as "sentence,ISO timestamp".
        _logger = new LoggerConfiguration()
            .MinimumLevel.Debug()
            .WriteTo.File(fileName, fileSizeLimitBytes:1024*1024*1024, flushToDiskInterval: TimeSpan.FromMilliseconds(250), rollingInterval: RollingInterval.Day, retainedFileCountLimit: 7, outputTemplate:"{Message:lj},{Timestamp:O}{NewLine}")
            .CreateLogger();
    }

    private void LogSentence(string sentence)
    {
        // Strips the trailing CR/LF so each log line ends with only the template's NewLine.
        var sent = string.IsNullOrEmpty(sentence) ? sentence : sentence.TrimEnd();
        _logger.Information(sent);
    }

    public void Configure(NmeaOptions opts)
    {
        int newPort = opts.NmeaEnabled ? opts.RelayPort : 0;
        // Unchanged port: leave the running listener alone.
        if (newPort == _relayPort)
            return;
        _relayPort = newPort;
        // When port 0 (disabled), Monitor sleeps (don't spin). Cancelling _cts here
        // makes Monitor react immediately rather than waiting out its sleep tick.
        _connectionStatus.InitializeQueues();
        _cts?.Cancel();
        _cts = new CancellationTokenSource();
    }

    private CancellationTokenSource? _cts;
}
