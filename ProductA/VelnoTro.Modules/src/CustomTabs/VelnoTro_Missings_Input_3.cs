using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Controls;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Utils;

namespace VelnoTro.Modules.CustomTabs
{
    /// <summary>
    /// The missing-values grid: rows of variables and the values to recode as missing. Its value
    /// (input MV_GRID) is rows joined by '\', each "variables,values" in Base64 UTF-8, as the
    /// engine's MissRecode.do writer reads it. A module input: saved to and loaded from the
    /// project and job files as the other inputs are.
    /// </summary>
    internal class VelnoTro_Missings_Input_3 : DataGridView, IInputControl
    {
        public string TagVelnotro { get; set; } = "MV_GRID";

        public VelnoTro_Missings_Input_3()
        {
            Columns.Add("VARS", "Variables");
            Columns.Add("VALUES", "Missing values");
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            CellValueChanged += (s, e) => InputsDispatcher.InputsChanged(this);
            UserDeletedRow += (s, e) => InputsDispatcher.InputsChanged(this);
            InputsDispatcher.RegisterInputAsSubscriber(this);
        }

        public IModule AssignedParentModule { get; private set; }
        public void SetParentModule(IModule m) { AssignedParentModule = m; }

        public string StringValue { get { return GetStringValue(); } }

        public string ProduceTags { get { return StringValue == "" ? "" : TagVelnotro; } }

        /// <summary>
        /// As the other inputs: an empty grid is not written, a missing key empties the grid.
        /// </summary>
        public void SaveToFile(cIni iniFile)
        {
            if (StringValue != "") iniFile.WriteValue(Configuration.Const_File_Inputs_Section, TagVelnotro, StringValue);
        }

        public void LoadFromFile(cIni iniFile)
        {
            SetStringValue(iniFile.ReadValue(Configuration.Const_File_Inputs_Section, TagVelnotro, ""));
        }

        public void AssignProperTexts() { }
        public void ClearErrorCondition() { }
        public void SetErrorCondition() { }
        public void SetErrorCondition(string msg) { }
        public void SetHilite(bool value) { }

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
