/*
 * Drives LicensingService, UcsTokenProvider, Licence and ConnectionTest against local HTTP servers
 * and crafted activation files. Each test builds its own AppServicesTestBed and points the service
 * URL at a local listener. It then checks both the error raised and that nothing was stored in the
 * settings. ExpiredKey builds a key bound to one hardware identity, and ActivationFile wraps it in
 * the base64 XML that ActivateFromFile reads.
 */
using System.Text;
using System.Xml.Linq;
using LicensingServerStandIn;
using Velnotro.Core;
using Velnotro.Core.Exceptions;
using Velnotro.Core.Services;
using Velnotro.Hardware;

namespace Velnotro.Tests;

/// <summary>
/// Velnotro's licensing: activation and tokens against the licensing service stand-in, which refuses
/// them, and activation from a file, which refuses a key for another machine or an expired one.
/// </summary>
public class AppLicensingTests
{
    /// <summary>
    /// Builds a fresh service over the bed's messenger, settings, HTTP client factory and branding,
    /// so nothing carries over between tests.
    /// </summary>
    private static LicensingService Licensing(AppServicesTestBed bed) =>
        new(bed.Messenger, bed.Settings, bed.HttpClientFactory, bed.Branding, new AppExceptionService(bed.Messenger));

    [Fact]
    public async Task Activation_and_a_chart_service_token_are_refused_by_the_licensing_service()
    {
        using var bed = new AppServicesTestBed();
        using var server = new LicensingServer();
        server.Start();
        // The URL is stored without its trailing slash.
        bed.Settings.VelnotroServiceUrl = server.BaseUrl.TrimEnd('/');
        var licensing = Licensing(bed);

        var refusal = await Assert.ThrowsAsync<VelnotroActivationException>(() => licensing.ActivateAsync("master@example.com", "secret"));
        Assert.Equal("No Valid Licence", refusal.Message);
        Assert.False(licensing.IsActivated);
        Assert.Equal(string.Empty, bed.Settings.ActivationKey);
        // The refused activation made exactly one request.
        Assert.StartsWith("GET /api/v1/activate/", Assert.Single(server.Requests));

        var tokens = new UcsTokenProvider(licensing, bed.HttpClientFactory, bed.Settings);
        // The token provider asks the same server, and the refusal surfaces as an
        // HttpRequestException.
        await Assert.ThrowsAsync<HttpRequestException>(() => tokens.GetToken());
        Assert.StartsWith("GET /api/v1/GetUCSToken/", server.Requests.Last());
    }

    [Fact]
    public async Task An_unactivated_licence_asks_the_service_for_nothing_and_unknown_addresses_get_no_reset()
    {
        using var bed = new AppServicesTestBed();
        using var server = new LicensingServer();
        server.Start();
        bed.Settings.VelnotroServiceUrl = server.BaseUrl.TrimEnd('/');
        var licensing = Licensing(bed);

        Assert.False(await licensing.CheckForUpdatedLicence(true));
        Assert.Equal(string.Empty, await licensing.GetWebsiteLoginToken());
        // Neither call sent a request while no licence was activated.
        Assert.Empty(server.Requests);

        var e = await Assert.ThrowsAsync<Exception>(() => licensing.ForgotPasswordAsync("nobody@example.com"));
        Assert.Equal("Unknown email address", e.Message);
    }

    /// <summary>
    /// A key of the licence schema for the given identity whose subscription ended in 2021: it is
    /// not valid anywhere.
    /// </summary>
    private static string ExpiredKey(ulong identity)
    {
        // Fields are appended in this order. The second date is the one read back as
        // SubscriptionExpiry in the test below, and the remaining values are passed as they stand.
        var data = new KeyData();
        data.Append(new DateTime(2020, 1, 1));
        data.Append(new DateTime(2021, 1, 1));
        data.Append(0u);
        data.Append(false);
        data.Append(0x00C0FFEEu);
        data.Append((byte)0);
        data.Append(0x1FFFFu);
        data.Append(false);
        // The key is tied to the given identity, and the test below shows that it does not decode
        // against any other.
        return new Key(identity, data, 3).CipherText();
    }

    /// <summary>
    /// StatusMessage repeats Status, and ActivationKey is empty when no key is given. The XML text
    /// is UTF-8 encoded and then base64 encoded.
    /// </summary>
    private static string ActivationFile(string status, string key = null) =>
        Convert.ToBase64String(Encoding.UTF8.GetBytes(new XElement("ActivationResponse",
            new XElement("Status", status), new XElement("StatusMessage", status),
            new XElement("ActivationKey", key ?? ""), new XElement("VesselName", "MV Test")).ToString()));

    [Fact]
    public void An_activation_file_for_another_machine_or_with_an_expired_key_is_refused()
    {
        using var bed = new AppServicesTestBed();
        var licensing = Licensing(bed);
        // Only the first identity read for this machine is used to build the matching key.
        var thisMachine = HardwareIdentity.Read();

        // A key made for another identity is refused as not for this computer, although it is also
        // expired.
        var other = Assert.Throws<Exception>(() => licensing.ActivateFromFile(ActivationFile("SuccessfulActivation", ExpiredKey(0x0123456789ABCDEFUL))));
        Assert.Equal("This licence file is not for this computer", other.Message);

        var expired = Assert.Throws<Exception>(() => licensing.ActivateFromFile(ActivationFile("SuccessfulActivation", ExpiredKey(thisMachine[0]))));
        Assert.Equal("This licence file has expired", expired.Message);

        // The file's text is "NoValidLicence" while the error reads "No Valid Licence", so the
        // service supplies its own wording rather than echoing the file.
        var refused = Assert.Throws<Exception>(() => licensing.ActivateFromFile(ActivationFile("NoValidLicence")));
        Assert.Equal("No Valid Licence", refused.Message);

        // None of the three files changed the activation, the stored key or the vessel name.
        Assert.False(licensing.IsActivated);
        Assert.Equal(string.Empty, bed.Settings.ActivationKey);
        Assert.Null(bed.Settings.VesselName);
    }

    [Fact]
    public void A_key_decodes_only_against_the_identity_it_was_made_for_and_counts_as_expired_after_its_date()
    {
        var key = ExpiredKey(0x0123456789ABCDEFUL);

        // With no matching identity the key does not decode, so the licence is not activated and
        // counts as expired.
        var elsewhere = new Licence(key, new ulong[] { 0x0FEDCBA987654321UL });
        Assert.False(elsewhere.IsActivated);
        Assert.True(elsewhere.HasExpired);

        // Any identity in the list may match, and here it is the second one.
        var there = new Licence(key, new ulong[] { 0x0FEDCBA987654321UL, 0x0123456789ABCDEFUL });
        Assert.True(there.IsActivated);
        Assert.Equal(new DateTime(2021, 1, 1), there.SubscriptionExpiry);
        Assert.True(there.HasExpired);
        Assert.False(there.SubscriptionActive);
        Assert.False(there.SubscriptionExpiring);
        Assert.True(there.AENP && there.EcdisRouteChecking);
    }

    [Fact]
    public async Task Connection_test_succeeds_against_the_licensing_service_and_fails_without_it()
    {
        using var bed = new AppServicesTestBed();
        using var server = new LicensingServer();
        server.Start();
        bed.Settings.VelnotroServiceUrl = server.BaseUrl.TrimEnd('/');

        Assert.Equal(ConnectionTestResult.ResultType.Success, (await new ConnectionTest(bed.Settings, bed.HttpClientFactory).Perform()).Result);

        // Once the server is disposed, the same test reports failure.
        server.Dispose();
        Assert.Equal(ConnectionTestResult.ResultType.Failed, (await new ConnectionTest(bed.Settings, bed.HttpClientFactory).Perform()).Result);
    }

    [Fact]
    public async Task Connection_test_behind_a_captive_portal_reports_the_portal_address()
    {
        using var bed = new AppServicesTestBed();
        // Port 0 lets the system choose a free port, which is read and then released so that
        // HttpListener can take it.
        var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        port.Start();
        var baseUrl = $"http://127.0.0.1:{((System.Net.IPEndPoint)port.LocalEndpoint).Port}";
        port.Stop();
        using var portal = new System.Net.HttpListener();
        portal.Prefixes.Add(baseUrl + "/");
        portal.Start();
        _ = Task.Run(async () =>
        {
            while (portal.IsListening)
            {
                var ctx = await portal.GetContextAsync();
                // Every path except /login is redirected to /login.
                if (ctx.Request.Url.AbsolutePath == "/login") ctx.Response.StatusCode = 200;
                else ctx.Response.Redirect(baseUrl + "/login");
                ctx.Response.Close();
            }
        });
        bed.Settings.VelnotroServiceUrl = baseUrl;

        var result = await new ConnectionTest(bed.Settings, bed.HttpClientFactory).Perform();

        Assert.Equal(ConnectionTestResult.ResultType.Portal, result.Result);
        // The result carries the address the redirect led to.
        Assert.Equal(baseUrl + "/login", result.Redirect);
    }
}
