using System;
using Zalvedor.Nautical.Ucsx.Model;
using System.Collections.Generic;
using System.Linq;

namespace Zalvedor.Nautical.Ucsx.Download
{
    /// <summary>
    /// A collection of DownloadItem representing cells to download
    /// </summary>
    public class DownloadCollection : IReadOnlyCollection<DownloadItem>
    {
        /// <summary>
        /// Items are kept in insertion order; duplicates are not filtered.
        /// </summary>
        private List<DownloadItem> _downloads = new List<DownloadItem>();

        public DownloadCollection()
        {
        }

        public DownloadCollection(IEnumerable<DownloadItem> downloads)
        {
            _downloads.AddRange(downloads);
        }

        /// <summary>
        /// Make a minimal collection based on update
        /// </summary>
        /// <param name="versions"></param>
        public DownloadCollection(IEnumerable<ICellVersion> versions) : 
            this(versions.Select(cv => new DownloadItem(cv, "default")))
        {
        }

        /// <summary>
        /// Add a download
        /// </summary>
        /// <param name="d"></param>
        public void Add(DownloadItem d)
        {
            _downloads.Add(d);
        }

        /// <summary>
        /// Total bytes to download
        /// </summary>
        public Int64 TotalBytesSize => Extensions.TotalBytesSize(this);

        public int Count => ((IReadOnlyCollection<DownloadItem>)_downloads).Count;

        /// <summary>
        /// Both enumerators come from the list, so adding an item during enumeration throws.
        /// </summary>
        IEnumerator<DownloadItem> IEnumerable<DownloadItem>.GetEnumerator()
        {
            return _downloads.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _downloads.GetEnumerator();
        }

    }
}
