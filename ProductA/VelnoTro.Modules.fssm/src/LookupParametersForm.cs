using System.Collections.Generic;
using System.Windows.Forms;

namespace VelnoTro.Modules.FSSM
{
    /// <summary>
    /// Dialog of the reference parameter lookup: the user picks a country of the QUARIVAN list, and
    /// Parameters gives the looked-up values as tab-separated TAG=value pairs (only the queried tag
    /// when SetParamsQuery was called). The reference values themselves are not in the repo, so
    /// every value is "." (none), which the input tabs skip and the fields keep their values.
    /// </summary>
    public class LookupParametersForm : Form
    {
        private static readonly string[] AllParameters = { "BRATE", "COEFFVAR", "SKEWNESS", "MDER", "ADER", "DES", "PCTLOSS", "DEC" };

        private readonly ListBox _countries = new ListBox { Dock = DockStyle.Fill };
        private string[] _query = AllParameters;

        public LookupParametersForm()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            foreach (CodedCountry c in ReferenceQUARIVAN.GetCountries()) _countries.Items.Add(c);
            Controls.Add(_countries);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            StartPosition = FormStartPosition.CenterParent;
        }

        public void SetParamsQuery(string query)
        {
            _query = new[] { query };
        }

        /// <summary>
        /// Preselects the country of that name; null leaves the list unselected.
        /// </summary>
        public void SelectItems(string country, string parameter)
        {
            if (country != null) _countries.SelectedIndex = _countries.FindStringExact(country);
        }

        public string Parameters
        {
            get
            {
                var pairs = new List<string>();
                foreach (string tag in _query) pairs.Add(tag + "=.");
                return string.Join("\t", pairs.ToArray());
            }
        }
    }
}
