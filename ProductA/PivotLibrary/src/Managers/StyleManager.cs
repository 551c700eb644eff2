/*
 * Builds and caches cell styles in two layers. The constructor turns ini sections into default
 * styles that inherit a common base. ParseTableStyles then derives a per-table set from those
 * defaults plus the table's own sections. Lookups go through the indexers, which fall back from a
 * table style to the table's cell style or to the defaults, and through GetStyleHierarchy, which
 * layers several named styles into one and stores the result under a dotted key. Names are
 * compared lower-cased except in the exact-key checks noted below, and a table must be parsed
 * before hierarchy or overload calls, since those index the table dictionary directly.
 */
using System.Collections.Generic;
using PivotLibrary.DataAccess;
using Out;
using PivotLibrary.Library;
using PivotLibrary.Style;

namespace PivotLibrary.Managers
    {
    public class StyleManager
        {
        public const string StyleIndicator = "!";
        /// <summary>
        /// Joins style names into hierarchy cache keys, e.g. cell and level1 become "cell.level1".
        /// </summary>
        private const string StyleSeparator = ".";
        private readonly List<string> _defaultItems = new List<string>();
        private readonly Dictionary<string, CellStyles> _defaultStyles = new Dictionary<string, CellStyles>();
        /// <summary>
        /// The constructor replaces this with the list passed in, so the manager keeps that same
        /// list object.
        /// </summary>
        private readonly List<string> _switchers = new List<string>();

        /// <summary>
        /// Maps table name to style name to style, with lower-case keys for parsed sections; it
        /// also holds the styles cached by GetStyleHierarchy and CreateOverloadedStyle.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, CellStyles>> _tableStyles =
            new Dictionary<string, Dictionary<string, CellStyles>>();

        public StyleManager(Dictionary<string, Dictionary<string, string>> iniValues, List<string> switchers)
            {
            _switchers = switchers;
            // These eleven names always get a default style, even when the ini has no section for
            // them.
            _defaultItems.AddRange(new[]
                                       {
                                           "TITLE", "NOTE", "HEADER", "LEVEL1", "LEVEL2", "LEVEL3", "LEVEL4", "LASTROW", "CELL",
                                           "EMPTY", "COMMENT"
                                       });
            // The check below compares the raw section name, so only a section spelled exactly
            // MCELL gets false as the second CellStyles argument.
            var noOverload = new List<string> { "MCELL" };
            CellStyles common;
            common = new CellStyles { Name = "common" };
            // The common base is read only from a key spelled COMMON, while the loop skips that
            // section in any casing; without such a key, common stays unparsed.
            if (iniValues.ContainsKey("COMMON"))
                common.ParseStyles(iniValues["COMMON"], true);
            foreach (var sectionName in iniValues.Keys)
                {
                string lowerName = sectionName.ToLower();
                if (lowerName == "common")
                    continue;
                CellStyles style = new CellStyles(common, !noOverload.Contains(sectionName)) { Name = lowerName };
                if (iniValues.ContainsKey(sectionName))
                    style.ParseStyles(iniValues[sectionName], true);
                // Two sections that differ only in case map to the same lower-case key, and Add
                // then throws.
                _defaultStyles.Add(lowerName, style);
                }

            // Adds default names that have no section of their own, inheriting only common; this
            // guarantees a "cell" default, which ParseTableStyles copies into every table and the
            // two-argument indexer falls back to.
            foreach (var defaultItem in _defaultItems)
                {
                string lowerName = defaultItem.ToLower();
                if (_defaultStyles.ContainsKey(lowerName))
                    continue;
                CellStyles style = new CellStyles(common, true) { Name = lowerName };
                _defaultStyles.Add(lowerName, style);
                }
            }

        /// <summary>
        /// Resolves type within the table and falls back to defaultType when the table is unknown
        /// or lacks type; e.g. this["T1", "level2", "cell"] on a table without level2 returns
        /// this["T1", "cell"]. The fallback goes through the two-argument indexer, so it can still
        /// end at the defaults or at null.
        /// </summary>
        public CellStyles this[string table, string type, string defaultType]
            {
            get
                {
                string lowerTableName = table.ToLower();
                string lowerTypeName = type.ToLower();
                string lowerDefaultName = defaultType.ToLower();
                if (!_tableStyles.ContainsKey(lowerTableName))
                    return this[table, lowerDefaultName];
                if (!_tableStyles[lowerTableName].ContainsKey(lowerTypeName))
                    return this[table, lowerDefaultName];
                return this[table, lowerTypeName];
                }
            }

        public CellStyles this[string table, string type]
            {
            get
                {
                string lowerTableName = table.ToLower();
                string lowerTypeName = type.ToLower();
                // For an unknown table, returns the default style of that name, or null if there
                // is none.
                if (!_tableStyles.ContainsKey(lowerTableName))
                    return _defaultStyles.ContainsKey(lowerTypeName) ? _defaultStyles[lowerTypeName] : null;
                // For a known table without that type, returns the table's cell style, which
                // ParseTableStyles always adds.
                if (!_tableStyles[lowerTableName].ContainsKey(lowerTypeName))
                    return _tableStyles[lowerTableName]["cell"];
                return _tableStyles[lowerTableName][lowerTypeName];
                }
            }

        /// <summary>
        /// Call once per table: a second call for the same name throws at the first Add, because
        /// the copied default names already exist.
        /// </summary>
        public void ParseTableStyles(string tableName, Dictionary<string, Dictionary<string, string>> section)
            {
            string lowerTable = tableName.ToLower();
            if (!_tableStyles.ContainsKey(lowerTable))
                _tableStyles.Add(lowerTable, new Dictionary<string, CellStyles>());
            // Every default style is copied into the table and overridden by the section whose key
            // is the upper-case style name; that lookup is case-sensitive.
            foreach (var styleName in _defaultStyles.Keys)
                {
                CellStyles style = new CellStyles(_defaultStyles[styleName.ToLower()], true) { Name = styleName.ToLower() };
                if (section.ContainsKey(styleName.ToUpper()))
                    style.ParseStyles(section[styleName.ToUpper()], true);
                _tableStyles[lowerTable].Add(styleName, style);
                }
            // Sections that are not default names become extra table styles. Their base is cell
            // plus the switcher suffix of the name: with switcher "_m", TOTAL_M derives from
            // cell_m if the table already has it, else from cell. A cell_m is present only if it
            // is a default name or was added earlier in this loop.
            foreach (var sectionName in section.Keys)
                {
                string lowerName = sectionName.ToLower();
                if (_defaultStyles.ContainsKey(lowerName))
                    continue;
                string semaphore = GetSemaphore(lowerName);
                string baseStyleName = string.Concat("cell", semaphore);
                var baseStyle = _tableStyles[lowerTable].ContainsKey(baseStyleName)
                                    ? _tableStyles[lowerTable][baseStyleName]
                                    : _tableStyles[lowerTable]["cell"];
                var style = new CellStyles(baseStyle) { Name = sectionName.ToLower() };
                style.ParseStyles(section[sectionName], true);
                _tableStyles[lowerTable].Add(sectionName.ToLower(), style);
                }
            }

        /// <summary>
        /// Returns the first switcher, in list order, that the name ends with; otherwise it returns
        /// an empty string, so the base name is plain cell.
        /// </summary>
        private string GetSemaphore(string styleName)
            {
            foreach (var semaphore in _switchers)
                {
                if (styleName.EndsWith(semaphore))
                    return semaphore;
                }
            return string.Empty;
            }

        /// <summary>
        /// The cache is keyed by styleName as given, without lower-casing. An existing entry is
        /// returned as is, and the two style arguments are then ignored; otherwise a copy of
        /// baseStyle overloaded with overloadStyle is stored and returned. The table must already
        /// be parsed, or the lookup throws.
        /// </summary>
        internal CellStyles CreateOverloadedStyle(string tableName, string styleName, CellStyles baseStyle,
                                                  CellStyles overloadStyle)
            {
            string lowerTable = tableName.ToLower();
            if (_tableStyles[lowerTable].ContainsKey(styleName))
                return _tableStyles[lowerTable][styleName];
            CellStyles @new = new CellStyles(baseStyle) { Name = styleName };
            @new.OverloadWith(overloadStyle);
            _tableStyles[lowerTable].Add(styleName, @new);
            return @new;
            }

        /// <summary>
        /// Case-insensitive test that the table is parsed and defines the style.
        /// </summary>
        internal bool HasStyle(string tableCode, string gstyle)
            {
            string lowerCode = tableCode.ToLower();
            string lowerName = gstyle.ToLower();
            return _tableStyles.ContainsKey(lowerCode) && _tableStyles[lowerCode].ContainsKey(lowerName);
            }

        /// <summary>
        /// Removes from styleNames, in place, every name the table does not define. It then builds
        /// a style from the first remaining name, or from the table's cell style if none remain,
        /// and overloads it with each later name in order. The result is cached under the surviving
        /// names joined with dots, e.g. "cell.content_row.content_time", so a later call with the
        /// same survivors returns the cached object. The table must be parsed first.
        /// </summary>
        internal CellStyles GetStyleHierarchy(string code, string styleName, List<StyleName> styleNames)
            {
            var names = new List<string>();
            // Walks backwards so that RemoveAt does not shift indices not yet visited; names is
            // therefore filled in reverse and flipped afterwards.
            for (int i = styleNames.Count - 1; i >= 0; i--)
                {
                if (!HasStyle(code, styleNames[i].Name))
                    styleNames.RemoveAt(i);
                else
                    names.Add(styleNames[i].Name);
                }
            names.Reverse();
            var nameStyle = string.Join(StyleSeparator, names.ToArray()).ToLower();
            string lowerCode = code.ToLower();
            if (_tableStyles[lowerCode].ContainsKey(nameStyle))
                return _tableStyles[lowerCode][nameStyle];
            var resultStyle =
                new CellStyles(styleNames.Count > 0 ? this[lowerCode, styleNames[0].Name] : this[lowerCode, "cell"])
                    {
                        Name = nameStyle
                    };
            for (int i = 1; i < styleNames.Count; i++)
                resultStyle.OverloadWith(this[code, styleNames[i].Name]);
            _tableStyles[lowerCode].Add(nameStyle, resultStyle);
            return resultStyle;
            }

        /// <summary>
        /// Layers cell, content_row and content_time for the CONTENTS table; names that table does
        /// not define are dropped from the chain.
        /// </summary>
        public static CellStyles GetTocTimeStyle()
            {
            var manager = GlobalOptionManager.Instance.StyleManager;
            string code = "CONTENTS";
            string styleName = "toc.time";
            var styleNames = new List<StyleName>();
            styleNames.Add(new StyleName("cell", StylePriority.Prime));
            styleNames.Add(new StyleName("content_row", StylePriority.Prime));
            styleNames.Add(new StyleName("content_time", StylePriority.Prime));
            var style = manager.GetStyleHierarchy(code, styleName, styleNames);
            return style;
            }

        /// <summary>
        /// Same layering for the given table, using cell, the level-1 style and the TOC reference
        /// style.
        /// </summary>
        public static CellStyles GetTocRefStyle(string tableCode)
            {
            var manager = GlobalOptionManager.Instance.StyleManager;
            string code = tableCode;
            string styleName = "toc.ref";
            var styleNames = new List<StyleName>();
            styleNames.Add(new StyleName("cell", StylePriority.Prime));
            styleNames.Add(new StyleName(Styles.Level1, StylePriority.Prime));
            styleNames.Add(new StyleName(Styles.TocReference, StylePriority.Prime));
            var style = manager.GetStyleHierarchy(code, styleName, styleNames);
            return style;
            }

        /// <summary>
        /// Returns one layered style per content column, numbered from 1: contentCols of 2 yields
        /// col1_content and col2_content, and zero or less yields an empty list.
        /// </summary>
        public static List<CellStyles> GetTocStyles(int contentCols)
            {
            var result = new List<CellStyles>();
            for (int i = 1; i <= contentCols; i++)
                {
                string styleName = string.Format("col{0}_content", i);
                var styleNames = new List<StyleName>();
                styleNames.Add(new StyleName("cell", StylePriority.Prime));
                styleNames.Add(new StyleName("content_row", StylePriority.Prime));
                styleNames.Add(new StyleName(styleName, StylePriority.Prime));
                var style = GlobalOptionManager.Instance.StyleManager.GetStyleHierarchy("CONTENTS", styleName,
                                                                                        styleNames);
                result.Add(style);
                }
            return result;
            }

        /// <summary>
        /// Stores the style under its hash code unless that key is already taken, so the first
        /// style registered for a hash wins and any later one with the same hash is skipped.
        /// </summary>
        public static void RegisterStyle(Dictionary<int, CellStyles> styles, CellStyles style)
            {
            int hashCode = style.GetHashCode();
            if (!styles.ContainsKey(hashCode))
                styles.Add(hashCode, style);
            }
        }
    }
