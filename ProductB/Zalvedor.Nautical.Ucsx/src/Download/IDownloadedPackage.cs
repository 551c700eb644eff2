using System;
using System.IO;

namespace Zalvedor.Nautical.Ucsx.Download
{
    /// <summary>
    /// A downloaded cell package (a zip), in memory or in a file.
    /// </summary>
    public interface IDownloadedPackage : IDisposable
    {
        DownloadItem Download { get; }

        Stream PackageData { get; }

        void Complete();
    }
}
