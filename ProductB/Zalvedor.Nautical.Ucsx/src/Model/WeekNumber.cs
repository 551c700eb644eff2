/*
 * Holds a notices-to-mariners week as a year and an ISO week, built from a date or parsed from
 * either text form, with an ordering test and the two written forms.
 */
using System;
using System.Globalization;

namespace Zalvedor.Nautical.Ucsx.Model
{
    /// <summary>
    /// A notices-to-mariners week (ISO week of the year). Written "yyyy/ww" (ToString) and
    /// "WKww-yy" in S-63 files (SERIAL.ENC, MEDIA.TXT).
    /// </summary>
    public class WeekNumber
    {
        public int Year { get; private set; }
        public int Week { get; private set; }

        private WeekNumber(int year, int week)
        {
            Year = year;
            Week = week;
        }

        /// <summary>
        /// The ISO year can differ from the calendar year near New Year: 31 Dec 2024 gives 2025
        /// week 1.
        /// </summary>
        public WeekNumber(DateTime date) : this(ISOWeek.GetYear(date), ISOWeek.GetWeekOfYear(date))
        {
        }

        /// <summary>
        /// Reads "yyyy{separator}ww", or the S-63 form "WKww-yy" / "WKww_yy" whatever the separator.
        /// </summary>
        public static WeekNumber Parse(string s, char separator)
        {
            s = s.Trim();
            if (s.StartsWith("WK", StringComparison.OrdinalIgnoreCase))
            {
                // Characters 2-3 are the week and 5-6 a two-digit year taken as 20yy, so "WK07-24"
                // gives 2024 week 7; character 4 is skipped.
                return new WeekNumber(2000 + int.Parse(s.Substring(5, 2), CultureInfo.InvariantCulture),
                    int.Parse(s.Substring(2, 2), CultureInfo.InvariantCulture));
            }
            // For example "2024/07" with '/' gives 2024 week 7; any parts after the second are
            // ignored.
            var parts = s.Split(separator);
            return new WeekNumber(int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture));
        }

        public bool IsBefore(WeekNumber other)
        {
            return Year < other.Year || (Year == other.Year && Week < other.Week);
        }

        public string FormatForSerialEnc()
        {
            // The year is written modulo 100, so 2024 week 7 becomes "WK07-24", which Parse reads
            // back.
            return string.Format(CultureInfo.InvariantCulture, "WK{0:00}-{1:00}", Week, Year % 100);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:0000}/{1:00}", Year, Week);
        }
    }
}
