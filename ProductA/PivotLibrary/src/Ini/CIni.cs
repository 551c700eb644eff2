/*
 * Reads and writes INI values through a managed store that imitates the Win32 private-profile
 * calls. Each helper call opens a new VelnoTro.Utils.cIni on the path and commits every write at
 * once. CIni holds the path, code page, buffer size and Unicode flag. ReadValue, ReadKeys and
 * ReadSections all go through GetString, which fills a byte buffer from GetPrivateProfileString
 * and decodes it; writes and removals go through MyWritePrivateProfileString. Static counters
 * tally instances, reads and writes across all objects, and IniSectionKey compares a section and
 * key name pair by value.
 */
using System;
using System.IO;
using System.Text;
using PivotLibrary;

namespace PivotLibrary.Ini
{
    public class IniSectionKey
    {
        private readonly string _sectionName;
        private readonly string _keyName;
        public IniSectionKey(string sectionName, string keyName)
        {
            _sectionName = sectionName;
            _keyName = keyName;
        }

        public override bool Equals(object obj)
        {
            var other = (IniSectionKey)obj;
            return other._sectionName == _sectionName && other._keyName == _keyName;
        }

        public override int GetHashCode()
        {
            // Pairs whose concatenations match share a hash, e.g. "ab"+"c" and "a"+"bc"; Equals
            // still tells them apart by comparing the two names separately.
            return (_sectionName + _keyName).GetHashCode();
        }
    }

    public class CIni
    {
        /// <summary>
        /// Passed as the default to every profile read so GetString can tell a missing entry from a
        /// stored value; a result equal to it is replaced by the caller's default, which may be
        /// null.
        /// </summary>
        private const string NoSensSectionValue = "#n#o#n#s#e#n#s#e#$#v#a#l#u#e#";

        public static int IniCounter;
        public static int IniReadsCounter;
        public static int IniWritesCounter;

        public bool Unicode;

        //---------------------------------------------------------------
        // The Win32 profile API, done by the program's managed cIni (kernel32 is not there
        // under Mono). The file holds UTF-8 text; values cross as the bytes the API would move.

        static int WritePrivateProfileString(string pSection, string pKey, string pValue, string pFile)
        {
            var ini = new VelnoTro.Utils.cIni(pFile);
            // Undoes the code-page step of WriteValue: the text becomes Windows-1252 bytes again
            // and those bytes are read as UTF-8. With CodePage 1252, "é" is UTF-8 C3 A9,
            // WriteValue turns that into "Ã©", and here it becomes "é" again, so the original text
            // reaches the file.
            ini.WriteValue(pSection, pKey, pValue == null ? null : Encoding.UTF8.GetString(Encoding.GetEncoding(1252).GetBytes(pValue)));
            // The cIni instance lives only for this call, so the write is committed before
            // returning.
            ini.Commit();
            return 1;
        }

        static int GetPrivateProfileString(string pSection, string pKey, string pDefault, byte[] prReturn, int pBufferLen, string pFile)
        {
            var ini = new VelnoTro.Utils.cIni(pFile);
            // Follows the Win32 argument rules: a null section asks for section names, a null key
            // asks for the key names of that section, and otherwise one value is read.
            string[] names = pSection == null ? ini.ReadSections() : pKey == null ? ini.ReadKeys(pSection) : null;
            // Name lists come back as "\0"-separated text with a trailing "\0", e.g. sections A
            // and B give "A\0B\0". When no list is produced, the default (the sentinel from
            // GetString) is returned instead.
            string res = pKey != null ? ini.ReadValue(pSection, pKey, pDefault) : names == null ? pDefault : string.Join("\0", names) + "\0";
            byte[] bytes = Encoding.UTF8.GetBytes(res);
            // At most pBufferLen - 1 bytes are copied, like the API leaving room for a terminator;
            // the count returned is in bytes, not characters.
            int length = Math.Min(bytes.Length, pBufferLen - 1);
            Array.Copy(bytes, prReturn, length);
            return length;
        }

        /// <summary>
        /// Starts at 65536, above the 32767 cap, because only sizes assigned through BufferLen are
        /// clamped.
        /// </summary>
        private int _bufferLen = 65536; // 64KB

        public CIni(string iniFilename)
        {
            // Code page 1252 is the default both for writing and, when Unicode is off, for
            // decoding reads.
            CodePage = 1252;

            if (!File.Exists(iniFilename))
            {
                // The file must already exist; the constructor never creates it.
                throw new FileNotFoundException("File not found", iniFilename);
            }
            IniFile = iniFilename;
            IniCounter++;
        }

        public string IniFile { get; set; }

        public int CodePage { get; set; }

        public int BufferLen
        {
            get
            {
                return _bufferLen;
            }
            set
            {
                // Clamps to 1..32767, e.g. 100000 becomes 32767 and 0 becomes 1. A size of 1
                // leaves no room for data, since reads copy at most BufferLen - 1 bytes, so every
                // read then gives "".
                if (value > 32767)
                {
                    _bufferLen = 32767;
                }
                else
                {
                    if (value < 1)
                    {
                        _bufferLen = 1;
                    }
                    else
                    {
                        _bufferLen = value;
                    }
                }
            }
        }

        public string ReadValue(string section, string key, string defaultValue)
        {
            return GetString(section, key, defaultValue);
        }

        public string ReadValue(string section, string key)
        {
            return GetString(section, key, "");
        }

        public void WriteValue(string section, string key, string value)
        {
            string val;
            // Non-empty text is replaced by its UTF-8 bytes read in CodePage, which
            // WritePrivateProfileString reverses; null and "" pass through unchanged.
            if (!string.IsNullOrEmpty(value))
            {
                byte[] bytes;
                bytes = Encoding.UTF8.GetBytes(value);
                val = Encoding.GetEncoding(CodePage).GetString(bytes);
            }
            else
            {
                val = value;
            }


            MyWritePrivateProfileString(section, key, val, IniFile);
        }

        public void RemoveValue(string section, string key)
        {
            MyWritePrivateProfileString(section, key, null, IniFile);
        }

        public string[] ReadKeys(string section)
        {
            // Null is the default here, so the result is null only when the read falls back to the
            // sentinel; otherwise the "\0"-separated list is split into names.
            string res = GetString(section, null, null);
            return (res == null) ? null : GetString(section, null, null).Split((char)0);
        }

        public string[] ReadSections()
        {
            // GetString has already trimmed the trailing "\0", so sections A and B give ["A", "B"]
            // with no trailing empty entry.
            return GetString(null, null, null).Split((char)0);
        }

        public void RemoveSection(string section)
        {
            // A null key and value follow the Win32 profile convention for removing a whole
            // section; the removal itself is done by cIni.
            MyWritePrivateProfileString(section, null, null, IniFile);
        }

        private static int MyWritePrivateProfileString(string pSection,
            string pKey,
            string pValue,
            string pFile)
        {
            IniWritesCounter++;
            return WritePrivateProfileString(pSection, pKey, pValue, pFile);
        }

        private string GetString(string section, string key, string defaultValue)
        {
            IniReadsCounter++;
            // A new buffer of BufferLen bytes is allocated for each read.
            byte[] ret = new byte[_bufferLen];
            int length = GetPrivateProfileString(section, key, NoSensSectionValue, ret, _bufferLen, IniFile);
            Encoding encoding;
            // With Unicode the UTF-8 bytes are decoded directly; otherwise they are read in
            // CodePage, so non-ASCII text comes back as code-page characters.
            encoding = Unicode ? Encoding.UTF8 : Encoding.GetEncoding(CodePage);
            var nres = encoding.GetString(ret, 0, length);

            // Trailing "\0" from list results is dropped before the sentinel comparison.
            var str = nres.TrimEnd('\0');
            if (str == NoSensSectionValue)
            {
                return defaultValue;
            }

            return str;
        }
    }
}
