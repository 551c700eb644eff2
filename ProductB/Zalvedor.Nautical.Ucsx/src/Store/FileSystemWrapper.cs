/*
 * Implements IFileSystem by forwarding each call directly to System.IO and LINQ to XML on the real
 * disk, with no caching and no changes to paths. Behaviour and exceptions are therefore those of
 * File, Directory, DirectoryInfo and XElement. Code written against IFileSystem can run on this
 * class in use and on another implementation elsewhere.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Zalvedor.Nautical.FrameworkExt;

namespace Zalvedor.Nautical.Ucsx.Store
{
    /// <summary>
    /// The stores' file access on the real file system.
    /// </summary>
    public class FileSystemWrapper : IFileSystem
    {
        public bool FileExists(string path) => File.Exists(path);

        public bool DirectoryExists(string path) => Directory.Exists(path);

        public Stream OpenRead(string path) => File.OpenRead(path);

        /// <summary>
        /// File.Create truncates an existing file, and the caller owns the returned stream and must
        /// dispose it.
        /// </summary>
        public Stream Create(string path) => File.Create(path);

        public void DeleteFile(string path) => File.Delete(path);

        /// <summary>
        /// GetFiles builds the whole array at once, whereas EnumerateFiles below yields lazily, so
        /// its I/O errors can surface during enumeration.
        /// </summary>
        public FileInfo[] GetFilesInDirectory(string directory, string searchPattern, SearchOption searchOption) =>
            new DirectoryInfo(directory).GetFiles(searchPattern, searchOption);

        public IEnumerable<FileInfo> EnumerateFilesInDirectory(string directory, string searchPattern, SearchOption searchOption) =>
            new DirectoryInfo(directory).EnumerateFiles(searchPattern, searchOption);

        public DirectoryInfo CreateDirectory(string path) => Directory.CreateDirectory(path);

        public void WriteAllText(string path, string contents) => File.WriteAllText(path, contents);

        /// <summary>
        /// These overloads do not overwrite, so Copy and Move throw when the destination already
        /// exists.
        /// </summary>
        public void Copy(string sourceFileName, string destinationFileName) => File.Copy(sourceFileName, destinationFileName);

        public void Move(string sourceFileName, string destinationFileName) => File.Move(sourceFileName, destinationFileName);

        /// <summary>
        /// Windows access rules; other systems have none of these and nothing is done there.
        /// </summary>
        public void SetAccessRuleProtection(string path, bool isProtected, bool preserveInheritance)
        {
            // The OperatingSystem.IsWindows guard also lets the platform analyzer accept the
            // Windows-only ACL calls below.
            if (!OperatingSystem.IsWindows())
            {
                return;
            }
            // Reads the file's security descriptor, changes only whether inherited rules apply,
            // and writes it back; explicit rules are left as they are.
            var fi = new FileInfo(path);
            var security = fi.GetAccessControl();
            // isProtected true blocks inheritance from the parent, and preserveInheritance then
            // decides whether the inherited rules are kept as explicit copies.
            security.SetAccessRuleProtection(isProtected, preserveInheritance);
            fi.SetAccessControl(security);
        }

        /// <summary>
        /// XElement.Save overwrites an existing file at the path.
        /// </summary>
        public void WriteXml(XElement xElement, string path) => xElement.Save(path);
    }
}
