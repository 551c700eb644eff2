using System.IO;
using System.IO.Compression;
using System.Linq;
using Zalvedor.Nautical.Ucsx.Download;

namespace Zalvedor.Nautical.Ucsx.Extractor
{
    /// <summary>
    /// Unzips a downloaded cell package into a folder; the package root is the folder that holds
    /// its manifest.
    /// </summary>
    public class DefaultExtractor
    {
        public Package Extract(IDownloadedPackage downloadedPackage, string dir)
        {
            using (var zip = new ZipArchive(downloadedPackage.PackageData, ZipArchiveMode.Read, true))
            {
                zip.ExtractToDirectory(dir, true);
            }
            var manx = new DirectoryInfo(dir).EnumerateFiles("*.manx", SearchOption.AllDirectories).FirstOrDefault();
            return new Package(manx != null ? manx.DirectoryName : dir);
        }
    }
}
