/*
 * Implements both the settings service and the settings store with fixed values, such as a vessel
 * name, an IMO number, an empty activation key and five parallel downloads. The store side keeps
 * nothing: Write and Delete discard their input, and Read returns a new default instance.
 */
using Velnotro.Abstractions.Services;
using Velnotro.Settings;

namespace Velnotro.Core.Services;

public class DesignTimeSettingsService : ISettingsService, ISettingsStore
{
    public string ActivationKey
    {
        get => string.Empty;
        set => throw new NotImplementedException();
    }

    public string VelnotroServiceUrl => throw new NotImplementedException();

    public string VesselName
    {
        get { return "MV Design Time"; }
        set => throw new NotImplementedException();
    }

    public string VesselImoNumber
    {
        get { return "IMO1234678"; }
        set => throw new NotImplementedException();
    }

    public string SencFolder => "";

    public string UcsUrl => throw new NotImplementedException();

    public int MaxNumberOfParallelDownloads => 5;

    public string ChartExportInProgressFileSubPath => throw new NotImplementedException();

    public string ChartExportCompleteFileSubPath => throw new NotImplementedException();

    /// <summary>
    /// These plain properties keep whatever is assigned, in memory only;
    /// AutoRoute_AntiPiracyRouting starts as true.
    /// </summary>
    public string? AvailableApplicationVersion { get; set; }
    public string? ApplicationDownloadUrl { get; set; }
    public string? ApplicationVersionMessage { get; set; }
    public bool AutoRoute_AntiPiracyRouting { get; set; } = true;
    public string? AutoRoute_NonDefaultRoutingPoints { get; set; }

    public string OverlayTreeCollapsedItems { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public string LastUsedSymbolName { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public string SelectedNavArea { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public string SelectedCoastalArea { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

    /// <summary>
    /// OnlineEnabled reads as true.
    /// </summary>
    public bool OnlineEnabled { get => true; set => throw new NotImplementedException(); }

    public void Delete(string key, string entry)
    {
    }

    T ISettingsStore.Read<T>(string key)
    {
        // Activator.CreateInstance calls the public parameterless constructor, so a T without one
        // throws MissingMethodException; value types come back zeroed.
        return (T)Activator.CreateInstance(typeof(T));
    }

    void ISettingsStore.Write<T>(string key, T value)
    {
    }
}
