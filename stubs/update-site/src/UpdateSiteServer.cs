// Stand-in for the VelnoTro update web site and its registration mail server (servers that can't
// be had). HTTP: GET and HEAD of the files of one folder (velnotro_site.ini, velnotro_install.exe,
// velnotro_install.md5), whatever path prefix the settings' [UPDATES] URL uses. SMTP: takes the
// registration mails that UInternet sends and keeps each one as a .eml file in <folder>/registrations.
// Both listen on 127.0.0.1 only.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace UpdateSite
{
    public class UpdateSiteServer : IDisposable
    {
        public const string InstallerName = "velnotro_install.exe";
        public const string ChecksumName = "velnotro_install.md5";

        private readonly string _folder;
        private readonly HttpListener _http = new HttpListener();
        private readonly TcpListener _smtp;
        private volatile bool _stopping;

        public UpdateSiteServer(string folder, int httpPort, int smtpPort)
        {
            _folder = Path.GetFullPath(folder);
            HttpPort = httpPort;
            _smtp = new TcpListener(IPAddress.Loopback, smtpPort);
        }

        public int HttpPort { get; private set; }

        public int SmtpPort { get { return ((IPEndPoint)_smtp.LocalEndpoint).Port; } }

        /// <summary>
        /// The value for [UPDATES] URL.
        /// </summary>
        public string Url { get { return "http://127.0.0.1:" + HttpPort + "/"; } }

        public string RegistrationsFolder { get { return Path.Combine(_folder, "registrations"); } }

        public void Start()
        {
            WriteChecksumIfMissing();
            _http.Prefixes.Add(Url);
            _http.Start();
            _smtp.Start();
            new Thread(ServeHttp) { IsBackground = true }.Start();
            new Thread(ServeSmtp) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The site publishes the installer's MD5 beside it; a folder without one gets it here.
        /// </summary>
        private void WriteChecksumIfMissing()
        {
            string installer = Path.Combine(_folder, InstallerName);
            string checksum = Path.Combine(_folder, ChecksumName);
            if (!File.Exists(installer) || File.Exists(checksum)) return;
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(installer))
            {
                string hash = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
                File.WriteAllText(checksum, hash + " *" + InstallerName + "\n");
            }
        }

        private void ServeHttp()
        {
            while (!_stopping)
            {
                HttpListenerContext context;
                try
                {
                    context = _http.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string name = Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath));
            string file = Path.Combine(_folder, name);
            HttpListenerResponse response = context.Response;
            Console.WriteLine("{0} {1}", context.Request.HttpMethod, context.Request.Url.AbsolutePath);
            if (name.Length == 0 || !File.Exists(file))
            {
                response.StatusCode = 404;
                response.Close();
                return;
            }
            byte[] content = File.ReadAllBytes(file);
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = content.Length;
            if (context.Request.HttpMethod != "HEAD")
            {
                response.OutputStream.Write(content, 0, content.Length);
            }
            response.Close();
        }

        private void ServeSmtp()
        {
            while (!_stopping)
            {
                TcpClient client;
                try
                {
                    client = _smtp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    using (client)
                    {
                        TakeMail(client.GetStream());
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// The plain SMTP dialogue: greeting, EHLO/HELO, MAIL, RCPT, DATA up to the "." line, QUIT.
        /// </summary>
        private void TakeMail(NetworkStream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
            writer.WriteLine("220 127.0.0.1 VelnoTro registration stand-in");
            var mail = new StringBuilder();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string command = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                switch (command)
                {
                    case "EHLO":
                    case "HELO":
                        writer.WriteLine("250 127.0.0.1");
                        break;
                    case "MAIL":
                    case "RCPT":
                        mail.AppendLine(line);
                        writer.WriteLine("250 OK");
                        break;
                    case "DATA":
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        mail.AppendLine();
                        while ((line = reader.ReadLine()) != null && line != ".")
                        {
                            mail.AppendLine(line.StartsWith("..") ? line.Substring(1) : line);
                        }
                        Directory.CreateDirectory(RegistrationsFolder);
                        File.WriteAllText(Path.Combine(RegistrationsFolder, DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".eml"), mail.ToString());
                        Console.WriteLine("registration mail received");
                        mail.Clear();
                        writer.WriteLine("250 OK");
                        break;
                    case "QUIT":
                        writer.WriteLine("221 Bye");
                        return;
                    // Any other command, RSET and unknown ones included, gets 250 OK here and
                    // leaves the gathered envelope lines in place, whereas an SMTP server
                    // following RFC 5321 clears the transaction on RSET and rejects commands it
                    // does not recognize.
                    default:
                        writer.WriteLine("250 OK");
                        break;
                }
            }
        }

        public void Dispose()
        {
            _stopping = true;
            try { _http.Close(); } catch (Exception) { }
            try { _smtp.Stop(); } catch (Exception) { }
        }
    }
}
