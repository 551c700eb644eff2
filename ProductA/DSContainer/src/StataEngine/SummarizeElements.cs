/*
 * Computes Stata summarize scalars for one variable over the rows that pass a filter, delegating
 * the arithmetic to StatisticalCalculator on the filtered row list. ToString prints them in the
 * r() layout, with missing values shown as ".".
 */
using System;
using System.Text;
using VelnoTro.Core.Utils;
using DSContainer.Calculators;
using DSContainer.Core;
using DSContainer.Core.Calculators;

namespace DSContainer.StataEngine
{
    /// <summary>
    /// Results of Stata's summarize for one variable over the rows that pass the filter.
    /// </summary>
    public class SummarizeElements
    {
        /// <summary>
        /// N counts the non-missing values among the filtered rows.
        /// </summary>
        public int N { get; private set; }
        public double Mean { get; private set; }
        public double Sd { get; private set; }
        public double Min { get; private set; }
        public double Max { get; private set; }
        public string VarName { get; private set; }

        private SummarizeElements(string varName)
        {
            this.VarName = varName;
        }

        /// <summary>
        /// An empty filter takes every row. Returns null when the filtering is stopped.
        /// </summary>
        public static SummarizeElements Create(Container container, string varName, string filter)
        {
            ErrorDescriptor error;
            int[] rows = FilterCalculator.GetFilteredData(container, filter, out error);
            // A null row list yields no result at all; the error descriptor is not inspected.
            if (null == rows)
            {
                return null;
            }

            var calculator = new StatisticalCalculator(container, rows);
            return new SummarizeElements(varName)
            {
                N = calculator.Count - calculator.NumberOfMissings(varName),
                Mean = calculator.Mean(varName),
                Sd = calculator.StandardDeviation(varName),
                Min = calculator.Min(varName),
                Max = calculator.Max(varName)
            };
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine();
            // Lines end in CRLF whatever the platform newline is; only the leading blank line uses
            // AppendLine.
            sb.AppendFormat("Scalars for {0}:\r\n", this.VarName);
            sb.AppendFormat("r(N)\t\t=\t{0}\r\n", this.N);
            sb.AppendFormat("r(mean)\t\t=\t{0}\r\n", Show(this.Mean));
            sb.AppendFormat("r(sd)\t\t=\t{0}\r\n", Show(this.Sd));
            sb.AppendFormat("r(min)\t\t=\t{0}\r\n", Show(this.Min));
            sb.AppendFormat("r(max)\t\t=\t{0}\r\n", Show(this.Max));
            return sb.ToString();
        }

        private static string Show(double value)
        {
            // Values at or above StataDouble.MissingValue print as ".", as summarize shows a
            // statistic that cannot be computed.
            return value >= StataDouble.MissingValue ? "." : value.ToString();
        }
    }
}
