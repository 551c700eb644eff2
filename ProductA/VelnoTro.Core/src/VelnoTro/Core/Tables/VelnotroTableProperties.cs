using System;
using System.Text;
using VelnoTro.Local;
using VelnoTro.Utils;

namespace VelnoTro.Core.Tables
{
    /// <summary>
    /// Name, if-condition and, for a custom table, its title and settings ("key=value" items
    /// separated by '|'). Custom tables travel in project and job files as one Base64 value.
    /// </summary>
    public class VelnotroTableProperties
    {
        public string Name { get; set; }
        public string Condition { get; set; }
        public bool CustomFlag { get; set; }
        public string CustomTitle { get; set; }
        public string CustomSettings { get; set; }

        public string ToString64()
        {
            string text = string.Join("\n", Name ?? "", Condition ?? "", CustomFlag ? "1" : "0", CustomTitle ?? "", CustomSettings ?? "");
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static VelnotroTableProperties FromString64(string value64)
        {
            string[] parts = Encoding.UTF8.GetString(Convert.FromBase64String(value64)).Split('\n');
            Func<int, string> part = i => i < parts.Length ? parts[i] : string.Empty;
            return new VelnotroTableProperties
            {
                Name = part(0),
                Condition = part(1),
                CustomFlag = part(2) == "1",
                CustomTitle = part(3),
                CustomSettings = part(4)
            };
        }

        /// <summary>
        /// Writes the custom table's settings to the module's tables file and its title, with the
        /// sheet name of the module's custom_table, to the names file, both under [MODULE_name],
        /// and returns that table name.
        /// </summary>
        public string WriteCustomTable(cIni tablesIni, cIni namesIni, string moduleTag)
        {
            string table = moduleTag.ToUpper() + "_" + Name;
            foreach (string item in (CustomSettings ?? "").Split('|'))
            {
                int eq = item.IndexOf('=');
                if (eq > 0)
                    tablesIni.WriteValue(table, item.Substring(0, eq).Trim(), item.Substring(eq + 1).Trim());
            }
            namesIni.WriteValue(table, "title", CustomTitle ?? "");
            namesIni.WriteValue(table, "sheet", TEXT.GetModularValue(moduleTag, "velnotro", moduleTag + "_custom_table", "sheet"));
            tablesIni.Commit();
            namesIni.Commit();
            return table;
        }
    }

    /// <summary>
    /// Counts of selected, feasible and all tables under a node of the tables tree.
    /// </summary>
    public class TableTreeStats
    {
        public int Selected { get; set; }
        public int Feasible { get; set; }
        public int Total { get; set; }

        public override string ToString()
        {
            return string.Format("Selected: {0}   Feasible: {1}   Total: {2}", Selected, Feasible, Total);
        }

        public string ToShortString()
        {
            return string.Format("{0} / {1} / {2}", Selected, Feasible, Total);
        }

        public string ToVeryShortString()
        {
            return string.Format("{0}/{1}", Selected, Total);
        }
    }
}
