/*
 * Keeps the application's settings in the Windows registry under a HKEY_LOCAL_MACHINE key built
 * from the branding service's registry path. Each typed property reads or writes one named value
 * in a subkey of that root, passing a fallback value to the read for when the value is absent. As
 * an ISettingsStore it also saves whole objects as JSON strings in a Configuration subkey and
 * sends a SettingsChangedEvent through the messenger after each write. Reads of those objects give
 * null when nothing is stored.
 */
using Velnotro.Abstractions;
using Velnotro.Abstractions.Services;
using Velnotro.Core.Windows;
using Velnotro.Settings;
using CommunityToolkit.Mvvm.Messaging;
using System.Text.Json;

namespace Velnotro.Core.Services;

public class RegistrySettingsService : ISettingsService, ISettingsStore
{
    private readonly IBrandingService _brandingService;
    /// <summary>
    /// Nullable because Write sends through it with ?., so a null messenger only skips the change
    /// notification and the value is still stored.
    /// </summary>
    private readonly IMessenger? _mess;

    public RegistrySettingsService(IBrandingService brandingService, IMessenger mess)
    {
        _brandingService = brandingService;
        _mess = mess;
        // For example, a RegistryPath of X\Y gives HKEY_LOCAL_MACHINE\X\Y, and every subkey below
        // is appended to it.
        ApplicationKey = $@"HKEY_LOCAL_MACHINE\{brandingService.RegistryPath}";
    }

    private string ApplicationKey { get; set; }
    /// <summary>
    /// Each subkey is recomputed from ApplicationKey on every access, so Licensing resolves to
    /// HKEY_LOCAL_MACHINE\X\Y\Licensing in the example above.
    /// </summary>
    private string LicensingRegistryKey => $@"{ApplicationKey}\Licensing";
    private string VesselInformationRegistryKey => $@"{ApplicationKey}\Vessel Information";
    private string UpdatingRegistryKey => $@"{ApplicationKey}\Updating";
    private string WebKey => $@"{ApplicationKey}\Web";
    private string MakeExchangeSetKey => $@"{ApplicationKey}\MakeExchangeSet";
    private string AENPKey => $@"{ApplicationKey}\AENP";
    private string RoutePlanTemplateSettings => $@"{ApplicationKey}\RoutePlanTemplateSettings";
    private string FleetTrackingKey => $@"{ApplicationKey}\Fleet Tracking";
    private string BackupRestoreKey => $@"{ApplicationKey}\BackupRestore";
    private string DirectoriesKey => $@"{ApplicationKey}\Directories";
    private string UIGeneralKey => $@"{ApplicationKey}\UIGeneral";
    private string ApplicationVersionCheckKey => $@"{ApplicationKey}\ApplicationVersionCheck";
    private string ChartViewKey => $@"{ApplicationKey}\ChartView";
    private string NavWarningKey => $@"{ApplicationKey}\NavWarnings";

    #region Settings

    public PaletteMode PaletteMode
    {
        // The enum is stored by its own helper pair, and Light is returned when no value has been
        // saved.
        get => Registry.GetValueEnum(UIGeneralKey, "PaletteMode", PaletteMode.Light);
        set => Registry.SetValueEnum(UIGeneralKey, "PaletteMode", value);
    }

    public string ActivationKey { get => Registry.GetValue(LicensingRegistryKey, @"Activation Key", string.Empty); set => Registry.SetValue(LicensingRegistryKey, @"Activation Key", value); }

    /// <summary>
    /// Read-only here, and without a WebService2 value it falls back to the distributor's default
    /// web URL from branding.
    /// </summary>
    public string VelnotroServiceUrl => Registry.GetValue(WebKey, @"WebService2", _brandingService.Distributor.DefaultWebUrl);

    public string VesselName { get => Registry.GetValue(VesselInformationRegistryKey, @"Vessel Name", string.Empty); set => Registry.SetValue(VesselInformationRegistryKey, @"Vessel Name", value); }
    public string VesselImoNumber { get => Registry.GetValue(VesselInformationRegistryKey, @"IMO Number", string.Empty); set => Registry.SetValue(VesselInformationRegistryKey, @"IMO Number", value); }

    /// <summary>
    /// Not a direct registry value: it is resolved through GetSettings on this instance and reads
    /// the Enabled flag of the OnlineOptions it returns.
    /// </summary>
    public bool OnlineEnabled => this.GetSettings<OnlineOptions>().Value.Enabled;

    /// <summary>
    /// Five is returned when the value has never been set.
    /// </summary>
    public int MaxNumberOfParallelDownloads { get => Registry.GetValueInt(UpdatingRegistryKey, @"MaxNumberOfParallelDownloads", 5); set => Registry.SetValueInt(UpdatingRegistryKey, @"MaxNumberOfParallelDownloads", value); }

    /// <summary>
    /// Both export marker paths are relative paths with defaults under INFO, and neither has a
    /// setter here.
    /// </summary>
    public string ChartExportInProgressFileSubPath => Registry.GetValue(MakeExchangeSetKey, @"ExportInProgressSubPath", @"INFO\ExportInProgress");

    public string ChartExportCompleteFileSubPath => Registry.GetValue(MakeExchangeSetKey, @"ExportCompleteSubPath", @"INFO\ExportComplete");


    /// <summary>
    /// Returns -1 until a sequence number has been written.
    /// </summary>
    public int LastEmailUpdateSequence { get => Registry.GetValueInt(UpdatingRegistryKey, "LastEmailUpdateSequence", -1); set => Registry.SetValueInt(UpdatingRegistryKey, "LastEmailUpdateSequence", value); }
    public string DiskChartInstallPath { get => Registry.GetValue(UpdatingRegistryKey, "DiskInstallPath", string.Empty); set => Registry.SetValue(UpdatingRegistryKey, "DiskInstallPath", value); }

    #region VesselInformation   

    public bool AntiPiracyRouting { get => Registry.GetValue(VesselInformationRegistryKey, "AntiPiracyRouting", false); set => Registry.SetValue(VesselInformationRegistryKey, "AntiPiracyRouting", value); }
    /// <summary>
    /// Vessel dimensions are stored as doubles in metres, with fallbacks of 20 for beam, 500 for
    /// corridor width, 120 for length and 30 for safe depth.
    /// </summary>
    public double BeamInMeters { get => Registry.GetValueDouble(VesselInformationRegistryKey, "Beam (m)", 20); set => Registry.SetValueDouble(VesselInformationRegistryKey, "Beam (m)", value); }
    public double CorridorWidthInMeters { get => Registry.GetValueDouble(VesselInformationRegistryKey, "Corridor Width (m)", 500); set => Registry.SetValueDouble(VesselInformationRegistryKey, "Corridor Width (m)", value); }
    public LicencePeriodOption DefaultENCLicencePeriod { get => (LicencePeriodOption)Registry.GetValueInt(VesselInformationRegistryKey, "Default ENC Licence Period", (int)LicencePeriodOption.Twelve); set => Registry.SetValueDouble(VesselInformationRegistryKey, "Default ENC Licence Period", (int)value); }
    public double LengthInMeters { get => Registry.GetValueDouble(VesselInformationRegistryKey, "Length (m)", 120); set => Registry.SetValueDouble(VesselInformationRegistryKey, "Length (m)", value); }
    public double SafeDepthInMeters { get => Registry.GetValueDouble(VesselInformationRegistryKey, "Safe Depth (m)", 30); set => Registry.SetValueDouble(VesselInformationRegistryKey, "Safe Depth (m)", value); }
    public string AutoRoute_NonDefaultRoutingPoints { get => Registry.GetValue(VesselInformationRegistryKey, "Non-Default Routing Points", ""); set => Registry.SetValue(VesselInformationRegistryKey, "Non-Default Routing Points", value); }
    /// <summary>
    /// Reads and writes the same AntiPiracyRouting value as the property above, so both share one
    /// stored setting and only their fallback differs when it is absent: true here, false there.
    /// </summary>
    public bool AutoRoute_AntiPiracyRouting { get => Registry.GetValue(VesselInformationRegistryKey, "AntiPiracyRouting", true); set => Registry.SetValue(VesselInformationRegistryKey, "AntiPiracyRouting", value); }

    #endregion

    /// <summary>
    /// Without a Velnotro5Senc value the folder is the SENC2 subfolder of the branding's
    /// application data folder.
    /// </summary>
    public string SencFolder => Registry.GetValue(DirectoriesKey, "Velnotro5Senc", $@"{Path.Combine(_brandingService.ApplicationDataFolder, @"SENC2")}");

    public string UcsUrl => Registry.GetValue(WebKey, "UCS2", @"https://ucs.example");

    public string AvailableApplicationVersion
    {
        get => Registry.GetValue(ApplicationVersionCheckKey, "LatestVersion", "");
        set => Registry.SetValue(ApplicationVersionCheckKey, "LatestVersion", value);
    }

    public string ApplicationDownloadUrl
    {
        get => Registry.GetValue(ApplicationVersionCheckKey, "DownloadUrl", "");
        set => Registry.SetValue(ApplicationVersionCheckKey, "DownloadUrl", value);
    }

    public string ApplicationVersionMessage
    {
        get => Registry.GetValue(ApplicationVersionCheckKey, "Message", "");
        set => Registry.SetValue(ApplicationVersionCheckKey, "Message", value);
    }

    public string OverlayTreeCollapsedItems
    {
        get => Registry.GetValue(UIGeneralKey, "OverlayTreeCollapsedItems", string.Empty);
        set => Registry.SetValue(UIGeneralKey, "OverlayTreeCollapsedItems", value);
    }

    public string LastUsedSymbolName
    {
        // Falls back to the name of the Dot point symbol when no symbol has been saved.
        get => Registry.GetValue(UIGeneralKey, "LastPointAnnotationSymbol", OverlayModel.PointSymbolNames.Dot.ToString());
        set => Registry.SetValue(UIGeneralKey, "LastPointAnnotationSymbol", value);
    }

    public string SelectedNavArea
    {
        get => Registry.GetValue(NavWarningKey, "SelectedNavArea", "");
        set => Registry.SetValue(NavWarningKey, "SelectedNavArea", value);
    }

    public string SelectedCoastalArea
    {
        get => Registry.GetValue(NavWarningKey, "SelectedCoastalArea", "");
        set => Registry.SetValue(NavWarningKey, "SelectedCoastalArea", value);
    }

    #endregion Settings

    #region Store

    /// <summary>
    /// The key becomes a value name under the Configuration subkey holding the serialized JSON. The
    /// value is stored before the message is sent, so handlers that read it back get the new value.
    /// </summary>
    void ISettingsStore.Write<T>(string key, T value)
    {
        var json = JsonSerializer.Serialize(value);
        Registry.SetValue($@"{ApplicationKey}\Configuration", key, json);

        _mess?.Send(new SettingsChangedEvent<T>(value));
    }

    /// <summary>
    /// Unlike Read and Write, this works on ApplicationKey\key rather than the Configuration
    /// subkey, with entry passed as the second argument to DeleteKey.
    /// </summary>
    void ISettingsStore.Delete(string key, string entry)
    {
        Registry.DeleteKey($@"{ApplicationKey}\{key}", entry);
    }

    T? ISettingsStore.Read<T>(string key) where T : class
    {
        var value = Registry.GetValue($@"{ApplicationKey}\Configuration", key, string.Empty);

        // A missing or empty value gives default, which is null for the class constraint.
        // Otherwise the stored JSON is deserialized into a new T.
        return string.IsNullOrEmpty(value) ? default : JsonSerializer.Deserialize<T>(value);
    }

    #endregion Store
}
