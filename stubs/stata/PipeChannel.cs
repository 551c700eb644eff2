// Stand-in for Stata (see Program.cs): the client end of the program's computation channel, the
// named pipe of the job file's [HEADER] pipe_name (CommonM.ListenForClients is the server).
using System;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Text;

namespace StataStandIn
{
    /// <summary>
    /// One connection for the whole run, one UTF-8 line per message: `TABLE tag`, `DONE tag`,
    /// `dd/MM/yyyy#HH:mm:ss WRITE|ERROR "text"` and at the end `STATA_FINISHED`. When the program does not listen, the lines go to
    /// the console instead, as Stata's own output would.
    /// </summary>
    internal sealed class PipeChannel : IDisposable
    {
        private const int ConnectTimeout = 10000;
        private readonly string _name;
        private NamedPipeClientStream _client;
        private bool _tried;

        public PipeChannel(string name)
        {
            _name = name;
        }

        public void Write(string kind, string text)
        {
            Send(DateTime.Now.ToString("dd/MM/yyyy#HH:mm:ss", CultureInfo.InvariantCulture) + " " + kind + " \"" + text.Replace('"', '\'') + "\"");
        }

        public void Send(string line)
        {
            Console.WriteLine(line);
            if (!_tried && _name.Length > 0)
            {
                _tried = true;
                try
                {
                    _client = new NamedPipeClientStream(".", _name, PipeDirection.Out);
                    _client.Connect(ConnectTimeout);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("pipe " + _name + ": " + e.Message);
                    Dispose();
                }
            }
            if (_client == null) return;
            try
            {
                byte[] b = Encoding.UTF8.GetBytes(line + "\n");
                _client.Write(b, 0, b.Length);
                _client.Flush();
            }
            catch (IOException e)
            {
                Console.Error.WriteLine("pipe " + _name + ": " + e.Message);
                Dispose();
            }
        }

        /// <summary>
        /// The last message: the program stops listening once it has read every line before it.
        /// The stand-in waits for that (the program closes its end) before it exits, so the
        /// program's worker finds every table's status set when the engine is gone.
        /// </summary>
        public void Finish()
        {
            Send("STATA_FINISHED");
            byte[] nothing = Encoding.UTF8.GetBytes("\n");
            for (int i = 0; _client != null && i < ConnectTimeout / 50; i++)
            {
                try
                {
                    System.Threading.Thread.Sleep(50);
                    _client.Write(nothing, 0, nothing.Length);
                    _client.Flush();
                }
                catch (IOException)
                {
                    break;
                }
            }
            Dispose();
        }

        public void Dispose()
        {
            if (_client != null) _client.Dispose();
            _client = null;
        }
    }
}
