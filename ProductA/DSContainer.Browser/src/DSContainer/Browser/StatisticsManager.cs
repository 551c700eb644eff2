using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelnoTro;
using DSContainer.Browser.Managers;
using DSContainer.Calculators;
using DSContainer.Core;
using DSContainer.Core.Storage;
using DSContainer.Core.Variables;

namespace DSContainer.Browser {
    /// <summary>
    /// StatisticsManager provides functionality to
    /// - cache variable statistics.
    /// - reuse a cached container or load a new one.
    /// </summary>
    public class StatisticsManager {
        #region Container and variable statistics cache

        #region Fields

        /// <summary>
        /// Statistics cache.
        /// </summary>
        private static Dictionary<string, DatasetStatInfo> _stats = new Dictionary<string, DatasetStatInfo>();

        private static bool _quitFlag = false;
        private static bool _backgroundCalculations = true;

        #endregion

        #region Private types

        private class FilterStatInfo {
            internal Dictionary<string, VarStatInfo> VarStats { get; set; }
            internal Container Container { get; set; }

            public VarStatInfo this[string filter] {
                get {
                    return VarStats[filter];
                }
                set {
                    VarStats[filter] = value;
                }
            }

            public FilterStatInfo() {
                VarStats = new Dictionary<string, VarStatInfo>();                
            }
        }

        private class DatasetStatInfo {
            internal readonly Dictionary<string, FilterStatInfo> FilterVarStats;

            public FilterStatInfo this[string filter] {
                get {
                    return FilterVarStats[filter];
                }
                set {
                    FilterVarStats[filter] = value;
                }
            }

            public DatasetStatInfo(string initialFilter) {
                FilterVarStats = new Dictionary<string, FilterStatInfo> {
                    {initialFilter, new FilterStatInfo()}
                };
            }
        }

        private class ContainerFilterStorage {
            internal FilterStatInfo FilterStatInfo { get; private set; }
            internal string Filter { get; private set; }
            internal int[] FilterIndexes { get; private set; }

            internal ContainerFilterStorage(FilterStatInfo filterStatInfo, string filter, int[] filterIndexes) {
                FilterStatInfo = filterStatInfo;
                Filter = filter;
                FilterIndexes = filterIndexes;
            }

            internal ContainerFilterStorage(FilterStatInfo filterStatInfo) {
                FilterStatInfo = filterStatInfo;
                Filter = string.Empty;
                FilterIndexes = null;
            }
        }

        /// <summary>
        /// Statistics cache.
        /// </summary>
        private static Dictionary<string, DatasetStatInfo> Stats {
            get {
                return _stats;
            }
        }

        #endregion

        /// <summary>
        /// Specify if the container should be processed in background.
        /// Default is true.
        /// </summary>
        public static bool BackgroundCalculations {
            get {
                return _backgroundCalculations;
            }
            set {
                _backgroundCalculations = value;
            }
        }

        /// <summary>
        /// Get statistics for given variable from the given container.
        /// </summary>
        /// <param name="originalFileName">Original file name of the dataset.</param>
        /// <param name="actualFileName">Path to file in shadow directory.</param>
        /// <param name="varName">Name of the variable in the container.</param>
        /// <returns>Statistical information abount the variable.</returns>
        public static VarStatInfo GetStatistics(string originalFileName, string actualFileName, string varName) {
            return GetStatistics(originalFileName, actualFileName, varName, string.Empty, null);
        }

        /// <summary>
        /// Get statistics for given variable from the given container.
        /// </summary>
        /// <param name="originalFileName">Original file name of the dataset.</param>
        /// <param name="actualFileName">Path to file in shadow directory.</param>
        /// <param name="varName">Name of the variable in the container.</param>
        /// <param name="filter">Exression used to filter rows from the container.</param>
        /// <param name="filterIndexes">Indexes of rows in the container which pass the transformation.</param>
        /// <returns>Statistical information abount the variable.</returns>
        public static VarStatInfo GetStatistics(string originalFileName, string actualFileName, string varName, string filter, int[] filterIndexes) {
            // Resets a stop request left by an earlier StopCalculations or ClearStatistics, so
            // this request and the background pass it may start are not cancelled at once.
            _quitFlag = false;
            // A null filter and an empty filter share one cache entry.
            filter = filter ?? string.Empty;
            bool containerProcessingIsRequired;
            FilterStatInfo filterStatInfo = GetOrCreateFilterStatInfo(originalFileName, actualFileName, filter, out containerProcessingIsRequired);

            var info = new ContainerFilterStorage(filterStatInfo, filter, filterIndexes);
            VarStatInfo varInfo;
            // A missing key means the variable was never visited for this filter. A key holding
            // null means it was skipped, stopped, ran out of memory or was reset by
            // VariableChange, so it must be calculated again.
            bool isVarKnown;
            lock(_stats) {
                isVarKnown = filterStatInfo.VarStats.TryGetValue(varName, out varInfo);
            }
            if(!isVarKnown) {
                // The container is released once the whole dataset has been worked through. From
                // then on an absent key means the variable does not exist, and null is returned
                // without loading anything.
                Container currentContainer = filterStatInfo.Container;
                if(null == currentContainer || !currentContainer.DoesVarExist(varName)) {
                    varInfo = null;
                } else {
                    Cursor cursorBackup = Cursor.Current;
                    try {
                        Cursor.Current = Cursors.WaitCursor;
                        varInfo = CalculateStatistics(info, currentContainer, varName, true);
                        lock(_stats) {
                            filterStatInfo[varName] = varInfo;
                        }
                    } finally {
                        Cursor.Current = cursorBackup;
                    }
                }
            } else if(null == varInfo) {
                // The filter's container may already be released, so it is reused from the cache
                // or loaded again from the shadow file.
                Container container = UseOrLoadContainer(originalFileName, actualFileName, null);
                varInfo = CalculateStatistics(info, container, varName, true);
                lock(_stats) {
                    filterStatInfo[varName] = varInfo;
                }
            }

            // Only set when a dataset or filter entry was just created, so each filter gets at
            // most one pass over the rest of its variables.
            if(containerProcessingIsRequired) {
                ProcessRestOfContainer(info);
            }

            return varInfo;
        }

        /// <summary>
        /// Returns true when the variable holds a non-null result. It also returns true when the
        /// variable is absent from a filter whose container has been released, because the whole
        /// dataset has been gone through and nothing is left to calculate.
        /// </summary>
        public static bool HaveStatsBeenCalculated(string originalFileName, string varName, string filter) {
            DatasetStatInfo datasetStatInfo;
            lock(_stats) {
                if(!Stats.TryGetValue(originalFileName, out datasetStatInfo)) {
                    return false;
                }
            }
            FilterStatInfo filterStatInfo;
            if(!datasetStatInfo.FilterVarStats.TryGetValue(filter, out filterStatInfo)) {
                return false;
            }
            VarStatInfo info;
            bool isVarKnown;
            lock(_stats) {
                isVarKnown = filterStatInfo.VarStats.TryGetValue(varName, out info);
            }
            if(!isVarKnown) {
                return null == filterStatInfo.Container;
            }
            return null != info;
        }

        private static void ProcessRestOfContainer(ContainerFilterStorage containerFilterSrorage) {
            // In the foreground path the remaining variables are only marked with null and are
            // calculated one at a time on demand. Releasing the container afterwards makes
            // HaveStatsBeenCalculated treat unknown names as done.
            if(!BackgroundCalculations){
                foreach(string name in containerFilterSrorage.FilterStatInfo.Container.VarNames) {
                    if(!containerFilterSrorage.FilterStatInfo.VarStats.ContainsKey(name)) {
                        lock(_stats) {
                            containerFilterSrorage.FilterStatInfo[name] = null;
                        }
                    }
                }
                containerFilterSrorage.FilterStatInfo.Container = null;
            } else {
                _quitFlag = false;
                // The thread is a foreground thread. ClearStatistics, which sets the stop flag, is
                // what lets it finish early.
                var containerProcessorThread = new System.Threading.Thread(CollectContainerStatistics);
                containerProcessorThread.Start(containerFilterSrorage);
            }            
        }

        /// <summary>
        /// Creates the cache entry for a new dataset or a new filter and reports whether a pass
        /// over the rest of the variables is needed. Only the dictionary access is locked. Loading
        /// the container happens outside the lock.
        /// </summary>
        private static FilterStatInfo GetOrCreateFilterStatInfo(string originalFileName, string actualFileName, string filter, out bool isContainerProcessingRequired) {
            //if i am requesting a stat for a container that is not in the cache
            //create a entry for it and lock the stats cache (very fast operation can be done on the GUI thread)
            FilterStatInfo filterStatInfo = null;
            isContainerProcessingRequired = false;

            DatasetStatInfo datasetStatInfo;
            bool wasContainerFound;
            lock(_stats) {
                wasContainerFound = Stats.TryGetValue(originalFileName, out datasetStatInfo);
            }

            if(!wasContainerFound) {
                //no stat has ever been calculated for this container, it is not in cache yet
                //that means this is the first requested variable for this container
                //create entry in the stat and filter cache with initial filter
                datasetStatInfo = new DatasetStatInfo(filter);
                lock(_stats) {
                    // The entry is published before the container is loaded. A concurrent caller
                    // for the same file can therefore see a filter entry whose Container is still
                    // null.
                    Stats[originalFileName] = datasetStatInfo;
                }
                filterStatInfo = datasetStatInfo.FilterVarStats[filter];
                try {
                    filterStatInfo.Container = UseOrLoadContainer(originalFileName, actualFileName, null);
                } finally {
                    // A dataset whose container could not be loaded is not kept, so the next
                    // request loads it again.
                    if(null == filterStatInfo.Container) {
                        lock(_stats) {
                            Stats.Remove(originalFileName);
                        }
                    }
                }
                
                isContainerProcessingRequired = true;
            } else {
                if(!datasetStatInfo.FilterVarStats.TryGetValue(filter, out filterStatInfo)) {
                    //container (dataset) is still created but don't have a stats for the filter used
                    //if exists, use existing Container
                    var container = TryGetContainer(originalFileName);
                    filterStatInfo = new FilterStatInfo();
                    if(null != container) {
                        filterStatInfo.Container = container;
                    } else {
                        filterStatInfo.Container = UseOrLoadContainer(originalFileName, actualFileName, null);
                    }

                    datasetStatInfo[filter] = filterStatInfo;

                    isContainerProcessingRequired = true;
                }
            }

            return filterStatInfo;
        }

        /// <summary>
        /// Get cached container for the given file or load
        /// a new instance if the container is not available.
        /// </summary>
        /// <remarks>
        /// Threads performing this function will read from the 
        /// stats cache but load outside the lock.
        /// </remarks>
        /// <param name="visibleFileName">Name and extension of the file to get the container for.</param>
        /// <param name="shadowFileName">Position inside shadow directory of the file.</param>
        /// <param name="onPercentCompleted"></param>
        /// <returns>Container for the source file.</returns>
        public static Container UseOrLoadContainer(string visibleFileName, string shadowFileName, PercentCompletedDelegate onPercentCompleted) {
            // Falls back to loading from the shadow path. That load is not stored in the cache
            // here; it is stored only when the caller assigns it to a FilterStatInfo.
            Container container = TryGetContainer(visibleFileName); //don't need guard because not modifying
            if(null != container) {
                return container;
            }

            //load container for the shadow file
            Cursor cursorBackup = Cursor.Current;
            try {
                Cursor.Current = Cursors.WaitCursor;
                return ContainerManager.GetContainer(shadowFileName, VelnoTro.Config.Configuration.LabelCodePage, onPercentCompleted);
            } finally {
                Cursor.Current = cursorBackup;
            }
        }

        /// <summary>
        /// Background pass over every variable of one filter. It stops early when the quit flag is
        /// set. It releases the container at the end, even after an early stop.
        /// </summary>
        private static void CollectContainerStatistics(object oContainerFilterInfo) {
            var info = (ContainerFilterStorage)oContainerFilterInfo;
            VarStatInfo varInfo;

            foreach(string varName in info.FilterStatInfo.Container.VarNames) {
                if(_quitFlag) {
                    // After a stop the variables not yet visited are marked with null, as in
                    // the foreground path, so they are calculated on demand once the container
                    // is released.
                    lock(_stats) {
                        if(!info.FilterStatInfo.VarStats.ContainsKey(varName)) {
                            info.FilterStatInfo[varName] = null;
                        }
                    }
                    continue;
                }
                /*
                 * if varInfo is not null it means the variable is cached,
                 * if it is cached it means the variable has been calculated,
                 * therefore there is no need to run the calculation find only 
                 * variables that are not in cache and calculate only them.
                 */
                bool isCached;
                lock(_stats) {
                    isCached = info.FilterStatInfo.VarStats.TryGetValue(varName, out varInfo) && null != varInfo;
                }
                if(!isCached){
                    try {
                        varInfo = CalculateStatistics(info, varName, false);
                    } catch(OutOfMemoryException) {
                        //there is not enough memory for calculation, so skipping the variable
                        varInfo = null;
                    }
                    // Null is stored for a variable that was stopped, failed or ran out of memory,
                    // so later requests calculate it again on demand.
                    lock(_stats) {
                        info.FilterStatInfo[varName] = varInfo;
                    }
                }
            }
            info.FilterStatInfo.Container = null;
        }

        private static VarStatInfo CalculateStatistics(ContainerFilterStorage info, string varName, bool reportProgress) {
            return CalculateStatistics(info, info.FilterStatInfo.Container, varName, reportProgress);
        }

        private static VarStatInfo CalculateStatistics(ContainerFilterStorage info, Container container, string varName, bool reportProgress) {
            //1. first grab all the info you'll ever need outside the lock, the expression is always the same (otherwise this method won't be called)
            //2. reset the statInfo
            //3. use the private gather stats method (that can't know about locks and such, but doesn't have to now)
            //4. return the statInfo, the wrapper method will take care locking, storing and stuff
            StatisticalCalculator statisticalCalculator;
            // Both a filter expression and its row indexes are needed to restrict the rows.
            // Otherwise every row of the container is used.
            if(string.IsNullOrEmpty(info.Filter) || null == info.FilterIndexes) {
                statisticalCalculator = new StatisticalCalculator(container);
            } else {
                statisticalCalculator = new StatisticalCalculator(container, info.FilterIndexes);                
            }           

            var varInfo = new VarStatInfo() {
                VarName      = varName,  
                Format       = container.GetVarFormat(varName),
                VarLabel     = container.GetVarLabel(varName),
                VarType      = container.GetVarType(varName)
            };

            // Returns null when stopped or cancelled part way through, so partial statistics are
            // never cached.
            if(!GatherVarStats(varInfo, statisticalCalculator, reportProgress) || _quitFlag) {
                return null;
            }

            Dictionary<int, string> valueLabels;
            string valueLabelsName = container.GetValueLabelsName(varName);
            // Variables without a matching value-label set keep ValueLabels and ValueLabelsName
            // unset.
            if(container.ValueLabels.TryGetValue(valueLabelsName, out valueLabels)) {
                varInfo.ValueLabels = valueLabels;
                varInfo.ValueLabelsName = valueLabelsName;
            }
            return varInfo;
        }

        /// <summary>
        /// Get statistical information about given variable in a container.
        /// </summary>
        /// <param name="info">Statistics of the variable to fill in.</param>
        /// <param name="calculator">StatisticalCalculator object responsible for computing statistical values.</param>
        /// <param name="reportProgress">Whether calculate the progress of statisticts calculation</param>
        /// <returns>True if stats gathered succefully, false if thread cannot continue.</returns>
        private static bool GatherVarStats(VarStatInfo info, StatisticalCalculator calculator, bool reportProgress) {
            ProgressCounter progressCounter;
            if(reportProgress) {
                progressCounter = new ProgressCounter(calculator.Container);

                // String variables run 4 steps (missings, uniques, min, max). Other types add mean
                // and standard deviation, giving 6.
                int numberOfCalculations = VariableType.String == info.VarType ? 4 : 6;
                progressCounter.InitCount(numberOfCalculations);
            } else {
                progressCounter = new ProgressCounter();
            }

            if(!progressCounter.ReportIncrement(0) || _quitFlag) {
                return false;
            }

            info.NumberOfMissings = calculator.NumberOfMissings(info.VarName);
            if(!progressCounter.ReportIncrement(1) || _quitFlag) {
                return false;
            }

            info.NumberOfUniques = calculator.NumberOfUniques(info.VarName);
            if(!progressCounter.ReportIncrement(2) || _quitFlag) {
                return false;
            }

            info.Min = calculator.Min(info.VarName);
            if(!progressCounter.ReportIncrement(3) || _quitFlag) {
                return false;
            }

            info.Max = calculator.Max(info.VarName);
            if(!progressCounter.ReportIncrement(4) || _quitFlag) {
                return false;
            }

            // Count comes from the calculator, so this follows the filtered row count when row
            // indexes are used.
            info.NumberOfNonMissings = calculator.Count - info.NumberOfMissings;

            //the var type is not string, only then is it appropriate to calculate the mean and stdev
            if(VariableType.String != info.VarType) {
                info.Mean = calculator.Mean(info.VarName);
                if(!progressCounter.ReportIncrement(5) || _quitFlag) {
                    return false;
                }

                info.StandardDeviation = calculator.StandardDeviation(info.VarName);
                if(!progressCounter.ReportIncrement(6) || _quitFlag) {
                    return false;
                }
            }

            return progressCounter.ReportEnd();
        }


        /// <summary>
        /// Clears all statistics of the given variable.
        /// Call this method when the var is to be changed so that
        /// the statistics get recalculated.
        /// </summary>
        /// <param name="userVisibleFileName">Name of the file to flush stats for.</param>
        /// <param name="varName">Var to flush statistics for.</param>
        public static void VariableChange(string userVisibleFileName, string varName) {
            DatasetStatInfo datasetStatInfo;
            lock(_stats) {
                if(!Stats.TryGetValue(userVisibleFileName, out datasetStatInfo)) {
                    return;
                }
            }

            foreach(var info in datasetStatInfo.FilterVarStats) {
                // Setting null instead of removing the key makes the next GetStatistics calculate
                // it again, since a null value forces recalculation.
                lock(_stats) {
                    info.Value.VarStats[varName] = null;
                }
            }
        }

        public static CacheStatInfo GetCacheStats() {
            var cacheStats = new CacheStatInfo();

            string[] keys;
            lock(_stats) {
                cacheStats.NumberOfContainers = Stats.Count;
                keys = new string[Stats.Count];
                Stats.Keys.CopyTo(keys, 0);
            }
            foreach(string key in keys) {
                DatasetStatInfo info;
                lock(_stats) {
                    // A key copied above may have been removed by ClearStatistics in the meantime,
                    // in which case this indexer throws KeyNotFoundException.
                    info = Stats[key];
                }

                cacheStats.NumberOfFilters += info.FilterVarStats.Count;

                //if there are two filters, and each containes a variable with the same name, it counts as one
                //this is why a dictionary is used to count the actual different variables
                var differentVars = new Dictionary<string, string>();
                lock(_stats) {
                    foreach(FilterStatInfo filterInfo in info.FilterVarStats.Values) {
                        foreach(string varName in filterInfo.VarStats.Keys) {
                            // Null entries mark variables not yet calculated and are not counted.
                            if(null != filterInfo.VarStats[varName]) {
                                //if a statistic object exists for the key it will replace the existing one, counting once
                                differentVars[varName] = varName;
                            }
                        }
                    }
                }

                cacheStats.NumberOfVariables += differentVars.Count;
            }

            return cacheStats;
        }

        #endregion

        #region Container cache

        /// <summary>
        /// Try getting a container for the given original (visible) file name.
        /// </summary>
        /// <param name="fileName">Original name of the file to get container for.</param>
        /// <returns>Container of the file if cached, otherwise null.</returns>
        public static Container TryGetContainer(string fileName) {
            DatasetStatInfo info;
            lock(_stats) {
                if(!Stats.TryGetValue(fileName, out info)) {
                    return null;
                }
            }
            foreach(var filterInfo in info.FilterVarStats.Values) {
                Container container = filterInfo.Container;
                if(null != container) {
                    return container;
                }
            }
            return null;
        }

        #endregion

        #region Utility methods

        public static void StopCalculations() {
            _quitFlag = true;
        }

        /// <summary>
        /// Totally clear statistics cache. WARNING!
        /// Should be called only at exit.
        /// </summary>
        public static void ClearStatistics() {
            // The stop flag is set under the same lock as the clear. A background thread that is
            // storing a result must wait for the lock first.
            lock(_stats) {
                StopCalculations();
                Stats.Clear();
            }
        }

        /// <summary>
        /// Flush statistics and container for this file.
        /// Call this at file close.
        /// </summary>
        public static void ClearStatistics(string userVisibleFileName) {
            DatasetStatInfo info;
            lock(_stats) {
                if(!Stats.TryGetValue(userVisibleFileName, out info)) {
                    return;
                }

                // Sets the global flag, so this stops background passes for every open dataset,
                // not only this file.
                StopCalculations();
                Stats.Remove(userVisibleFileName);
            }
        }

        /// <summary>
        /// Update labels of container cached for the given file.
        /// </summary>
        /// <param name="userVisibleFileName">Name of the visible file to get container for.</param>
        /// <param name="container">Shadow container to update labels from.</param>
        public static void UpdateLabels(string userVisibleFileName, Container container) {
            DatasetStatInfo info;
            lock(_stats) {
                if(!Stats.TryGetValue(userVisibleFileName, out info)) {
                    return;
                }
            }

            lock(_stats) {
                foreach(var filterStatInfo in info.FilterVarStats.Keys) {
                    var variables = info.FilterVarStats[filterStatInfo];

                    foreach(string varName in variables.VarStats.Keys) {
                        // Only the label is refreshed. Cached numbers for variables that still exist
                        // are kept. Names missing from the new container are left untouched.
                        if(container.DoesVarExist(varName)){
                            VarStatInfo stat = variables.VarStats[varName];
                            if(null != stat) {
                                stat.VarLabel = container.GetVarLabel(varName);
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
