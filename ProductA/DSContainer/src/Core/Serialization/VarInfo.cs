using System;

namespace DSContainer.Core.Serialization
{
    using Core.Variables;

    /// <summary>
    /// Describes one variable of the header: its name, file type code, .NET type, formats and
    /// label, plus its width and offset inside a data row.
    /// </summary>
    public class VarInfo
    {
        #region properties
        ///<summary>
        ///The length of this variable within the data stream.
        ///</summary>
        public int VarLength { get; set; }

        /// <summary>
        /// The offset of this variable within one row of the encapsulated data.
        /// </summary>
        public int Offset { get; set; }

        /// <summary>
        /// The type of this variable.
        /// Can be one of the following .NET type: string, sbyte, byte, short, unsigned short, int, unsigned int, long, float or double.
        /// </summary>
        public Type VarType { get; set; }

        /// <summary>
        /// The name of this variable. 
        /// </summary>
        public string VarName { get; set; }

        /// <summary>
        /// The type of the variable in Stata's file format.
        /// Can be one of the constants in VariableType class.
        /// </summary>
        public byte VarTypeCode { get; set; }

        /// <summary>
        /// This is the name of the formatting string used to properly convert doubles to strings 
        /// apropriately. See individual loader for information about the range of pass able values.
        /// </summary>
        public string ValueFormatName { get; set; }

        /// <summary>
        /// This is the label for a variable.
        /// </summary>
        public string VarLabel { get; set; }

        /// <summary>
        /// Format for the variable. This can be one of the eight Specific Numeric Variable formats
        /// or one of the Time Series variable. The function ComposeNumericFormat generates a string 
        /// in the Specific format given a length and precision.
        /// </summary>
        public string VarFormat { get; set; }
        #endregion

        #region constructors

        /// <summary>
        /// Used where the width and offset within a row are already known; the labels and format
        /// strings are left unset.
        /// </summary>
        public VarInfo(int varLength, int offset, Type varType, string varName)
        {
            VarLength = varLength;
            Offset = offset;
            VarType = varType;
            VarName = varName;
        }

        public VarInfo(VariableType varType, string varName, string label)
        {
            VarType = VariableTypeHelper.VarTypes[varType];
            VarName = varName;
            VarLabel = label;
        }

        public VarInfo(VariableType varType, string varName)
        {
            VarType = VariableTypeHelper.VarTypes[varType];
            VarName = varName;
        }

        public VarInfo()
        {
        }
        #endregion

        public override string ToString()
        {
            return string.Format("{0}, {1}, Length: {2}, Offset: {3}",
                                 VarName,
                                 VarType,
                                 VarLength, Offset);
        }

    }
}
