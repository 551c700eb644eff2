/*
 * Immutable holder that pairs one variable's statistics with the file name and label it came from,
 * all set once by the constructor.
 */
using DSContainer.Core;
using DSContainer.Core.Variables;

namespace DSContainer.Browser
{
    public class DatasetVarStatInfo
    {
        public readonly string OriginalFileName;
        public readonly string Label;
        public readonly VarStatInfo StatInfo;

        public DatasetVarStatInfo(string originalFileName, string label, VarStatInfo statInfo)
        {
            OriginalFileName = originalFileName;
            Label = label;
            StatInfo = statInfo;
        }
    }
}
