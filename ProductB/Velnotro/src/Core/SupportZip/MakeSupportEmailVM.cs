/*
 * Drives the support request flow. Start shows the content options, and MakeSupportZipCommand
 * builds a support zip on a worker thread from the chosen options, opens its folder, and then
 * starts a support email asking the user to attach it. BusyMakingSupportZip stops Start and
 * disables the command while a zip is being made. Any failure is logged and shown through
 * ZippingError.
 */
using Velnotro.Abstractions.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.ComponentModel;
using System.Diagnostics;

namespace Velnotro.Core.SupportZip;

public partial class MakeSupportEmailVM
    : ObservableRecipient
{
    [ObservableProperty]
    private bool _showSupportZipOptions = false;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(MakeSupportZipCommand))]
    private bool _busyMakingSupportZip = false;

    [ObservableProperty]
    private bool _showSupportZipCompletion = false;

    [ObservableProperty]
    private string _supportEmailAddress;

    [ObservableProperty]
    private string? _supportZipFilename = string.Empty;

    [ObservableProperty]
    private string? _zippingError;

    [ObservableProperty]
    private bool _includeAENP = false;

    [ObservableProperty]
    private bool _includeChart = false;

    [ObservableProperty]
    private bool _includeChartDetail = false;

    [ObservableProperty]
    private bool _includeWeather = false;

    /// <summary>
    /// This constructor sets only display text; ZipBuilder and MakeSupportZipCommand stay null, so
    /// the zip flow cannot run from an instance made this way.
    /// </summary>
    public MakeSupportEmailVM()
    {
        SupportEmailAddress = "support@lorlavik.com";
        ApplicationName = "App";
    }

    public MakeSupportEmailVM(IBrandingService brandingService, ISettingsService settingsService, IExceptionService exceptionService, ISupportZipBuilder builder)
    {
        BrandingService = brandingService;

        SencPath = settingsService.SencFolder;
        SupportEmailAddress = brandingService.Distributor.SupportEmailAddress;
        ApplicationName = brandingService.ApplicationName;
        ZipBuilder = builder;

        // The async lambda runs as a fire-and-forget void delegate, so every exception has to be
        // caught inside it. The finally block clears BusyMakingSupportZip, which re-enables the
        // command whatever happened.
        MakeSupportZipCommand = new RelayCommand(async () =>
        {
            try
            {
                // Earlier results are cleared before the busy flag is raised, so a repeated run
                // does not show a stale filename or error.
                ZippingError = string.Empty;
                SupportZipFilename = string.Empty;
                ShowSupportZipCompletion = false;

                BusyMakingSupportZip = true;

                string zipFile = await MakeSupportZipAsync();

                ShowSupportZipOptions = false;
                SupportZipFilename = Path.GetFileName(zipFile);
                ShowSupportZipCompletion = true;
                ShowSupportZipOptions = false;


                // The full path from the builder is split: the bare filename goes into the email
                // text, and the directory is opened in the shell.
                var folder = Path.GetDirectoryName(zipFile);

                Process.Start(new ProcessStartInfo { FileName = folder, UseShellExecute = true, Verb = "open" });

                MailClient.SendMail(SupportEmailAddress, ApplicationName + " support",
                    "Please attach " + SupportZipFilename + " to this email and type any other notes here before sending");
            }
            catch (Win32Exception x)
            {
                exceptionService.Log("Making support zip", x);
                ZippingError = x.Message;
            }
            catch (Exception x)
            {
                exceptionService.Log("Making support zip", x);
                ZippingError = x.Message;
            }
            finally
            {
                BusyMakingSupportZip = false;
            }
        }, () => !BusyMakingSupportZip);
    }
    /// <summary>
    /// Reads the Include flags on the worker thread into a SupportZipContent value; for example,
    /// ticking AENP and Weather gives Default | Aenp | Weather. The path the builder returns
    /// becomes the task result.
    /// </summary>
    private async Task<string> MakeSupportZipAsync()
    {
        return await Task.Run(() =>
        {
            SupportZipContent content = SupportZipContent.Default;

            if (IncludeAENP)
            {
                content |= SupportZipContent.Aenp;
            }

            if (IncludeChart)
            {
                content |= SupportZipContent.Charts;
            }

            if (IncludeChartDetail)
            {
                content |= SupportZipContent.ChartsFull;
            }

            if (IncludeWeather)
            {
                content |= SupportZipContent.Weather;
            }

            return ZipBuilder.WriteSupportZip(content);
        });
    }
    public void Start()
    {
        if (!BusyMakingSupportZip)
        {
            // Hides the previous completion message before showing the options; ignored while a
            // zip is in progress.
            ShowSupportZipCompletion = false;
            ShowSupportZipOptions = true;
        }
    }

    public string ApplicationName { get; private set; }

    public ISupportZipBuilder ZipBuilder { get; private set; }



    public RelayCommand MakeSupportZipCommand { get; set; }
    private IBrandingService BrandingService { get; set; }

    public string? SencPath { get; }
}
