using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace VelnoTro.Utils
{
    /// <summary>
    /// File helpers. The program's temporary files and folders (the session among them) live in
    /// a VELNOTRO folder under the user's temp folder.
    /// </summary>
    public static class UFile
    {
        private static string TempRoot
        {
            get { return Path.Combine(Path.GetTempPath(), "VELNOTRO"); }
        }

        private static string NewTempName(string prefix)
        {
            Directory.CreateDirectory(TempRoot);
            // The name records the process that owns it (see OwnerRuns).
            return Path.Combine(TempRoot, prefix + "_" + Process.GetCurrentProcess().Id + "_" + Guid.NewGuid().ToString("N").Substring(0, 12));
        }

        /// <summary>
        /// True while the process whose id the name records still runs.
        /// </summary>
        private static bool OwnerRuns(string entry)
        {
            string[] parts = Path.GetFileName(entry).Split('_');
            int id;
            if (parts.Length < 3 || !int.TryParse(parts[parts.Length - 2], out id)) return false;
            try
            {
                Process.GetProcessById(id).Dispose();
                return true;
            }
            catch (ArgumentException) { return false; }
        }

        /// <summary>
        /// Creates an empty file and returns its name.
        /// </summary>
        public static string MyGetTempFileName(string prefix)
        {
            string name = NewTempName(prefix) + ".tmp";
            File.WriteAllBytes(name, new byte[0]);
            return name;
        }

        /// <summary>
        /// Creates a folder and returns its name with a trailing separator.
        /// </summary>
        public static string MyGetNewTempFolderName(string prefix)
        {
            string name = NewTempName(prefix);
            Directory.CreateDirectory(name);
            return name + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Deletes what earlier runs left in the temp folder; what this run made, what a running copy of
        /// the program owns (its session among them), or what is in use, stays.
        /// </summary>
        public static void CleanTempFiles()
        {
            if (!Directory.Exists(TempRoot)) return;
            DateTime started = Process.GetCurrentProcess().StartTime.ToUniversalTime();
            foreach (string entry in Directory.GetFileSystemEntries(TempRoot))
            {
                try
                {
                    if (Directory.GetLastWriteTimeUtc(entry) >= started || OwnerRuns(entry)) continue;
                    if (Directory.Exists(entry)) Directory.Delete(entry, true);
                    else File.Delete(entry);
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
        }

        /// <summary>
        /// True when the file is gone afterwards (also when there was none).
        /// </summary>
        public static bool SafeDelete(string fileName)
        {
            try
            {
                if (File.Exists(fileName)) File.Delete(fileName);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            return !File.Exists(fileName);
        }

        /// <summary>
        /// Copies over an existing file; false when the copy failed.
        /// </summary>
        public static bool TryCopyOverwrite(string source, string destination)
        {
            try
            {
                File.Copy(source, destination, true);
                return true;
            }
            catch (IOException) { return false; }
            catch (UnauthorizedAccessException) { return false; }
        }

        /// <summary>
        /// The file's text, or an empty string when it cannot be read.
        /// </summary>
        public static string SafeFileToString(string fileName)
        {
            try
            {
                return File.ReadAllText(fileName);
            }
            catch (IOException) { return string.Empty; }
            catch (UnauthorizedAccessException) { return string.Empty; }
        }

        public static string GetMD5HashFromFile(string fileName)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(fileName))
            {
                var sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(stream))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// True for a zip archive (the .adam module files are zips).
        /// </summary>
        public static bool IsZipFileType(string fileName)
        {
            var head = new byte[4];
            using (var stream = File.OpenRead(fileName))
            {
                if (stream.Read(head, 0, 4) < 4) return false;
            }
            return head[0] == 'P' && head[1] == 'K' && head[2] == 3 && head[3] == 4;
        }

        /// <summary>
        /// True for an address on the web rather than a local file.
        /// </summary>
        public static bool IsWebFile(this string fileName)
        {
            return fileName.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                || fileName.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                || fileName.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsFileLocked(FileInfo file)
        {
            try
            {
                using (file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo target)
        {
            Directory.CreateDirectory(target.FullName);
            foreach (FileInfo fi in source.GetFiles())
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
            foreach (DirectoryInfo sub in source.GetDirectories())
                CopyDirectory(sub, target.CreateSubdirectory(sub.Name));
        }

        /// <summary>
        /// Deletes everything inside the folder; the folder itself stays.
        /// </summary>
        public static void ClearDirectory(string folder)
        {
            var di = new DirectoryInfo(folder);
            if (!di.Exists) return;
            foreach (FileInfo fi in di.GetFiles())
                fi.Delete();
            foreach (DirectoryInfo sub in di.GetDirectories())
                sub.Delete(true);
        }
    }
}
