/*
 * Loads a flat text file of lines shaped like "a=1;b=2|f=3.5;g=7" into memory and answers lookups
 * of right-hand (function) values by left-hand (variable) filters. The constructor runs
 * TransformSource once, which fills the per-name value lists, the records keyed by a "name=value;"
 * string and the combined name list. The query methods only read that state afterwards.
 * GetFilteredValue rebuilds a key from the filters in the same way ConstructHash built it at load,
 * so a lookup succeeds only when both give exactly the same string.
 */
namespace PivotLibrary.Ini
{
    using System.Collections.Generic;
    using System.IO;

    using DataAccess;

    using Matrix;

    public class IniPlainDataAccess : IDataAccess
    {
        /// <summary>
        /// One loaded line: its variable values, its key string and its function values; the
        /// constructor keeps the passed dictionaries themselves rather than copies.
        /// </summary>
        protected class Record
        {
            protected string Hash { get; set; }

            public Dictionary<string, string> vars = new Dictionary<string, string>();
            public Dictionary<string, string> vals = new Dictionary<string, string>();

            public Record(Dictionary<string, string> keyVars, string hasheKey, Dictionary<string, string> values)
            {
                this.vars = keyVars;
                this.Hash = hasheKey;
                this.vals = values;
            }

            /// <summary>
            /// Called when a later line yields an existing key; a function name already present
            /// keeps its first value, so the earliest line wins.
            /// </summary>
            public void AddValues(Dictionary<string, string> currentFuncs)
            {
                foreach (KeyValuePair<string, string> func in currentFuncs)
                {
                    if (!this.vals.ContainsKey(func.Key))
                    {
                        this.vals.Add(func.Key, func.Value);
                    }
                }
            }
          }

        /// <summary>
        /// One key segment, e.g. name "sex" with value "F" gives "sex=F;".
        /// </summary>
        private const string keyFormat = "{0}={1};";

        private const char separator = '\t';

        private Dictionary<string, Record> records;

        /// <summary>
        /// Each variable name with its distinct values in first-read order; its key order also
        /// fixes segment order in keys and column order in Dump.
        /// </summary>
        private Dictionary<string, List<string>> vars;

        private Dictionary<string, List<string>> funcs;

        /// <summary>
        /// Variable names followed by function names, filled once at the end of TransformSource.
        /// </summary>
        private List<string> allVars;       

        private Dictionary<string, List<PairRow>> varOrders;

        public IniPlainDataAccess(string fileName, IEnumerable<string> allVariables)
        {
            this.records = new Dictionary<string, Record>();
            this.funcs = new Dictionary<string, List<string>>();
            this.vars = new Dictionary<string, List<string>>();
            this.allVars = new List<string>();
            this.varOrders = new Dictionary<string, List<PairRow>>();
            this.TransformSource(fileName);
        }
               

        /// <summary>
        /// Returns "#" when outcome is not a loaded name or no record matches. Filters on unknown
        /// names add nothing; if several filters share a name (compared ignoring case), the last
        /// one wins. Example: filters sex=F and region=N, with vars ordered region then sex, give
        /// "region=N;sex=F;". Empty filters give "", which matches a line that named only ONE.
        /// </summary>
        public string GetFilteredValue(PairRow filters, string outcome)
        {
            string result = "#";
            if (!this.allVars.Contains(outcome))
            {
                return result;
            }

            string key = string.Empty;
            foreach (string varName in this.vars.Keys)
            {
                Pair item = null;
                foreach (Pair pair in filters)
                {
                    if (string.Compare(pair.Var, varName, System.StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        item = pair;
                    }
                }

                    if (item != null)
                    {
                        key += string.Format(IniPlainDataAccess.keyFormat, item.Var, item.Val);
                    }
            }

            if (this.records.ContainsKey(key))
            {
                Record record = this.records[key];
                // An outcome that names a variable passes the allVars check, but vals holds only
                // function values, so the result stays "#".
                if (record.vals.ContainsKey(outcome))
                {
                    result = record.vals[outcome];
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a copy of the distinct values, searching variables before functions; an unknown
        /// name gives an empty list, never null.
        /// </summary>
        public List<string> GetUniqueValues(string varName)
        {
            List<string> result = null;

           // Leading and trailing '|' and '@' are stripped, so "@sex" and "sex" find the same
           // list; only a '|' left inside the name reaches the "*" branch below.
           varName = varName.Trim("|@".ToCharArray());

            if (this.vars.ContainsKey(varName))
            {
                result = new List<string>(this.vars[varName]);
            }
            else if (this.funcs.ContainsKey(varName))
            {
                result = new List<string>(this.funcs[varName]);
            }

            if (result == null)
            {
                return new List<string>();
            }

            if (varName.Contains("|"))
            {
                if (!result.Contains("*"))
                {
                  result.Add("*");
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps the caller's list itself; a repeated name returns false and leaves the first list
        /// in place.
        /// </summary>
        public bool AddVarOrder(string name, List<PairRow> order)
        {
            if (this.varOrders.ContainsKey(name))
            {
                return false;
            }
            this.varOrders.Add(name, order);
            return true;
        }

        /// <summary>
        /// Gives null, not an empty list, for a name never passed to AddVarOrder.
        /// </summary>
        public List<PairRow> GetVarOrders(string variable)
        {
            if (!this.varOrders.ContainsKey(variable))
            {
                return null;
            }
            return this.varOrders[variable];
        }

        /// <summary>
        /// Hands out the internal list, so changes made by the caller also change which outcomes
        /// GetFilteredValue accepts.
        /// </summary>
        public List<string> GetVariableNames()
        {
            return this.allVars;
        }

        /// <summary>
        /// Spaces are removed before parsing, and a line that doesn't split into exactly two parts
        /// on '|' throws. Each ';' segment must hold '=', or v[1] is out of range. A name repeated
        /// within one line makes the dictionary Add throw. Variables named ONE are skipped and
        /// never enter the key.
        /// </summary>
        private void TransformSource(string fileName)
        {
            const char equalSign = '=';
            const char departor = '|';
            const char delimetor = ';';

            using (StreamReader sr = new StreamReader(fileName))
            {
                while (!sr.EndOfStream)
                {
                    string[] parseLine =
                        sr.ReadLine().Replace(" ", "").Split(departor);
                    if (parseLine.Length != 2)
                    {
                        throw new System.Exception("File format is incorrect");
                    }
                    string[] vv = parseLine[0].Split(delimetor);
                    string[] ff = parseLine[1].Split(delimetor);

                    Dictionary<string, string> currentVars = new Dictionary<string, string>();
                    for (int i = 0; i < vv.Length; i++)
                    {
                        string[] v = vv[i].Split(equalSign);
                        if (v[0] == "ONE")
                        {
                            continue;
                        }

                        if (!this.vars.ContainsKey(v[0]))
                        {
                            this.vars.Add(v[0], new List<string>());
                        }

                        if (!this.vars[v[0]].Contains(v[1]))
                        {
                            this.vars[v[0]].Add(v[1]);
                        }

                        currentVars.Add(v[0], v[1]);
                    }

                    Dictionary<string, string> currentFuncs = new Dictionary<string, string>();
                    for (int i = 0; i < ff.Length; i++)
                    {
                        string[] v = ff[i].Split(equalSign);
                        if (!this.funcs.ContainsKey(v[0]))
                        {
                            this.funcs.Add(v[0], new List<string>());
                        }
                        if (!this.funcs[v[0]].Contains(v[1]))
                        {
                            this.funcs[v[0]].Add(v[1]);
                        }
                        currentFuncs.Add(v[0], v[1]);
                    }

                    // Built after the line's names were added to vars, so every variable of the
                    // line is in the key, ordered by vars rather than by the line.
                    string hash = ConstructHash(this.vars.Keys, currentVars);
                    if (this.records.ContainsKey(hash))
                    {
                        this.records[hash].AddValues(currentFuncs);
                        continue;
                    }
                    this.records.Add(
                        hash, new Record(currentVars, hash, currentFuncs));
                }
            }

            this.allVars.AddRange(this.vars.Keys);
            this.allVars.AddRange(this.funcs.Keys);
        }

        /// <summary>
        /// Writes a header of allVars names, then one row per record with its variable values and
        /// then its function values, "#" for a missing cell, each cell followed by a tab. The
        /// writer is only flushed, because disposing it would also close the returned stream, which
        /// is rewound to the start.
        /// </summary>
        public Stream Dump()
        {
            Stream resultStream = new MemoryStream();
            StreamWriter sw = new StreamWriter(resultStream);
            foreach (string funcName in this.allVars)
            {
                sw.Write(funcName);
                sw.Write(separator);
            }

            sw.WriteLine();
            foreach (var rec in this.records)
            {
                foreach (var varName in this.vars.Keys)
                {
                    sw.Write(rec.Value.vars.ContainsKey(varName) ? rec.Value.vars[varName] : "#");
                    sw.Write(separator);
                }

                foreach (var funcName in this.funcs.Keys)
                {
                    sw.Write(rec.Value.vals.ContainsKey(funcName) ? rec.Value.vals[funcName] : "#");
                    sw.Write(separator);
                }

                sw.WriteLine();
            }

            sw.Flush();
            resultStream.Position = 0;
            return resultStream;
        }

        /// <summary>
        /// Concatenates "name=value;" for each template name that vars holds, in template order.
        /// </summary>
        private static string ConstructHash(IEnumerable<string> template, Dictionary<string, string> vars)
        {
            string result = "";
            foreach (string functionName in template)
            {
                if (vars.ContainsKey(functionName))
                {
                    result += string.Format(IniPlainDataAccess.keyFormat, functionName, vars[functionName]);
                }
            }

            return result;
        }
    }
}
