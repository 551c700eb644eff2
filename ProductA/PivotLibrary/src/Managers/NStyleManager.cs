/*
 * Builds cell styles from ini sections and resolves the style for a cell. The constructor parses a
 * base from the COMMON and CELL sections and derives each default item present in the ini from it.
 * It then creates any default items the ini lacks. ParseTableStyles adds per-table styles derived
 * from a chosen default, and the indexer searches per-table styles, then defaults, then n_cell.
 * Every name is compared in lower case.
 */
using System;
using System.Collections.Generic;
using Out;

namespace PivotLibrary.Managers
{
    public class NStyleManager
    {
        private readonly Dictionary<string, CellStyles> _defaultStyles = new Dictionary<string, CellStyles>();
        private readonly Dictionary<string, Dictionary<string, CellStyles>> _tableStyles = new Dictionary<string, Dictionary<string, CellStyles>>();
        /// <summary>
        /// Only these sections become default styles. The indexer's final fallback needs "n_cell",
        /// which the constructor's second loop always creates.
        /// </summary>
        private readonly List<string> _defaultItems = new List<string> { "TITLE", "EMPTY", "N_CELL", "WARNING_ROW", "ERROR_ROW", "NOTE_ROW" };

        public NStyleManager(Dictionary<string, Dictionary<string, string>> iniValues)
        {
            // COMMON and then CELL are parsed onto the same base, so CELL settings are applied
            // last.
            var findEffects = new List<string> {"COMMON", "CELL"};

            var common = new CellStyles { Name = "common" };
            foreach (var s in findEffects)
                if (iniValues.ContainsKey(s))
                    common.ParseStyles(iniValues[s]);

            foreach (var key in iniValues.Keys)
            {
                if (findEffects.Contains(key)) continue;
                if (!_defaultItems.Contains(key)) continue;
                var name = key.ToLower();
                var cs = new CellStyles(common);
                cs.Name = name;
                if (iniValues.ContainsKey(key))
                    cs.ParseStyles(iniValues[key]);
                _defaultStyles.Add(name, cs);
                // After each default is added, the base becomes the first of n_cell, cell or
                // common found among the defaults. Only n_cell can be found, because CELL and
                // COMMON are skipped as keys. Items enumerated after N_CELL therefore inherit from
                // n_cell, and earlier ones inherit from common.
                common = GetDefault(common);
            }

            // Default items absent from the ini are copied from whatever base the previous loop
            // ended with.
            foreach (var s in _defaultItems)
            {
                var name = s.ToLower();
                if (_defaultStyles.ContainsKey(name)) continue;
                var cs = new CellStyles(common);
                cs.Name = name;
                _defaultStyles.Add(name, cs);
            }
        }

     

        private CellStyles GetDefault(CellStyles common)
        {
            var findEffects =new List<string>{ "n_cell", "cell", "common"};
            foreach (var s in findEffects)
                if (_defaultStyles.ContainsKey(s))
                    return _defaultStyles[s];

            return common;
        }

        /// <summary>
        /// True only for styles registered for the table through ParseTableStyles; defaults don't
        /// count.
        /// </summary>
        internal bool HasStyle(string tableCode, string gstyle)
        {
            var t = tableCode.ToLower();
            var s = gstyle.ToLower();
            return _tableStyles.ContainsKey(t) && _tableStyles[t].ContainsKey(s);
        }

        /// <summary>
        /// Lookup order: the table's style of the requested type, the table's style of defaultType,
        /// the default of type, the default of defaultType, and finally n_cell.
        /// </summary>
        public CellStyles this[string table, string type, string defaultType]
        {
            get
            {
                var t = table.ToLower();
                var s = type.ToLower();
                var s2 = defaultType.ToLower();
                if (_tableStyles.ContainsKey(t))
                {
                    if (_tableStyles[t].ContainsKey(s))
                        return _tableStyles[t][s];
                    if (_tableStyles[t].ContainsKey(s2))
                        return _tableStyles[t][s2];
                }
                if (_defaultStyles.ContainsKey(s))
                    return _defaultStyles[s];
                if (_defaultStyles.ContainsKey(s2))
                    return _defaultStyles[s2];

                return _defaultStyles["n_cell"];
            }
        }

        /// <summary>
        /// Each section key becomes a table style copied from the named default, or from n_cell
        /// when that default is unknown. The section values are then parsed over it with the extra
        /// true flag. A style name already registered for the table, including keys that differ
        /// only in case, makes Add throw.
        /// </summary>
        public void ParseTableStyles(string tableName, string defaultStyle, Dictionary<string, Dictionary<string, string>> section)
        {
            var t = tableName.ToLower();
            var defaultS = defaultStyle.ToLower();
            if (!_tableStyles.ContainsKey(t))
                _tableStyles.Add(t, new Dictionary<string, CellStyles>());
            foreach (var st in section.Keys)
            {
                var name = st.ToLower();
                var cs0 = _defaultStyles.ContainsKey(defaultS) ? _defaultStyles[defaultS] : _defaultStyles["n_cell"];
                var css = new CellStyles(cs0);
                css.Name = name;
                css.ParseStyles(section[st], true);
                _tableStyles[t].Add(st.ToLower(), css);
            }
        }
    }
}
