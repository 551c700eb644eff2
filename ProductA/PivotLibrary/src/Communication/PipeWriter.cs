/*
 * Sends log lines to a named pipe. Each Write method formats the message with the current local
 * time and a tag, then passes the pipe name from the constructor and that line to Client.Connect,
 * with one call per message.
 */
using System;
using Pivot.Communication;

namespace PivotLibrary.Communication
{
    public class PipeWriter : ICommunicationProvider
    {
        /// <summary>
        /// Timestamps read day/month/year, then '#', then 24-hour time. The tag follows, and the
        /// message comes last in double quotes.
        /// </summary>
        private const string WriteTemplate = "{0:dd/MM/yyyy#HH:mm:ss} WRITE \"{1}\"";
        private const string ErrorTemplate = "{0:dd/MM/yyyy#HH:mm:ss} ERROR \"{1}\"";
        private const string PivotTemplate = "{0:dd/MM/yyyy#HH:mm:ss} PIVOT \"{1}\"";
        private readonly string _pipe;

        public PipeWriter(string pipe)
        {
            _pipe = pipe;
        }

        public void WriteInfo(string message)
        {
            Client.Connect(_pipe, String.Format(WriteTemplate, DateTime.Now, message));
        }

        public void WriteError(string message)
        {
            Client.Connect(_pipe, String.Format(ErrorTemplate, DateTime.Now, message));
        }

        public void WriteWarn(string message)
        {
            Client.Connect(_pipe, String.Format(ErrorTemplate, DateTime.Now, message));
        }
        
        public void WritePivot(string message)
        {
            Client.Connect(_pipe, String.Format(PivotTemplate, DateTime.Now, message));
        }
    }
}
