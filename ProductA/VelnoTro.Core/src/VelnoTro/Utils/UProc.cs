using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Runtime.InteropServices;

namespace VelnoTro.Utils
{
    /// <summary>
    /// Process helpers: the single running copy of the program and the processes it started.
    /// </summary>
    public static class UProc
    {
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool NativeSetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Brings the window to the front. There is no user32 under Mono; the window then stays where it is.
        /// </summary>
        public static void SetForegroundWindow(IntPtr hWnd)
        {
            try
            {
                NativeSetForegroundWindow(hWnd);
            }
            catch (DllNotFoundException) { }
            catch (EntryPointNotFoundException) { }
        }

        /// <summary>
        /// True when another copy of the program runs; its window is brought to the front.
        /// </summary>
        public static bool SwitchToAnotherRunningVelnoTro
        {
            get
            {
                Process current = Process.GetCurrentProcess();
                foreach (Process p in Process.GetProcessesByName(current.ProcessName))
                {
                    if (p.Id == current.Id) continue;
                    SetForegroundWindow(p.MainWindowHandle);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The processes this program started (Stata and the like), found through WMI; none where WMI is missing.
        /// </summary>
        public static List<Process> GetChildProcesses()
        {
            var result = new List<Process>();
            try
            {
                string query = "SELECT ProcessId FROM Win32_Process WHERE ParentProcessId=" + Process.GetCurrentProcess().Id;
                using (var searcher = new ManagementObjectSearcher(query))
                {
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        try
                        {
                            result.Add(Process.GetProcessById(Convert.ToInt32(mo["ProcessId"])));
                        }
                        catch (ArgumentException) { }
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("GetChildProcesses: " + e.Message);
            }
            return result;
        }

        public static void KillProcessList(List<Process> processes)
        {
            foreach (Process p in processes)
            {
                try
                {
                    if (!p.HasExited) p.Kill();
                }
                catch (InvalidOperationException) { }
                catch (System.ComponentModel.Win32Exception) { }
            }
        }
    }
}
