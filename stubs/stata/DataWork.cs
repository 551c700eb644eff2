// Stand-in for Stata (see Program.cs): what the module's `velnotro_datawork` command does there,
// done here for every module alike from the job file the program wrote.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DSContainer.Core;
using DSContainer.Core.Storage;
using DSContainer.Core.Variables;
using VelnoTro.Utils;

namespace StataStandIn
{
    /// <summary>
    /// One run of a job. For each selected table, unless Work/Stop.txt appears, it computes count,
    /// mean, min and max of each variable the table's inputs name, over the rows of the dataset
    /// holding it, by the categories of the table's grouping input where it has one and in total.
    /// A table's inputs are the keys `vars` (input tags) and `by` (one input tag) of its section
    /// [MODULE_table] in Work/VelnoTro_Tables.ini (from the module's tables.ini); without `vars`, every input
    /// that names a variable of the datasets. An input's variable is looked for first in the
    /// dataset of its LEVEL in the module's velnotro_fields.ini. A table whose input names no
    /// variable of the datasets fails (ResultCode 111, Stata's "variable not found") with its
    /// message; the others still land.
    /// </summary>
    internal partial class DataWork
    {
        private const string VariableNotFound = "111";
        private static readonly string[] Statistics = { "Count", "Mean", "Min", "Max" };
        private static readonly char[] Blanks = { ' ', '\t' };

        private readonly string _work;
        private readonly string _module;
        private readonly cIni _job;
        private readonly cIni _tables;
        private readonly cIni _fields;
        private readonly cIni _list;
        private readonly PipeChannel _pipe;
        private readonly List<KeyValuePair<string, Container>> _data = new List<KeyValuePair<string, Container>>();
        private readonly SortedDictionary<string, string> _labels = new SortedDictionary<string, string>(StringComparer.Ordinal);

        public DataWork(string masterDo, Dictionary<string, string> globals)
        {
            _work = Path.GetDirectoryName(Path.GetFullPath(masterDo));
            globals.TryGetValue("ModuleName", out _module);
            string session;
            globals.TryGetValue("VelnoTro_Session", out session);
            string jobFile = Path.Combine(_work, "JobFile.ini");
            if (!File.Exists(jobFile) && !string.IsNullOrEmpty(session))
            {
                _work = Path.Combine(Program.LocalPath(session), "Modules", _module, "Work");
                jobFile = Path.Combine(_work, "JobFile.ini");
            }
            _job = new cIni(jobFile);
            _tables = new cIni(Directory.GetFiles(_work).FirstOrDefault(f => string.Equals(Path.GetFileName(f), "VelnoTro_Tables.ini", StringComparison.OrdinalIgnoreCase))
                ?? Path.Combine(_work, "VelnoTro_Tables.ini"));
            string moduleFolder;
            globals.TryGetValue("VelnoTro_SessionM", out moduleFolder);
            _fields = new cIni(Path.Combine(Program.LocalPath(moduleFolder ?? string.Empty), "INI", "velnotro_fields.ini"));
            _list = new cIni(Path.Combine(_work, "TablesList.velnotro"));
            string pipe = _job.ReadValue("HEADER", "pipe_name", string.Empty);
            _pipe = new PipeChannel(pipe.Substring(pipe.LastIndexOf('\\') + 1));
            // The .dta reader builds its row types in the session folder, as in the program.
            ContainerTypeBuilder.SetSessionFolder(string.IsNullOrEmpty(session) ? Path.GetTempPath() : Program.LocalPath(session));
        }

        private string StopFile { get { return Path.Combine(_work, "Stop.txt"); } }

        public int Run()
        {
            using (_pipe)
            {
                LoadDatasets();
                foreach (string table in SelectedTables())
                {
                    if (File.Exists(StopFile))
                    {
                        _pipe.Write("WRITE", "Stopped before table " + table);
                        break;
                    }
                    _pipe.Send("TABLE " + table);
                    ComputeTable(table);
                    _pipe.Send("DONE " + table);
                }
                WriteLabels();
                _pipe.Finish();
            }
            return 0;
        }

        private IEnumerable<string> SelectedTables()
        {
            int n = int.Parse(_job.ReadValue("SELECTED_TABLES", "n_items", "0"), CultureInfo.InvariantCulture);
            for (int i = 1; i <= n; i++)
                yield return _job.ReadValue("SELECTED_TABLES", "item" + i, string.Empty);
        }

        #region Datasets

        /// <summary>
        /// The files of every [LONGFILES*] section, whose items the engine replaced by VVVSTR
        /// references into PivotSubst.ini.
        /// </summary>
        private void LoadDatasets()
        {
            var subst = new cIni(Path.Combine(_work, "PivotSubst.ini"));
            int codePage = int.Parse(_job.ReadValue("HEADER", "CodePage", "1252"), CultureInfo.InvariantCulture);
            foreach (string section in _job.ReadSections())
            {
                if (!section.StartsWith("LONGFILES", StringComparison.OrdinalIgnoreCase)) continue;
                string source = section.Substring("LONGFILES".Length).TrimStart('_');
                int n = int.Parse(_job.ReadValue(section, "n_items", "0"), CultureInfo.InvariantCulture);
                for (int i = 1; i <= n; i++)
                {
                    string item = _job.ReadValue(section, "item" + i, string.Empty);
                    string file = Program.LocalPath(subst.ReadValue(item, "message", item));
                    try
                    {
                        _data.Add(new KeyValuePair<string, Container>(source, ContainerFacade.Load(file, codePage)));
                        _pipe.Write("WRITE", string.Format("use \"{0}\": {1} observations", file, _data[_data.Count - 1].Value.Count));
                    }
                    catch (Exception e)
                    {
                        _pipe.Write("ERROR", string.Format("file {0} could not be opened: {1}", file, e.Message));
                    }
                }
            }
        }

        private Container Holding(string variable, string input)
        {
            string level = _fields.ReadValue(input, "LEVEL", string.Empty);
            foreach (var d in _data)
                if (d.Key == level && d.Value.DoesVarExist(variable)) return d.Value;
            foreach (var d in _data)
                if (d.Value.DoesVarExist(variable)) return d.Value;
            return null;
        }

        /// <summary>
        /// The variables an input names: its value in [INPUTS], a name or a list of names; for a
        /// grid input, the cells of its rows that name a variable of the datasets.
        /// </summary>
        private string[] Variables(string inputTag)
        {
            string[][] grid = Grid(inputTag);
            if (grid != null)
                return grid.SelectMany(r => r).Where(v => _data.Any(d => d.Value.DoesVarExist(v))).Distinct().ToArray();
            return _job.ReadValue("INPUTS", inputTag, string.Empty).Split(Blanks, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The rows of a grid input (one whose field has columns, tag0.., in velnotro_fields.ini;
        /// rows split on '\', cells on ',', each Base64 of UTF-8 text), null for another input.
        /// </summary>
        private string[][] Grid(string inputTag)
        {
            if (_fields.ReadValue(inputTag, "tag0", string.Empty).Length == 0) return null;
            return _job.ReadValue("INPUTS", inputTag, string.Empty).Split('\\').Where(r => r.Length > 0)
                .Select(r => r.Split(',').Select(c => Encoding.UTF8.GetString(Convert.FromBase64String(c))).ToArray()).ToArray();
        }

        #endregion

        #region Tables

        private void ComputeTable(string table)
        {
            string section = _module.ToUpperInvariant() + "_" + table;
            string[] inputs = _tables.ReadValue(section, "vars", string.Empty).Split(Blanks, StringSplitOptions.RemoveEmptyEntries);
            string byInput = _tables.ReadValue(section, "by", string.Empty).Trim();
            var variables = new List<KeyValuePair<string, Container>>();
            string missing = null;
            if (inputs.Length == 0)
                inputs = (_job.ReadKeys("INPUTS") ?? new string[0]).Where(i => i != byInput && Variables(i).Length > 0 && Variables(i).All(v => Holding(v, i) != null)).ToArray();
            foreach (string input in inputs)
            {
                string[] names = Variables(input);
                if (names.Length == 0) missing = string.Format("input {0} names no variable", input);
                foreach (string v in names)
                {
                    Container data = Holding(v, input);
                    if (data == null) missing = string.Format("variable {0} not found (input {1})", v, input);
                    else if (variables.All(x => x.Key != v)) variables.Add(new KeyValuePair<string, Container>(v, data));
                }
            }
            string by = byInput.Length > 0 ? Variables(byInput).FirstOrDefault() : null;
            Container byData = by != null ? Holding(by, byInput) : null;
            if (by != null && byData == null) missing = string.Format("variable {0} not found (input {1})", by, byInput);
            if (missing == null && variables.Count == 0) missing = "no variables";

            _list.WriteValue(section, null, null);
            if (missing != null)
            {
                _list.WriteValue(section, "ResultCode", VariableNotFound);
                _list.Commit();
                _pipe.Write("ERROR", string.Format("Table {0}: {1}", table, missing));
                return;
            }

            string dataFile = section + ".txt";
            var text = new StringBuilder();
            text.Append("variable\t").Append(by != null ? by + "\t" : "").Append("statistic\tvalue\r\n");
            foreach (var v in variables)
            {
                if (File.Exists(StopFile)) return;
                Summarize(v.Value, v.Key, by, byData, text);
            }
            File.WriteAllText(Path.Combine(_work, dataFile), text.ToString());
            WriteGraphData(section);

            _list.WriteValue(section, "ResultCode", "0");
            _list.WriteValue(section, "type", "1");
            _list.WriteValue(section, "file1", dataFile);
            _list.WriteValue(section, "content", by != null ? "{(variable)(" + by + "|); (statistic); (value)}" : "{(variable); (statistic); (value)}");
            _list.Commit();
            _pipe.Write("WRITE", string.Format("Table {0}: {1} computed", table, string.Join(", ", variables.Select(v => v.Key).ToArray())));
        }

        /// <summary>
        /// One variable's rows of the data file: per category of the grouping variable where the
        /// dataset holds it, and "*" for all rows. Missing values are left out; "#" is no data.
        /// </summary>
        private void Summarize(Container data, string variable, string by, Container byData, StringBuilder text)
        {
            bool isString = data.GetVarType(variable) == VariableType.String;
            Func<int, double> group = Grouping(data, by, byData);
            var total = new Summary();
            var groups = new SortedDictionary<double, Summary>();
            for (int i = 0; i < data.Count; i++)
            {
                double x = isString ? (data.GetValueAsString(variable, i).Length > 0 ? 0 : Missing) : data.GetValueAsNumeric(variable, i);
                if (x >= Missing) continue;
                total.Add(x);
                if (group == null) continue;
                double g = group(i);
                if (g >= Missing) continue;
                Summary s;
                if (!groups.TryGetValue(g, out s)) groups.Add(g, s = new Summary());
                s.Add(x);
            }
            Label("variable", variable, string.IsNullOrEmpty(data.GetVarLabel(variable)) ? variable : data.GetVarLabel(variable));
            foreach (var g in groups)
                g.Value.Write(text, variable + "\t" + Number(g.Key) + "\t", isString);
            total.Write(text, variable + "\t" + (by != null ? "*\t" : ""), isString);
        }

        private const double Missing = 8.98846567431158e+307;

        /// <summary>
        /// The group of each row: the grouping variable of the same dataset, or else that of the
        /// dataset holding it, matched (as Stata's merge m:1) on the first variable both datasets
        /// have whose values are unique there; null when there is none. Group labels are kept.
        /// </summary>
        private Func<int, double> Grouping(Container data, string by, Container other)
        {
            if (by == null) return null;
            if (data.DoesVarExist(by)) other = data;
            for (int i = 0; i < other.Count; i++)
            {
                double g = other.GetValueAsNumeric(by, i);
                if (g < Missing && !string.IsNullOrEmpty(other.GetValueLabelsName(by))) Label(by, Number(g), other.GetValueAsString(by, i));
            }
            if (other == data) return i => data.GetValueAsNumeric(by, i);
            foreach (string key in other.VarNames)
            {
                if (key == by || !data.DoesVarExist(key)) continue;
                var groupOf = new Dictionary<string, double>();
                bool unique = true;
                for (int i = 0; i < other.Count && unique; i++)
                {
                    string k = KeyOf(other, key, i);
                    unique = !groupOf.ContainsKey(k);
                    groupOf[k] = other.GetValueAsNumeric(by, i);
                }
                double found;
                if (unique) return i => groupOf.TryGetValue(KeyOf(data, key, i), out found) ? found : Missing;
            }
            return null;
        }

        private static string KeyOf(Container data, string variable, int i)
        {
            return data.GetVarType(variable) == VariableType.String ? data.GetValueAsString(variable, i) : Number(data.GetValueAsNumeric(variable, i));
        }

        private static string Number(double x)
        {
            return x.ToString("R", CultureInfo.InvariantCulture);
        }

        private class Summary
        {
            private long _count;
            private double _sum;
            private double _min = double.MaxValue;
            private double _max = double.MinValue;

            public void Add(double x)
            {
                _count++;
                _sum += x;
                _min = Math.Min(_min, x);
                _max = Math.Max(_max, x);
            }

            public void Write(StringBuilder text, string head, bool countOnly)
            {
                bool none = countOnly || _count == 0;
                string[] values = { _count.ToString(CultureInfo.InvariantCulture),
                    none ? "#" : Number(_sum / _count), none ? "#" : Number(_min), none ? "#" : Number(_max) };
                for (int i = 0; i < values.Length; i++)
                    text.Append(head).Append(i + 1).Append('\t').Append(values[i]).Append("\r\n");
            }
        }

        #endregion

        #region Labels

        private void Label(string variable, string value, string label)
        {
            if (label != value) _labels[variable + "\t" + value] = label;
        }

        /// <summary>
        /// PivotLabels.txt (variable, value, label) for the statistics, variable names and group
        /// codes of the run, kept with the labels of earlier runs in the same work folder; their
        /// variables in [SUBST_VARS] of PivotSubst.ini and their own labels in PivotVarLabels.ini.
        /// </summary>
        private void WriteLabels()
        {
            for (int i = 0; i < Statistics.Length; i++) Label("statistic", (i + 1).ToString(CultureInfo.InvariantCulture), Statistics[i]);
            string file = Path.Combine(_work, "PivotLabels.txt");
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] f = line.Split('\t');
                    if (f.Length == 3 && !_labels.ContainsKey(f[0] + "\t" + f[1])) _labels[f[0] + "\t" + f[1]] = f[2];
                }
            File.WriteAllLines(file, _labels.Select(l => l.Key + "\t" + l.Value).ToArray());
            // The report labels the values of the variables named in [SUBST_VARS].
            var subst = new cIni(Path.Combine(_work, "PivotSubst.ini"));
            foreach (string variable in _labels.Keys.Select(k => k.Split('\t')[0]).Distinct())
                subst.WriteValue("SUBST_VARS", variable, variable);
            subst.Commit();

            var varLabels = new cIni(Path.Combine(_work, "PivotVarLabels.ini"));
            varLabels.WriteValue("VAR_LABELS", "variable", "Variable");
            varLabels.WriteValue("VAR_LABELS", "statistic", "Statistic");
            foreach (var d in _data)
                foreach (string v in d.Value.VarNames)
                    if (!string.IsNullOrEmpty(d.Value.GetVarLabel(v)) && _labels.Keys.Any(k => k.StartsWith(v + "\t", StringComparison.Ordinal)))
                        varLabels.WriteValue("VAR_LABELS", v, d.Value.GetVarLabel(v));
            varLabels.Commit();
        }

        #endregion
    }
}
