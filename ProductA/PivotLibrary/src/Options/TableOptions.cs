/*
 * Turns a table's settings into a parsed plan and the data it is built from. The constructor walks
 * the plan for row, column and cell names, and opens the data file keyed by every data variable
 * the header names stand for. It then registers an ordered value list per header name with
 * DataAccess, and only after all of them runs GenerateCombinations. GetVarOrder builds each list
 * by filtering or sorting a variable's distinct values according to VarsOrder or DefaultOrder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PivotLibrary.DataAccess;
using PivotLibrary.Ini;
using PivotLibrary.Library;
using PivotLibrary.Matrix;
using PivotLibrary.Settings;

namespace PivotLibrary.Options
{
    /// <summary>
    /// What one table needs to be built: its parsed plan, the data file read with the plan's
    /// header variables as keys, and for every header variable the ordered list of its values.
    /// A header name "var|" keeps the total rows ("*") of var, a name "@name" stands for the
    /// variables of that group, one after the other.
    /// </summary>
    public class TableOptions
    {
        public TablePlan TablePlan { get; private set; }

        public IDataAccess DataAccess { get; private set; }

        /// <summary>
        /// The outcome variables named in the cells of the plan.
        /// </summary>
        public List<string> CellVars { get; private set; }

        /// <summary>
        /// Header names as written in the plan, markers included, without duplicates and without
        /// TOTAL.
        /// </summary>
        private readonly List<string> _headerVars = new List<string>();

        public TableOptions(TableSettings tableSettings)
        {
            CellVars = new List<string>();
            TablePlan = new TablePlan(tableSettings.TableTemplate);
            CollectVars(TablePlan);

            // Two names can yield the same variable, for instance a group and one of its members,
            // so duplicates are dropped before they become keys.
            var keyVars = new List<string>();
            foreach (string name in _headerVars)
            {
                foreach (string variable in GroupVariables(name, tableSettings))
                {
                    if (!keyVars.Contains(variable))
                        keyVars.Add(variable);
                }
            }
            DataAccess = new IniDataAccess(tableSettings.DataFile, keyVars, false);

            foreach (string name in _headerVars)
            {
                var order = new List<PairRow>();
                foreach (string variable in GroupVariables(name, tableSettings))
                {
                    // A name with the total marker keeps its variables' total rows; for a group
                    // name the values of each member are appended in group order.
                    order.AddRange(GetVarOrder(variable, name.Contains(Constants.IncludeTotalMarker), tableSettings));
                }
                DataAccess.AddVarOrder(name, order);
            }
            TablePlan.GenerateCombinations(DataAccess);
        }

        /// <summary>
        /// Row and column names are taken at every level; only a plane plan contributes cell
        /// variables, other plans recurse into CellPlan.
        /// </summary>
        private void CollectVars(TablePlan plan)
        {
            AddNames(_headerVars, plan.Row);
            AddNames(_headerVars, plan.Col);
            if (plan.IsPlane)
            {
                AddNames(CellVars, plan.Cell);
                return;
            }
            foreach (TablePlan cellPlan in plan.CellPlan)
                CollectVars(cellPlan);
        }

        private static void AddNames(List<string> list, string part)
        {
            // Splits on spaces and parentheses, so "(AGE SEX) TOTAL" adds AGE and SEX; a null part
            // adds nothing.
            foreach (string name in (part ?? string.Empty).Split(new[] { ' ', '(', ')' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (name != "TOTAL" && !list.Contains(name))
                    list.Add(name);
            }
        }

        /// <summary>
        /// The data variables a header name stands for, without its markers.
        /// </summary>
        private static IEnumerable<string> GroupVariables(string name, TableSettings tableSettings)
        {
            // The group is looked up without the total marker; a name with the group indicator
            // that is not in Groups falls back to the bare name with leading '@' trimmed.
            string bare = name.Replace(Constants.IncludeTotalMarker, string.Empty);
            if (bare.StartsWith(Constants.GroupIdicator) && tableSettings.Groups.ContainsKey(bare))
                return tableSettings.Groups[bare].Split(new[] { ' ', '|' }, StringSplitOptions.RemoveEmptyEntries);
            return new[] { bare.TrimStart('@') };
        }

        private List<PairRow> GetVarOrder(string variable, bool withTotal, TableSettings tableSettings)
        {
            // The placeholder and the total are taken out first so they are never sorted or
            // filtered; the total is added back at the end only when asked for and present in the
            // data.
            List<string> values = DataAccess.GetUniqueValues(variable);
            values.Remove(Constants.NoDataPlaceholder);
            bool hasTotal = values.Remove(Constants.TotalMarker);

            string spec = tableSettings.VarsOrder.ContainsKey(variable) ? tableSettings.VarsOrder[variable] : tableSettings.DefaultOrder;
            // A spec without '(' is an explicit value list; one with '(' goes to the order parser.
            if (!string.IsNullOrEmpty(spec) && !spec.Contains("("))
            {
                // The values in the order written; those the data lack are left out.
                var listed = new List<string>();
                // With data values 1, 2, 3 and spec "3 1 9" the result is 3, 1: 9 is not in the
                // data and 2 is not listed.
                foreach (string v in spec.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    if (values.Contains(v))
                        listed.Add(v);
                values = listed;
            }
            else if (!string.IsNullOrEmpty(spec))
            {
                Order order = MatrixConstructBuilder.Order(spec);
                // NoSort or SortType.None leaves the values in the order GetUniqueValues returned.
                if (order.SortOrder != SortOrder.NoSort && order.SortType != SortType.None)
                {
                    values.Sort((a, b) => Compare(a, b, order.SortType));
                    // Descending order is the ascending sort reversed.
                    if (order.SortOrder == SortOrder.Desc)
                        values.Reverse();
                }
            }
            if (withTotal && hasTotal)
                values.Add(Constants.TotalMarker);

            var result = new List<PairRow>();
            foreach (string value in values)
            {
                var row = new PairRow();
                row.Add(new Pair { Var = variable, Val = value });
                result.Add(row);
            }
            return result;
        }

        /// <summary>
        /// Two numbers (current culture, any number style) compare by value unless sorting Ascii,
        /// so "9" comes before "10"; under Num a number comes before a non-number; all other pairs
        /// compare ordinally, which under Ascii puts "10" before "9".
        /// </summary>
        private static int Compare(string a, string b, SortType sortType)
        {
            double x, y;
            bool isX = double.TryParse(a, NumberStyles.Any, CultureInfo.CurrentCulture, out x);
            bool isY = double.TryParse(b, NumberStyles.Any, CultureInfo.CurrentCulture, out y);
            if (sortType != SortType.Ascii && isX && isY)
                return x.CompareTo(y);
            if (sortType == SortType.Num && isX != isY)
                return isX ? -1 : 1;
            return string.CompareOrdinal(a, b);
        }
    }
}
