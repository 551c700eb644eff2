namespace Velnotro.Abstractions.Services;

/// <summary>
/// Adds typed application settings on top of the named store.
/// </summary>
public interface ISettingsService : Velnotro.Settings.ISettingsStore
{
    /// <summary>
    /// Read and written, so the key can be saved after activation.
    /// </summary>
    string ActivationKey { get; set; }

    /// <summary>
    /// This is true if e.g. we're in an environment that's allowed to talk to the outside world using
    /// off box services
    /// </summary>
    bool OnlineEnabled { get; }

    /// <summary>
    /// Return location of any server from which we might want to load overlay data
    /// </summary>
    string VelnotroServiceUrl { get; }

    /// <summary>
    /// Url of the UKHO catalgoue service
    /// </summary>
    string UcsUrl { get; }

    /// <summary>
    /// Folder to store g2o files
    /// </summary>
    string SencFolder { get; }

    /// <summary>
    /// We allow the cloud api to start processing ad chart orders and download and
    /// send charts in parallel up to this many at a time
    /// </summary>
    int MaxNumberOfParallelDownloads { get; }

    /// <summary>
    /// Relative file path within the unpacked chart export zip to the file that is present
    /// when the chart export is still in progress
    /// </summary>
    string ChartExportInProgressFileSubPath { get; }

    /// <summary>
    /// Relative file path within the unpacked chart export zip to the file that is present
    /// when the chart export has completed
    /// </summary>
    string ChartExportCompleteFileSubPath { get; }

    /// <summary>
    /// The user chosen vessel name (for overlay sharing). Set at account setup
    /// </summary>
    string VesselName { get; set; }

    /// <summary>
    /// The user supplied vessel IMO number (for overlay sharing). Set at account setup
    /// </summary>
    string VesselImoNumber { get; set; }

    /// <summary>
    /// These three hold the latest available application version and how to get it, set when a
    /// newer version is detected.
    /// </summary>
    string AvailableApplicationVersion { get; set; }

    string ApplicationDownloadUrl { get; set; }

    string ApplicationVersionMessage { get; set; }

    /// <summary>
    /// Collapsed overlay tree nodes stored as one string, so the tree layout survives restarts.
    /// </summary>
    string OverlayTreeCollapsedItems { get; set; }

    /// <summary>
    /// Auto-route options are kept under the AutoRoute_ prefix.
    /// </summary>
    bool AutoRoute_AntiPiracyRouting { get; set; }

    /// <summary>
    /// Routing points differing from the defaults are stored as a single string.
    /// </summary>
    string AutoRoute_NonDefaultRoutingPoints { get; set; }

    string LastUsedSymbolName { get; set; }

    /// <summary>
    /// Last chosen navigation and coastal areas, restored between sessions.
    /// </summary>
    string SelectedNavArea { get; set; }

    string SelectedCoastalArea { get; set; }
}
