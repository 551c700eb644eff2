/*
 * Builds a support zip from files under a root folder. Callers chain the Include methods and
 * AddExtra to register whole folders, recent files, list-only folders, single files and extra text
 * entries, fill General, then call MakeZip. Existence and age are checked when a subject is
 * registered, but folder contents are read only while the zip is written. MakeZip writes a listing
 * of excluded files with sizes and hashes, then General.txt, then the included files under paths
 * relative to RootPath, then the extras.
 */
using Zalvedor.Nautical.FrameworkExt.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Velnotro.Core.SupportZip
{
    public class LogZip
    {
        List<LogSubject> Subjects { get; } = new List<LogSubject>();
        List<ExtraFile> Extras { get; } = new List<ExtraFile>();

        public StringBuilder General { get; private set; } = new StringBuilder();

        public LogZip(string rootpath)
        {
            RootPath = rootpath;
        }

        /// <summary>
        /// Relative paths are joined to RootPath. A rooted path is returned unchanged, while
        /// subPath is rewritten for display: with root C:\Logs, "C:\Logs\App\a.log" becomes
        /// "App\a.log". A rooted path outside the root becomes just its file name. The prefix test
        /// is case-sensitive.
        /// </summary>
        private string CombinePath(ref string subPath)
        {
            if (Path.IsPathRooted(subPath))
            {
                var full = subPath;
                if (subPath.StartsWith(RootPath))
                {
                    subPath = subPath.Substring(RootPath.Length).Trim('\\');
                    return full;
                }
                subPath = Path.GetFileName(subPath);
                return full;
            }
            return Path.Combine(RootPath, subPath);
        }

        public LogZip IncludeContentsOf(string subfolder)
        {
            var path = this.CombinePath(ref subfolder);
            if (Directory.Exists(path))
            {
                this.Subjects.Add(new LogSubject() { SubPath = subfolder, Path = path, IsFile = false, Include = true });
            }
            return this;
        }

        /// <summary>
        /// Only top-level files written strictly after now minus within are added, each as its own
        /// file subject. A file stamped exactly at the cutoff is left out.
        /// </summary>
        public LogZip IncludeContentsOf(string subfolder, TimeSpan within)
        {
            var path = this.CombinePath(ref subfolder);
            if (Directory.Exists(path))
            {
                var cutOff = DateTime.UtcNow - within;
                foreach (var file in Directory.EnumerateFiles(path, "*", SearchOption.TopDirectoryOnly))
                {
                    if (File.GetLastWriteTimeUtc(file) > cutOff)
                    {
                        this.Subjects.Add(new LogSubject() { SubPath = subfolder + "\\" + Path.GetFileName(file), Path = file, IsFile = true, Include = true });
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// Include false means the folder's files are listed by size and hash rather than copied.
        /// </summary>
        public LogZip IncludeFileListFor(string subfolder)
        {
            var path = this.CombinePath(ref subfolder);
            if (Directory.Exists(path))
            {
                this.Subjects.Add(new LogSubject() { SubPath = subfolder, Path = path, IsFile = false, Include = false });
            }
            return this;
        }

        /// <summary>
        /// A missing file is still registered, with Include false, so it shows up as "file absent"
        /// in the listing.
        /// </summary>
        public LogZip IncludeFile(string fileSubPath)
        {
            var path = this.CombinePath(ref fileSubPath);
            this.Subjects.Add(new LogSubject() { SubPath = fileSubPath, Path = path, IsFile = true, Include = File.Exists(path) });
            return this;
        }

        public LogZip AddExtra(string path, string content)
        {
            Extras.Add(new ExtraFile(path, content));
            return this;
        }

        public string RootPath { get; }

        /// <summary>
        /// The sequence is lazy, so each enumeration lists the registered folders again,
        /// recursively.
        /// </summary>
        internal IEnumerable<LogSubject> ToFiles()
        {
            foreach (var sub in this.Subjects)
            {
                if (sub.IsFile)
                {
                    yield return sub;
                }
                else
                {
                    // directory, get files
                    var files = Directory.EnumerateFiles(sub.Path, "*.*", SearchOption.AllDirectories).ToArray();
                    foreach (var f in files)
                    {
                        // Expanded files take the folder's Include flag and have no SubPath.
                        yield return new LogSubject() { Path = f, Include = sub.Include, IsFile = true };
                    }
                }
            }
        }

        /// <summary>
        /// The trailing backslash makes the base a directory in the Uri, so C:\Logs and
        /// C:\Logs\App\a.log give "App\a.log".
        /// </summary>
        internal static string MakeRelativePath(string pathBase, string pathTarget)
        {
            var uriFrom = new Uri(pathBase + @"\");
            var uriTo = new Uri(pathTarget);
            return uriFrom.MakeRelativeUri(uriTo).OriginalString.Replace('/', '\\');
        }

        /// <summary>
        /// Only subjects with Include false are listed.
        /// </summary>
        internal static string Contents(IEnumerable<LogSubject> subjects)
        {
            var sb = new StringBuilder();
            foreach (var s in subjects)
            {
                if (!s.Include)
                {
                    sb.AppendLine(NameSizeAndHash(s.Path));
                }
            }
            return sb.ToString();
        }

        internal static string NameSizeAndHash(string path)
        {
            // write name, size, hash
            var fi = new FileInfo(path);
            if (fi.Exists)
            {
                // Format: the path, a tab, the length in bytes, then the MD5 value from the
                // GetMD5Hash extension.
                return $"{path}\t{fi.Length} bytes MD5 {fi.GetMD5Hash()}";
            }
            return path + "\tfile absent";
        }

        public void MakeZip(Stream stream)
        {
            // leaveOpen true keeps the caller's stream open. The central directory is written when
            // the archive is disposed at method exit.
            using var archive = new ZipArchive(stream, ZipArchiveMode.Create, true);
            var files = this.ToFiles();

            {
                // The block disposes the writer and the entry stream before the next CreateEntry,
                // because create mode allows only one open entry at a time.
                string notIncluded = Contents(files);
                using var zipStream = archive.CreateEntry("FilesNotIncluded.txt").Open();
                using var writer = new StreamWriter(zipStream);
                writer.Write(notIncluded);
            }

            {
                string genInfo = this.General.ToString();
                using var zipStream = archive.CreateEntry("General.txt").Open();
                using var writer = new StreamWriter(zipStream);
                writer.Write(genInfo);
            }

            foreach (var filepath in files.Where(f => f.Include).Select(f => f.Path))
            {
                var rel = MakeRelativePath(this.RootPath, filepath);
                using var zipStream = archive.CreateEntry(rel).Open();
                // FileShare.ReadWrite lets log files that are still open for writing elsewhere be
                // read.
                using var st = File.Open(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                st.CopyTo(zipStream);
            }

            foreach( var ex in this.Extras)
            {
                // The extra's path is used verbatim as the entry name.
                using var writer = new StreamWriter(archive.CreateEntry(ex.Path).Open());
                writer.Write(ex.Content);
            }
        }

        internal record struct ExtraFile(string Path, string Content);
        /// <summary>
        /// Include true means the file is copied into the zip. False means it is only listed in
        /// FilesNotIncluded.txt.
        /// </summary>
        internal struct LogSubject
        {
            public string SubPath;
            public string Path;
            public bool IsFile;
            public bool Include;
        }
    }
}
