/*
 * Holds a permit file as a case-insensitive map from cell name to PermitRecord, together with the
 * file's date and version, and converts between that map and the permit text format. FromFile,
 * FromStream and Parse all pass lines to ReadLines. ReadLines reads the date from the first line
 * and the version from the second, then parses records after :ENC as ENC permits and records after
 * :ECS as ECS permits. GetPermitTxt writes the same layout back, with each section sorted by cell
 * name. Lookups go through the dictionary, while enumerating the records yields them ordered by
 * cell name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Zalvedor.Core.S63
{
    public class PermitFile : IReadOnlyDictionary<string, PermitRecord>, IReadOnlyCollection<PermitRecord>, IS63PermitProvider
    {
        /// <summary>
        /// Keys ignore case using the invariant culture, and a cell name that occurs twice makes
        /// ToDictionary throw.
        /// </summary>
        public PermitFile(DateTime modifiedDate, IEnumerable<PermitRecord> cellPermits,
            int version = 2)
            : this(modifiedDate, cellPermits.ToDictionary(pr => pr.Permit.CellName,
                StringComparer.InvariantCultureIgnoreCase), version)
        {
        }
        /// <summary>
        /// Both sets go into one dictionary, so a cell name present in both throws, just as a
        /// duplicate within one set would.
        /// </summary>
        public PermitFile(DateTime modifiedDate, IEnumerable<PermitRecord> cellPermits, IEnumerable<PermitRecord> secondPermitSet,
            int version = 2) : this(modifiedDate, cellPermits.Concat(secondPermitSet), version)
        {
        }

        internal PermitFile(DateTime modifiedDate, IReadOnlyDictionary<string, PermitRecord> permits, int version)
        {
            PermitModifiedDate = modifiedDate;
            PermitDictionary = permits;
            Version = version;
        }
        public DateTime PermitModifiedDate { get; }
        public int Version { get; }
        public bool TryGetPermit(string cellName, out PermitRecord permit)
        {
            return PermitDictionary.TryGetValue(cellName, out permit);
        }

        private IReadOnlyDictionary<string, PermitRecord> PermitDictionary { get; }
        /// <summary>
        /// Both views re-sort all records on each enumeration and split them by each record's IsEnc
        /// flag.
        /// </summary>
        public IEnumerable<PermitRecord> CellPermits => GetOrderedValues().Where(pr => pr.IsEnc);
        public IEnumerable<PermitRecord> ECSPermits => GetOrderedValues().Where(pr => !pr.IsEnc);

        public int Count => PermitDictionary.Count;

        IEnumerable<string> IReadOnlyDictionary<string, PermitRecord>.Keys => PermitDictionary.Keys;

        IEnumerable<PermitRecord> IReadOnlyDictionary<string, PermitRecord>.Values => PermitDictionary.Values;

        public PermitRecord this[string key] => PermitDictionary[key];
        public static PermitFile FromFile(string filePath)
        {
            return ReadLines(File.ReadAllLines(filePath));
        }

        public static PermitFile FromStream(Stream stream)
        {
            // ToList drains the lazy reader, so the StreamReader, and the stream with it, is
            // disposed before parsing starts.
            return ReadLines(ReadPermitFile(stream).ToList());
        }

        public static PermitFile Parse(string permitTxtString)
        {
            // Splitting on both CR and LF with empty entries removed handles CRLF, LF and blank
            // lines alike.
            return ReadLines(permitTxtString.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        public PermitFile CreateSubset(Func<PermitRecord, bool> includeRecord)
        {
            // Records are filtered in dictionary order. The public constructor then rebuilds the
            // case-insensitive map and keeps this file's date and version.
            var arry = PermitDictionary.Values.Where(includeRecord).ToArray();
            return new PermitFile(PermitModifiedDate, arry, Version);
        }
        public string GetPermitTxt()
        {
            StringBuilder builder = new StringBuilder();

            // Output has the date and version headers, then the :ENC marker and its records one
            // per line, then :ECS and its records. No newline follows the last line, and ReadLines
            // reads this layout back.
            builder.AppendLine(":DATE " + PermitModifiedDate.ToString("yyyyMMdd HH:mm", CultureInfo.InvariantCulture));
            builder.AppendLine($":VERSION {Version}");
            builder.Append(":ENC");
            foreach (var cp in CellPermits)
            {
                builder.AppendLine();
                builder.Append(cp.ToString());
            }

            builder.AppendLine();
            builder.Append(":ECS");
            foreach (var pr in ECSPermits)
            {
                builder.AppendLine();

                builder.Append(pr.ToString());
            }
            return builder.ToString();
        }

        private static PermitFile ReadLines(IReadOnlyList<string> permitLines)
        {
            if (!permitLines.Any())
            {
                throw new FormatException("Empty permit file");
            }

            var modDate = ParseDate(permitLines[0]);
            if (modDate == null)
            {
                throw new FormatException("Couldn't parse permit file date");
            }

            var version = ParseVersion(permitLines[1]);
            if (version == null)
            {
                throw new FormatException("Couldn't parse permit file version");
            }
            // ENC records are the lines strictly between the :ENC and :ECS markers; with no :ENC
            // line this section is empty.
            var lines = permitLines.SkipWhile(l => l != ":ENC").Skip(1).TakeWhile(l => l != ":ECS");

            var cellRecords = ReadRecords(true, lines);

            // ECS records run from after the :ECS marker to the end of the input.
            var ecsRecords = ReadRecords(false, permitLines.SkipWhile(l => l != ":ECS").Skip(1));

            return new PermitFile(modDate.GetValueOrDefault(), cellRecords.Concat(ecsRecords), version.GetValueOrDefault());
        }

        private static IEnumerable<string> ReadPermitFile(Stream permitFile)
        {
            using (StreamReader tr = new StreamReader(permitFile))
            {
                string line = tr.ReadLine();

                while (line != null)
                {
                    yield return line;
                    line = tr.ReadLine();
                }
            }
        }

        private static IEnumerable<PermitRecord> ReadRecords(bool isEnc, IEnumerable<string> lines)
        {
            foreach (var l in lines)
            {
                yield return PermitRecord.Parse(isEnc, l.AsSpan());
            }
        }

        private static DateTime? ParseDate(string dateLine)
        {
            // AssumeUniversal treats the header time as UTC, and ToUniversalTime then gives the
            // result UTC kind.
            if (DateTime.TryParseExact(dateLine, ":DATE yyyyMMdd HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var date))
            {
                return date.ToUniversalTime();
            }
            return null;
        }

        private static int? ParseVersion(string versionLine)
        {
            // The line must start with ':VERSION ' followed by a nonzero digit. Anything else
            // yields null, which makes ReadLines throw.
            var match = Regex.Match(versionLine, "^:VERSION ([1-9]|[1-9][0-9])");
            int? result = null;
            if (match.Success && int.TryParse(match.Groups[1].Value, out int version))
            {
                result = version;
            }
            return result;
        }

        public override string ToString()
        {
            return GetPermitTxt();
        }

        private IEnumerable<PermitRecord> GetOrderedValues()
        {
            // Orders by cell name with the default string comparer, not the case-insensitive key
            // comparer.
            return PermitDictionary.Values.OrderBy(pr => pr.Permit.CellName);
        }

        public IEnumerator<PermitRecord> GetEnumerator()
        {
            return GetOrderedValues().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool HasPermitFor(string cellName)
        {
            return PermitDictionary.ContainsKey(cellName);
        }

        CellPermit IS63PermitProvider.PermitFor(string cellName)
        {
            // Returns null rather than throwing when the cell name has no record.
            return TryGetPermit(cellName, out PermitRecord record) ? record.Permit : null;
        }

        bool IReadOnlyDictionary<string, PermitRecord>.ContainsKey(string key)
        {
            return HasPermitFor(key);
        }

        bool IReadOnlyDictionary<string, PermitRecord>.TryGetValue(string key, out PermitRecord value)
        {
            return TryGetPermit(key, out value);
        }

        IEnumerator<KeyValuePair<string, PermitRecord>> IEnumerable<KeyValuePair<string, PermitRecord>>.GetEnumerator()
        {
            // Key-value enumeration comes straight from the dictionary and is not sorted by cell
            // name, unlike the record enumerator.
            return PermitDictionary.GetEnumerator();
        }
    }
}
