/*
 * Provides static math functions for calculated expressions that carry the StataDouble
 * missing-value rule into System.Math: most return StataDouble.MissingValue when any argument is
 * at or above it, and otherwise defer to System.Math. Abs, Ceiling, Floor, Round, Truncate and Min
 * skip that check, and Max returns the present argument instead. The protected helpers move values
 * between storage types and StataDouble. ConvertToDouble overloads turn each type's missing
 * sentinel from VariableTypeHelper.VarTypeMissingValues into MissingValue. The byte, int, long and
 * float helpers map any double below the type minimum or at or above the sentinel to that
 * sentinel.
 */
using System;
using DSContainer.Calculators;
using DSContainer.Core.Variables;

namespace DSContainer.Core.Calculators
{
    public class CalculatorBase
    {
        #region Public function methods

        /* These methods are copies of System.Math methods in the .NET framework. The only modification made is handling .
           * For example, 1 + . results in "."  instead of an error. */

        public static Double Abs(Double value)
        {
            return System.Math.Abs(value);
        }

        public static Double Acos(Double value)
        {
            // Comparisons with NaN are false, so a NaN argument passes this check, and an
            // out-of-domain input such as 2 yields NaN from System.Math rather than MissingValue.
            if(value >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            
                return System.Math.Acos(value);
        }

        public static Double Asin(Double value)
        {
            if (value >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            
                return System.Math.Asin(value);
        }

        public static Double Atan(Double value)
        {
            if (value >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            
                return System.Math.Atan(value);
        }

        public static Double Atan2(Double value1, Double value2)
        {
            if (value1 >= StataDouble.MissingValue || value2 >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            
                return System.Math.Atan2(value1, value2);
        }

        public static Double BigMul(Double value1, Double value2)
        {
            // Rejects missing arguments and any whose rounded value lies outside Int32, where
            // Convert.ToInt32 would throw OverflowException. Math.Round and Convert.ToInt32 both
            // round ties to even, so the check and the conversion agree; e.g. BigMul(2.5, 3)
            // rounds 2.5 to 2 and returns 6.
            if (value1 >= StataDouble.MissingValue || value2 >= StataDouble.MissingValue
                || System.Math.Round(value1) > Int32.MaxValue || System.Math.Round(value1) < Int32.MinValue
                || System.Math.Round(value2) > Int32.MaxValue || System.Math.Round(value2) < Int32.MinValue)
            {
                return StataDouble.MissingValue;
            }
            // The exact long product is widened to double, so products beyond 2^53 may lose their
            // low digits.
            return System.Math.BigMul(Convert.ToInt32(value1), Convert.ToInt32(value2));
        }

        /// <summary>
        /// Like Floor, Round and Truncate, this has no missing check: a missing argument is rounded
        /// by System.Math and comes back as missing only if the rounded result is still at or above
        /// MissingValue.
        /// </summary>
        public static Double Ceiling(Double value)
        {
            return System.Math.Ceiling(value);
        }

        public static Double Cos(Double value)
        {
            if (value >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            return System.Math.Cos(value);
        }

        public static Double Cosh(Double value)
        {
            if (value >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            
                return System.Math.Cosh(value);
        }

        public static Double Exp(Double value)
        {
            if (value >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            
                return System.Math.Exp(value);
        }

        public static Double IEEERemainder(Double value1, Double value2)
        {
            if(value1 >= StataDouble.MissingValue || value2 >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }

            return System.Math.IEEERemainder(value1, value2);
        }

        public static Double Floor(Double value)
        {
            return System.Math.Floor(value);
        }

        /// <summary>
        /// System.Math.Log gives negative infinity for 0 and NaN for negative input, and neither is
        /// mapped to MissingValue.
        /// </summary>
        public static Double Log(Double value)
        {
            if (value >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            
                return System.Math.Log(value);
        }

        /// <summary>
        /// Example: Log(8, 2) gives 3, while a base of 1 gives NaN from System.Math.
        /// </summary>
        public static Double Log(Double value, Double newBase)
        {
            if (value >= StataDouble.MissingValue || newBase >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            
                return System.Math.Log(value, newBase);
        }

        public static Double Log10(Double value)
        {
            if (value >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            
                return System.Math.Log10(value);
        }

        /// <summary>
        /// Returns the larger of two double-precision floating-point numbers, or the second number if the first number
        /// is missing
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns>First number, second number or second number</returns>
        public static Double Max(Double value1, Double value2)
        {
            // Missing is skipped, not propagated: Max(., 5) gives 5 and Max(3, .) gives 3. When
            // both are missing, the first branch returns the second argument, which is also
            // missing.
            if (value1 >= StataDouble.MissingValue)
            {
                return value2;
            }
            else if (value2 >= StataDouble.MissingValue)
            {
                return value1;
            }
            
                return System.Math.Max(value1, value2);
            }

        /// <summary>
        /// Returns the smaller of two double-precision floating-point numbers.
        /// </summary>
        /// <param name="value1">Number 1</param>
        /// <param name="value2">Number 2</param>
        /// <returns>Smaller of the two numbers</returns>
        public static Double Min(Double value1, Double value2)
        {
            // No check is needed for a present argument to win, since it lies below MissingValue
            // and is therefore smaller: Min(3, .) gives 3, and the result is missing only when
            // both arguments are.
            return System.Math.Min(value1, value2);

        }

        public static Double Pow(Double value1, Double value2)
        {
            if (value1 >= StataDouble.MissingValue || value2 >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            return System.Math.Pow(value1, value2);
        }

        public static Double Round(Double value)
        {
            // System.Math.Round rounds ties to even, so 2.5 gives 2 and 3.5 gives 4.
            return System.Math.Round(value);
        }

        public static Double Sign(Double value)
        {
            if (value >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            
                // System.Math.Sign returns -1, 0 or 1 as an int, which is widened to double, and
                // it throws ArithmeticException for NaN.
                return System.Math.Sign(value);
        }

        public static Double Sin(Double value)
        {
            if (value >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            return System.Math.Sin(value);
        }

        public static Double Sinh(Double value)
        {
            if (value >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            
                return System.Math.Sinh(value);

        }

        public static Double Sqrt(Double value)
        {
            if (value >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            
                return System.Math.Sqrt(value);

        }

        public static Double Tan(Double value)
        {
            if (value >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            
                return System.Math.Tan(value);
        }

        public static Double Tanh(Double value)
        {
            if (value >= StataDouble.MissingValue)
            {
                return StataDouble.MissingValue;
            }
            
            return System.Math.Tanh(value);
        }

        public static Double Truncate(Double value)
        {
            return System.Math.Truncate(value);

        }

        #endregion

        #region Protected

        protected static StataDouble ConvertToDouble(bool value)
        {
            return value ? 1 : 0;
        }

        /// <summary>
        /// Replaces the byte sentinel with StataDouble.MissingValue so arithmetic on loaded data
        /// sees it as missing, and passes every other value through unchanged; the Int16, Int32 and
        /// Single overloads follow the same pattern with the Int, Long and Float sentinels.
        /// </summary>
        protected static StataDouble ConvertToDouble(sbyte value)
        {
            sbyte missingValue = (sbyte) VariableTypeHelper.VarTypeMissingValues[VariableType.Byte];
            if (value == missingValue)
            {
                return StataDouble.MissingValue;
            }
            else
            {
                return value;
            }
        }

        protected static StataDouble ConvertToDouble(Int16 value)
        {
            Int16 missingValue = (Int16) VariableTypeHelper.VarTypeMissingValues[VariableType.Int];
            if (value == missingValue)
            {
                return StataDouble.MissingValue;
            }
            else
            {
                return value;
            }
        }

        protected static StataDouble ConvertToDouble(Int32 value)
        {
            Int32 missingValue = (Int32) VariableTypeHelper.VarTypeMissingValues[VariableType.Long];
            if (value == missingValue)
            {
                return StataDouble.MissingValue;
            }
            else
            {
                return value;
            }
        }

        protected static StataDouble ConvertToDouble(Single value)
        {
            Single missingValue = (Single) VariableTypeHelper.VarTypeMissingValues[VariableType.Float];
            // Only an exact match with the float sentinel counts as missing; any other float is
            // widened to double as an ordinary value.
            if (value == missingValue)
            {
                return StataDouble.MissingValue;
            }
            else
            {
                return value;
            }
        }

        protected static StataDouble ConvertToDouble(double value)
        {
            // Values below the double minimum from VariableTypeHelper.TypeMinValues, or at or
            // above MissingValue, all collapse to MissingValue, so out-of-range data cannot appear
            // as an ordinary number.
            double minvalue = (double) VariableTypeHelper.TypeMinValues[typeof (Double)];

            return value < minvalue || value >= StataDouble.MissingValue ? StataDouble.MissingValue : value;
        }

        protected static sbyte ConvertToByte(double value)
        {
            sbyte rMissingValue = (sbyte) VariableTypeHelper.VarTypeMissingValues[VariableType.Byte];
            sbyte rMinValue = (sbyte) VariableTypeHelper.TypeMinValues[typeof(SByte)];

            // Values below the sbyte minimum or at or above the byte sentinel become the sentinel,
            // which makes the sentinel an exclusive upper bound on stored byte data.
            if (value < rMinValue || value >= rMissingValue)
            {
                return rMissingValue;
            }

            // The cast truncates toward zero: 3.9 becomes 3 and -2.7 becomes -2.
            return (sbyte) value;
        }

        /// <summary>
        /// Each bool helper gives 1 for true and 0 for false in its target type, matching how
        /// StataDouble converts a bool.
        /// </summary>
        protected static sbyte ConvertToByte(bool value)
        {
            return value ? (sbyte) 1 : (sbyte) 0;
        }

        protected static Int16 ConvertToInt(double value)
        {
            Int16 rMissingValue = (Int16) VariableTypeHelper.VarTypeMissingValues[VariableType.Int];
            Int16 rMinValue = (Int16) VariableTypeHelper.TypeMinValues[typeof (Int16)];

            // This applies the same range rule as ConvertToByte, with Int16 bounds and the Int
            // sentinel, and the cast below likewise truncates toward zero.
            if (value < rMinValue || value >= rMissingValue)
            {
                return rMissingValue;
            }

            return (Int16) value;
        }

        protected static Int16 ConvertToInt(bool value)
        {
            return value ? (Int16) 1 : (Int16) 0;
        }

        protected static Int32 ConvertToLong(double value)
        {
            Int32 rMissingValue = (Int32) VariableTypeHelper.VarTypeMissingValues[VariableType.Long];
            Int32 rMinValue = (Int32) VariableTypeHelper.TypeMinValues[typeof (Int32)];

            // This applies the same range rule with Int32 bounds and the Long sentinel, and kept
            // values are truncated toward zero.
            if (value < rMinValue || value >= rMissingValue)
            {
                return rMissingValue;
            }

            return (Int32) value;
        }

        protected static Int32 ConvertToLong(bool value)
        {
            return value ? 1 : 0;
        }

        protected static Single ConvertToFloat(double value)
        {
            Single rMissingValue = (Single) VariableTypeHelper.VarTypeMissingValues[VariableType.Float];
            Single rMinValue = (Single) VariableTypeHelper.TypeMinValues[typeof (Single)];

            // This applies the same range rule with Single bounds and the Float sentinel, but the
            // final cast rounds to the nearest float instead of truncating.
            if (value < rMinValue || value >= rMissingValue)
            {
                return rMissingValue;
            }
            return (Single) value;
        }

        protected static Single ConvertToFloat(bool value)
        {
            return value ? 1 : 0;
        }

        #endregion
    }
}
