/*
 * Date and time display format. Fill records which unit the value counts and fixes TotalWidth to
 * that unit's rendered width. Format converts a double to a DateTime via CalculateDateTime, then
 * RenderDateTime writes it as a timestamp, day, week, month, quarter, half-year or year string.
 * The b unit skips both steps and prints the raw number. Both constructors set FormatType to T.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Globalization;

namespace DSContainer.Formats
{
	/// <summary>
	/// Date and time display format; values count units from 1960-01-01 as set by DateTimeType,
	/// except yearly values, which are the year itself.
	/// </summary>
	public class TFormatInfo : FormatInfo
	{
		#region IIncapsulated/Encapsulated
	
		#region DateTimeType

		private DateTimeType dateTimeType;

		public DateTimeType DateTimeType
		{
			get { return dateTimeType; }
			set { dateTimeType = value; }
		}

		#endregion

		#region DateTimeHRF

		/// <summary>
		/// Holds any text the regex captured after the date letter.
		/// </summary>
		private string dateTimeHRF;

		public string DateTimeHRF
		{
			get { return dateTimeHRF; }
			set { dateTimeHRF = value; }
		}

		#endregion

		#endregion

		#region Public part of the Class

		#region Constructors

		public TFormatInfo() 
		{
			FormatType = FormatType.T;
		}

		public TFormatInfo(DataGridViewContentAlignment alignment, DateTimeType dateTimeType)
		{
			FormatType = FormatType.T;
			Alignment = alignment;
			this.DateTimeType = dateTimeType;
		}

		#endregion

		#region Methods

		#region ToString()

		public override string ToString()
		{
			// Produces "%", the alignment sign, "t" and the DateTimeType name, e.g. "%td" for d or
			// "%-tq" for a left-aligned q.
			StringBuilder res = new StringBuilder(base.ToString());

			res.Append("t");
			res.Append(DateTimeType.ToString());

			return res.ToString();
		}

		#endregion

		#region Format(double value)

		const string DDMMMYYYY_FORMAT = "ddMMMyyyy";
		const string ONLY_YEAR = "{0}w{1}";
		const string YEAR_AND_MONTH = "{0}m{1}";
		const string YEAR_AND_HALF = "{0}h{1}";
		const string YEAR_AND_QUARTAL = "{0}q{1}";

		public override string Format(double value)
		{
			// Values of unit b are not treated as dates and print as plain numbers.
			if (DateTimeType.b == DateTimeType)
			{
				return value.ToString();
			}

			DateTime result = CalculateDateTime(value);

			return RenderDateTime(result);
		}

		#endregion

		#region Fill

		internal override void Fill(System.Text.RegularExpressions.Match m)
		{
			base.Fill(m);

			// The "%d" path has already set d and its date-letter group is empty, so parsing is
			// skipped; otherwise Enum.Parse would throw on the empty text. ignoreCase lets
			// lower-cased letters such as "c" map to members such as C.
			if (DateTimeType.d != DateTimeType)
			{
				DateTimeType = (DateTimeType)Enum.Parse(typeof(DateTimeType), m.Groups[FormatTranslator.DATE_TIME_TYPE].Value, true);
			}

			DateTimeHRF = m.Groups[FormatTranslator.DETAILS].Value;
			// Width depends only on the unit; any width written in the format text is not used.
			TotalWidth = CalculateTotalWidth();
		}

		#endregion

		#region RenderDateTime

		private string RenderDateTime(DateTime result)
		{
			switch (DateTimeType)
			{
				case DateTimeType.C:
					return result.ToString();
				case DateTimeType.d:
					// Gives text such as "02Jan1960"; the month abbreviation follows the current
					// culture.
					return result.ToString(DDMMMYYYY_FORMAT);
				case DateTimeType.W:
					DateTimeFormatInfo dateTimeFormatInfo = DateTimeFormatInfo.CurrentInfo;
					System.Globalization.Calendar calendar = dateTimeFormatInfo.Calendar;
					// The week number follows the current culture's week rule and first day of
					// week, so the same value can render differently under another culture.
					int num = calendar.GetWeekOfYear(result, dateTimeFormatInfo.CalendarWeekRule, dateTimeFormatInfo.FirstDayOfWeek);
					return string.Format(ONLY_YEAR, result.Year, num);
				case DateTimeType.M:
					return string.Format(YEAR_AND_MONTH, result.Year, result.Month);
				case DateTimeType.H:
					// Month 7 gives half (7-1)/6 + 1 = 2; below, month 4 gives quarter (4-1)/3 + 1
					// = 2.
					return string.Format(YEAR_AND_HALF, result.Year, (result.Month - 1) / 6 + 1);
				case DateTimeType.q:
					return string.Format(YEAR_AND_QUARTAL, result.Year, (result.Month - 1) / 3 + 1);
				case DateTimeType.Y:
					return result.Year.ToString();
				default:
					// Any unit not listed falls back to the current culture's short date.
					return result.ToShortDateString();
			}
		}

		#endregion

		#region CalculateTotalWidth

		public int CalculateTotalWidth()
		{
			// Widths match the rendered text: "02Jan1960" is 9 characters, "1961m12" is 7,
			// "1961q2" is 6 and a year is 4. Units not listed also get 4.
			switch (DateTimeType)
			{
				case DateTimeType.C:
					return 19;
				case DateTimeType.d:
					return 9;
				case DateTimeType.H:
					return 6;
				case DateTimeType.W:
					return 7;
				case DateTimeType.M:
					return 7;
				case DateTimeType.q:
					return 6;
				case DateTimeType.b:
					return 6;
				case DateTimeType.Y:
				default:
					return 4;
			}
		}

		#endregion

		#endregion

		#endregion

		#region Private part of the Class

		#region Fields

		private static DateTime START_DATE = new DateTime(1960, 1, 1, 0, 0, 0);

		#endregion

		#region Methods

		/// <summary>
		/// Each unit adds its count to the 1960 start date. For example, d 1 gives 1960-01-02, M 13
		/// gives February 1961, q 5 adds 15 months and reaches April 1961 (shown as "1961q2"), H 3
		/// adds 18 months and reaches July 1961, and W 2 adds 14 days. Units not listed return the
		/// start date unchanged. Convert.ToInt32 rounds fractional counts to the nearest integer,
		/// with halves going to even.
		/// </summary>
		private DateTime CalculateDateTime(double value)
		{
			DateTime result = START_DATE;

			switch (DateTimeType)
			{
				case DateTimeType.C:
					result = START_DATE.AddMilliseconds(value);
					break;
				case DateTimeType.d:
					result = START_DATE.AddDays(value);
					break;
				case DateTimeType.H:
					result = START_DATE.AddMonths(Convert.ToInt32((value * 6.0)));
					break;
				case DateTimeType.M:
					result = START_DATE.AddMonths(Convert.ToInt32(value));
					break;
				case DateTimeType.q:
					result = START_DATE.AddMonths(Convert.ToInt32((value * 3.0)));
					break;
				case DateTimeType.W:
					result = START_DATE.AddDays(value * 7.0);
					break;
				case DateTimeType.Y:
					// A yearly value is the year itself, e.g. 1999 is 1999.
					result = START_DATE.AddYears(Convert.ToInt32(value) - START_DATE.Year);
					break;
			}

			return result;
		}

		#endregion

		#endregion
	}
}
