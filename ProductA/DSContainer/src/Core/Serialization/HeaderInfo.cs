using System;
using System.Collections.Generic;
using System.Globalization;
using DSContainer.Core.Variables;

namespace DSContainer.Core.Serialization
{
    /// <summary>
    /// One expansion field of the header: a type byte and its contents.
    /// </summary>
    public class ExpansionField
    {
        public byte DataType { get; set; }
        public byte[] Contents { get; set; }
    }

    /// <summary>
    /// The header of a .dta file: what the loader reads before the data rows and the saver
    /// writes in the same order.
    /// </summary>
    public class HeaderInfo
    {
        public StataFileFormat Format { get; set; }
        public ByteOrder ByteOrder { get; set; }
        public byte FileType { get; set; }
        public int RowCount { get; set; }
        public int RowLength { get; set; }
        public string Label { get; set; }
        public string TimeStamp { get; set; }
        public IList<VarInfo> VarInfos { get; set; }
        /// <summary>
        /// One-based variable numbers of the sort order, ended by zeros; nvar + 1 entries when
        /// written.
        /// </summary>
        public short[] SortedList { get; set; }
        public ExpansionField[] ExpansionFields { get; set; }

        public HeaderInfo()
        {
            Format = StataFileFormat.Version114;
            ByteOrder = ByteOrder.LOHI;
            FileType = Constants.FILE_TYPE;
            Label = string.Empty;
            TimeStamp = string.Empty;
            VarInfos = new List<VarInfo>();
            SortedList = new short[1];
            ExpansionFields = new ExpansionField[0];
        }

        /// <summary>
        /// Describes the container as it is now, for saving. The file keeps the format version
        /// and expansion fields it was read with; rows are always written little-endian.
        /// </summary>
        public static HeaderInfo CreateFromContainer(Container container)
        {
            var info = new HeaderInfo();
            if (null != container.Header)
            {
                info.Format = container.Header.Format;
                info.ExpansionFields = container.Header.ExpansionFields ?? new ExpansionField[0];
            }
            info.RowCount = container.Count;
            info.Label = container.Label;
            info.TimeStamp = DateTime.Now.ToString("dd MMM yyyy HH:mm", CultureInfo.InvariantCulture);

            var varNames = container.VarNames;
            var varInfos = new List<VarInfo>();
            foreach (var varName in varNames)
            {
                var varType = container.GetVarType(varName);
                var varInfo = new VarInfo(varType, varName, container.GetVarLabel(varName));
                // A string variable's type code is its width in bytes (str1 to str244).
                varInfo.VarTypeCode = VariableType.String == varType
                    ? (byte)container.CalculateStringBytesLength(varName)
                    : (byte)varType;
                varInfo.VarFormat = container.GetVarFormat(varName);
                varInfo.ValueFormatName = container.GetValueLabelsName(varName);
                varInfos.Add(varInfo);
            }
            info.VarInfos = varInfos;
            info.RowLength = VarInfoHelper.ResolveLengths(varInfos);

            // The loader reads nvar entries plus a terminator, so the list has nvar + 1 entries.
            info.SortedList = new short[varNames.Length + 1];
            var sortedVars = container.SortedVars;
            for (int i = 0; i < sortedVars.Length; i++)
            {
                info.SortedList[i] = (short)(Array.IndexOf(varNames, sortedVars[i]) + 1);
            }
            return info;
        }
    }
}
