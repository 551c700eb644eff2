using System.Collections.Generic;
using DSContainer.Core.Variables;

namespace DSContainer.Core.Serialization
{
    public static class VarInfoHelper
    {
        /// <summary>
        /// Sets each variable's width and its offset inside a row and returns the row length. A
        /// string variable is as wide as its type code says.
        /// </summary>
        public static int ResolveLengths(IList<VarInfo> varInfos)
        {
            int offset = 0;
            foreach (var varInfo in varInfos)
            {
                varInfo.VarLength = typeof(string) == varInfo.VarType
                    ? varInfo.VarTypeCode
                    : VariableTypeHelper.TypeSizes[varInfo.VarType];
                varInfo.Offset = offset;
                offset += varInfo.VarLength;
            }
            return offset;
        }

        /// <summary>
        /// Width of one display format entry in the header: 12 bytes in 113, 49 later.
        /// </summary>
        public static int FormatRecordLength(StataFileFormat format)
        {
            return StataFileFormat.Version113 == format ? Constants.OLD_VAR_FORMAT_LENGTH : Constants.VAR_FORMAT_LENGTH;
        }
    }
}
