/*
 * Gathers diagnostic text about the running application, the machine and user, clocks, the OS, the
 * current process and its modules, several WMI hardware classes and the given registry keys, and
 * appends it all to a caller-supplied StringBuilder. Make is the entry point: MakeSafe writes the
 * sections in a fixed order, puts blank lines between them and ends with an end-of-file marker.
 * Each value goes through Add, which turns a retriever's result or exception into one "heading:
 * value" line, so one failing value never stops the report. Each section method also catches
 * errors around its enumeration.
 */
using Microsoft.Win32;
using System;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Security.Principal;
using System.Text;

namespace Velnotro.Core.SupportZip
{
    internal class GeneralInformation
    {
        /// <summary>
        /// The builder is only appended to, never cleared. Passing no keys gives an empty array, so
        /// the registry section is just its separator.
        /// </summary>
        public GeneralInformation(StringBuilder sb, params RegistryKey[] regkeys)
        {
            _sb = sb;
            _reg = regkeys;
        }

        /// <summary>
        /// Catches anything that escapes MakeSafe. Text already appended stays in the builder,
        /// followed by one failure line.
        /// </summary>
        public void Make()
        {
            try
            {
                MakeSafe();
            }
            catch (Exception err)
            {
                _sb.AppendLine($"Failure while making general notes, {err.Message} ({err.GetType()}) ");
            }
        }

        void MakeSafe()
        {
            this.Add("Application path", () => System.Reflection.Assembly.GetExecutingAssembly().Location);
            this.Add("VersionInfo", () =>
            {
                var v = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                return $"file {v.FileVersion} prod {v.ProductVersion} copyright {v.LegalCopyright}";
            });
            this.Sep();
            this.Add("Machine name", () => Environment.MachineName);
            this.Add("System Up Time", () =>
            {
                using var uptime = new System.Diagnostics.PerformanceCounter("System", "System Up Time");
                // The first sample of a performance counter has no earlier sample to compare with
                // and typically reads 0, so only the second reading is used.
                uptime.NextValue(); //call this an extra time before reading its value
                // The counter is in seconds, so 90061 is reported as 1.01:01:01.
                return TimeSpan.FromSeconds((double)uptime.NextValue());
            });
            this.Add("Current user", () => WindowsIdentity.GetCurrent().Name);
            this.Add("SID", () => System.DirectoryServices.AccountManagement.UserPrincipal.Current.Sid);

            this.Sep();
            this.Add("Time now", () => DateTimeOffset.Now.ToString(CultureInfo.InvariantCulture));
            this.Add("UTC now", () => DateTimeOffset.UtcNow.ToString(CultureInfo.InvariantCulture));
            // TimeZoneInfo's ToString yields its display name.
            this.Add("Timezone", () => TimeZoneInfo.Local);

            this.Sep();
            this.AddOS();
            this.Sep();
            this.AddProcess();
            this.Sep();
            this.AddWMI();
            this.Sep();
            this.AddRegistry();
            this.Sep();
            _sb.AppendLine("----end-of-file----");
        }

        /// <summary>
        /// Queries processor, computer system, physical memory, disk drive and network adapter
        /// objects in that order. An exception stops the remaining queries, but lines already
        /// written are kept.
        /// </summary>
        private void AddWMI()
        {
            try
            {
                using var mos1 = new ManagementObjectSearcher("select * from Win32_Processor");
                foreach (ManagementObject obj in mos1.Get())
                    this.AddManObj(obj);

                using var mos2 = new ManagementObjectSearcher("select * from Win32_ComputerSystem");
                foreach (ManagementObject obj in mos2.Get())
                    this.AddManObj(obj);

                using var mos3 = new ManagementObjectSearcher("select * from Win32_PhysicalMemory");
                foreach (ManagementObject obj in mos3.Get())
                    this.AddManObj(obj);

                using var mos4 = new ManagementObjectSearcher("select * from Win32_DiskDrive");
                foreach (ManagementObject obj in mos4.Get())
                    this.AddManObj(obj);

                using var mos5 = new ManagementObjectSearcher("select * from Win32_NetworkAdapter");
                foreach (ManagementObject obj in mos5.Get())
                    this.AddManObj(obj);
            }
            catch (Exception err)
            {
                _sb.AppendLine($"Failed getting WMI information, {err.Message} ({err.GetType()}) ");
            }
        }

        /// <summary>
        /// Writes the WMI class name as a subheading, then each property on an indented line. Null
        /// values print as "null", and array values print only their type name.
        /// </summary>
        private void AddManObj(ManagementObject obj)
        {
            this.SubHead(obj.ClassPath.ClassName);
            foreach (PropertyData prop in obj.Properties)
                this.Add(" " + prop.Name, () => prop.Value);
        }

        void AddRegistry()
        {
            try
            {
                // A failure on one key skips every later key in the array.
                foreach (RegistryKey key in _reg)
                {
                    AddRegKey(key);
                }
            }
            catch (Exception err)
            {
                _sb.AppendLine($"Failed getting registry information, {err.Message} ({err.GetType()}) ");
            }
        }

        /// <summary>
        /// Walks depth first, so a key's subkeys are written before its own values. Keys without
        /// values get no subheading. Subkeys that OpenSubKey cannot return are skipped.
        /// </summary>
        private void AddRegKey(RegistryKey regkey)
        {
            foreach (var sk in regkey.GetSubKeyNames())
            {
                var it = regkey.OpenSubKey(sk);
                if (it != null)
                    AddRegKey(it);
            }

            var valnames = regkey.GetValueNames();
            if (valnames.Any())
            {
                // RegistryKey.ToString gives the full key name, including its hive root.
                SubHead(regkey.ToString());
                foreach (var valname in valnames)
                {
                    this.Add(" " + valname, () => regkey.GetValue(valname));
                }
            }

        }

        private void AddOS()
        {
            try
            {
                var os = Environment.OSVersion;
                // The method group converts to Func<object>, so a WMI failure becomes this line's
                // value.
                this.Add("OS Name", GetOSFriendlyName);
                this.Add("Version String", () => os.VersionString);
                this.Add("Service Pack", () => os.ServicePack);
            }

            catch (Exception err)
            {
                _sb.AppendLine($"Failed to get OSVersion information, {err.Message} ({err.GetType()}) ");
            }

        }

        /// <summary>
        /// Takes the Caption of the first operating-system object. Returns the empty string if the
        /// query yields none.
        /// </summary>
        private static string GetOSFriendlyName()
        {
            string result = string.Empty;
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem");
            foreach (ManagementObject os in searcher.Get())
            {
                result = os["Caption"].ToString();
                break;
            }
            return result;
        }

        private void AddProcess()
        {
            try
            {
                var process = System.Diagnostics.Process.GetCurrentProcess();
                this.SubHead("Process");
                // Add runs each retriever at once, so a property that throws costs only its own
                // line.
                this.Add("Starttime", () => process.StartTime.ToString(CultureInfo.InvariantCulture));
                this.Add("WorkingSet-bytes", () => process.WorkingSet64);
                this.Add("TotalProcessorTime", () => process.TotalProcessorTime);

                this.SubHead("Modules");
                // Tuple fields: file name, file version, product version, directory.
                var datas = new System.Collections.Generic.List<(string, string, string, string)>();
                foreach (System.Diagnostics.ProcessModule m in process.Modules)
                {
                    var n = System.IO.Path.GetFileName(m.FileName);
                    var p = System.IO.Path.GetDirectoryName(m.FileName);
                    // A missing version becomes the empty string, so the width calculation below
                    // always has a length.
                    var v = m.FileVersionInfo?.FileVersion?.ToString() ?? String.Empty;
                    var vp = m.FileVersionInfo?.ProductVersion?.ToString() ?? String.Empty;
                    datas.Add((n, v, vp, p));
                }
                // Each column is one wider than its longest entry. For names "a.dll" and
                // "kernel32.dll", the width is 13, so "a.dll" gets 8 spaces. Max throws
                // InvalidOperationException on an empty list, and that is caught below.
                var maxNameWidth = 1 + datas.Select(m => m.Item1.Length).Max();
                var maxVerWidth = 1 + datas.Select(m => m.Item2.Length).Max();
                var maxProdWidth = 1 + datas.Select(m => m.Item3.Length).Max();
                foreach (var m in datas)
                {
                    _sb.Append(m.Item1.PadRight(maxNameWidth));
                    _sb.Append(m.Item2.PadRight(maxVerWidth));
                    _sb.Append(m.Item3.PadRight(maxProdWidth));
                    // The directory is the last column, so it is not padded.
                    _sb.AppendLine(m.Item4);
                }
            }
            catch (Exception err)
            {
                _sb.AppendLine($"Failed getting process information, {err.Message} ({err.GetType()}) ");
            }
        }

        private void SubHead(string v)
        {
            _sb.AppendLine(v);
        }

        void Sep()
        {
            _sb.AppendLine();
        }

        /// <summary>
        /// The line is always written. On an exception, the message and exception type take the
        /// place of the value.
        /// </summary>
        public void Add(string heading, Func<object> retriever)
        {
            string info;
            try
            {
                var o = retriever();
                if (o == null)
                    info = "null";
                else info = o.ToString();
            }
            catch (Exception err)
            {
                info = $"{err.Message} ({err.GetType()})";
            }
            _sb.Append(heading);
            _sb.Append(": ");
            _sb.AppendLine(info);
        }

        StringBuilder _sb;
        RegistryKey[] _reg;
    }
}
