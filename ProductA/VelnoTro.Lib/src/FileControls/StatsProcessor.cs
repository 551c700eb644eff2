/*
 * Computes statistics for one variable, optionally restricted by a filter expression, for a single
 * dataset or across all datasets of a DatasetsContainer. GetFilteredStats returns results
 * StatisticsManager has already calculated. Otherwise it loads the container, evaluates the filter
 * into row indexes and has StatisticsManager compute over them. CalculateMultidatasetStatistics
 * sets _outerStep and calls GetFilteredStats for each dataset, so per-file progress nests inside
 * an overall step. The container's Progress event is subscribed when the container is loaded and
 * unsubscribed in a finally block.
 */
using System;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Core.Utils;
using VelnoTro.Lib.Data;
using VelnoTro.Local;
using DSContainer.Browser;
using DSContainer.Browser.Managers;
using DSContainer.Calculators;
using DSContainer.Core;
using DSContainer.Core.Calculators;
using DSContainer.Core.Variables;
using DSContainer.Serialization;

namespace VelnoTro.Lib.FileControls
{
    public class StatsProcessor
    {
        /// <summary>
        /// Progress percentages; Loading and FilteringWithoutLoading share 50. ProcessFilter reads
        /// the current step to choose 75 after a load, or 50 otherwise.
        /// </summary>
        private enum StatsStep
        {
            Loading = 50,
            FilteringWithoutLoading = 50,
            FilteringWithLoading = 75,
            Calculation = 100
        }

        public StatsProcessor(string varName, string filter, ProgressEventHandler containerProgress)
        {
            _filter = filter;
            _varName = varName;
            _containerProgress = containerProgress;

            // A processor used for a single dataset creates its own top-level step;
            // CalculateMultidatasetStatistics sets this field so the steps nest.
            _outerStep = null;
        }

        public VarStatInfo GetFilteredStats(string visibleFileName, string shadowFileName, out string validFilter, out bool isCanceled)
        {
            _visibleFileName = visibleFileName;
            _shadowFileName = shadowFileName;
            isCanceled = false;
            // On a cache hit, validFilter is the requested filter as given, and no container is
            // loaded.
            if (StatisticsManager.HaveStatsBeenCalculated(_visibleFileName, _varName, _filter))
            {
                validFilter = _filter;
                return StatisticsManager.GetStatistics(_visibleFileName, _shadowFileName, _varName, _filter, null);
            }
            // validFilter stays empty unless the filter actually excludes rows.
            validFilter = "";

            int[] filteredIndexes = null;

            var step = null == _outerStep ? new ProgressStep(_containerProgress) : new ProgressStep(_outerStep);
            try
            {
                using (step)
                {
                    // A null container from RetrieveContainer is treated as a cancel: null is
                    // returned with isCanceled set to true.
                    isCanceled = !RetrieveContainer(step);
                    if (null==_container || isCanceled)
                        return null;

                    isCanceled = !ProcessFilter(step, ref filteredIndexes, ref validFilter);
                    if (isCanceled)
                        return null;
                    // isCanceled becomes true when no statistics came back even though the
                    // variable exists.
                    isCanceled = !ProcessStatsCalculation(step, filteredIndexes, out var info);
                    return info;
                }
            }
            catch (OutOfMemoryException)
            {
                _container = null;
                BrowserUtils.ForceMemoryCleanup();
                MessageBox.Show(string.Format(GetLabel("NotEnoughMemoryToProcess"), _visibleFileName));
                return null;
            }
            catch (InvalidStataFileVersionException)
            {
                MessageBox.Show(GetLabel("InvalidStataVersion"), GetLabel("Warning"));
                return null;
            }
            finally
            {
                // Removes the handler that RetrieveContainer attached to the container.
                if (_container != null)
                {
                    _container.Progress -= _containerProgress;
                }
            }
        }

        public DatasetVarStatInfo[] CalculateMultidatasetStatistics(DatasetsContainer datasets, out string validFilter)
        {
            validFilter = "";
            string filter = "";
            // An empty container set returns null, as does a run in which no dataset yields
            // statistics.
            if (datasets.Count == 0)
                return null;
            var result = new DatasetVarStatInfo[datasets.Count];
            bool anyFileContainsVar = false;

            // _outerStep keeps this value after the method returns, so later GetFilteredStats
            // calls on the same instance also nest under it.
            using (var step = _outerStep = new ProgressStep(_containerProgress))
            {
                for (int i = 0; i < datasets.Count; i++)
                {
                    // Example: with 4 datasets, the outer step moves to 25, 50, 75 and 100 before
                    // each file.
                    _outerStep.SetStep(100 * (i + 1) / datasets.Count);
                    string userVisibleFN = datasets[i].UserVisibleFN;
                    string shadowCopyFN = datasets[i].ShadowCopyFN;
                    // Any cancel aborts the whole run with null; the last non-empty filter becomes
                    // validFilter.
                    var info = GetFilteredStats(userVisibleFN, shadowCopyFN, out filter, out var canceled);
                    if (canceled)
                        return null;
                    if (!String.IsNullOrEmpty(filter))
                    {
                        validFilter = filter;
                    }
                    if (null != info)
                    {
                        anyFileContainsVar = true;
                    }
                    // Datasets without the variable still get an entry, holding null info.
                    result[i] = new DatasetVarStatInfo(userVisibleFN, datasets[i].Label, info);
                }
            }


            if (!anyFileContainsVar)
                return null;
            return result;
        }

        private bool ProcessStatsCalculation(ProgressStep step, int[] filteredIndexes, out VarStatInfo info)
        {
            step.SetStep(StatsStep.Calculation);
            info = StatisticsManager.GetStatistics(_visibleFileName, _shadowFileName, _varName, _filter, filteredIndexes);

            // Null info for an existing variable is treated as a cancel; null info for a missing
            // variable is normal and returns true.
            if (null == info && _container.DoesVarExist(_varName))
            {
                return false;
            }
            return true;
        }

        private bool ProcessFilter(ProgressStep step, ref int[] filteredIndexes, ref string validFilter)
        {
            // Filtering runs only when a filter is given and the variable exists in this
            // container.
            if (!String.IsNullOrEmpty(_filter) && _container.DoesVarExist(_varName))
            {
                try
                {
                    step.SetStep((StatsStep)(50 == step.CurrentStep ? 75 : 50));
                    ErrorDescriptor parseError;
                    filteredIndexes = FilterCalculator.GetFilteredData(_container, _filter, out parseError);
                    // Null indexes stop processing. A parse error or any exception instead drops
                    // the filter, so statistics cover all rows.
                    if (null == filteredIndexes)
                    {
                        return false;
                    }
                    if (parseError != null)
                    {
                        filteredIndexes = null;
                    }
                }
                catch (Exception)
                {
                    filteredIndexes = null;
                }
            }
            // The filter is reported as valid only if it removed rows. Example: with 100 rows, 100
            // matches leave validFilter empty, while 80 matches set it.
            if (filteredIndexes != null && _container.Count != filteredIndexes.Length)
            {
                validFilter = _filter;
            }
            return true;
        }

        private bool RetrieveContainer(ProgressStep step)
        {
            // The Loading step is set only when no container is held yet, but GetContainer is
            // called either way.
            if (null == _container)
                step.SetStep(StatsStep.Loading);

            _container = ContainerManager.GetContainer(_shadowFileName, Configuration.LabelCodePage, step.OnPercentCompleted);
            if (null == _container)
            {
                return false;
            }
            // This subscription is undone in the finally block of GetFilteredStats.
            _container.Progress += _containerProgress;
            step.LinkContainer(_container);
            return true;
        }

        private string _varName;
        private string _filter;
        private readonly ProgressEventHandler _containerProgress;
        private Container _container;
        private string _visibleFileName;
        private string _shadowFileName;
        private ProgressStep _outerStep;

        private static string GetLabel(string key)
        {
            return TEXT.GetInterface ("FILELIST_COMPONENT", key).Replace ("\\n", "\n");
        }
    }
}
