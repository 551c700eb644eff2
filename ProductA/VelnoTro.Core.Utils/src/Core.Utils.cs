using System;
using System.Diagnostics;

namespace VelnoTro.Core.Utils
{
    /// <summary>
    /// a standardized error descriptor
    /// </summary>
    [Serializable]
    public class ErrorDescriptor
    {
        /// <summary>
        /// provide a key to recognize error descriptor in a chain of exceptions
        /// </summary>
        public const string KEY = "ErrorDescriptor";

        private const string DEFAULT_ERROR_SECTION = "GRID";

        /// <summary>
        /// error tag used inside MLResources
        /// </summary>
        public string Tag { get; protected set; }

        /// <summary>
        /// optional parameters for error replacements
        /// </summary>
        public string[] Parameters { get; protected set; }

        /// <summary>
        /// the section to use for error replacements
        /// </summary>
        public string Section { get; set; }

        /// <summary>
        /// inits the instance
        /// </summary>
        /// <param name="tag">error tag to be used in lkp_termin</param>
        /// <param name="parameters">optional parameters to replace inside error message</param>
        public ErrorDescriptor(string tag, params string[] parameters)
        {
            this.Tag = tag;
            this.Parameters = parameters;
            // Every new descriptor starts in the default section; callers change Section
            // afterwards when the message lives elsewhere.
            this.Section = DEFAULT_ERROR_SECTION;
        }
    }

  /// <summary>
  /// adds some support to easy logging, combining DotNet.Trace with Regional timestamps
  /// </summary>
  public static class Log
  {
        /// <summary>
        /// enables use of a file as logsource
        /// </summary>
        /// <param name="logName">file name to use</param>
        public static void SetLogName(string logName)
        {
            if (!string.IsNullOrEmpty(logName))
            {
                // Each call adds another listener and none is ever removed, so calling this twice
                // with one name opens the file twice and writes every line to both.
                TextWriterTraceListener txtTraceListener = new TextWriterTraceListener(logName);
                Trace.Listeners.Add(txtTraceListener);
            }
        }

        /// <summary>
        /// writes an exception to the trace stream with timestamp
        /// </summary>
        /// <param name="ex">exception to write</param>
        public static void WriteException(Exception ex)
        {
            WriteTimeStamp();

            // A null ex throws NullReferenceException here, after the timestamp has already been
            // written.
            Trace.WriteLine(ex.Message);
            Trace.WriteLine(ex.StackTrace);
            Trace.WriteLine("");
            // Flushing after each entry keeps the log file complete if the process ends abruptly,
            // at the cost of a write per call.
            Trace.Flush();
        }

        /// <summary>
        /// utiliy function easying string.format, using DotNet.Trace.WriteLine
        /// </summary>
        public static void WriteLine(string message, params object[] args)
        {
            WriteTimeStamp();
            // Braces in message are format items, so a message with literal braces and no matching
            // args throws FormatException; double them to print them.
            Trace.WriteLine(string.Format(message, args));
            Trace.Flush();
        }

        /// <summary>
        /// utiliy function easying string.format, using DotNet.Trace.WriteLine
        /// </summary>
        public static void JustWriteLine ( string message, params object[] args )
        {
          Trace.WriteLine ( string.Format ( message, args ) );
          Trace.Flush ();
        }

        /// <summary>
        /// writes a timestamp in format "[DATE TIME]\t" into the trace, without carriage return
        /// </summary>
        private static void WriteTimeStamp()
        {
            // DateTime.Now is read twice, so a call that straddles midnight can pair one day's
            // date with the next day's time. Both parts use the current culture's short patterns,
            // so the stamp has no seconds and its layout changes with regional settings.
            Trace.Write(string.Format("[{0} {1}]\t", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString()));
        }
    }
}
