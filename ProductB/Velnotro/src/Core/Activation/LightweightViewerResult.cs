using System.Diagnostics;
using System.Reflection;
using System.IO;

namespace Velnotro.Core.Activation
{

    /// <summary>
    /// A class for processing results of the AENP LVA (Lightweight Viewer Application).
    /// </summary>
    public class LightweightViewerResult
    {
        /// <summary>
        /// The exit code of the lightweight viewer process.
        /// </summary>
        public int ExitCode { get; set; }

        /// <summary>
        /// The standard output collected from the lightweight viewer process.
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Request a registration token from the AENP LVA.
        /// </summary>
        /// <returns>The exit code of the process and the output</returns>
        public static LightweightViewerResult RequestRegistrationToken()
        {
            LightweightViewerResult result = new LightweightViewerResult();

            var processStartInfo = new ProcessStartInfo()
            {
                // location of VELNOTRO/AENPViewer/UKHO.eNPViewer.console.exe.  requires relative directory structure of release package
                FileName = LVAPath(),

                // LVA subcommand: Get a new registration token
                Arguments = "GetRegistrationToken",

                CreateNoWindow = true,
                UseShellExecute = false,
                ErrorDialog = false,
                WindowStyle = ProcessWindowStyle.Hidden,

                // Redirect stdout.
                RedirectStandardOutput = true
            };

            var process = new Process();
            string details = string.Empty;

            process.StartInfo = processStartInfo;
            // Output lines are joined with no separator. The null Data sent at end of stream
            // appends nothing.
            process.OutputDataReceived += (_, e) => { details += e.Data; }; ;

            // Throws if the executable is missing, and EmailActivation catches this.
            process.Start();
            process.BeginOutputReadLine();
            // The limit is in milliseconds, so 600000 is ten minutes.
            process.WaitForExit(600000); // Arbitrary ten-minute timeout before giving up.

            if (process.HasExited)
            {
                // The parameterless overload also waits for redirected output to drain, so details
                // is complete before it is read.
                process.WaitForExit();
                result.ExitCode = process.ExitCode;
                result.Details = details;
                return result;
            }
            else
            {
                // EmailActivation treats this the same as having no token.
                throw new System.TimeoutException("AENP LVA took too long to return activation code");
            }
        }

        /// <summary>
        /// LVA here refers to the Lightweight Viewer, a reference implementation of the eNPViewer Standard.
        /// </summary>
        /// <returns>Path to LVA</returns>
        public static string LVAPath()
        {
            // The path is relative to this assembly's folder, so the AENPViewer folder must be
            // deployed beside it.
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "AENPViewer", "UKHO.eNPViewer.Console.exe");
        }
    }
}
