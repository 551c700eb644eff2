// Stand-in for the VelnoTro update site and registration mail server: starts UpdateSiteServer.
//   mono UpdateSite.exe [site folder] [http port] [smtp port]
// Defaults: the "site" folder beside this program, 8787 and 2626.
using System;
using System.IO;
using System.Threading;

namespace UpdateSite
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site");
            int httpPort = args.Length > 1 ? int.Parse(args[1]) : 8787;
            int smtpPort = args.Length > 2 ? int.Parse(args[2]) : 2626;
            using (var server = new UpdateSiteServer(folder, httpPort, smtpPort))
            {
                server.Start();
                Console.WriteLine("Update site {0} serves {1}", server.Url, folder);
                Console.WriteLine("Registration mail on 127.0.0.1:{0}", server.SmtpPort);
                Console.WriteLine("Settings: [UPDATES] URL={0}  [REGISTRATION] EmailServer=127.0.0.1 EmailServerPort={1}", server.Url, server.SmtpPort);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
