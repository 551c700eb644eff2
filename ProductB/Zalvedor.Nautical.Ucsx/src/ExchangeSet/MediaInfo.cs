/*
 * Describes one piece of exchange-set media, built either from a MEDIA.TXT file found at or beside
 * the given path or, when there is none, by treating the path as a single exchange set. The
 * constructor first locates MEDIA.TXT. It then fills provider, date, week, base flag, media-set
 * numbers and the exchange-set list, either from that file's header and body lines or from the
 * single set. Finally it derives InfoPath, BaseOrUpdate and ExchangeSetCount from the result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet
{
    public class MediaInfo
    {
        private string _pathToMediaTxt;
        public Guid Provider { get; private set; }
        public DateTime Date { get; private set; }
        public WeekNumber WeekNumber { get; set; }

        public bool IsBase { get; private set; }

        public string BaseOrUpdate { get; private set; }

        public string InfoPath { get; private set; }

        public int CurrentMediaSet { get; private set; }

        public int NumberOfMediaSets { get; private set; }

        public List<ExchangeSetInfo> ExchangeSets { get; private set; }

        public int ExchangeSetCount { get; private set; }

        public MediaInfo(string path)
        {
            _pathToMediaTxt = FindMediaTxtPath(path);
            ExchangeSets = new List<ExchangeSetInfo>();

            // With no MEDIA.TXT, the path itself is read as the only exchange set, so the media
            // counts as set 1 of 1 and copies its header fields from that set.
            if (_pathToMediaTxt == null)
            {
                var esInfo = new ExchangeSetInfo(path);
                ExchangeSets.Add(esInfo);
                Provider = esInfo.Provider;
                Date = esInfo.Date;
                WeekNumber = esInfo.WeekNumber;
                IsBase = esInfo.IsBase;
                CurrentMediaSet = 1;
                NumberOfMediaSets = 1;
            }
            else
            {
                ParseMediaTxt();
            }

            // InfoPath stays null unless an INFO directory exists directly under the path.
            var info = Path.Combine(path, "INFO");

            if (Directory.Exists(info))
            {
                InfoPath = info;
            }

            BaseOrUpdate = IsBase ? "BASE" : "UPDATE";
            ExchangeSetCount = ExchangeSets.Count;
        }

        /// <summary>
        /// A path naming a file called MEDIA.TXT, in any letter case, is returned as is. Otherwise
        /// the file's directory, or the path taken as a directory, is searched for such a file, and
        /// null means none was found.
        /// </summary>
        private string FindMediaTxtPath(string path)
        {
            DirectoryInfo dirInfo;

            if (File.Exists(path))
            {
                if (string.Equals(new FileInfo(path).Name, "MEDIA.TXT", StringComparison.InvariantCultureIgnoreCase))
                    return path;

                dirInfo = new DirectoryInfo(new FileInfo(path).DirectoryName);
            }
            else
            {
                dirInfo = new DirectoryInfo(path);
            }

            var media = dirInfo.GetFiles().FirstOrDefault(f => string.Equals(f.Name, "MEDIA.TXT", StringComparison.InvariantCultureIgnoreCase));

            if (media != null)
                return media.FullName;

            return null;
        }

        private void ParseMediaTxt()
        {
            try
            {
                var mediaTxt = new FileInfo(_pathToMediaTxt);

                using (var reader = new StreamReader(mediaTxt.OpenRead()))
                {
                    var firstLine = reader.ReadLine();

                    // The first two characters of the header line select the provider.
                    var dsid = firstLine.Substring(0, 2);

                    Provider = Providers.ProviderFromDsid(dsid);

                    // The first run of eight digits is taken as a yyyyMMdd date, and the media
                    // counts as base when the header contains the text BASE anywhere.
                    var dateStr = new Regex(@"\d{8}").Match(firstLine).Value;
                    Date = DateTime.ParseExact(dateStr, "yyyyMMdd", CultureInfo.InvariantCulture);
                    IsBase = firstLine.Contains("BASE");

                    Date = DateTime.ParseExact(dateStr, "yyyyMMdd", CultureInfo.InvariantCulture);

                    var wk = new Regex(@"WK\d{2}[\-_]\d{2}").Match(firstLine);

                    WeekNumber = WeekNumber.Parse(wk.Value, '/');

                    // Media-set numbers come from a token such as M01X02, read as the character
                    // pairs at offsets 1 and 4, which gives current set 1 of 2.
                    var m = new Regex(@"M\d\dX\d\d").Match(firstLine).Value;

                    CurrentMediaSet = int.Parse(m.Substring(1, 2));
                    NumberOfMediaSets = int.Parse(m.Substring(4, 2));

                    // The second line is read and discarded, so exchange-set lines start on the
                    // third.
                    reader.ReadLine();

                    // Peek returns -1 at the end of the stream, which ends the loop.
                    while (reader.Peek() > 0)
                    {
                        var line = reader.ReadLine();

                        // Skip base data.
                        if (IsBase || line[3] != 'B')
                        {
                            // Each kept line names an exchange-set directory by its characters at
                            // offsets 3 and 4, resolved next to MEDIA.TXT. Update media skip lines
                            // whose fourth character is B, while base media keep every line.
                            var p = Path.Combine(new FileInfo(_pathToMediaTxt).DirectoryName, line.Substring(3, 2));
                            var esInfo = new ExchangeSetInfo(p);
                            ExchangeSets.Add(esInfo);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while reading or parsing surfaces as one import exception carrying
                // the MEDIA.TXT path. This includes a missing token, whose empty match makes the
                // substring or date parse throw.
                throw new ExchangeSetImportException($"Could not read from MEDIA.TXT at {_pathToMediaTxt}", e);
            }
        }
    }
}
