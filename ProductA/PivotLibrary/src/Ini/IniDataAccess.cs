/*
 * Loads a tab-separated table and answers lookups of one outcome column for a set of filter
 * values. The first line names the variables and each later line is a data row. Numbers are
 * rewritten to the current culture's decimal separator, and each column's distinct values are
 * collected. Columns named in allVars give each value a three-character code, and a row's codes
 * joined together key a hash index into the rows. Lookups use that index when every filter value
 * has a code and scan all rows otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using PivotLibrary.DataAccess;
using PivotLibrary.Matrix;

namespace PivotLibrary.Ini
{
    public class IniDataAccess : IDataAccess
    {
        private const char separator = '\t';
        /// <summary>
        /// The current culture's decimal separator and the other of '.' and ','; numeric values are
        /// rewritten from the other one to the current one.
        /// </summary>
        private readonly char _currentCultureDecimalSeparator;
        private readonly char _otherCultureDecimalSeparator;

        /// <summary>
        /// rows - variables - [required] (not sorted)
        /// </summary>
        private List<List<string>> _l;
        /// <summary>
        /// variables - hash variable-value
        /// </summary>
        private List<Dictionary<string, string>> _vars;
        private List<List<string>> _data; //rows - variables (not sorted) + hashRow
        private List<string> _variableNames;
        /// <summary>
        /// Key variables, with "ONE" removed and every '|' stripped; only header columns found here
        /// take part in the hash key.
        /// </summary>
        private readonly List<string> _allVars;
        /// <summary>
        /// One flag per header column, true when that column is a key variable.
        /// </summary>
        private List<bool> _isInAllVarsList;

        private bool distinctFormat;
        private IniPlainDataAccess planDa;

        /// <summary>
        /// Used only without distinctFormat; with it, AddVarOrder and GetVarOrders forward to
        /// planDa.
        /// </summary>
        private Dictionary<string, List<PairRow>> varOrders;

        /// <summary>
        /// Without distinctFormat, a name that is already registered keeps its first order and the
        /// call returns false.
        /// </summary>
        public bool AddVarOrder(string name, System.Collections.Generic.List<PairRow> order)
        {
            if (planDa != null)
                return planDa.AddVarOrder(name, order);
            if (varOrders.ContainsKey(name))
                return false;
            varOrders.Add(name, order);
            return true;
        }

        public List<PairRow> GetVarOrders(string variable)
        {
            if (planDa != null)
                return planDa.GetVarOrders(variable);
            return varOrders.ContainsKey(variable) ? varOrders[variable] : null;
        }

        public List<string> GetVariableNames()
        {
            return _variableNames;
        }

        private readonly List<List<string>> _hashes = new List<List<string>>(); //variables - unique values
        private readonly Dictionary<string, List<int>> _hashedIndex = new Dictionary<string, List<int>>(); //hashrow-index in _data

        /// <summary>
        /// When distinctFormat is set, the file is first converted by IniPlainDataAccess and its
        /// dump is parsed, and var orders are kept there; otherwise they are kept here.
        /// </summary>
        public IniDataAccess(string fileName, IEnumerable<string> allVars, bool distinctFormat)
        {
            // Only the first character of the culture's separator is used.
            _currentCultureDecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            _otherCultureDecimalSeparator = (_currentCultureDecimalSeparator == '.') ? ',' : '.';
            _isInAllVarsList = new List<bool>();
            varOrders = new Dictionary<string, List<PairRow>>();
            _allVars = new List<string>(allVars);
            _l = new List<List<string>>(); //rows-variables (sorted)
            _vars = new List<Dictionary<string, string>>(); //variables-hash variable-value
            _data = new List<List<string>>(); //rows-variables (not sorted) + hashRow
            _variableNames = new List<string>();

            this.distinctFormat = distinctFormat;

            // "ONE" is never a key variable, and '|' is stripped so that e.g. "REGION|" matches a
            // header named "REGION".
            _allVars.Remove("ONE");
            for(int i = 0; i < _allVars.Count; i++)
            {
                var v = _allVars[i];
                _allVars[i] = v.Replace("|", string.Empty);
            }

            if (this.distinctFormat)
            {
                // planDa receives the caller's allVars as given, not the cleaned copy.
                planDa = new IniPlainDataAccess(fileName, allVars);
                var srPlain = planDa.Dump();
                InitFromTabSeparatedFile(new StreamReader(srPlain));
            }
            else
            {
                var sr = new StreamReader(fileName);
                InitFromTabSeparatedFile(sr);
            }
        }

        private void InitFromTabSeparatedFile(StreamReader sr)
        {
            // The reader is disposed once parsing ends. The header sets the column order, and
            // every per-column list is created in step with _variableNames.
            using (sr)
            {
                string[] names = sr.ReadLine().Split('\t');
                foreach (string s in names)
                {
                    _variableNames.Add(s);
                    _l.Add(new List<string>());
                    _vars.Add(new Dictionary<string, string>());
                    _hashes.Add(new List<string>());
                    _isInAllVarsList.Add(_allVars.Contains(s));
                }
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    string[] values = line.Split('\t');
                    // Each value goes into its column's _l list. If it is not the "#" placeholder,
                    // it is also added once to that column's unique values, in first-seen order.
                    for (int i = 0; i < values.Length; i++)
                    {
                        if (values[i] != Library.Constants.NoDataPlaceholder)
                        {
                            // The swapped form is kept only if it parses as a number, e.g. in a
                            // ',' culture "1.5" becomes "1,5" while "a.b" stays as it is.
                            var h = values[i].Replace(_otherCultureDecimalSeparator, _currentCultureDecimalSeparator);
                            double t;
                            if (Double.TryParse(h, out t))
                            {
                                values[i] = h;
                            }
                            if (!_hashes[i].Contains(values[i]))
                            {
                                _hashes[i].Add(values[i]);
                            }
                        }
                        _l[i].Add(values[i]);
                    }
                    _data.Add(new List<string>(values));
                }
            }

            //Set hash values
            for (int i = 0; i < _variableNames.Count; i++)
            {
                // A code is the value's position among the unique values, padded to width 3: the
                // first three values get "  0", "  1" and "  2". "#" gets no code, and columns
                // outside allVars get none.
                int hash = 0;
                if (_isInAllVarsList[i])
                {
                    foreach (string key in _hashes[i])
                    {
                        _vars[i].Add(key, hash.ToString().PadLeft(3, ' '));
                        hash++;
                    }
                }
            }

            //Set hashed index over _data
            int index = 0;
            foreach (List<string> list in _data)
            {
                // Rows with equal key-column values share one entry, which lists their indexes in
                // file order.
                string hashRow = GetKey(list);
                if (!_hashedIndex.ContainsKey(hashRow))
                    _hashedIndex.Add(hashRow, new List<int>());
                _hashedIndex[hashRow].Add(index++);
            }
        }

        /// <summary>
        /// Joins the code of each key column's value, e.g. codes "  1" and "  0" give "  1  0". A
        /// value with no code, such as "#" or a filter value not in the data, adds the text @"[
        /// \d]{3}" instead. GetFilteredValue detects that text by its "\d" and switches to a row
        /// scan.
        /// </summary>
        private string GetKey(List<string> list)
        {
            string key = string.Empty;

            for (int i = 0; i < list.Count; i++)
            {
                if (_isInAllVarsList[i])
                {
                    key += (_vars[i].ContainsKey(list[i]))
                               ? _vars[i][list[i]]
                               : @"[ \d]{3}";
                }
            }
            return key;
        }

        private int VariableIndex(string variableName)
        {
            int res = _variableNames.IndexOf(variableName);
            return res;
        }

        public List<string> GetUniqueValues(string varName)
        {
            if (this.distinctFormat)
            {
                return planDa.GetUniqueValues(varName);
            }
            else
            {
                // Leading and trailing '|' and '@' are trimmed before the header lookup; an
                // unknown name gives an empty list.
                varName = varName.Trim("|@".ToCharArray());
                int index = VariableIndex(varName);
                if (index < 0)
                {
                    return new List<string>();
                }
                // A copy is returned, so changes made by callers do not reach _hashes. After
                // trimming, only a '|' inside the name adds the total marker "*".
                var l = new List<string>(_hashes[index]);
                if (varName.Contains("|") && !l.Contains("*"))
                {
                    l.Add("*");
                }
                return l;
            }
        }

        public string GetFilteredValue(PairRow filters, string outcome)
        {
            // Stays "#" when the outcome is not a header column or no row matches.
            string val = "#";
            int outcomeIndex = VariableIndex(outcome);
            if (outcomeIndex >= 0)
            {
                List<string> f = NormalizeFilter(filters);
                string hashRow = GetKey(f);
                // With every filter value coded, the hash index is used, and the first matching
                // row whose outcome is not "#" wins.
                if (!hashRow.Contains(@"\d"))
                {
                    if (_hashedIndex.ContainsKey(hashRow))
                    {
                        foreach (int index in _hashedIndex[hashRow])
                        {
                            if (_data[index][outcomeIndex] != "#")
                            {
                                val = _data[index][outcomeIndex];
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Otherwise every row is scanned, comparing each filter position except "&"
                    // with the row's value. Key columns missing from the filter are "#", so they
                    // match only rows holding "#". Each match updates val, and the scan stops at
                    // the first value that is neither empty nor "#". If no match has such a value,
                    // the last match's value is returned.
                    for (int index = 0; index < _l[0].Count; index++)
                    {
                        bool b = true;
                        for (int i = 0; i < f.Count; i++)
                        {
                            if (f[i] != Library.Constants.IgnoreDataPlaceholder && _l[i][index] != f[i])
                            {
                                b = false;
                                break;
                            }
                        }
                        if (b)
                        {
                            val = _l[outcomeIndex][index];
                            if (!string.IsNullOrEmpty(val) && val != Library.Constants.NoDataPlaceholder)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return val;
        }

        /// <summary>
        /// Builds one entry per header column: key columns start as "#" and the others as "&amp;",
        /// which the scan treats as match-anything. Panel labels are skipped, and TOTAL_VALUE is
        /// rewritten to "*" on the Pair object itself, so the caller's filter changes too.
        /// </summary>
        private List<string> NormalizeFilter(IEnumerable<Pair> filter)
        {
            var l = new List<string>();

            for(var j = 0; j < _variableNames.Count; j++)
            {
                l.Add(this._isInAllVarsList[j] ? Library.Constants.NoDataPlaceholder : Library.Constants.IgnoreDataPlaceholder);
            }

            foreach (Pair pair in filter)
            {
                if (pair.Var == Library.Constants.ColumnHeaderLabel || pair.Var == Library.Constants.RowHeaderLabel)
                {
                    continue;
                }
                // A filter variable missing from the header gives -1 and is not used in the lookup.
                int i = _variableNames.IndexOf(pair.Var);
                if (pair.Val == Library.Constants.TotalString)
                {
                    pair.Val = Library.Constants.TotalMarker;
                }
                if (i >= 0)
                {
                    l[i] = pair.Val;
                }
            }

            return l;
        }
    }
}
