using System;
using System.Diagnostics;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using VelnoTro.Config;
using VelnoTro.Core.Config;

namespace VelnoTro.Utils
{
    /// <summary>
    /// Web access and the e-mail registration: the address is kept in the settings
    /// ([REGISTRATION] Email, Sent) and mailed to the registration address when the program is online.
    /// </summary>
    public static class UInternet
    {
        public static WebClient GetNewWebClient()
        {
            var wc = new WebClient();
            if (wc.Proxy != null) wc.Proxy.Credentials = CredentialCache.DefaultCredentials;
            return wc;
        }

        public static bool InternetIsPermitted()
        {
            return true;
        }

        public static bool InternetConnectionExists
        {
            get { return InternetIsPermitted() && NetworkInterface.GetIsNetworkAvailable(); }
        }

        /// <summary>
        /// True when the address answers a HEAD request with success.
        /// </summary>
        public static bool CheckWebFileExists(string url)
        {
            try
            {
                var request = WebRequest.Create(url);
                request.Method = "HEAD";
                using (request.GetResponse())
                {
                    return true;
                }
            }
            catch (WebException)
            {
                return false;
            }
            catch (UriFormatException)
            {
                return false;
            }
        }

        public static bool IsValidEmailAddress(string address)
        {
            return !string.IsNullOrEmpty(address) && Regex.IsMatch(address, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// Keeps the address as not yet sent and sends it now if the program is online.
        /// </summary>
        public static void QuietlyRegisterEmailAddress(string email)
        {
            PreserveRegistration(email, false);
            TrySendPendingRegistrationIfNeeded();
        }

        public static void PreserveRegistration(string email, bool sent)
        {
            Configuration.WriteStringValue(RegStatus.reg_section, "Email", email);
            Configuration.WriteStringValue(RegStatus.reg_section, "Sent", sent ? "1" : "0");
            Configuration.CommitIniSettings();
        }

        /// <summary>
        /// Mails a pending registration; on failure it stays pending for the next try.
        /// </summary>
        public static void TrySendPendingRegistrationIfNeeded()
        {
            if (RegStatus.GetRegistrationStatus() != RegistrationStatus.Pending || !InternetConnectionExists)
                return;
            string email = Configuration.ReadStringValue(RegStatus.reg_section, "Email", "");
            try
            {
                // [REGISTRATION] EmailServer/EmailServerPort point the registration at another mail server.
                string server = Configuration.ReadStringValue(RegStatus.reg_section, "EmailServer", Configuration.Const_EmailServer);
                int port = Configuration.ReadInt32Value(RegStatus.reg_section, "EmailServerPort", Configuration.Const_EmailServerPort);
                using (var client = new SmtpClient(server, port))
                using (var message = new MailMessage(Configuration.Const_EmailFrom, Configuration.Const_EmailTo1))
                {
                    message.Subject = "VelnoTro registration";
                    message.Body = email + Environment.NewLine + Configuration.GetThisInstallationID();
                    client.Send(message);
                }
                PreserveRegistration(email, true);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Registration not sent: " + e.Message);
            }
        }
    }
}
