/*
 * Holds page margin settings for printing. Ini sections named "MARGIN!" plus a name become named
 * margins, and the first one found serves as the default. ParseTableMargins attaches one margin
 * per table. The indexer prefers the table's margin, then the named margin, then the default.
 */
using System.Collections.Generic;
using Out;

namespace PivotLibrary.Managers
{
    public class PrintManager
    {
        public const string MarginIndicator = "MARGIN!";
        private readonly PivotMargin _defaultMargin;
        private readonly Dictionary<string, PivotMargin> _margins = new Dictionary<string, PivotMargin>();
        private readonly Dictionary<string, PivotMargin> _tableStyles = new Dictionary<string, PivotMargin>();

        public PrintManager(Dictionary<string, Dictionary<string, string>> ini)
        {
            foreach (var key in ini.Keys)
            {
                // Sections without the prefix are skipped; for example, "MARGIN!Wide" registers as
                // "wide".
                if (!key.StartsWith(MarginIndicator))
                    continue;

                var name = key.Replace(MarginIndicator, "").ToLower();
                // Section names that differ only in case map to one margin, and the later section
                // is parsed on top of the earlier one.
                if (!_margins.ContainsKey(name))
                {
                    var margin = new PivotMargin();
                    margin.ParseMargins(ini[key]);
                    margin.Name = name;
                    _margins.Add(name, margin);
                    // The default is the first margin in ini enumeration order, or a fresh
                    // PivotMargin when there is none.
                    if (_defaultMargin == null)
                        _defaultMargin = margin;
                }
                else
                    _margins[name].ParseMargins(ini[key]);
            }

            if (_defaultMargin == null)
                _defaultMargin = new PivotMargin();
        }

        /// <summary>
        /// A table-specific margin wins even when a name is requested.
        /// </summary>
        public PivotMargin this[string tableCode, string name]
        {
            get
            {
                var cname = name.ToLower();
                var ccode = tableCode.ToLower();
                if (_tableStyles.ContainsKey(ccode))
                    return _tableStyles[ccode];
                if (_margins.ContainsKey(cname))
                    return _margins[cname];
                return _defaultMargin;
            }
        }

        /// <summary>
        /// Only the first entry of the section is used. Its key picks the named margin to copy from
        /// (a null base when the name is unknown), and its values are parsed on top. A second call
        /// for the same table throws from Add.
        /// </summary>
        public void ParseTableMargins(string tableName, Dictionary<string, Dictionary<string, string>> section)
        {
            if (section.Count == 0)
                return;
            var t = tableName.ToLower();
            string firstKey = "";
            foreach (var p in section)
            {
                firstKey = p.Key;
                break;
            }
            var name = firstKey.ToLower();
            var margin = new PivotMargin(_margins.ContainsKey(name) ? _margins[name] : null);
            margin.Name = name;
            margin.ParseMargins(section[firstKey]);
            _tableStyles.Add(t, margin);
        }
    }
}
