using System;
using System.IO;
using Zalvedor.Nautical.Ucsx.ExchangeSet;

namespace Zalvedor.Nautical.Ucsx.Extractor
{
    /// <summary>
    /// A cell package extracted into its own folder: the manifest (.manx) and the files it names.
    /// Disposing deletes the folder.
    /// </summary>
    public class Package : IDisposable
    {
        private XmlManifest _manifest;

        public Package(string rootPath)
        {
            RootPath = rootPath;
        }

        public string RootPath { get; private set; }

        public XmlManifest Manifest => _manifest ?? (_manifest = XmlManifest.FromPackage(this));

        /// <summary>
        /// An installer that still needs the files after Install sets this to false and disposes the
        /// package itself later.
        /// </summary>
        public bool DisposeAfterInstallation { get; set; } = true;

        public void Dispose()
        {
            if (Directory.Exists(RootPath))
            {
                Directory.Delete(RootPath, true);
            }
        }
    }
}
