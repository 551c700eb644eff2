/*
 * Wraps a double so that expression arithmetic follows a missing-value rule: any operand at or
 * above MissingValue makes negation and the six binary operators return MissingValue. A plain
 * double result is turned back into a StataDouble by the implicit conversion from double. Doubles
 * and bools convert in implicitly, and the wrapper converts out as a double, but converting it to
 * string throws. Equality, hashing and the IConvertible members all work on the raw double with no
 * missing-value handling, so a missing value compares and converts as its stored number.
 */
using System;
using DSContainer.Core.Calculators;
using DSContainer.Core.Variables;

namespace DSContainer.Calculators
{
    public partial class StataDouble : IConvertible
    {
        /// <summary>
        /// Holds the raw number; the operators below treat any value at or above MissingValue as
        /// missing, and internal access lets other code in the assembly read it directly.
        /// </summary>
        internal double _value;

        public StataDouble(double value)
        {
            _value = value;
        }
        
        public static implicit operator StataDouble(double value)
        {
            return new StataDouble(value);
        }
        
        public static implicit operator double(StataDouble value)
        {
            return value._value;
        }

        /// <summary>
        /// Maps true to 1 and false to 0, so a comparison result can take part in arithmetic, e.g.
        /// (StataDouble)true + 2 gives 3.
        /// </summary>
        public static implicit operator StataDouble(bool value)
        {
            return new StataDouble(value ? 1 : 0);
        }
        
        /// <summary>
        /// Always throws the exception that ExpressionParser.CreateException builds for this
        /// message key, so using the wrapper where a string is expected fails at run time; ToString
        /// is the way to get text.
        /// </summary>
        public static implicit operator string(StataDouble value)
        {
            throw ExpressionParser.CreateException<InvalidCastException>("ConversionBetweenStringAndNumericNotAllowed");
        }
        
        public override string ToString()
        {
            return _value.ToString();
        }

        public static StataDouble operator -(StataDouble value)
        {
            // Missing stays missing here; negating it would give a value below MissingValue that
            // later checks would take as an ordinary number.
            if(value._value >= MissingValue)
            {
                return MissingValue;
            }
            return -value._value;
        }

        /// <summary>
        /// Once both operands are present this follows plain double rules, so dividing by zero
        /// yields infinity or NaN rather than MissingValue.
        /// </summary>
        public static StataDouble operator /(StataDouble value1, StataDouble value2)
        {
            if (value1._value >= MissingValue || value2._value >= MissingValue)
            {
                return MissingValue;
            }
            return value1._value/value2._value;
        }

        public static StataDouble operator *(StataDouble value1, StataDouble value2)
        {
            if (value1._value >= MissingValue || value2._value >= MissingValue)
            {
                return MissingValue;
            }
            return value1._value*value2._value;
        }

        /// <summary>
        /// Example: 3 + 4 gives 7, and 3 + MissingValue gives MissingValue. The sum of two present
        /// values is not checked, so a result at or above MissingValue is treated as missing by
        /// later operators.
        /// </summary>
        public static StataDouble operator +(StataDouble value1, StataDouble value2)
        {
            if (value1._value >= MissingValue || value2._value >= MissingValue)
            {
                return MissingValue;
            }
            return value1._value + value2._value;
        }

        public static StataDouble operator -(StataDouble value1, StataDouble value2)
        {
            if (value1._value >= MissingValue || value2._value >= MissingValue)
            {
                return MissingValue;
            }
            return value1._value - value2._value;
        }

        /// <summary>
        /// The C# remainder keeps the sign of the dividend, e.g. -7 % 3 gives -1.
        /// </summary>
        public static StataDouble operator %(StataDouble value1, StataDouble value2)
        {
            if (value1._value >= MissingValue || value2._value >= MissingValue)
            {
                return MissingValue;
            }
            return value1._value%value2._value;
        }

        /// <summary>
        /// Here ^ means power, not exclusive or: 2 ^ 3 gives 8 through Math.Pow.
        /// </summary>
        public static StataDouble operator ^(StataDouble value1, StataDouble value2)
        {
            if (value1._value >= MissingValue || value2._value >= MissingValue)
            {
                return MissingValue;
            }
            return Math.Pow(value1._value, value2._value);
        }

        /// <summary>
        /// Compares raw values, so two missing values are equal, while NaN is never equal to itself
        /// here even though Equals reports NaN equal to NaN.
        /// </summary>
        public static Boolean operator ==(StataDouble value1, StataDouble value2)
        {
            return value1._value == value2._value;
        }

        public static Boolean operator !=(StataDouble value1, StataDouble value2)
        {
            return !(value1._value == value2._value);
        }

        #region IConvertible Members

        public override bool Equals(object obj)
        {
            // This matches another StataDouble or a boxed double holding the same value.
            if (obj is StataDouble)
            {
                return _value.Equals(((StataDouble)obj)._value);
            }
            return _value.Equals(obj);
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        /// <summary>
        /// Reports TypeCode.Double, so Convert and other IConvertible users treat the wrapper as a
        /// double.
        /// </summary>
        public TypeCode GetTypeCode()
        {
            return _value.GetTypeCode();
        }

        /// <summary>
        /// Each conversion passes the raw double to Convert: ToBoolean gives true for any nonzero
        /// value, and the integer conversions round to the nearest integer with ties to even and
        /// throw OverflowException when out of range.
        /// </summary>
        public bool ToBoolean(IFormatProvider provider)
        {
            return Convert.ToBoolean(_value, provider);
        }

        public byte ToByte(IFormatProvider provider)
        {
            return Convert.ToByte(_value, provider);
        }

        public char ToChar(IFormatProvider provider)
        {
            // Double cannot be converted to char or DateTime, so this method and ToDateTime always
            // throw InvalidCastException.
            return Convert.ToChar(_value, provider);
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            return Convert.ToDateTime(_value, provider);
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(_value, provider);
        }

        public double ToDouble(IFormatProvider provider)
        {
            return Convert.ToDouble(_value, provider);
        }

        public short ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(_value, provider);
        }

        public int ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(_value, provider);
        }

        public long ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(_value, provider);
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(_value, provider);
        }

        public float ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(_value, provider);
        }

        public string ToString(IFormatProvider provider)
        {
            return Convert.ToString(_value, provider);
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            return Convert.ChangeType(_value, conversionType, provider);
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(_value, provider);
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return Convert.ToUInt32(_value, provider);
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(_value, provider);
        }

        #endregion
    }
}
