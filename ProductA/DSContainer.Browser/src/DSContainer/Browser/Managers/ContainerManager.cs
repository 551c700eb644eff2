using DSContainer.Core;
using DSContainer.Core.Storage;

namespace DSContainer.Browser.Managers
{
    /// <summary>
    /// Keeps the container of the dataset last asked for, so that the windows working on the
    /// current dataset (tabulation, statistics, generate) share one load of the file.
    /// </summary>
    public static class ContainerManager
    {
        private static readonly object _lock = new object();
        private static string _fileName;
        private static int _codePage;
        private static Container _container;

        /// <summary>
        /// Returns the kept container when it was loaded from the same file with the same code
        /// page; otherwise loads the file and keeps it in place of the previous one.
        /// </summary>
        public static Container GetContainer(string fileName, int codePage, PercentCompletedDelegate onPercentCompleted)
        {
            lock (_lock)
            {
                if (_container != null && _fileName == fileName && _codePage == codePage)
                {
                    return _container;
                }
                // The previous container is let go before loading, so two datasets are not held
                // in memory at once.
                _container = null;
                _fileName = null;
                Container container = ContainerFacade.Load(fileName, codePage, onPercentCompleted);
                _fileName = fileName;
                _codePage = codePage;
                _container = container;
                return container;
            }
        }

        /// <summary>
        /// Forgets the container of the file, so that the next request reads the file again.
        /// </summary>
        public static void RemoveContainer(string fileName)
        {
            lock (_lock)
            {
                if (_fileName == fileName)
                {
                    _container = null;
                    _fileName = null;
                }
            }
        }

        /// <summary>
        /// The current dataset changed (another one was selected, or it is about to be modified):
        /// the kept container is let go.
        /// </summary>
        public static void CurrentContainerIsChanged()
        {
            lock (_lock)
            {
                _container = null;
                _fileName = null;
            }
        }

        /// <summary>
        /// Labels are decoded with the code page at load time: the kept container is loaded
        /// again from its file with the new code page.
        /// </summary>
        public static void ReloadLabels(int codePage)
        {
            lock (_lock)
            {
                if (_container == null || _codePage == codePage)
                {
                    return;
                }
                _container = ContainerFacade.Load(_fileName, codePage, null);
                _codePage = codePage;
            }
        }
    }
}
