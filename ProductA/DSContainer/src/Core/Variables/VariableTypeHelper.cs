using System;
using System.Collections.Generic;
using DSContainer.Core.Serialization;

namespace DSContainer.Core.Variables
{
	/// <summary>
	/// Provides storage type mapping and support methods for determining missing
	/// data values and minimum (non-missing) values for each supported variable
	/// (storage) type.
	/// </summary>
    public class VariableTypeHelper
    {
        /// <summary>
        /// The missing value representation string for NUMERIC types.
        /// </summary>
        public const string NUMERIC_MISSING_STRING_REPRESENTATION = ".";
        /// <summary>
        /// The missing value representation string for String types.
        /// </summary>
        public const string STRING_MISSING_STRING_REPRESENTATION = "";

        /// <summary>
        /// The highest valid double value (missing is higher).
        /// </summary>
        public const double DOUBLE_DOT_MISSING = 8.98846567431158e+307;
        /// <summary>
        /// The minimum non-missing double value.
        /// </summary>
        public const string DOUBLE_MIN_STRING_REPRESENTATION = "-1.7976931348623157E+308";

        /// <summary>
        /// The default string format.
        /// </summary>
        public const string DEFAULT_STRING_FORMAT = "%-12s";
        /// <summary>
        /// The default numeric format.
        /// </summary>
        public const string DEFAULT_NUMERIC_FORMAT = "%12.0g";

        /// <summary>
        /// Each map below stays null until its property is first read, then is built once and
        /// reused.
        /// </summary>
        private static Dictionary<VariableType, Type> _varTypes;
        private static Dictionary<Type, VariableType> _reverseVarTypes;

        private static Dictionary<Type, object> _typeMissingValues;
        private static Dictionary<Type, int> _typeSizes;
        private static Dictionary<VariableType, object> _varTypeMissingValues;
        private static Dictionary<VariableType?, TypeName> _varTypeNameMap;
        private static Dictionary<Type, object> _typeMinValues;
        private static Dictionary<VariableType, object> _varTypeMinValues;

        /// <summary>
        /// Retrieves the string representation of missing for variables of the
        /// specified storage type.
        /// </summary>
        /// <param name="VT">The storage type of the variable of interest.</param>
        /// <returns>The string representation of missing for the variable based
        /// on its storage type.</returns>
        public static string GetProperStringMissing(VariableType VT)
        {
            // Only String maps to the empty string; every other storage type, including an
            // undefined enum value, gets ".".
            return VariableType.String == VT ? STRING_MISSING_STRING_REPRESENTATION : NUMERIC_MISSING_STRING_REPRESENTATION;
        }

        /// <summary>
        /// Provides a dictionary mapping storage types to C# types.
        /// </summary>
        public static Dictionary<VariableType, Type> VarTypes { get { return _varTypes ?? (_varTypes = CreateVarTypeMap()); } }

        /// <summary>
        /// Provides a dictionary mapping C# types to storage types.
        /// </summary>
        public static Dictionary<Type, VariableType> ReverseVarTypes { get { return _reverseVarTypes ?? (_reverseVarTypes = CreateReverseVarTypeMap()); } }

        /// <summary>
        /// Provides a dictionary mapping C# types to C# default missing values.
        /// </summary>
        public static Dictionary<Type, object> TypeMissingValues { get { return _typeMissingValues ?? (_typeMissingValues = CreateTypeMissingValuesMap()); } }

        /// <summary>
        /// Provides a dictionary mapping C# types to their size in bytes.
        /// </summary>
        public static Dictionary<Type, int> TypeSizes { get { return _typeSizes ?? (_typeSizes = CreateTypeSizeMap()); } }

        /// <summary>
        /// Provides a dictionary mapping variables by their storage type to
        /// missing values for that variable type/class.
        /// </summary>
        public static Dictionary<VariableType, object> VarTypeMissingValues { get { return _varTypeMissingValues ?? (_varTypeMissingValues = CreateVarTypeMissingValuesMap()); } }

        /// <summary>
        /// Provides a dictionary mapping nullable variable types to TypeName objects.
        /// </summary>
        public static Dictionary<VariableType?, TypeName> VarTypeNameMap
        {
            get
            {
                if (null == _varTypeNameMap)
                {
                    // Keyed by the nullable type, yet only the six defined types are added;
                    // looking up null throws ArgumentNullException because Dictionary rejects null
                    // keys.
                    _varTypeNameMap = new Dictionary<VariableType?, TypeName>();
                    _varTypeNameMap[VariableType.Byte] = new TypeName(VariableType.Byte, "Byte");
                    _varTypeNameMap[VariableType.Int] = new TypeName(VariableType.Int, "Int");
                    _varTypeNameMap[VariableType.Long] = new TypeName(VariableType.Long, "Long");
                    _varTypeNameMap[VariableType.Float] = new TypeName(VariableType.Float, "Float");
                    _varTypeNameMap[VariableType.Double] = new TypeName(VariableType.Double, "Double");
                    _varTypeNameMap[VariableType.String] = new TypeName(VariableType.String, "String");
                }
                return _varTypeNameMap;
            }
        }

        /// <summary>
        /// Derives a valid VariableType from a Stata type ID.
        /// </summary>
        /// <param name="typeId">The Stata representation of a variable type (storage type).</param>
        /// <returns>VariableType equivalent of the Stata type ID specified.</returns>
        /// <seealso cref="DSContainer.StoreLib.Wrapper.StataActions._GetTypeInteger">
        /// StataActions._GetTypeInteger()</seealso>
        /// <seealso cref="DSContainer.StoreLib.Wrapper.StataActions._GetDatasetVariables">
        /// StataActions._GetDatasetVariables()</seealso>
        public static VariableType GetVarType(int typeId)
        {
            // Ids above 244 are cast straight to the enum; ids of 244 or less, including zero and
            // negatives, mean String. Example: 80 and 244 give String, 245 is cast. A cast id that
            // matches no enum member is not rejected.
            if (typeId > Constants.MAX_STRING_VALUE_LENGTH)
            {
                return (VariableType)typeId;
            }
            return VariableType.String;
        }

        /// <summary>
        /// Must stay the exact inverse of CreateReverseVarTypeMap; the size, missing and minimum
        /// maps are keyed by these same CLR types.
        /// </summary>
        private static Dictionary<VariableType, Type> CreateVarTypeMap()
        {
            Dictionary<VariableType, Type> varTypes = new Dictionary<VariableType, Type>();
            varTypes.Add(VariableType.Byte, typeof(SByte));
            varTypes.Add(VariableType.Int, typeof(Int16));
            varTypes.Add(VariableType.Long, typeof(Int32));
            varTypes.Add(VariableType.Float, typeof(Single));
            varTypes.Add(VariableType.Double, typeof(Double));
            varTypes.Add(VariableType.String, typeof(String));
            return varTypes;
        }

        private static Dictionary<Type, VariableType> CreateReverseVarTypeMap()
        {
            Dictionary<Type, VariableType> reverseVarTypes = new Dictionary<Type, VariableType>();
            reverseVarTypes.Add(typeof(SByte), VariableType.Byte);
            reverseVarTypes.Add(typeof(Int16), VariableType.Int);
            reverseVarTypes.Add(typeof(Int32), VariableType.Long);
            reverseVarTypes.Add(typeof(Single), VariableType.Float);
            reverseVarTypes.Add(typeof(Double), VariableType.Double);
            reverseVarTypes.Add(typeof(String), VariableType.String);
            return reverseVarTypes;
        }

        private static Dictionary<Type, int> CreateTypeSizeMap()
        {
            Dictionary<Type, int> typeSizes = new Dictionary<Type, int>();
            typeSizes.Add(typeof(SByte), 1);
            typeSizes.Add(typeof(Int16), 2);
            typeSizes.Add(typeof(Int32), 4);
            typeSizes.Add(typeof(Single), 4);
            typeSizes.Add(typeof(Double), 8);
            typeSizes.Add(typeof(String), 1); // string size is executable-determined
            return typeSizes;
        }

        private static Dictionary<Type, object> CreateTypeMissingValuesMap()
        {
            Dictionary<Type, object> typeMissing = new Dictionary<Type, object>();
            // The casts keep the boxed values as SByte and Int16; without them the arithmetic
            // yields a boxed int, and unboxing that to sbyte or short throws InvalidCastException.
            // Values: 127 - 26 = 101, 32767 - 26 = 32741, 2147483647 - 26 = 2147483621.
            typeMissing.Add(typeof(SByte), (SByte)(SByte.MaxValue - 26));
            typeMissing.Add(typeof(Int16), (Int16)(Int16.MaxValue - 26));
            typeMissing.Add(typeof(Int32), Int32.MaxValue - 26);
            typeMissing.Add(typeof(Single), 1.7014118e+38F);
            typeMissing.Add(typeof(Double), DOUBLE_DOT_MISSING);
            typeMissing.Add(typeof(String), STRING_MISSING_STRING_REPRESENTATION);
            return typeMissing;
        }

        /// <summary>
        /// Repeats CreateTypeMissingValuesMap keyed by storage type instead of CLR type; change
        /// both together so they agree through VarTypes.
        /// </summary>
        private static Dictionary<VariableType, object> CreateVarTypeMissingValuesMap()
        {
            Dictionary<VariableType, object> varTypeMissing = new Dictionary<VariableType, object>();
            varTypeMissing.Add(VariableType.Byte, (SByte)(SByte.MaxValue - 26));
            varTypeMissing.Add(VariableType.Int, (Int16)(Int16.MaxValue - 26));
            varTypeMissing.Add(VariableType.Long, Int32.MaxValue - 26);
            varTypeMissing.Add(VariableType.Float, 1.7014118e+38F);
            varTypeMissing.Add(VariableType.Double, DOUBLE_DOT_MISSING);
            varTypeMissing.Add(VariableType.String, STRING_MISSING_STRING_REPRESENTATION);
            return varTypeMissing;
        }

        /// <summary>
        /// Provides a dictionary mapping C# types to their minimum non-missing values.
        /// </summary>
        public static Dictionary<Type, object> TypeMinValues
        {
            get
            {
                if (null == _typeMinValues)
                {
                    _typeMinValues = new Dictionary<Type, object>();
                    // Reading VarTypeMinValues here builds that map first, so both maps hold the
                    // same boxed values. String has no entry, so indexing with typeof(String)
                    // throws KeyNotFoundException.
                    _typeMinValues[typeof(SByte)] = VarTypeMinValues[VariableType.Byte];
                    _typeMinValues[typeof(Int16)] = VarTypeMinValues[VariableType.Int];
                    _typeMinValues[typeof(Int32)] = VarTypeMinValues[VariableType.Long];
                    _typeMinValues[typeof(Single)] = VarTypeMinValues[VariableType.Float];
                    _typeMinValues[typeof(Double)] = VarTypeMinValues[VariableType.Double]; ;
                    // NOTE: no VarType.String minimum non-missing
                }
                return _typeMinValues;
            }
        }

        /// <summary>
        /// Provides a dictionary mapping variables by their storage type to minimum
        /// missing values for that variable type/class.
        /// </summary>
        public static Dictionary<VariableType, object> VarTypeMinValues
        {
            get
            {
                if (null == _varTypeMinValues)
                {
                    _varTypeMinValues = new Dictionary<VariableType, object>();
                    // Each minimum is one above the CLR minimum: -127 for SByte, -0x7fff (-32767)
                    // for Int16, -2147483647 for Int32. The casts keep the boxed types matching
                    // VarTypes, as with the missing values.
                    _varTypeMinValues[VariableType.Byte] = (SByte)(-127);
                    _varTypeMinValues[VariableType.Int] = (Int16)(-0x7fff);
                    _varTypeMinValues[VariableType.Long] = Int32.MinValue + 1;
                    _varTypeMinValues[VariableType.Float] = -1.7014117e+38F;
                    // Boxed as Double, matching typeof(Double) in VarTypes.
                    _varTypeMinValues[VariableType.Double] = -8.9884656743e+307;
                    // NOTE: no VarType.String minimum non-missing
                }
                return _varTypeMinValues;
            }
        }
    }
}
