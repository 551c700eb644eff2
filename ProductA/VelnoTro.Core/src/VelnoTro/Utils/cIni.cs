using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace VelnoTro.Utils
{
    /// <summary>
    /// The program's INI file. Every instance on the same file shares one cached copy of it:
    /// writes change the copy and reach the disk only on Commit, and reads see them at once.
    /// Section and key names compare without case, as in Windows profile files. A file that does
    /// not exist reads as empty and is created by the first Commit.
    /// </summary>
    public class cIni : VelnoTro.Core.Interfaces.IValueWriter
    {
        private class IniData
        {
            public readonly List<string> Sections = new List<string>();
            public readonly Dictionary<string, List<KeyValuePair<string, string>>> Keys =
                new Dictionary<string, List<KeyValuePair<string, string>>>(StringComparer.OrdinalIgnoreCase);
            public bool Dirty;
            public DateTime Stamp;
            public long Length = -1;
        }

        private static readonly object Sync = new object();
        private static readonly Dictionary<string, IniData> Cache = new Dictionary<string, IniData>(StringComparer.OrdinalIgnoreCase);

        private readonly string _fileName;

        public cIni(string iniFileName)
        {
            _fileName = iniFileName;
        }

        #region Reading

        public string ReadValue(string section, string key, string defaultValue)
        {
            lock (Sync)
            {
                List<KeyValuePair<string, string>> keys;
                if (Data().Keys.TryGetValue(section, out keys))
                {
                    int i = IndexOfKey(keys, key);
                    if (i >= 0) return keys[i].Value;
                }
                return defaultValue;
            }
        }

        public string ReadValue(string section, string key)
        {
            return ReadValue(section, key, string.Empty);
        }

        /// <summary>
        /// Null when the section is not in the file.
        /// </summary>
        public string[] ReadKeys(string section)
        {
            lock (Sync)
            {
                List<KeyValuePair<string, string>> keys;
                if (!Data().Keys.TryGetValue(section, out keys)) return null;
                return keys.ConvertAll(k => k.Key).ToArray();
            }
        }

        public string[] ReadSections()
        {
            lock (Sync)
            {
                return Data().Sections.ToArray();
            }
        }

        #endregion

        #region Writing

        /// <summary>
        /// A null value removes the key, a null key the whole section.
        /// </summary>
        public void WriteValue(string section, string key, string value)
        {
            lock (Sync)
            {
                IniData data = Data();
                List<KeyValuePair<string, string>> keys;
                if (!data.Keys.TryGetValue(section, out keys))
                {
                    if (key == null || value == null) return;
                    keys = new List<KeyValuePair<string, string>>();
                    data.Keys.Add(section, keys);
                    data.Sections.Add(section);
                }
                data.Dirty = true;
                if (key == null)
                {
                    data.Keys.Remove(section);
                    data.Sections.RemoveAll(s => string.Equals(s, section, StringComparison.OrdinalIgnoreCase));
                    return;
                }
                int i = IndexOfKey(keys, key);
                if (value == null)
                {
                    if (i >= 0) keys.RemoveAt(i);
                }
                else if (i >= 0)
                    keys[i] = new KeyValuePair<string, string>(keys[i].Key, value);
                else
                    keys.Add(new KeyValuePair<string, string>(key, value));
            }
        }

        /// <summary>
        /// Empties the file; like any write it reaches the disk on Commit.
        /// </summary>
        public void Clear()
        {
            lock (Sync)
            {
                IniData data = Data();
                data.Sections.Clear();
                data.Keys.Clear();
                data.Dirty = true;
            }
        }

        /// <summary>
        /// Writes this file's pending changes to the disk.
        /// </summary>
        public void Commit()
        {
            lock (Sync)
            {
                IniData data = Data();
                if (!data.Dirty) return;
                var sb = new StringBuilder();
                foreach (string section in data.Sections)
                {
                    sb.Append('[').Append(section).Append(']').AppendLine();
                    foreach (var kv in data.Keys[section])
                        sb.Append(kv.Key).Append('=').Append(kv.Value).AppendLine();
                    sb.AppendLine();
                }
                File.WriteAllText(_fileName, sb.ToString());
                data.Dirty = false;
                var fi = new FileInfo(_fileName);
                data.Stamp = fi.LastWriteTimeUtc;
                data.Length = fi.Length;
            }
        }

        /// <summary>
        /// Drops every write not yet committed, in all files.
        /// </summary>
        public static void Reset()
        {
            lock (Sync)
            {
                var pending = new List<string>();
                foreach (var entry in Cache)
                    if (entry.Value.Dirty) pending.Add(entry.Key);
                foreach (string path in pending)
                    Cache.Remove(path);
            }
        }

        /// <summary>
        /// Forgets the cached copy of a file (and its pending writes); the next read goes to the disk.
        /// </summary>
        public static void DropFromCache(string iniFileName)
        {
            lock (Sync)
            {
                Cache.Remove(CacheKey(iniFileName));
            }
        }

        #endregion

        #region Cache and parsing

        private static string CacheKey(string fileName)
        {
            string path = Path.DirectorySeparatorChar == '\\' ? fileName : fileName.Replace('\\', Path.DirectorySeparatorChar);
            return Path.GetFullPath(path);
        }

        private static int IndexOfKey(List<KeyValuePair<string, string>> keys, string key)
        {
            return keys.FindIndex(k => string.Equals(k.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The cached copy of the file; it is read again when the file changed on the disk and
        /// nothing is pending.
        /// </summary>
        private IniData Data()
        {
            string cacheKey = CacheKey(_fileName);
            var fi = new FileInfo(_fileName);
            DateTime stamp = fi.Exists ? fi.LastWriteTimeUtc : DateTime.MinValue;
            long length = fi.Exists ? fi.Length : -1;
            IniData data;
            if (Cache.TryGetValue(cacheKey, out data) && (data.Dirty || (data.Stamp == stamp && data.Length == length)))
                return data;
            data = new IniData { Stamp = stamp, Length = length };
            if (fi.Exists) Parse(File.ReadAllLines(_fileName), data);
            Cache[cacheKey] = data;
            return data;
        }

        private static void Parse(string[] lines, IniData data)
        {
            List<KeyValuePair<string, string>> keys = null;
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == ';') continue;
                if (line[0] == '[' && line.IndexOf(']') > 0)
                {
                    string section = line.Substring(1, line.IndexOf(']') - 1).Trim();
                    if (!data.Keys.TryGetValue(section, out keys))
                    {
                        keys = new List<KeyValuePair<string, string>>();
                        data.Keys.Add(section, keys);
                        data.Sections.Add(section);
                    }
                    continue;
                }
                if (keys == null) continue;
                int eq = line.IndexOf('=');
                string key = eq < 0 ? line : line.Substring(0, eq).Trim();
                string value = eq < 0 ? string.Empty : line.Substring(eq + 1).Trim();
                // As in Windows profile files, the first of two equal keys wins.
                if (IndexOfKey(keys, key) < 0)
                    keys.Add(new KeyValuePair<string, string>(key, value));
            }
        }

        #endregion
    }
}
