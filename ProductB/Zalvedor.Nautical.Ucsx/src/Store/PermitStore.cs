using Zalvedor.Core.S63;
using Zalvedor.Nautical.FrameworkExt;
using Zalvedor.Nautical.Ucsx.Permit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ucsx.Store
{
    /// <summary>
    /// Files live under RootPath in one folder per provider GUID: "Directory.xml" plus one
    /// "&lt;userPermit&gt;.txt" per permit, each with a ".old" copy of the version it last
    /// replaced.
    /// </summary>
    public class PermitStore
    {
        readonly IFileSystem _fileSystem;

        public string RootPath { get; private set; }

        internal bool AllVesselPermits { get; }

        public PermitStore(string rootPath, bool allVesselPermits) : this(rootPath, allVesselPermits, new FileSystemWrapper())
        {
        }

        private object _lock = new object();

        public PermitStore(string rootPath, bool allVesselPermits, IFileSystem fileSystem)
        {
            RootPath = rootPath;
            AllVesselPermits = allVesselPermits;
            _fileSystem = fileSystem;

            // The root is created here, but provider subfolders are created lazily by the path
            // helpers.
            if (!_fileSystem.DirectoryExists(rootPath))
                _fileSystem.CreateDirectory(rootPath);
        }

        /// <summary>
        /// Get the path on disk to the permit file for the given user permit, in the folder
        /// for the provider with the given GUID.  Create the containing folder if needed.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="userPermit"></param>
        /// <returns></returns>
        private string GetPermitPath(Guid provider, string userPermit)
        {
            string path = Path.Combine(RootPath, provider.ToString(), $"{userPermit}.txt");
            // Even a read-only query such as HasPermits will create the provider folder as a side
            // effect.
            _fileSystem.CreateDirectory(Path.GetDirectoryName(path)); // ensure it exists, in case someone deletes it
            return path;
        }

        /// <summary>
        /// Determine whether the PermitStore holds a permit file for the given user permit
        /// for the service provider with the given id.
        /// </summary>
        /// <param name="provider">ID of the service provider to query</param>
        /// <param name="userPermit">User permit of the permit file to look for</param>
        /// <returns>true if we hold the permit file concerned</returns>
        public bool HasPermits(Guid provider, string userPermit)
        {
            string path = GetPermitPath(provider, userPermit);
            return _fileSystem.FileExists(path);
        }
            
        /// <summary>
        /// Determine whether the PermitStore holds any permits for the service provider
        /// with the given id.
        /// </summary>
        /// <param name="provider">ID of the service provider to query</param>
        /// <returns>true if we hold any permits for the service provider concerned</returns>
        public bool HasPermits(Guid provider)
        {
            PermitDirectory directory = GetPermitDirectory(provider);

            // A directory file that exists but lists no permits counts the same as no directory at
            // all.
            return directory != null && directory.Permits.Any();
        }

        /// <summary>
        /// Get the PermitDirectory for the service provider with the given id, if we hold one.
        /// </summary>
        /// <param name="provider">ID of the service provider to query</param>
        /// <returns>The PermitDirectory for the service provider concerned; or null</returns>
        public PermitDirectory GetPermitDirectory(Guid provider)
        {
            string path = GetDirectoryPath(provider);
            if (!_fileSystem.FileExists(path))
                return null;

            // The stream is disposed before returning, so ReadXml must fully read the directory
            // before this method exits.
            using (Stream directoryXmlStream = _fileSystem.OpenRead(path))
            {
                return PermitDirectory.ReadXml(directoryXmlStream);
            }
        }

        /// <summary>
        /// Get a PermitFile for the given user permit for the service provider with the given id,
        /// if we hold one.
        /// </summary>
        /// <param name="provider">ID of the service provider to query</param>
        /// <param name="userPermit">User permit of the permit to retrieve</param>
        /// <returns>The PermitFile for the service provider concerned; or null</returns>
        public PermitFile GetPermitFile(Guid provider, string userPermit)
        {
            string path = GetPermitPath(provider, userPermit);
            if (!_fileSystem.FileExists(path))
                return null;

            using (Stream permitXMLStream = _fileSystem.OpenRead(path))
            {
                return PermitFile.FromStream(permitXMLStream);
            }
        }

        private string GetDirectoryPath(Guid provider)
        {
            string path = Path.Combine(RootPath, provider.ToString(), "Directory.xml");
            _fileSystem.CreateDirectory(Path.GetDirectoryName(path)); // ensure it exists, in case someone deletes it
            return path;
        }

        /// <summary>
        /// Update the directory for the service provider with the given id to that given in
        /// the PermitDirectory object provided.  This will overwrite any directory we
        /// already have for the service provider.
        /// </summary>
        /// <param name="provider">ID of the service provider to query</param>
        /// <param name="directory">The new directory to store</param>
        public void UpdateDirectory(Guid provider, PermitDirectory directory)
        {
            // UpdateDirectory and UpdatePermit share this lock, so they cannot interleave; reads,
            // DeletePermit and Reset are not locked.
            lock (_lock)
            {
                string path = GetDirectoryPath(provider);
                // Archiving before the write keeps the previous directory as "Directory.xml.old",
                // which a failed write would otherwise leave with nothing to fall back on.
                ArchiveFile(path);
                var xml = directory.GetXml();
                _fileSystem.WriteXml(xml, path);
            }
        }

        /// <summary>
        /// Update the permit identified in the given metadata record with the given PermitFile data
        /// and write the permit to disk.  The service provider's directory is updated in memory with
        /// the new information provided in the metadata record and returned; it is not written to disk.
        /// 
        /// If the directory has an entry with the same user permit as the given metadata, it will
        /// be replaced.  If there is not such an entry, the metadata will be added.
        /// </summary>
        /// <param name="provider">ID of the service provider to update</param>
        /// <param name="metadata">The permit's new PermitDirectory information</param>
        /// <param name="file">The new contents for the permit</param>
        /// <returns>The updated PermitDirectory</returns>
        public PermitDirectory UpdatePermit(Guid provider, PermitMetadata metadata, PermitFile file)
        {
            lock (_lock)
            {
                // Only the returned directory holds the change; callers must pass it to
                // UpdateDirectory to persist it, or the permit file and directory on disk will
                // disagree.
                PermitDirectory directory = GetPermitDirectory(provider);
                if (directory == null)
                    directory = new PermitDirectory();

                // At most one entry per user permit is kept: an existing match is removed before
                // the new metadata is added, so the directory never holds duplicates for one user
                // permit.
                PermitMetadata oldMetadata = directory.Permits.FirstOrDefault(m => m.UserPermit == metadata.UserPermit);
                if (oldMetadata != null)
                    directory.Permits.Remove(oldMetadata);

                directory.Permits.Add(metadata);

                string path = GetPermitPath(provider, metadata.UserPermit);
                ArchiveFile(path);
                // The write may be disturbed by other access to the same file,
                // so here we just retry on I/O error -- up to 10 times.
                for (int i = 0; i <= 10; i++)
                {
                    try
                    {
                        _fileSystem.WriteAllText(path, file.GetPermitTxt());
                        break;
                    }
                    catch (IOException)
                    {
                        if (i == 10)
                            throw;
                        // SpinWait busy-waits briefly on this thread rather than yielding, while
                        // still holding the lock.
                        Thread.SpinWait(50);
                    }
                }

                return directory;
            }
        }

        /// <summary>
        /// Delete the permit for the given user permit
        /// </summary>
        /// <param name="provider">ID of the service provider to update</param>
        /// <param name="userPermit">User permit of the permit to delete</param>
        internal async Task DeletePermit(Guid provider, string userPermit)
        {
            string path = GetPermitPath(provider, userPermit);

            if (_fileSystem.FileExists(path))
            {
                ArchiveFile(path);
                // We may have to wait for the file to disappear, because it may not
                // be at once relinquished by whatever might be touching it
                // (e.g., antivirus).  For this reason, also, deletions are passed
                // back out asynchronously.
                _fileSystem.DeleteFile(path);

                // This polls every 100 ms with no limit, so the task never completes if the file
                // stays present.
                while (_fileSystem.FileExists(path))
                {
                    await Task.Delay(100);
                }
            }
        }
        private void ArchiveFile(string path)
        {
            // Only one backup generation is kept; each archive overwrites the previous ".old"
            // file.
            string oldFile = path + ".old";
            if (_fileSystem.FileExists(path))
            {
                _fileSystem.DeleteFile(oldFile);
                while (_fileSystem.FileExists(oldFile)) Thread.SpinWait(100);
                _fileSystem.Copy(path, oldFile);
                _fileSystem.SetAccessRuleProtection(oldFile, false, false);
            }
        }

        public void Reset(Guid provider)
        {
            // Only the directory file is archived and removed; permit .txt files stay on disk. A
            // directory with no permits is left in place.
            if (HasPermits(provider))
            {
                string path = GetDirectoryPath(provider);
                ArchiveFile(path);
                _fileSystem.DeleteFile(path);
            }
        }
    }
}
