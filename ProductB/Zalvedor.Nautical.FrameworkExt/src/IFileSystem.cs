/*
 * Declares the file and directory operations that code can call through one interface: existence
 * checks, opening and creating streams, deleting, copying, moving, listing files, creating
 * directories, writing text or XML, and setting access-rule protection.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Zalvedor.Nautical.FrameworkExt
{
	public interface IFileSystem
	{
		bool FileExists (string path);
		bool DirectoryExists(string path);
		Stream OpenRead (string path);
		Stream Create (string path);
		void DeleteFile (string path);
		/// <summary>
		/// Yields FileInfo objects rather than path strings, so callers get size and timestamps
		/// with each name.
		/// </summary>
		FileInfo[] GetFilesInDirectory(string directory, string searchPattern, SearchOption searchOption);
		IEnumerable<FileInfo> EnumerateFilesInDirectory (string directory, string searchPattern, SearchOption searchOption);
		DirectoryInfo CreateDirectory (string path);
		void WriteAllText (string path, string contents);
		void Copy (string sourceFileName, string destinationFileName);
		void Move(string sourceFileName, string destinationFileName);
		void SetAccessRuleProtection(string path, bool isProtected, bool preserveInheritance);
		void WriteXml(XElement xElement, string path);
	}
}
