using System;
using Zalvedor.Nautical.Ucsx.Model;
using System.Linq;
using System.Globalization;

namespace Zalvedor.Nautical.Ucsx.Download
{
    /// <summary>
    /// Represents a download :
    /// - A cell version (and NOT a specific format for a cell, as that is not a unique item,
    ///  see class CellPackage for a way to see all formats for a 
    /// </summary>
    public class DownloadItem
    {

        internal DownloadItem(ICellVersion version, string format)
        {
            Version = version;
            Format = format;
            // With one format, size is taken from it once the name matches; with several, exactly
            // one must match or SingleOrDefault throws.
            if(version.Formats.Count == 1)
            {
                // We have just one, even if from a platform that doesn't supply the format
                if(version.Formats[0].Name != format)
                {
                    throw new InvalidOperationException("Invalid format");
                }
                BytesSize = version.Formats.First().Size;
            }
            else
            {
                // There is more than one format option to choose, and we
                // have to match the name to get the correct format
                var formatData = version.Formats.SingleOrDefault(cf => cf.Name == Format);
                // No format with that name gives the same error as a mismatched single format.
                if(formatData == null)
                {
                    throw new InvalidOperationException("Invalid format");
                }
                BytesSize = formatData.Size;
            }
        }

        /// <summary>
        /// The version of the cell
        /// </summary>
        public ICellVersion Version { get; private set; }

        /// <summary>
        /// The format for this item
        /// </summary>
        public string Format { get; private set; }

        /// <summary>
        /// The provider of the cell
        /// </summary>
        public Guid Provider
        {
            get
            {
                return Version.Cell.Provider.Guid;
            }
        }

        /// <summary>
        /// The cell to download
        /// </summary>
        public string CellName => Version.Cell.Name;
        
        /// <summary>
        /// The version number of the cell to download
        /// </summary>
        public CellVersionNumber VersionNumber => Version.VersionNumber;

        /// <summary>
        /// Total bytes - for all formats
        /// </summary>
        public Int64 BytesSize { get; }

        /// <summary>
        /// The suggested file name for the package. Should be
        /// formed by CellName_UpdateNo_FormatName.zip
        /// </summary>
        public string FileName => string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}.zip", CellName, Version.VersionNumber, Format);

        /// <summary>
        /// Return a unique unversioned name that can be used to create a
        /// unique directory on disk. This can then be used as the 
        /// downloadTempDirectory value in DownloadConfiguration and is the
        /// name of the subdirectory that will be created underneath the
        /// root download directory. 
        /// 
        /// If the format is not fully supported (for an encrpyted format)
        /// you must append '_not-implemented.bin' to this before passing
        /// it as a directory name as that is the name of the file in the
        /// package to stay compatible with ACC.
        /// </summary>    
        public string GetUniqueDirName()
        {
            // UTC ticks make each call return a new name, so repeat downloads of one version do
            // not share a directory.
            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}_{3}", Provider, CellName, VersionNumber, DateTime.UtcNow.Ticks);
        }

        /// <summary>
        /// Show the download format
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Integer division: sizes under 1024 bytes show as 0 KB.
            return $"{Version} ({Format}, {BytesSize / 1024} KB)";
        }
    }
}
