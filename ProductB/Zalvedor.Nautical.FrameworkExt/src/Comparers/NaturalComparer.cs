using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Zalvedor.Nautical.FrameworkExt.Comparers
{
	public class NaturalComparer : IComparer<string>
	{
		private bool _convertMiddleDot;

		public NaturalComparer()
			: this(true)
		{
		}

		public NaturalComparer(bool convertMiddleDot)
		{
			comp = new EnumerableComparer<object>();
			_convertMiddleDot = convertMiddleDot;
		}

		private EnumerableComparer<object> comp;

		/// <summary>
		/// Splits each string into text and number runs and compares the runs in order, so "a2"
		/// sorts before "a10". Null is treated as empty.
		/// </summary>
		public int Compare(string x, string y)
		{
			if(_convertMiddleDot)
			{
				// This will shift the middle dot above any character up to D but leave letters and
				// numbers alone. dot version numbers are handled like letters, normal version numbers
				// as number values
				if(x != null)
				{
					x = x.Replace("·", ".");
				}
				if(y != null)
				{
					y = y.Replace("·", ".");
				}
			}
			// Number runs become doubles and text runs stay strings. The default object comparer
			// cannot compare a double with a string when both appear at the same position.
			Func<string, object> parser = str => {
				// We do not want any locale dependant parsing behaviour here as we are comparing text, no numbers that should be interpreted in
				// some locale manner!
				double dbl;
				if(Double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out dbl))
					return dbl;
				else
					return str;
			};
			// The capturing group keeps the numbers in the split result. Decimals like "1.5" form
			// one run.
			return comp.Compare(Regex.Split(x ?? "", @"([0-9]+(?:\.[0-9]*)?)").Select(parser), Regex.Split(y ?? "", @"([0-9]+(?:\.[0-9]*)?)").Select(parser));
		}
	}
}
