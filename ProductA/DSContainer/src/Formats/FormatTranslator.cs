/*
 * Turns a display-format string into a FormatInfo object. ParseStataFormat normalises the text and
 * matches it against one regex whose named groups capture each part. CreateFormatInfo then picks
 * the subclass from the type letter, adding the width for x, h and l types, and that object's Fill
 * reads the remaining groups. Blank, unmatched or unhandled input raises an exception built by
 * Container.CreateException.
 */
using System;
using System.Text.RegularExpressions;

using DSContainer;
using DSContainer.Core;

namespace DSContainer.Formats
{
	/// <summary>
	/// Description of StataFormatTranslator.
	/// </summary>
	public class FormatTranslator
	{
		#region Fields

		/// <summary>
		/// Groups in order: optional "-" or "~" alignment, optional "0", width digits, "." or ","
		/// separator, digit count, then the type. After "t" the conditional takes an optional date
		/// letter and any trailing text; after other letters it takes an optional "c". For example,
		/// "%-9.2fc" gives alignment "-", width "9", separator ".", digits "2", type "f" and
		/// is_commas "c".
		/// </summary>
		static Regex reStataFormat = new Regex(@"%(?'alignment'[-|~])?(?'leading_zeros'0?)(?'total_width'\d*)?(?'comma_instead_of_period'[\.,])?" +
			@"(?'number_of_digits'\d*)(?<format_type>(?'typet't)|(?'type_other'd|f|g|e|x|h|l|t|s))(?(type_other)(?'is_commas'c?)|(?'date_time_type'[bcdwmqhy]?)(?'HRF'.*?))$", RegexOptions.Compiled);
		
		#region Match groups

		internal const string ALIGNMENT = "alignment";
		internal const string LEADING_ZEROS = "leading_zeros";
		internal const string TOTAL_WIDTH = "total_width";
		internal const string COMMA_INSTEAD_OF_PERIOD = "comma_instead_of_period";
		internal const string NUMBER_OF_DIGITS = "number_of_digits";
		internal const string FORMAT_TYPE = "format_type";
		internal const string IS_COMMAS = "is_commas";
		internal const string DATE_TIME_TYPE = "date_time_type";
		internal const string DETAILS = "HRF";

		#endregion

		#endregion

		#region Methods

		#region ParseStataFormat(string stataFormat)

		/// <summary>
		/// Creates FormatInfo classes according to Stata format string specification.
		/// See http://www.stata.com/help.cgi?format.
		/// </summary>
		/// <param name="stataFormat">Stata format string.</param>
		/// <returns></returns>
		public static FormatInfo ParseStataFormat(string stataFormat)
		{
			#region Check, initialization

			// A null format yields null instead of an exception; only blank text throws.
			if (stataFormat == null)
				return null;

			// Lower-casing lets input such as "%9.2G" or "%tC" match the lower-case pattern;
			// TFormatInfo.Fill parses the date letter case-insensitively to match.
			stataFormat = stataFormat.Trim().ToLower();
			
			if (stataFormat == String.Empty)
			{
				throw Container.CreateException<ArgumentException>("EmptyStataFormat");
			}

			#endregion

			#region Check

			Match m = reStataFormat.Match(stataFormat);

			if (!m.Success)
			{
				throw Container.CreateException<ArgumentException>("InvalidStataDisplayFormat");
			}

			#endregion

			#region Init attributes

			FormatInfo formatInfo = CreateFormatInfo(m);
			
			#endregion

			formatInfo.Fill(m);

			return formatInfo;
		}

		private static FormatInfo CreateFormatInfo(Match m)
		{
			// For "%td" the type group is "t" and the date letter is read later in Fill, while a
			// bare "%d" maps straight to a daily TFormatInfo.
			string formatType = m.Groups[FORMAT_TYPE].Value;
			// Hex and binary formats are named with their fixed width, as in "%21x" or "%8h".
			if ("x" == formatType || "h" == formatType || "l" == formatType)
				formatType = m.Groups[TOTAL_WIDTH].Value + formatType;
			switch (formatType)
			{
				case "f":
					return new CommonFormatInfo(FormatType.f);
				case "g":
					return new CommonFormatInfo(FormatType.g);
				case "e":
					return new CommonFormatInfo(FormatType.E);
				case "21x":
					return new CommonFormatInfo(FormatType.x21);
				case "16h":
					return new CommonFormatInfo(FormatType.H16);
				case "16l":
					return new CommonFormatInfo(FormatType.L16);
				case "8h":
					return new CommonFormatInfo(FormatType.H8);
				case "8l":
					return new CommonFormatInfo(FormatType.L8);
				case "t":
					return new TFormatInfo();
				case "d":
					return new TFormatInfo { DateTimeType = DateTimeType.d };
				case "s":
					return new CommonFormatInfo(FormatType.s);
				default:
					// Letters the regex accepts but no case handles are rejected here, such as
					// "%9x", which becomes "9x".
					throw Container.CreateException<ArgumentException>("InvalidStataDisplayFormat");
			}
		}

		#endregion

		#endregion
	}
}
