/*
 * Carries one progress snapshot from the builder: the stage, the count done out of the total, and
 * the last file.
 */
using System.Security;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Exporting
{
    public class ExchangeSetBuilderProgress
    {
        public enum BuildState
        {
            DiscoveringFiles,
            CopyingFiles,
            BuildingCatalogs,
            Cancelling,
            RemovingOldExchangeSet,
            Done
        }

        /// <summary>
        /// False when no total was given, as in the cancelling, removal and final Done reports.
        /// </summary>
        public bool HasMeaningfulProgressValue => TotalToDo != 0;
        public BuildState State { get; internal set; }
        public int NumberDone { get; internal set; }
        public int TotalToDo { get; internal set; }
        public string LastFile { get; internal set; }

        public ExchangeSetBuilderProgress()
        {
        }
    }
}
