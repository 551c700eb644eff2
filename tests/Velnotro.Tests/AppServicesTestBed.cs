using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Velnotro.Abstractions;
using Velnotro.Abstractions.Services;
using Velnotro.Hardware.IdentityReading;
using Velnotro.Settings;

namespace Velnotro.Tests;

/// <summary>
/// What the application would hand Velnotro's services: settings kept in memory (the program keeps them
/// in the Windows registry), an application data folder, a messenger and an HTTP client factory
/// with the named client "Retry".
/// </summary>
internal sealed class AppServicesTestBed : IDisposable
{
    public readonly string Root = Path.Combine(Path.GetTempPath(), "app-" + Guid.NewGuid().ToString("N"));
    public readonly IMessenger Messenger = new StrongReferenceMessenger();
    public readonly TestSettings Settings;
    public readonly IBrandingService Branding;
    public readonly IHttpClientFactory HttpClientFactory;

    /// <summary>
    /// WMI is Windows-only: the machine's hardware readings, which the activation key request and
    /// the licence check read, are handed to the reader here as WMI would give them.
    /// </summary>
    static AppServicesTestBed()
    {
        var reader = (WmiReader)RuntimeHelpers.GetUninitializedObject(typeof(WmiReader));
        reader.MacAddresses = new List<string> { "00:15:5D:01:02:03" };
        reader.DiskDriveSerialNumbers = new List<string> { "WD-TEST0001" };
        reader.SystemBoardSerialNumber = "BOARD-TEST-1";
        typeof(WmiReader).GetField("_wmi", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, new Lazy<WmiReader>(() => reader));
    }

    public AppServicesTestBed()
    {
        Directory.CreateDirectory(Root);
        Settings = new TestSettings(Messenger);
        Branding = new TestBranding(Root);
        var services = new ServiceCollection();
        services.AddHttpClient("Retry");
        HttpClientFactory = services.BuildServiceProvider().GetRequiredService<IHttpClientFactory>();
    }

    public ISettings<T> Setting<T>(Action<T> change = null) where T : class, new()
    {
        var setting = new Setting<T>(Settings, Messenger);
        if (change != null)
            setting.Update(change);
        return setting;
    }

    /// <summary>
    /// Waits up to five seconds for the condition, which the services' own threads make true.
    /// </summary>
    public static void WaitFor(Func<bool> condition, int milliseconds = 5000)
    {
        var until = DateTime.UtcNow.AddMilliseconds(milliseconds);
        while (!condition())
        {
            if (DateTime.UtcNow > until)
                throw new TimeoutException("The condition did not come true in time");
            Thread.Sleep(20);
        }
    }

    public void Dispose()
    {
        try
        {
            Directory.Delete(Root, true);
        }
        catch (IOException)
        {
            // A log file may still be open.
        }
    }

    private sealed class TestBranding(string folder) : IBrandingService
    {
        public string ApplicationName => "Velnotro tests";
        public string ApplicationDataFolder => folder;
        public string RegistryPath => @"SOFTWARE\Velnotro tests";
        public string ShortName => "tests";
        public Distributor Distributor => null;
    }

    /// <summary>
    /// Like the registry store, a write tells the setting's subscribers.
    /// </summary>
    internal sealed class TestSettings(IMessenger messenger) : ISettingsService
    {
        private readonly ConcurrentDictionary<string, string> _store = new();

        public string ActivationKey { get; set; } = string.Empty;
        public bool OnlineEnabled { get; set; } = true;
        public string VelnotroServiceUrl { get; set; }
        public string UcsUrl { get; set; }
        public string SencFolder { get; set; }
        public int MaxNumberOfParallelDownloads { get; set; } = 5;
        public string ChartExportInProgressFileSubPath { get; set; }
        public string ChartExportCompleteFileSubPath { get; set; }
        public string VesselName { get; set; }
        public string VesselImoNumber { get; set; }
        public string AvailableApplicationVersion { get; set; }
        public string ApplicationDownloadUrl { get; set; }
        public string ApplicationVersionMessage { get; set; }
        public string OverlayTreeCollapsedItems { get; set; }
        public bool AutoRoute_AntiPiracyRouting { get; set; }
        public string AutoRoute_NonDefaultRoutingPoints { get; set; }
        public string LastUsedSymbolName { get; set; }
        public string SelectedNavArea { get; set; }
        public string SelectedCoastalArea { get; set; }

        public void Write<T>(string name, T value) where T : class
        {
            _store[name] = JsonSerializer.Serialize(value);
            messenger.Send(new SettingsChangedEvent<T>(value));
        }

        public T Read<T>(string name) where T : class =>
            _store.TryGetValue(name, out var json) ? JsonSerializer.Deserialize<T>(json) : null;

        public void Delete(string name, string entry)
        {
            if (name == "Licensing" && entry == "Activation Key")
                ActivationKey = string.Empty;
        }
    }
}

/// <summary>
/// A small HTTP responder on 127.0.0.1 for answers no stand-in gives: it answers every request
/// with what the handler returns for its path and records the paths asked.
/// </summary>
internal sealed class TestResponder : IDisposable
{
    private readonly System.Net.HttpListener _listener = new();
    private readonly ConcurrentQueue<string> _paths = new();

    public TestResponder(Func<string, (int Status, byte[] Body)> handler)
    {
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        BaseUrl = $"http://127.0.0.1:{((System.Net.IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        _listener.Prefixes.Add(BaseUrl);
        _listener.Start();
        Task.Run(async () =>
        {
            while (_listener.IsListening)
            {
                System.Net.HttpListenerContext ctx;
                try
                {
                    ctx = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _paths.Enqueue(ctx.Request.Url.PathAndQuery);
                var (status, body) = handler(ctx.Request.Url.AbsolutePath);
                ctx.Response.StatusCode = status;
                if (body != null)
                    ctx.Response.OutputStream.Write(body);
                ctx.Response.Close();
            }
        });
    }

    public string BaseUrl { get; }

    public IReadOnlyList<string> Paths => _paths.ToList();

    public void Dispose() => _listener.Close();
}
