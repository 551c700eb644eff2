/*
 * Computes inspect-style counts for one numeric variable of a container and formats them as r()
 * scalars. Create scans each row once, skips missing codes, and tallies zero, negative and
 * positive values along with how many of those are whole numbers. StatisticalCalculator supplies
 * the non-missing total and the distinct-value count. ToString renders the stored counts in a
 * fixed text layout.
 */
using System;
using System.Text;
using DSContainer.Core.Variables;
using DSContainer.Calculators;
using DSContainer.Core;

namespace DSContainer.StataEngine
{
    /// <summary>
    /// Instances are built only through Create, and their properties are read-only from then on.
    /// </summary>
    public class InspectElements
    {
        public int N { get; private set; }
        public int N_neg { get; private set; }
        public int N_0 { get; private set; }
        public int N_pos { get; private set; }
        public int N_negint { get; private set; }
        public int N_posint { get; private set; }
        public int N_unique { get; private set; }
        /// <summary>
        /// Never assigned, so it stays 0, and ToString prints "." for it regardless.
        /// </summary>
        public int N_undoc { get; private set; }
        public string VarName { get; private set; }

        private InspectElements(string varName)
        {
            this.VarName = varName;
        }

        public static InspectElements Create(Container container, string varName)
        {
            InspectElements inspectElements = new InspectElements(varName);

            // A string variable gets an object with every count at 0 and only VarName set.
            if (VariableType.String == container.GetVarType(varName))
            {
                return inspectElements;
            }

            var statisticalCalculator = new StatisticalCalculator(container);
            inspectElements.N = container.Count - statisticalCalculator.NumberOfMissings(varName);
            int num_of_zero = 0, num_of_neg = 0, num_of_pos = 0, num_of_negint = 0, num_of_posint = 0;
            // Missing codes for the variable's type start at this value, so any value at or above
            // it counts as missing and is left out of every tally below.
            double missingValue = Convert.ToDouble(VariableTypeHelper.VarTypeMissingValues[container.GetVarType(varName)]);

            for (int i = 0; i < container.Count; ++i)
            {
                var value = Convert.ToDouble(container[varName, i]);
                if (value >= missingValue)
                {
                    continue;
                }
                // Zero is counted on its own, neither negative nor positive, so N_neg + N_0 +
                // N_pos equals the number of rows below the missing threshold.
                if (0 == value)
                {
                    ++num_of_zero;
                    continue;
                }
                if (value < 0)
                {
                    ++num_of_neg;
                    // Whole-number test: -3.0 counts in both N_neg and N_negint, while -2.5 counts
                    // only in N_neg.
                    if (Math.Floor(value) == value)
                    {
                        ++num_of_negint;
                    }
                    continue;
                }
                if (value > 0)
                {
                    ++num_of_pos;
                    if (Math.Floor(value) == value)
                    {
                        ++num_of_posint;
                    }
                }
            }

            inspectElements.N_neg = num_of_neg;
            inspectElements.N_0 = num_of_zero;
            inspectElements.N_pos = num_of_pos;
            inspectElements.N_negint = num_of_negint;
            inspectElements.N_posint = num_of_posint;
            var unique = statisticalCalculator.NumberOfUniquesForTabulate(varName);
            // More than 99 distinct values is stored as -1 instead of the count, so 150 gives -1
            // and 42 stays 42.
            inspectElements.N_unique = unique > 99 ? -1 : unique;
            return inspectElements;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendFormat("Scalars for {0}:\r\n", this.VarName);
            sb.AppendFormat("r(N)\t\t=\t{0}\r\n", this.N);
            sb.AppendFormat("r(N_neg)\t\t=\t{0}\r\n", this.N_neg);
            sb.AppendFormat("r(N_0)\t\t=\t{0}\r\n", this.N_0);
            sb.AppendFormat("r(N_pos)\t\t=\t{0}\r\n", this.N_pos);
            sb.AppendFormat("r(N_negint)\t=\t{0}\r\n", this.N_negint);
            sb.AppendFormat("r(N_posint)\t=\t{0}\r\n", this.N_posint);
            // Prints "." for the -1 marker, so only distinct counts from 0 to 99 appear as
            // numbers.
            sb.AppendFormat("r(N_unique)\t=\t{0}\r\n", (N_unique > 99 || N_unique < 0) ? "." : N_unique.ToString());
            sb.AppendFormat("r(N_undoc)\t=\t{0}\r\n", ".");
            return sb.ToString();
        }
    }
}
