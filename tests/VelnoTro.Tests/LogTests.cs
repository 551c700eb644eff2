using System;
using System.Diagnostics;
using System.IO;
using VelnoTro.Core.Utils;
using Xunit;

namespace VelnoTro.Tests
{
    // Runs alone: the program's other code writes to Trace too, and those lines would land in the log.
    [CollectionDefinition("Log", DisableParallelization = true)]
    public class LogCollection { }

    [Collection("Log")]
    public class LogTests
    {
        [Fact]
        public void WritesFormattedLinesAndExceptionsToTheLogFile()
        {
            string logName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".log");
            int listeners = Trace.Listeners.Count;
            // Sessions other tests left write to Trace from their finalizers: let those run first.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            try
            {
                Log.SetLogName(logName);
                Log.WriteLine("loaded {0} of {1}", 3, "datasets");
                Log.WriteException(new InvalidOperationException("stata failed"));
                Trace.Listeners[listeners].Close();

                string[] lines = File.ReadAllLines(logName);
                Assert.Matches(@"^\[.+\]\tloaded 3 of datasets$", lines[0]);
                Assert.EndsWith("\tstata failed", lines[1]);
            }
            finally
            {
                while (Trace.Listeners.Count > listeners)
                    Trace.Listeners.RemoveAt(listeners);
                File.Delete(logName);
            }
        }
    }
}
