using Zalvedor.Nautical.FrameworkExt;
using System;
using System.IO;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Zalvedor.Nautical.Ucsx.Store
{
	/// <summary>
	/// AENP repository management
	/// </summary>
	public class AenpStore
	{
		/// <summary>
		/// Root of the Aenp store
		/// </summary>
		public string RootPath { get; private set; }

		private readonly IFileSystem _fileSystem;
		private object _lock = new object();

		/// <summary>
		/// Create store management at a specified file system path
		/// </summary>
		/// <param name="rootPath">The root where the AIO store will be located and managed</param>
		public AenpStore(string rootPath):this(rootPath, new FileSystemWrapper()){}

		/// <summary>
		/// Create store management at a specified file system path
		/// </summary>
		/// <param name="rootPath">The root where the AIO store will be located and managed</param>
		/// <param name="fileSystem"></param>
		public AenpStore(string rootPath, IFileSystem fileSystem)
		{
			RootPath = rootPath;
			_fileSystem = fileSystem;
			if (!_fileSystem.DirectoryExists(rootPath))
			{
				_fileSystem.CreateDirectory(rootPath);
			}
		}

		/// <summary>
		/// Gets the path location of the Permits for this store
		/// </summary>
		/// <returns></returns>
		private string GetPermitPath()
		{
			// Every call creates the Permits folder if it is missing, so even the read-only
			// HasPermits and GetPermits leave that folder behind.
			var path = Path.Combine(RootPath, "Permits", "aenpPermits.json");
			_fileSystem.CreateDirectory(Path.GetDirectoryName(path));
			return path;
		}

		/// <summary>
		/// Gets the path location of the Permits metadata for this store
		/// </summary>
		/// <returns></returns>
		private string GetPermitMetadataPath()
		{
			var path = Path.Combine(RootPath, "Permits", "aenpMetadata.xml");
			_fileSystem.CreateDirectory(Path.GetDirectoryName(path));
			return path;
		}
		/// <summary>
		/// Has permits been saved to the store
		/// </summary>
		/// <returns>True if permits file exists otherwise false</returns>
		public bool HasPermits()
		{
			var p = GetPermitPath();
			return _fileSystem.FileExists(p);
		}

		/// <summary>
		/// The permits, if saved
		/// </summary>
		/// <returns>A string containing the JSON permit collection if it has been saved, otherwise <c>null</c></returns>
		/// <remarks>This is the raw string as downloaded from the AENP server </remarks>
		public string GetPermits()
		{
			var path = GetPermitPath();
			if (!_fileSystem.FileExists(path)) return null;
			using (var s = _fileSystem.OpenRead(path))
			using (var sr = new StreamReader(s))
				return sr.ReadToEnd();
		}

		/// <summary>
		/// The last date permits were updated in the repository
		/// </summary>
		/// <returns>A DateTime value if permits and their metadata have been saved otherwise <c>null</c></returns>
		public DateTime? PermitDate()
		{
			// A date is only returned when both the permit file and its metadata file exist;
			// either one missing gives null.
			if (!HasPermits())
				return null;
			var path = GetPermitMetadataPath();
			if (!_fileSystem.FileExists(path))
				return null;
			using (var fs = _fileSystem.OpenRead(path))
			{
				var xDoc = XElement.Load(fs);
				// The explicit XAttribute cast yields null when the attribute is absent, rather
				// than throwing.
				return (DateTime?)xDoc.Attribute("LastUpdated");
			}
		}

		/// <summary>
		/// Update the permits stored in the repository
		/// </summary>
		/// <param name="permitsJson">The permits to save as a JSON document</param>
		/// <remarks>If there are existing permits already saved then the current saved permit set will be copied to a file named 'aenpPermits.json.old' in the appropriate permit directory. If that archive file already exists it will be replaced.<para>This ensures that permits will not be lost via this activity</para></remarks>
		internal void UpdatePermits(string permitsJson)
		{
			lock (_lock)
			{
				//make sure we keep at least the last permit file
				var permitPath = GetPermitPath();
				// Archiving must come before the write, otherwise the previous permit set would be
				// overwritten with no backup.
				ArchiveFile(permitPath);
				//now save the new permits
				_fileSystem.WriteAllText(permitPath, permitsJson);

				//make sure we keep at least the last permit file metadata
				var metadataPath = GetPermitMetadataPath();
				ArchiveFile(metadataPath);

				// A missing "lastUpdated" property falls back to the current UTC time. If parsing
				// throws here, the new permits file has already been written but the metadata has
				// not.
				var updated = (DateTimeOffset?)JsonNode.Parse(permitsJson)["lastUpdated"] ?? DateTime.UtcNow;

				//save this as the last updated metadata
				var metaXml = new XElement("aenpMetaData");
				metaXml.Add(new XAttribute("LastUpdated", updated));
				_fileSystem.WriteXml(metaXml, metadataPath);
			}
		}

		/// <summary>
		/// Delete all AENP Permit files
		/// </summary>
		/// <param name="provider">ignored</param>
		/// <param name="userPermit">ignored</param>
		/// <returns>A task which completes when the files have been successfully archived and deleted</returns>
		/// <remarks>The files are first copied to '.old' backup files from which they can be recovered if required.</remarks>
		internal async Task DeletePermit(Guid provider, string userPermit)
		{
			// Existence checks and deletion here go through FileInfo and File directly, while
			// archiving goes through _fileSystem.
			var permitFi = new FileInfo(GetPermitPath());
			if (permitFi.Exists)
			{
				ArchiveFile(permitFi.FullName);
				permitFi.Delete();
				// Polls every 100 ms with no limit, so the task only completes once the file is
				// gone.
				while (File.Exists(permitFi.FullName))
				{
					await Task.Delay(100); //wait until the file has been removed
				}
			}

			var metaFi = new FileInfo(GetPermitMetadataPath());
			if (metaFi.Exists)
			{
				ArchiveFile(metaFi.FullName);
				metaFi.Delete();
				while (File.Exists(metaFi.FullName))
				{
					await Task.Delay(100); //wait until the file has been removed
				}
			}
		}

		/// <summary>
		/// Copy an existing file to an archive location
		/// </summary>
		/// <param name="path">The path to the file to be archived</param>
		/// <remarks>If the file exists it will be copied to an archive file by adding an '.old' extension.<para>If this file already exists it will be deleted and replaced.</para></remarks>
		private void ArchiveFile(string path)
		{
			// For example, "aenpPermits.json" becomes "aenpPermits.json.old".
			var bak = path + ".old";
			// When the source file does not exist, nothing is touched and any earlier ".old" file
			// is kept.
			if (_fileSystem.FileExists(path))
			{
				// The previous backup is removed and confirmed gone before the copy, so only one
				// generation of backup is ever kept.
				_fileSystem.DeleteFile(bak);
				while (_fileSystem.FileExists(bak)) System.Threading.Thread.SpinWait(100);
				_fileSystem.Copy(path, bak);
				_fileSystem.SetAccessRuleProtection(bak, isProtected: false, preserveInheritance: false);
			}
		}
	}
}
