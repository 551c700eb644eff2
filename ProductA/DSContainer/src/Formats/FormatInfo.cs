/*
 * Base display format shared by the format classes. It holds alignment, width, leading-zero,
 * separator, digit-count and comma settings plus the format type. It also defines the virtual
 * Fill, Format, ToString and GetTotalNumberOfSymbols that CommonFormatInfo and TFormatInfo
 * override; their ToString and Fill first call these base versions. Here ToString and Fill handle
 * only the alignment part of the notation. DigitCount supplies the integer-digit count used when
 * fitting general-format numbers into a width.
 */
using System;
using System.Windows.Forms;
using System.Text;

using DSContainer;

namespace DSContainer.Formats
{
	/// <summary>
	/// Description of FormatInfo.
	/// </summary>
	public class FormatInfo
	{
		#region Encapsulated
	
		#region FormatType
		
		private FormatType formatType;
		
		public FormatType FormatType {
			get { return formatType; }
			set { formatType = value; }
		}
		
		#endregion
		
		#region Alignment
		
		private DataGridViewContentAlignment alignment;
		
		public DataGridViewContentAlignment Alignment {
			get { return alignment; }
			set { alignment = value; }
		}
		
		#endregion
		
		#region LeadingZeros
		
		private bool leadingZeros;
		
		public bool LeadingZeros {
			get { return leadingZeros; }
			set { leadingZeros = value; }
		}
		
		#endregion
		
		#region TotalWidth
		
		private int totalWidth;
		
		public int TotalWidth {
			get { return totalWidth; }
			set { totalWidth = value; }
		}
		
		#endregion
		
		#region CommaInsteadOfPeriod
		
		/// <summary>
		/// Backing field for CommaInsteadOfPeriod; when true, CommonFormatInfo.ToString writes ","
		/// instead of "." before the digit count.
		/// </summary>
		private bool pointAsSeparator;
		
		public bool CommaInsteadOfPeriod {
			get { return pointAsSeparator; }
			set { pointAsSeparator = value; }
		}
		
		#endregion
		
		#region NumberOfDigits
		
		private int numberOfDigits;
		
		public int NumberOfDigits {
			get { return numberOfDigits; }
			set { numberOfDigits = value; }
		}
		
		#endregion
		
		#region IsCommas
		
		private bool isCommas;
		
		public bool IsCommas {
			get { return isCommas; }
			set { isCommas = value; }
		}
		
		#endregion

		#endregion
		
		#region Constructors
		
		#region FormatInfo()
		
		/// <summary>
		/// Initializes default format for variables
		/// </summary>
		public FormatInfo()
		{
			// Right alignment is the default and is written by ToString as no sign after "%".
			// FormatType is left at its enum default.
			Alignment = DataGridViewContentAlignment.MiddleRight;
			LeadingZeros = false;
			TotalWidth = 0;
			CommaInsteadOfPeriod = false;
			NumberOfDigits = 0;
			IsCommas = false;
		}
		
		#endregion

		#region FormatInfo(parameters...)
		
		/// <summary>
		/// Initializes default format for variables with customer specifications
		/// </summary>
		/// <param name="alignment"></param>
		/// <param name="leadingZeros"></param>
		/// <param name="totalWidth"></param>
		/// <param name="pointAsSeparator"></param>
		/// <param name="numberOfDigists"></param>
		/// <param name="formatType"></param>
		public FormatInfo(DataGridViewContentAlignment alignment, bool leadingZeros, int totalWidth, bool pointAsSeparator, int numberOfDigists, FormatType formatType, bool isCommas)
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
			// Alignment maps to one character after "%": "-" for MiddleLeft, "~" for MiddleCenter,
			// and nothing otherwise. Subclasses append the rest of the notation.
			StringBuilder res = new StringBuilder("%");
			if (DataGridViewContentAlignment.MiddleLeft == Alignment)
			{
				res.Append("-");
			}
			else if (DataGridViewContentAlignment.MiddleCenter == Alignment)
			{
				res.Append("~");
			}

			return res.ToString();
		}

		#endregion

		#region Fill(Match m)

		/// <summary>
		/// Base fields fill. Specialized method for every descendants
		/// </summary>
		/// <param name="m"></param>
		internal virtual void Fill(System.Text.RegularExpressions.Match m)
		{
			// Reverses ToString's alignment mapping; an absent or empty group leaves Alignment
			// unchanged, which is right alignment by default.
			string tmp = m.Groups[FormatTranslator.ALIGNMENT].Value.Trim().ToLower();

			if ("-" == tmp)
			{
				Alignment = DataGridViewContentAlignment.MiddleLeft;
			}
			else if ("~" == tmp)
			{
				Alignment = DataGridViewContentAlignment.MiddleCenter;
			}
		}

		#endregion

		#region Format(double value)

		/// <summary>
		/// Base formatting method. Specialized method for every descendants
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public virtual string Format(double value)
		{
			// Only this exact value prints as "."; every other value uses the current culture's
			// default text for a double.
			if (8.98846567431158e+307 == value)
			{
				return ".";
			}

			return value.ToString();
		}

		#endregion

		#region GetTotalNumberOfSymbols()

		public virtual int GetTotalNumberOfSymbols()
		{
			// Subclasses widen this: CommonFormatInfo does so for f and g, and TFormatInfo
			// overwrites TotalWidth itself in Fill.
			return TotalWidth;
		}

		#endregion

		#region DigitCount(double value)

		/// <summary>
		/// Counts the digits before the decimal point of the absolute value. For example, 0 and 1
		/// give 1, 0.5 gives 0, 999 gives (int)2.9996 + 1 = 3, 1000 gives 4, and -42 gives 2.
		/// </summary>
		public static int DigitCount(double value)
		{
			if (value < 0.0)
			{
				value *= -1;
			}

			if (0.0 == value)
			{
				return 1;
			}
			else if (value > 0.0 && value < 1.0)
			{
				return 0;
			}
			else if (1.0 == value)
			{
				return 1;
			}

			return (int)Math.Log10(value) + 1;
		}
		
		#endregion

		#endregion
	}
}
