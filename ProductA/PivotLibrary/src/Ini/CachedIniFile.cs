/*
 * Wraps a CIni reader with a per-key value cache and builds dictionaries from it. It can return
 * single sections, whole files with repeated section names merged, property sections whose keys
 * follow a group.name pattern, and numbered SHEET triplet lists. Every value read goes through the
 * cached indexer, and a null reader behaves as an empty file.
 */
using System;
using System.Collections.Generic;
using Out;
using PivotLibrary.Options;

namespace PivotLibrary.Ini
{
    public class CachedIniFile
    {
        private readonly Dictionary<IniSectionKey, string> _cachedValues = new Dictionary<IniSectionKey, string>();

        private readonly CIni _iniFile;

        public CachedIniFile(CIni iniFile)
        {
            _iniFile = iniFile;
        }

        /// <summary>
        /// The first read of a section and key stores its result, including the default when the
        /// key is absent or there is no reader. Later reads return that stored value, even if
        /// called with a different default.
        /// </summary>
        public string this[string section, string key, string defaultValue]
        {
            get
            {
                var iniKey = new IniSectionKey(section, key);
                if (!_cachedValues.ContainsKey(iniKey))
                {
                    _cachedValues[iniKey] = _iniFile == null
                                                ? defaultValue
                                                : _iniFile.ReadValue(section, key, defaultValue);
                }
                return _cachedValues[iniKey];
            }            
        }

        public string[] ReadKeys(string sectionName)
        {
            // A null reader yields null keys here but an empty array from ReadSections. The
            // dictionary readers treat null keys as an empty section.
            return _iniFile == null ? null : _iniFile.ReadKeys(sectionName);
        }
        public string[] ReadSections()
        {
            return _iniFile == null ? new string[0] : _iniFile.ReadSections();
        }
        public Dictionary<string, Dictionary<string, string>> ReadPropertySection(string section, string filter)
        {
            var sections = new Dictionary<string, Dictionary<string, string>>();
            var keys = ReadKeys(section);
            if (keys == null) return sections;
            foreach (var key in keys)
            {
                // With an empty filter every key is taken. Otherwise only keys starting with the
                // filter are taken, and the prefix is cut from the group name.
                if (String.IsNullOrEmpty(filter) || key.StartsWith(filter))
                {
                    // Splits only at the first dot, e.g. "!HEAD.font.size" with filter "!" becomes
                    // group "HEAD" and name "font.size". Keys without a dot are skipped, and a
                    // repeated name keeps the last value.
                    var parts = key.Split(new char[] {'.'}, 2);
                    if (parts.Length >= 2)
                    {
                        string sec = parts[0];
                        if (!String.IsNullOrEmpty(filter)) sec = sec.Substring(filter.Length);
                        string name = parts[1];
                        string value = this[section, key, String.Empty];
                        if (!sections.ContainsKey(sec))
                            sections.Add(sec, new Dictionary<string, string>());
                        if (!sections[sec].ContainsKey(name))
                            sections[sec].Add(name, value);
                        else
                            sections[sec][name] = value;
                    }
                }
            }
            return sections;

        }
        public Dictionary<string,string> ReadSection(string section)
        {
            var dict = new Dictionary<string, string>();
            var keys = ReadKeys(section);
            if (keys == null) return dict;
            
            foreach (var key in keys)
            {
                string value = this[section, key, String.Empty];
                if (!dict.ContainsKey(key))
                    dict.Add(key, value);
                else
                    dict[key] = value;
            }
            return dict;
        }
        public Dictionary<string, Dictionary<string, string>> ReadFile()
        {
            var dict = new Dictionary<string, Dictionary<string, string>>();
            var sections = ReadSections();
            foreach (var sect in sections)
            {
                var values = ReadSection(sect);
                // A section name seen twice is merged, with later values replacing earlier ones
                // for the same key.
                if (!dict.ContainsKey(sect))
                    dict.Add(sect, values);
                else
                {
                    foreach (var val in values)
                        if (dict[sect].ContainsKey(val.Key))
                            dict[sect][val.Key] = val.Value;
                        else
                            dict[sect].Add(val.Key, val.Value);
                }
                
            }
            return dict;
        }

        public static List<TripletOptions> ReadTripletSection(CachedIniFile file, string section)
        {
            var triplets = new List<TripletOptions>();
            var sections = file.ReadSection(section);
            int num = 1;
            // Reads SHEET1, SHEET2 and so on until the first missing number, so with SHEET1,
            // SHEET2 and SHEET4 only two triplets are returned.
            while (true)
            {
                string key = String.Format("SHEET{0}", num);

                if (!sections.ContainsKey(key)) break;
                var t = new TripletOptions(key, sections);
                triplets.Add(t);
                num = num + 1;

            }
            return triplets;
            
        }
    }
}
