/*
 * Implements numeric and string display formats written in Stata-style notation. Fill copies
 * width, leading-zero, separator, digit-count and comma settings out of a regex match made by
 * FormatTranslator. ToString rebuilds the format text from those properties, and Format renders a
 * double according to them. Fixed ("f") and general ("g") types get dedicated rendering, and any
 * other type ends with value.ToString(). GetTotalNumberOfSymbols reports the column width a
 * rendered value needs.
 */
using System;
using System.Windows.Forms;
using System.Text;

using DSContainer;

namespace DSContainer.Formats
{
	/// <summary>
	/// Description of CommonFormatInfo.
	/// </summary>
	public class CommonFormatInfo : FormatInfo
	{
		#region Constructors
	
		#region CommonFormatInfo(FormatType formatType)
		
		/// <summary>
		/// Initializes simple format
		/// </summary>
		/// <param name="formatType"></param>
		public CommonFormatInfo(FormatType formatType)
		{
			FormatType = formatType;
		}
		
		#endregion

		#region CommonFormatInfo(parameters...)

		/// <summary>
		/// Initializes default format for variables with customer specifications
		/// </summary>
		/// <param name="alignment"></param>
		/// <param name="leadingZeros"></param>
		/// <param name="totalWidth"></param>
		/// <param name="pointAsSeparator"></param>
		/// <param name="numberOfDigists"></param>
		/// <param name="formatType"></param>
		public CommonFormatInfo(DataGridViewContentAlignment alignment, bool leadingZeros, int totalWidth, bool pointAsSeparator, int numberOfDigists, FormatType formatType, bool isCommas)
		{
			Alignment = alignment;
			LeadingZeros = leadingZeros;
			TotalWidth = totalWidth;
			CommaInsteadOfPeriod = pointAsSeparator;
			NumberOfDigits = numberOfDigists;
			IsCommas = isCommas;

			FormatType = formatType;
		}

		#endregion

		#endregion
	
		#region Methods

		#region ToString()

		/// <summary>
		/// Returns format in STATA notation
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Starts from "%" plus any alignment sign. For example, right alignment, width 9, 2
			// digits and type g give "%9.2g", and with IsCommas set, "%9.2gc".
			StringBuilder res = new StringBuilder(base.ToString());

			if (LeadingZeros)
			{
				res.Append("0");
			}

			res.Append(TotalWidth);

			// String formats carry no separator or digit count, so width 12 with type s gives
			// "%12s".
			if (FormatType.s != FormatType)
			{
				res.Append(CommaInsteadOfPeriod ? "," : ".");
				res.Append(NumberOfDigits);
			}

			res.Append(FormatType.ToString());
			
			if (IsCommas)
			{
				res.Append("c");
			}

			return res.ToString();
		}

		#endregion

		#region Fill(Match m)

		/// <summary>
		/// Complete field fill
		/// </summary>
		/// <param name="m"></param>
		internal override void Fill(System.Text.RegularExpressions.Match m)
		{
			base.Fill(m);

			// Each group is compared as text; a group that took no part in the match has an empty
			// Value, which leaves its flag false.
			LeadingZeros = "0" == m.Groups[FormatTranslator.LEADING_ZEROS].Value;
			TotalWidth = Convert.ToInt32(m.Groups[FormatTranslator.TOTAL_WIDTH].Value);
			CommaInsteadOfPeriod = "," == m.Groups[FormatTranslator.COMMA_INSTEAD_OF_PERIOD].Value;

			string ndTemp = m.Groups[FormatTranslator.NUMBER_OF_DIGITS].Value.Trim();
			// An absent digit count keeps the value already set, which is 0 from the base
			// constructor.
			if (String.Empty != ndTemp)
			{
				NumberOfDigits = Convert.ToInt32(ndTemp);
			}

			IsCommas = "c" == m.Groups[FormatTranslator.IS_COMMAS].Value.Trim();
		}

		#endregion

		#region GetTotalNumberOfSymbols()

		public override int GetTotalNumberOfSymbols()
		{
			switch (FormatType)
			{
				case FormatType.g:
					return TotalWidth;
				case FormatType.f:
					// Fixed output reserves one extra column and never fewer than 7: width 9 gives
					// 10, and width 4 gives 7.
					int tw = TotalWidth + 1;
					return (tw < 7) ? 7 : tw;
				default:
					return base.GetTotalNumberOfSymbols();
			}
		}

		#endregion

		#region Format(double value)

		/// <summary>
		/// Formatting method 
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public override string Format(double value)
		{
			if (8.98846567431158e+307 == value)
			{
				return ".";
			}

			string tmp;
			int tw;

			switch (FormatType)
			{
				case FormatType.f:
					// Builds a composite format such as "{0:F2}" for NumberOfDigits 2 without
					// leading zeros, so the digit count alone sets the decimals and TotalWidth
					// plays no part.
					tmp = "{0";
					tmp += ":F";

					if (LeadingZeros)
					{
						tmp += "0";
					}

					tmp += NumberOfDigits;
					tmp += "}";

					return String.Format(tmp, value);
				case FormatType.g:
					// Without this early return, zero would fall into the small-magnitude branch
					// below and print in exponent form.
					if (0.0 == value)
					{
						return "0";
					}

					if (Math.Abs(value) <= 0.0001)
					{
						// Tiny magnitudes switch to exponent form, with the mantissa decimals
						// derived from the width. Width 9 gives tw 2 and "{0:0.00e+00}", so
						// 0.00005 prints "5.00e-05"; at least one decimal is always kept.
						tw = TotalWidth - 8 + 1; // "0.0000e+00"
						
						if (tw < 1)
						{
							tw = 1;
						}

						tmp = "{0:0." + "".PadLeft(tw, '0') + "e+00}";
						return String.Format(tmp, value);
					}

					int totalAfterPoint = ((value >= 0.0) ? 1 : 2);
					int intCount = DigitCount(value);

					// Too many integer digits for the width switches to exponent form. Width 9 and
					// 123456789 give intCount 9, which is >= 9 - 1, so totalAfterPoint becomes 2,
					// tw = 9 - 2 - 5 = 2, and the result is "1.23e+08".
					if (intCount >= TotalWidth - totalAfterPoint)
					{
						totalAfterPoint++; // consider '.'
						tw = TotalWidth - totalAfterPoint - 5;
						
						if (tw < 1)
						{
							tw = 1;
						}
						
						tmp = "{0:0." + "".PadLeft(tw, '0') + "e+00}";
						return String.Format(tmp, value);
					}


					int separatorCount = 0;

					tmp = "{0:" + ((0.0 == value) ? "0" : "#");

					if (IsCommas)
					{
						// Counts thousands separators: 4 integer digits give 4/3 - 1 = 0, plus 1
						// for the remainder, so one separator. The ",#" group is added only if the
						// digits plus separators still fit the width.
						separatorCount = intCount / 3 - 1;
						
						if (0 != (intCount % 3))
						{
							separatorCount++; // separator = ',' if intCount % 3 > 0
						}

						if (separatorCount < 0)
						{
							separatorCount = 0;
						}

						if (intCount + separatorCount < TotalWidth - totalAfterPoint)
						{
							tmp += ",#";
						}
					}

					// Columns left for the fraction after the integer digits and separators. With
					// width 9 and 1234.5 without commas, 4 are left, one goes to the point, and 3
					// '#' placeholders give "{0:#.###}", printing "1234.5". With commas the format
					// is "{0:#,#.##}", printing "1,234.5". A nonzero NumberOfDigits caps the
					// number of placeholders.
					int tw2 = TotalWidth - totalAfterPoint - intCount - separatorCount;

					if (tw2 > 1) // 1 for '.'
					{
						tw2 -= 1;

						tw = (0 == NumberOfDigits) ? tw2 : ((tw2 > NumberOfDigits) ? NumberOfDigits : tw2);
						tmp = tmp + "." + string.Empty.PadRight(tw, '#');
					}

					tmp += "}";
					return String.Format(tmp, value);
			}

			return value.ToString();
		}

		#endregion

		#endregion
	}
}
