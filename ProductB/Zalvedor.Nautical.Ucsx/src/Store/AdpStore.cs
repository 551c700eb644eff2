/*
 * Keeps one permits JSON document and an XML metadata file holding its last-updated time in a
 * "Permits" folder below a root directory. UpdatePermits writes both files and takes the timestamp
 * from the JSON itself. PermitDate reads that timestamp back only when the permits file also
 * exists. Before either file is overwritten or deleted, ArchiveFile copies it to a sibling ".old"
 * file, so one previous version of each is kept.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Linq;
using Zalvedor.Nautical.FrameworkExt;
using System.Text.Json.Nodes;

namespace Zalvedor.Nautical.Ucsx.Store
{
    public class AdpStore
    {
        public string RootPath { get; private set; }
        private readonly IFileSystem _fileSystem;

        public AdpStore(string rootPath) : this(rootPath, new FileSystemWrapper())
        {
        }

        object _lock = new();

        /// <summary>
        /// Creates the root directory when it is missing; the Permits subfolder is created later by
        /// the path helpers.
        /// </summary>
        public AdpStore(string rootPath, IFileSystem fileSystem)
        {
            RootPath = rootPath;
            _fileSystem = fileSystem;
            bool rootPathExists = _fileSystem.DirectoryExists(rootPath);
            if (!rootPathExists)
                _fileSystem.CreateDirectory(rootPath);
        }

        /// <summary>
        /// Creates the Permits folder on every call, so callers can write to the returned path
        /// without checking for it first.
        /// </summary>
        private string GetPermitPath()
        {
            var permitPath = Path.Combine(RootPath,"Permits","adpPermits.json");
            _fileSystem.CreateDirectory(Path.GetDirectoryName(permitPath));
            return permitPath;
        }

        private string GetPermitMetadataPath()
        {
            var permitPath = Path.Combine(RootPath,"Permits","adpMetadata.xml");
            _fileSystem.CreateDirectory(Path.GetDirectoryName(permitPath));
            return permitPath;
        }

        public bool HasPermits()
        {
            var permitPath = GetPermitPath();
            var exists = _fileSystem.FileExists(permitPath);
            return exists;
        }

        /// <summary>
        /// Returns null when no permits have been stored, otherwise the whole file as text.
        /// </summary>
        public string GetPermits()
        {
            var permitPath = GetPermitPath();
            if (!_fileSystem.FileExists(permitPath)) return null;
            using (var stream = _fileSystem.OpenRead(permitPath))
            using (var sr = new StreamReader(stream))
            {
                return sr.ReadToEnd();
            }
        }

        /// <summary>
        /// Yields null when either file is missing or the metadata has no LastUpdated attribute,
        /// because the nullable cast turns a missing attribute into null instead of throwing.
        /// </summary>
        public DateTime? PermitDate()
        {
            if (!HasPermits())
                return null;
            var permitDateFile = GetPermitMetadataPath();
            if (!_fileSystem.FileExists(permitDateFile))
                return null;
            DateTime? dt;
            using (var stream = _fileSystem.OpenRead(permitDateFile))
            {
                var xElement = XElement.Load(stream);
                dt = (DateTime?)xElement.Attribute("LastUpdated");
            }
            return dt;
        }

        internal void UpdatePermits(string permitsJson)
        {
            // The lock keeps concurrent updates from interleaving, so the permits file and its
            // metadata are written as a pair.
            lock (_lock)
            {
                string permitPath = GetPermitPath(); 
                ArchiveFile(permitPath);
                _fileSystem.WriteAllText(permitPath, permitsJson);
                // update the last updated date.
                string path = GetPermitMetadataPath();
                ArchiveFile(path);
                var json = JsonNode.Parse(permitsJson);
                // Uses the JSON's own lastUpdated value; when that property is absent, the current
                // UTC time is recorded instead, so {"permits":[]} stores now.
                var lastupdated = (DateTimeOffset ?)json["lastUpdated"] ?? DateTime.UtcNow;
                var permitDateInfo = new XElement("adpMetaData");
                permitDateInfo.Add(new XAttribute("LastUpdated",lastupdated));
                _fileSystem.WriteXml(permitDateInfo, path);
            }
        }

        /// <summary>
        /// Archives and then deletes the permits file and then its metadata, polling every 100 ms
        /// until each deletion shows on disk before going on.
        /// </summary>
        internal async Task DeletePermit(Guid provider, string userPermit)
        {
            var path = GetPermitPath();
            
            var fileInfo = new FileInfo(path);
            if (fileInfo.Exists)
            {
                ArchiveFile(fileInfo.FullName);
                fileInfo.Delete();
                while (File.Exists(fileInfo.FullName))
                {
                    await Task.Delay(100);
                }
            }

            var metadataPath = GetPermitMetadataPath();
            var metaInfo = new FileInfo(metadataPath);
            if (metaInfo.Exists)
            {
                ArchiveFile(metaInfo.FullName);
                metaInfo.Delete();
                while (File.Exists(metaInfo.FullName))
                {
                    await Task.Delay(100);
                }
            }
        }

        /// <summary>
        /// A path that does not exist gets no backup. Otherwise any earlier ".old" copy is deleted,
        /// and the loop spins until it is gone so the copy starts from an absent target.
        /// </summary>
        private void ArchiveFile(string path)
        {
            var bakpath = path + ".old";
            if (_fileSystem.FileExists(path))
            {
                _fileSystem.DeleteFile(bakpath);
                while (_fileSystem.FileExists(bakpath))
                {
                    System.Threading.Thread.SpinWait(100);
                }
                _fileSystem.Copy(path, bakpath);
                _fileSystem.SetAccessRuleProtection(bakpath,false,false);
            }
        }
    }
}
