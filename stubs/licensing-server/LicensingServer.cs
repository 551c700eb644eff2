// Stand-in for the licensing web service that Velnotro's LicensingService, UcsTokenProvider and
// ConnectionTest call. It listens on 127.0.0.1 and refuses every activation, licence-update and
// token request, in the forms the client reads as a refusal:
//
//   GET  /api/v1/hello                                   204 with a Date header (the service is up)
//   GET  /api/v1/activate/{machine}/{akr}                401 without Basic credentials, else an
//                                                        ActivationResponse with Status NoValidLicence
//   GET  /api/v1/CheckForUpdatedAKY/{machine}/{akr}/{key} an ActivationResponse with Status NoValidLicence
//   GET  /api/v1/GetUCSToken/{akr}/{keys}                403
//   GET  /api/v1/GetVelnotroLoginToken/{akr}/{key}       403
//   POST /api/v1/ForgottenPassword                       Status NonExistingEmailAddress (it holds no accounts)
//
// It never hands out an activation key or a token.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Linq;
using StandInHost;

namespace LicensingServerStandIn
{
    public sealed class LicensingServer : LocalHttpHost
    {

        public LicensingServer(int port = 0) : base(port)
        {
        }

        protected override void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            var resp = ctx.Response;
            try
            {
                Record(req.HttpMethod + " " + req.Url.AbsolutePath);
                var p = req.Url.AbsolutePath.Trim('/').Split('/');
                var action = p.Length >= 3 && p[0] == "api" && p[1] == "v1" ? p[2].ToLowerInvariant() : "";
                switch (action)
                {
                    case "hello":
                        resp.StatusCode = 204;
                        resp.Headers.Add("Date", DateTime.UtcNow.ToString("R", CultureInfo.InvariantCulture));
                        return;
                    case "activate":
                        var auth = req.Headers["Authorization"];
                        if (auth == null || !auth.StartsWith("Basic ", StringComparison.Ordinal))
                        {
                            resp.StatusCode = 401;
                            return;
                        }
                        SendXml(resp, ActivationRefusal());
                        return;
                    case "checkforupdatedaky":
                        SendXml(resp, ActivationRefusal());
                        return;
                    case "getucstoken":
                    case "getvelnotrologintoken":
                        resp.StatusCode = 403;
                        return;
                    case "forgottenpassword" when req.HttpMethod == "POST":
                        SendXml(resp, new XElement("ForgottenPasswordResponse", new XElement("Status", "NonExistingEmailAddress")));
                        return;
                    default:
                        resp.StatusCode = 404;
                        return;
                }
            }
            catch (Exception e)
            {
                resp.StatusCode = 500;
                var bytes = Encoding.UTF8.GetBytes(e.Message);
                resp.OutputStream.Write(bytes, 0, bytes.Length);
            }
            finally
            {
                resp.Close();
            }
        }

        private static XElement ActivationRefusal() =>
            new XElement("ActivationResponse",
                new XElement("Status", "NoValidLicence"),
                new XElement("StatusMessage", "No valid licence is held for this account"));

        private static void SendXml(HttpListenerResponse resp, XElement xml)
        {
            var bytes = Encoding.UTF8.GetBytes(xml.ToString());
            resp.ContentType = "application/xml";
            resp.ContentLength64 = bytes.Length;
            resp.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
