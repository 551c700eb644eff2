using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using VelnoTro.Local;

namespace VelnoTro.Modules.CustomTabs
{
    /// <summary>
    /// The missing-values grid: rows of variables and the values to recode as missing. Its value
    /// (input MV_GRID) is rows joined by '\', each "variables,values" in Base64 UTF-8, as the
    /// engine's MissRecode.do writer reads it.
    /// </summary>
    internal class VelnoTro_Missings_Input_3 : DataGridView
    {
        public string TagVelnotro = "MV_GRID";

        public VelnoTro_Missings_Input_3()
        {
            Columns.Add("VARS", "Variables");
            Columns.Add("VALUES", "Missing values");
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }

        public void Localize()
        {
            Columns[0].HeaderText = TEXT.GetInterface("MISSINGS", "Variables");
            Columns[1].HeaderText = TEXT.GetInterface("MISSINGS", "Values");
        }

        public string GetStringValue()
        {
            var rows = new List<string>();
            foreach (DataGridViewRow r in Rows)
            {
                if (r.IsNewRow) continue;
                rows.Add(Code(r.Cells[0].Value) + "," + Code(r.Cells[1].Value));
            }
            return string.Join("\\", rows.ToArray());
        }

        public void SetStringValue(string value)
        {
            Rows.Clear();
            if (string.IsNullOrEmpty(value)) return;
            foreach (string row in value.Split('\\'))
            {
                string[] s = row.Split(',');
                Rows.Add(Decode(s[0]), Decode(s[1]));
            }
        }

        private static string Code(object v)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(v == null ? "" : v.ToString()));
        }

        private static string Decode(string s)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(s));
        }
    }
}
