/*
 * Opens the user's default mail program with a new message by building a mailto URL and handing it
 * to the shell; any failure is logged as a warning instead of reaching the caller.
 */
using System.Diagnostics;
using System.Text.Encodings.Web;
using Serilog;
using UnauthorizedAccessException = System.UnauthorizedAccessException;

namespace Velnotro.Core;

public static class MailClient
{
    public static void SendMail(string to, string subject, string body)
    {
        try
        {
            var encodedSubject = UrlEncoder.Default.Encode(subject);
            var encodedBody = UrlEncoder.Default.Encode(body);

            string url = $"mailto:{to}?subject={encodedSubject}&body={encodedBody}";

            // Encoded spaces become literal spaces again; every other escape stays.
            url = url.Replace("%20", " ");

            Process.Start(new ProcessStartInfo
            {
                FileName = url,

                #pragma warning disable S4036
                UseShellExecute = true
                #pragma warning restore S4036
            });
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to open mail client");
        }
    }
}
