// Part of the stand-ins in stubs/: the HttpListener host that the local server stand-ins
// (licensing-server, ucs-server) share. It listens on 127.0.0.1, records each request as the
// server describes it, and hands each request to the server's Handle on its own task.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace StandInHost
{
    public abstract class LocalHttpHost : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<string> _requests = new List<string>();
        private Task _loop;

        protected LocalHttpHost(int port)
        {
            Port = port != 0 ? port : FreePort();
            _listener.Prefixes.Add(BaseUrl);
        }

        public int Port { get; }

        public string BaseUrl => $"http://127.0.0.1:{Port}/";

        /// <summary>
        /// Every request received, as the server recorded it.
        /// </summary>
        public IReadOnlyList<string> Requests
        {
            get { lock (_requests) return _requests.ToList(); }
        }

        public void Start()
        {
            _listener.Start();
            _loop = Task.Run(Loop);
        }

        public void Dispose()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }
            _listener.Close();
            _loop?.Wait(TimeSpan.FromSeconds(5));
        }

        protected void Record(string request)
        {
            lock (_requests)
            {
                _requests.Add(request);
            }
        }

        protected abstract void Handle(HttpListenerContext ctx);

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private async Task Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Handle(ctx));
            }
        }
    }
}
