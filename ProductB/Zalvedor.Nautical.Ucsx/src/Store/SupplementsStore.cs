using Zalvedor.Nautical.FrameworkExt;
using Zalvedor.Nautical.Ucsx.Model;
using Zalvedor.Nautical.Ucsx.Supplements;
using System;
using System.Collections.Generic;
using System.IO;

namespace Zalvedor.Nautical.Ucsx.Store
{
    /// <summary>
    /// Maintains a local store of service-provider supplementary files identified by name --
    /// usually RTF files such as Warnings.rtf.
    /// 
    /// Each file is stored as a copy of the same object obtained from the server,
    /// together with an integer value or 'weeknum' that identifies the ADVC bulletin
    /// with which the file was last synchronized.
    /// 
    /// Updates are applied only if supplied weeknum is later than the stored weeknum.
    /// </summary>
    public class SupplementsStore
    {
        /// <summary>
        /// Each store instance serves a single provider folder under the given root.
        /// </summary>
        public Guid Provider { get; private set; }
        private string _providerFolder;
        private readonly IFileSystem _fileSystem;

        /// <summary>
        /// Used to open a new SupplementsStore instance. This opens the provider folder if it exists otherwise
        /// it creates a new folder.
        /// </summary>
        /// <param name="rootPath"></param>
        /// <param name="provider"></param>
        public SupplementsStore(string rootPath, Guid provider) : this(rootPath, provider, new FileSystemWrapper())
        {
        }

        /// <summary>
        /// The lock is per instance, so two stores opened on the same folder do not exclude each
        /// other.
        /// </summary>
        private object _lock = new object();

        public bool RetainOldVersions { get; set; } = true;

        public SupplementsStore(string rootPath, Guid provider, IFileSystem fileSystem)
        {
            Provider = provider;
            _fileSystem = fileSystem;
            _providerFolder = Path.Combine(rootPath, provider.ToString());
            _fileSystem.CreateDirectory(_providerFolder);
        }

        private string GetSupplementPath(string supplementName)
        {
            return Path.Combine(_providerFolder, supplementName);
        }

        private SupplementsDirectory GetDirectory()
        {
            // A fresh directory object is built on every call, so each operation sees the index as
            // it is on disk at that moment.
            return new SupplementsDirectory(_providerFolder, _fileSystem);
        }

        /// <summary>
        /// Check whether the provider has this supplement.
        /// </summary>
        /// <param name="supplementName">The supplement name.</param>
        /// <returns>True if the provider has the supplement; otherwise, false.</returns>
        public bool HasSupplement(string supplementName)
        {
            return GetDirectory().Contains(supplementName);
        }

        /// <summary>
        /// List all the supplements the provider holds.
        /// </summary>
        /// <returns>The supplement names.</returns>
        public IEnumerable<string> ListSupplements()
        {
            return GetDirectory().AllSupplements;
        }

        /// <summary>
        /// Get the week number of the supplement we hold.
        /// </summary>
        /// <param name="supplementName">The supplement name.</param>
        /// <returns>The week ID, or null if we don't hold it.</returns>
        public WeekNumber GetHeldWeekNumber(string supplementName)
        {
            lock (_lock)
            {
                // Returns null when the supplement is not held; StoreSupplement relies on that to
                // accept a first copy.
                return GetDirectory().LastUpdated(supplementName);
            }
        }

        /// <summary>
        /// Get a stream to read the data for the supplement indicated.
        /// Returns a null reference if we don't hold the supplement.
        /// Ensures the name, week number and supplement data stay consistent in the case of a cache refresh.
        /// </summary>
        /// <returns>The stream.  The caller should dispose of this after use.</returns>
        public Stream GetSupplement(string supplementName)
        {
            lock (_lock)
            {
                SupplementsDirectory directory = GetDirectory();
                // The index is checked before the file, so a file present on disk but not indexed
                // is treated as not held.
                if (directory.Contains(supplementName))
                {
                    string path = GetSupplementPath(supplementName);
                    if (_fileSystem.FileExists(path))
                    {
                        return _fileSystem.OpenRead(path);
                    }
                    else
                    {
                        // In the case where we got out of sync, and this gives a missing file, just tidy up the index.
                        directory.Remove(supplementName);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Store a new supplement, or update the one we have.  The new one will only be
        /// stored if its week number is newer than the week number of the one we hold (if we already hold one).
        /// </summary>
        /// <param name="supplementName">The supplement name.</param>
        /// <param name="weekNumber">The ADVC week number.</param>
        /// <param name="fileName">The file name of the supplement data</param>
        public void StoreSupplement(string supplementName, WeekNumber weekNumber, string fileName)
        {
            using (Stream data = _fileSystem.OpenRead(fileName))
            {
                StoreSupplement(supplementName, weekNumber, data);
            }
        }

        /// <summary>
        /// Store a new supplement, or update the one we have.  The new one will only be
        /// stored if its week number is newer than the week number of the one we hold (if we already hold one).
        /// </summary>
        /// <param name="supplementName">The supplement name.</param>
        /// <param name="weekNumber">The ADVC week number.</param>
        /// <param name="data">The supplement data.</param>
        internal void StoreSupplement(string supplementName, WeekNumber weekNumber, Stream data)
        {
            lock (_lock)
            {
                // Re-entering the same lock is allowed since C# monitors are reentrant.
                WeekNumber currentWeekNumber = GetHeldWeekNumber(supplementName);
                // Equal or earlier week numbers are silently ignored, so re-delivering the same
                // bulletin does not rewrite the file.
                if (currentWeekNumber == null || currentWeekNumber.IsBefore(weekNumber))
                {
                    string path = GetSupplementPath(supplementName);
                    // With RetainOldVersions off, Create simply overwrites the existing file.
                    if (_fileSystem.FileExists(path) && RetainOldVersions)
                        Archive(path);
                    using (Stream writer = _fileSystem.Create(path))
                    {
                        // The stream is rewound first, so the caller's data must be seekable and
                        // is always copied from its beginning.
                        data.Seek(0, SeekOrigin.Begin);
                        data.CopyTo(writer);
                    }

                    // retain this so that once we are out of the region in which
                    // duplicate downloads may give a falsely updated week number,
                    // we will retain the supplement data
                    GetDirectory().Update(supplementName, weekNumber);
                }
            }
        }

        /// <summary>
        /// Unlike the permit store, this moves rather than copies, so the current file is gone
        /// until Create writes the new one.
        /// </summary>
        void Archive(string path)
        {
            string oldFile = path + ".old";
            _fileSystem.DeleteFile(oldFile);
            _fileSystem.Move(path, oldFile);
        }
    }
}
