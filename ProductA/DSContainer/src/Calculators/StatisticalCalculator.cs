using System;
using System.Collections.Generic;
using DSContainer.Core;
using DSContainer.Core.Serialization;
using DSContainer.Core.Variables;

namespace DSContainer.Calculators
{
	/// <summary>
	/// Statistics of one variable over all rows of a container or over the given rows (a
	/// filtered subset). Missing values are left out; for a string variable the empty string is
	/// missing and Min and Max are the shortest and longest lengths. A statistic with no value
	/// to work on gives StataDouble.MissingValue.
	/// </summary>
	public class StatisticalCalculator
	{
		private readonly int[] _rows;

		public Container Container { get; private set; }

		public StatisticalCalculator(Container container)
			: this(container, null)
		{
		}

		public StatisticalCalculator(Container container, int[] rows)
		{
			Container = container;
			_rows = rows;
		}

		/// <summary>
		/// Number of rows the statistics are taken over.
		/// </summary>
		public int Count
		{
			get { return null == _rows ? Container.Count : _rows.Length; }
		}

		private int Row(int i)
		{
			return null == _rows ? i : _rows[i];
		}

		private bool IsString(string varName)
		{
			return VariableType.String == Container.GetVarType(varName);
		}

		/// <summary>
		/// The non-missing values: numbers, or string lengths for a string variable.
		/// </summary>
		private List<double> GetValues(string varName)
		{
			var values = new List<double>(Count);
			bool isString = IsString(varName);
			for (int i = 0; i < Count; i++)
			{
				if (isString)
				{
					var text = (string)Container[varName, Row(i)];
					if (!String.IsNullOrEmpty(text))
						values.Add(text.Length);
				}
				else
				{
					double value = Container.GetValueAsNumeric(varName, Row(i));
					if (value < StataDouble.MissingValue)
						values.Add(value);
				}
			}
			return values;
		}

		public int NumberOfMissings(string varName)
		{
			return Count - GetValues(varName).Count;
		}

		/// <summary>
		/// Number of distinct non-missing values.
		/// </summary>
		public int NumberOfUniques(string varName)
		{
			return CountUniques(varName, int.MaxValue);
		}

		/// <summary>
		/// As NumberOfUniques, but counting stops past Constants.TABULA_MAX_UNIQUE_COUNT, the
		/// most values a frequency table shows.
		/// </summary>
		public int NumberOfUniquesForTabulate(string varName)
		{
			return CountUniques(varName, Constants.TABULA_MAX_UNIQUE_COUNT + 1);
		}

		private int CountUniques(string varName, int limit)
		{
			var uniques = new HashSet<object>();
			bool isString = IsString(varName);
			for (int i = 0; i < Count && uniques.Count < limit; i++)
			{
				if (isString)
				{
					var text = (string)Container[varName, Row(i)];
					if (!String.IsNullOrEmpty(text))
						uniques.Add(text);
				}
				else
				{
					double value = Container.GetValueAsNumeric(varName, Row(i));
					if (value < StataDouble.MissingValue)
						uniques.Add(value);
				}
			}
			return uniques.Count;
		}

		public double Min(string varName)
		{
			var values = GetValues(varName);
			double min = StataDouble.MissingValue;
			foreach (var value in values)
				min = Math.Min(min, value);
			return min;
		}

		public double Max(string varName)
		{
			var values = GetValues(varName);
			if (0 == values.Count)
				return StataDouble.MissingValue;
			double max = values[0];
			foreach (var value in values)
				max = Math.Max(max, value);
			return max;
		}

		public double Mean(string varName)
		{
			var values = GetValues(varName);
			if (0 == values.Count)
				return StataDouble.MissingValue;
			double sum = 0;
			foreach (var value in values)
				sum += value;
			return sum / values.Count;
		}

		/// <summary>
		/// Sample standard deviation (divided by N - 1), as Stata's summarize gives it; it needs
		/// two values at least.
		/// </summary>
		public double StandardDeviation(string varName)
		{
			var values = GetValues(varName);
			if (values.Count < 2)
				return StataDouble.MissingValue;
			double mean = Mean(varName);
			double sum = 0;
			foreach (var value in values)
				sum += (value - mean) * (value - mean);
			return Math.Sqrt(sum / (values.Count - 1));
		}
	}
}
