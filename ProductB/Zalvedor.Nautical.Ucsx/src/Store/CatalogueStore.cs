using Zalvedor.Nautical.FrameworkExt;
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.Collections;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Zalvedor.Nautical.Ucsx.Store
{
	/// <summary>
	/// Ucs Catalogue repository management
	/// </summary>
	public class CatalogueStore
	{
		private string _rootPath;
		private object _lock = new object();
		private readonly IFileSystem _fileSystem;
		private bool _retainOldVersions = true;
		/// <summary>
		/// Holds one parsed catalogue per provider, loaded by LoadCatalogue on first request.
		/// SaveCatalogue drops the entry so the next read reloads from disk.
		/// </summary>
		private LazyCache<Guid, Catalogue> _cache;
		/// <summary>
		/// Should old versions be retained after an update
		/// </summary>
		public bool RetainOldVersions
		{
			get { return _retainOldVersions; }
			set { _retainOldVersions = value; }
		}

		/// <summary>
		/// Create store management at a specified file system path
		/// </summary>
		/// <param name="rootPath">The root where the AIO store will be located and managed</param>
		public CatalogueStore(string rootPath):this(rootPath, new FileSystemWrapper()){}

		/// <summary>
		/// Create store management at a specified file system path
		/// </summary>
		/// <param name="rootPath">The root where the AIO store will be located and managed</param>
		/// <param name="fileSystem">The file system access abstraction.</param>
		public CatalogueStore(string rootPath, IFileSystem fileSystem)
		{
			_rootPath = rootPath;
			_fileSystem = fileSystem;
			if (!fileSystem.DirectoryExists(rootPath))
			{
				_fileSystem.CreateDirectory(rootPath);
			}
			_cache = new LazyCache<Guid, Catalogue>(LoadCatalogue);
		}

		/// <summary>
		/// Gets the path location of the cell catalogue for a specified provider
		/// </summary>
		/// <param name="provider">The ID for the provider</param>
		/// <returns></returns>
		private string GetCataloguePath(Guid provider)
		{
			// Gives one file per provider directly under the root, e.g. "<provider
			// guid>.catalog.xml". Its directory is the root itself, so the root is recreated if it
			// has been removed.
			var path = Path.Combine(_rootPath, $"{provider}.catalog.xml");
			_fileSystem.CreateDirectory(Path.GetDirectoryName(path));
			return path;
		}

		/// <summary>
		/// Does the store have a cell catalogue for a given provider
		/// </summary>
		/// <param name="provider">The ID of the provider to check</param>
		/// <returns>True if the provider's catalogue has been cached in the store otherwise false</returns>
		public bool HasCatalogue(Guid provider)
		{
			var path = GetCataloguePath(provider);
			return _fileSystem.FileExists(path);
		}

		/// <summary>
		/// Retrieve the cell catalogue from the store for a provider
		/// </summary>
		/// <param name="provider">The provider</param>
		/// <returns>The cell catalogue for this provider</returns>
		/// <exception cref="FileNotFoundException">No catalogue has been saved in the store for this provider</exception>
		public Catalogue GetCatalogue(Guid provider)
		{
			return _cache[provider];
		}

		/// <summary>
		/// The caller owns and must dispose the returned stream. There is no lock here and no
		/// existence check.
		/// </summary>
		internal Stream ReadCatalogue(Guid provider)
		{
			var p = GetCataloguePath(provider);
			return _fileSystem.OpenRead(p);
		}
		private Catalogue LoadCatalogue(Guid provider)
		{
			// Shares the lock with SaveCatalogue so a load cannot read a file that is being moved
			// or rewritten.
			lock (_lock)
			{
				var p = GetCataloguePath(provider);
				// This is how GetCatalogue ends up throwing FileNotFoundException for a provider
				// with no saved file.
				if (!_fileSystem.FileExists(p)) throw new FileNotFoundException(string.Format("Unable to find {0} catalog at {1}", Providers.ProviderName(provider), p));
				using (var fs = ReadCatalogue(provider))
					return Catalogue.ReadXml(fs);
			}
		}

		/// <summary>
		/// Add or update a provider's cell catalogue in the current workspace
		/// </summary>
		/// <param name="provider">The provider ID for the cell catalogue</param>
		/// <param name="catalogueContent">An XML document containing the cell catalogue data</param>
		/// <remarks>If <see cref="RetainOldVersions"/> is set, the current catalogue file is moved to a backup file with an '.old' extension.<para>
		/// The cell catalogue will then be saved into the repository and the cached copy for the provider discarded.</para></remarks>
		public void SaveCatalogue(Guid provider, Stream catalogueContent)
		{
			lock (_lock)
			{
				//archive current version if necessary
				if (_retainOldVersions)
				{
					// When retention is off, the existing file is simply overwritten by Create
					// below.
					ArchiveCatalogue(provider);
				}

				// Makes up to 11 attempts (i = 0 to 10), retrying only on IOException and
				// rethrowing on the last one. Content is copied from the stream's current
				// position.
				for (int i = 0; i <= 10; i++)
				{
					try
					{
						using (var ms = _fileSystem.Create(GetCataloguePath(provider)))
						{
							catalogueContent.CopyTo(ms);
							break;
						}
					}
					catch (IOException)
					{
						if (i == 10) throw;
						// This is a short busy spin, not a timed delay.
						System.Threading.Thread.SpinWait(50);
					}
				}
			}

			//the old one is in the cache, so remove it to be sure
			// (outside the store lock: a cache miss holds the cache lock while it takes this one)
			_cache.Remove(provider);
		}
		/// <summary>
		/// Archives the cell catalogue currently in use by a provider
		/// </summary>
		/// <param name="provider">The provider</param>
		/// <remarks>If there is an existing cell catalogue the file will be moved to an archive file by adding an '.old' extension.<para>If this file already exists it will be deleted and replaced.</para></remarks>
		private void ArchiveCatalogue(Guid provider)
		{
			// Moves rather than copies. Until the new file is written, no catalogue file exists,
			// and HasCatalogue, which takes no lock, reports false during that time.
			var path = GetCataloguePath(provider);
			var bak = path + ".old";
			if (_fileSystem.FileExists(path))
			{
				_fileSystem.DeleteFile(bak);
				while (_fileSystem.FileExists(bak))
					System.Threading.Thread.SpinWait(100);
				//move the current one over - but keep the last one in case
				_fileSystem.Move(path, bak);
				while (_fileSystem.FileExists(path))
					System.Threading.Thread.SpinWait(100);
				_fileSystem.SetAccessRuleProtection(bak, isProtected: false, preserveInheritance: false);
			}
		}
		/// <summary>
		/// Delete the cell catalogue for a specified provider
		/// </summary>
		/// <param name="provider">The ID of the provider whose cell catalogue should be deleted</param>
		/// <returns>A task which completes when the file as successfully deleted</returns>
		internal async Task DeleteCatalogue(Guid provider)
		{
			// Takes no lock and discards any cached catalogue for this provider.
			var path = GetCataloguePath(provider);
			if (_fileSystem.FileExists(path))
			{
				_fileSystem.DeleteFile(path);
				while (_fileSystem.FileExists(path))
				{
					await Task.Delay(100); //wait until the file has been removed
				}
			}
			_cache.Remove(provider);
		}


		/// <summary>
		/// Gets the date of Catalogue for the provider that should be used for an update query.
		/// </summary>
		/// <param name="provider">The provider to check.</param>
		/// <returns>The date of the current set in the store for the provider or <c>null</c> if none exist</returns>
		/// <remarks>If the Catalogue is a Local Outline set then <c>null</c> is returned. Otherwise the Update date of the Catalogue is returned</remarks>
		public DateTime? CatalogueDateForUpdate(Guid provider)
		{
			// Checking first turns a missing file into null instead of a FileNotFoundException. A
			// local outline catalogue also gives null.
			if (!HasCatalogue(provider)) return null;            
			var cat = GetCatalogue(provider);
			if (cat.IsLocalOutline) return null;
			return cat.UpdateDate;
		}

	}
}
