using System.Collections.Generic;
using VelnoTro.Utils;

namespace VelnoTro.Library.Stata
{
    /// <summary>
    /// Collects the texts a job passes to Stata by reference (labels, file names, Unicode grid
    /// cells): PushValue gives each distinct text a number n, the job names it VVVSTRn, and
    /// WriteSubstFile writes [VVVSTRn] message=text into PivotSubst.ini, where the pivot report
    /// resolves the references.
    /// </summary>
    public class SubstGenerator
    {
        public const string Prefix = "VVVSTR";
        private readonly string _fileName;
        private readonly List<string> _values = new List<string>();

        public SubstGenerator(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// Numbers start at 1; the same text gets the same number.
        /// </summary>
        public int PushValue(string value)
        {
            int i = _values.IndexOf(value);
            if (i < 0)
            {
                _values.Add(value);
                i = _values.Count - 1;
            }
            return i + 1;
        }

        public void WriteSubstFile()
        {
            var ini = new cIni(_fileName);
            for (int i = 0; i < _values.Count; i++)
                ini.WriteValue(Prefix + (i + 1), "message", _values[i]);
            ini.Commit();
        }
    }
}
