/*
 * A single Logger writes messages to the TraceListener most recently passed to Configure. The
 * listener is static and volatile, so a listener set on one thread is seen by the others.
 */
using System;
using System.Diagnostics;

namespace PivotLibrary
{
    using PivotLibrary.Communication;

    public sealed class Logger : ILogger
    {
        private static volatile TraceListener _traceListener;

        public static void Configure(TraceListener traceListener)
        {
            _traceListener = traceListener;
        }

        public static Logger Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new Logger();
                        }
                    }
                }

                return instance;
            }
        }

        private Logger()
        {
        }

        public void LogLine(string message)
        {
            _traceListener.WriteLine(message);
        }

        public void Log(string message)
        {
            _traceListener.Write(message);
        }

        public void LogTableException(Exception exception, int tableLength)
        {
            // Pads "EXCEPTION" with dots to width 50 - tableLength. A 30-character table name
            // gives width 20, i.e. 11 dots then EXCEPTION. Negative widths become 0, and widths up
            // to 9 add no dots.
            LogLine("EXCEPTION".PadLeft(Math.Max(0, 50 - tableLength), '.'));
            LogLine("                          " + exception.Message);
            LogLine(string.Empty);
        }


        private static object syncRoot = new object();
        public static Logger instance = new Logger();
    }
}
