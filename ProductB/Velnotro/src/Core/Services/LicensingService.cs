/*
 * Holds the current Licence and replaces it through online activation, a licence file, a server
 * refresh or deactivation. The constructor builds the first licence from the stored activation key
 * and this machine's hardware identities, and reads the assembly's file version and creation time
 * for later requests. Every replacement goes through ChangeLicence, which swaps the property and
 * then sends two messenger events. Server calls use the service URL from settings, the sanitised
 * machine name and a freshly built activation request text.
 */
using Velnotro.Abstractions.Services;
using Velnotro.Core.Activation;
using Velnotro.Core.Events;
using Velnotro.Core.Exceptions;
using Velnotro.Hardware;
using Velnotro.Settings;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Velnotro.Core.Services
{
    public class LicensingService : ILicensingService, Abstractions.Services.ILicensingService<Licence>
    {
        /// <summary>
        /// File version of the executing assembly, sent as the applicationVersion query value.
        /// </summary>
        private string _applicationVersion;
        /// <summary>
        /// Creation time of the assembly file on disk, fed into every ActivationKeyRequest.
        /// </summary>
        private DateTime _buildDate;
        private IBrandingService _brandingService;
        private IExceptionService _exceptionService;

        public LicensingService(IMessenger messenger, ISettingsService settingsService, IHttpClientFactory httpClientFactory, IBrandingService brandingService, IExceptionService exceptionService)
        {
            Messenger = messenger;
            Settings = settingsService;
            HttpClientFactory = httpClientFactory;
            var key = Settings.ActivationKey;
            // With no stored key the hardware identities are not read at all.
            if (string.IsNullOrWhiteSpace(key))
            {
                Licence = new Licence();
            }
            else
            {
                var ids = HardwareIdentity.Read();
                Licence = new Licence(key, ids);
            }

            var myAssembly = Assembly.GetExecutingAssembly();
            var myVersion = FileVersionInfo.GetVersionInfo(myAssembly.Location);
            _applicationVersion = myVersion.FileVersion;

            var fi = new FileInfo(myAssembly.Location);
            _buildDate = fi.CreationTimeUtc;

            _brandingService = brandingService;
            _exceptionService = exceptionService;
        }

        public IMessenger Messenger { get; }
        private ISettingsService Settings { get; }
        private IHttpClientFactory HttpClientFactory { get; }
        public bool IsActivated => this.Licence.IsActivated;
        public bool SubscriptionActive => this.Licence.SubscriptionActive;

        public bool SubscriptionExpiring => this.Licence.SubscriptionExpiring;

        public Licence Licence { get; private set; }

        public string ApplicationVersion => _applicationVersion;

        public string ActivationKeyRequestText()
        {
            // Built with the current UTC time, so the text differs between calls.
            var request = new ActivationKeyRequest(_buildDate, DateTime.UtcNow);            
            return request.ToString();
        }

        public async Task ActivateAsync(String email, String password)
        {
            var request = new ActivationKeyRequest(_buildDate, DateTime.UtcNow);
            var serviceUrl = this.Settings.VelnotroServiceUrl;
            var url = $"{serviceUrl}/api/v1/activate/{SanitisedMachineName()}/{request.ToString()}?applicationVersion={_applicationVersion}";
            var msg = new HttpRequestMessage(HttpMethod.Get, url);
            var authToken = email + ":" + password;
            // Basic authentication: "email:password" encoded with Encoding.Default, then base64.
            authToken = Convert.ToBase64String(Encoding.Default.GetBytes(authToken));
            msg.Headers.Authorization = new AuthenticationHeaderValue("Basic", authToken);

            using var httpClient = HttpClientExtensions.CreateDefault(HttpClientFactory);
            using var httpResponse = await httpClient.SendAsync(msg);
            // A 401 is turned into a readable message before EnsureSuccessStatusCode would throw a
            // generic error.
            if (httpResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                throw new VelnotroActivationException("Username or password incorrect");
            }
            httpResponse.EnsureSuccessStatusCode();
            var ar = new ActivateResponse(await httpResponse.Content.ReadAsStringAsync());
            if (ar.NoValidLicence)
                throw new VelnotroActivationException("No Valid Licence");
            if (!ar.Success)
            {
                Serilog.Log.Error("Activation failed - status {status}", ar.StatusMessage);
                throw new VelnotroActivationException("Unknown problem with activation response");
            }

            var lic = new Licence(ar.AKY, HardwareIdentity.Read());

            // Settings are written before ChangeLicence, so by the time the events are sent they
            // already hold the new key and vessel details.
            Settings.ActivationKey = ar.AKY;
            StoreVesselInfomation(ar);     
            ChangeLicence(lic);
        }

        private void ChangeLicence(Licence newLicence)
        {
            var oldLicence = Licence;
            // The property is assigned before the events go out, so recipients reading Licence see
            // the new one; AcceptChangedLicenceEvent is sent before LicenceChangeCompletedEvent.
            Licence = newLicence;

            Messenger.Send(new AcceptChangedLicenceEvent(oldLicence, newLicence));
            Messenger.Send(new LicenceChangeCompletedEvent(oldLicence, newLicence));
        }


        public void ActivateFromFile(string fileContents)
        {
            // The file holds base64 text; Convert.FromBase64String throws FormatException on
            // invalid input.
            var data = Convert.FromBase64String(fileContents);
            var ar = new ActivateResponse(Encoding.UTF8.GetString(data));

            if (ar.NoValidLicence)
                throw new Exception("No Valid Licence");
            if (!ar.Success)
                throw new Exception("Unknown Error");

            var ids = HardwareIdentity.Read();

            var lic = new Licence(ar.AKY, ids);
            // The Licence constructor leaves IsActivated false when the key does not decode
            // against these hardware identities, which is reported as the wrong computer.
            if (!lic.IsActivated)
                throw new Exception("This licence file is not for this computer");
            // Both checks run before anything is stored or changed.
            if (lic.HasExpired)
                throw new Exception("This licence file has expired");
            Settings.ActivationKey = ar.AKY;
            StoreVesselInfomation(ar);     
            ChangeLicence(lic);

            // Update AENP Permits if supplied with activation
            if (!String.IsNullOrWhiteSpace(ar.AenpPermits))
            {
                try
                {
                    // Despite its name this is the permits file path; CreateDirectory also
                    // succeeds when the folder already exists.
                    var folder = _brandingService.ApplicationDataFolder + "\\AENP\\Permits\\aenpPermits.json";
                    if (!File.Exists(folder))
                        Directory.CreateDirectory(Path.GetDirectoryName(folder));
                    File.WriteAllText(folder, ar.AenpPermits);
                    Messenger.Send(new AenpUpdatedEvent(AenpChange.Permits));
                }
                catch (Exception ex)
                {
                    // A permits failure is only logged, since the licence change has already
                    // happened.
                    _exceptionService.Display(ErrorDisplayTarget.Log, "Updating AENP permits during activation", ex);
                }
            }
        }

        private string SanitisedMachineName()
        {
            return SanitiseMachineName(Environment.MachineName);
        }

        internal string SanitiseMachineName(string machineName)
        {
            // "A:B&C" becomes "A-B&C", then URL-encoded to "A-B%26C", so it fits in a URL path
            // segment.
            var sanitised = machineName.Replace(':', '-');

            // Also encode as a URL, which will replace & % etc
            return WebUtility.UrlEncode(sanitised);
        }

        public async Task ForgotPasswordAsync(string email)
        {
            var url = this.Settings.VelnotroServiceUrl + "/api/v1/ForgottenPassword";
            var data = new Dictionary<string, string>()
            {
                { "emailAddress", email },
            };
            var content = new FormUrlEncodedContent(data);

            using var httpClient = HttpClientExtensions.CreateDefault(HttpClientFactory);
            using var response = await httpClient.PostAsync(url, content);

            response.EnsureSuccessStatusCode();
            var raw = await response.Content.ReadAsStringAsync();

            // The reply is XML with a Status element; success and any status other than the two
            // named ones return normally.
            var xd = XElement.Parse(raw);
            var status = xd.Element("Status").Value;
            if (status == "SuccessfulResetTokenGeneration")
            {
            }
            else if (status == "NonExistingEmailAddress")
            {
                throw new Exception("Unknown email address");
            }
            else if (status == "Unknown")
            {
                throw new Exception("An error occurred");
            }
        }

        private void StoreVesselInfomation(ActivateResponse response)
        {
            this.Settings.VesselName = response.VesselName;
            this.Settings.VesselImoNumber = response.ImoNumber;
        }

        public string ActivationFileText(string startUpKey)
        {
            // Offline counterpart to ActivateAsync: the same machine name, request text and
            // version, packed for sending by email.
            return EmailActivation.EmailActivationRequestBase64(startUpKey,
                SanitisedMachineName(), ActivationKeyRequestText(), _applicationVersion);
        }

        public async Task<String> GetWebsiteLoginToken()
        {
            // Empty string when not activated or offline; null when the server answers with a
            // non-success status.
            if (!IsActivated)
                return String.Empty;
            if (!Settings.OnlineEnabled)
                return String.Empty;

            // IMPORTANT - keep the activation key out of messages that may be dumped to a log or similar
            var info = ActivationKeyRequestText();
            var uri = new Uri(Settings.VelnotroServiceUrl).Append("api/v1/GetVelnotroLoginToken", info, Settings.ActivationKey).AbsoluteUri;
            using (HttpClient httpClient = new HttpClient())
            {
                using (HttpResponseMessage responseMessage = await httpClient.GetAsync(uri))
                {
                    if (responseMessage.IsSuccessStatusCode)
                    {
                        var str = await responseMessage.Content.ReadAsStringAsync();
                        // System.Text.Json matches property names case-sensitively by default, so
                        // the JSON must contain "Token".
                        var dict = JsonSerializer.Deserialize<LoginTokenRequestResponse>(str);
                        return dict.Token;
                    }
                }
            }
            return null;
        }

        public async Task<Boolean> CheckForUpdatedLicence(bool tagAsUserRequested)
        {
            // Returns true when the licence was replaced (updated or cleared), false when not
            // activated or the server reports no update.
            if (!IsActivated)
                return false;

            // IMPORTANT - keep the activation key out of messages that may be dumped to a log or similar
            var url = $"{Settings.VelnotroServiceUrl}/api/v1/CheckForUpdatedAKY/{SanitisedMachineName()}/{ActivationKeyRequestText()}/{Settings.ActivationKey}?applicationVersion={_applicationVersion}";
            var request = new HttpRequestMessage(HttpMethod.Get, url);

            // An empty-valued header marks the refresh as user-requested.
            if (tagAsUserRequested)
                request.Headers.Add("X-CS-ManualAKYRefresh", "");

            using (var httpClient = HttpClientExtensions.CreateDefault(HttpClientFactory))
            {
                using (var httpResponse = await httpClient.SendAsync(request))
                {
                    httpResponse.EnsureSuccessStatusCode();
                    var ar = new ActivateResponse(await httpResponse.Content.ReadAsStringAsync());
                    if (ar.Success)
                    {
                        this.Settings.VesselName = ar.VesselName;
                        this.Settings.VesselImoNumber = ar.ImoNumber;
                        this.Settings.ActivationKey = ar.AKY;
                        var ids = HardwareIdentity.Read();
                        ChangeLicence(new Licence(ar.AKY, ids));
                    }
                    else
                    {
                        // Not new licence, i.e. already up to date
                        if (ar.NoUpdatedLicence)
                            return false;
                        if (ar.NoValidLicence)
                        {
                            // Falls back to an unactivated licence; the stored activation key is
                            // not cleared here.
                            ChangeLicence(new Licence());
                        }
                        else
                        {
                            // Any other failure surfaces the server's error text.
                            throw new Exception(ar.Error);
                        }
                    }
                    return true;
                }
            }
        }

        public void Deactivate()
        {
            // The licence is swapped and the events are sent first, then the stored key is deleted
            // through ISettingsStore, then the chart caches.
            ChangeLicence(new Licence());

            ((ISettingsStore)this.Settings).Delete("Licensing", "Activation Key");

            DeleteSencFolders();
        }

        private void DeleteSencFolders()
        {
            // Only the Info and UCS subfolders of SENC2 are removed, each recursively and only if
            // present.
            var resFolder = Path.Combine(_brandingService.ApplicationDataFolder, "SENC2", "Info");
            if (Directory.Exists(resFolder))
                Directory.Delete(resFolder, true);
            var cacheFolder = Path.Combine(_brandingService.ApplicationDataFolder, "SENC2", "UCS");
            if (Directory.Exists(cacheFolder))
                Directory.Delete(cacheFolder, true);
        }

        /// <summary>
        /// Shape of the JSON reply from the login-token endpoint.
        /// </summary>
        public class LoginTokenRequestResponse
        {
            public String Token { get; set; }
        }
    }
}
