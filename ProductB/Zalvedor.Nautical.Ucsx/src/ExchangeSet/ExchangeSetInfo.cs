/*
 * Reads an exchange set folder once, in the constructor. It finds ENC_ROOT by a case-insensitive
 * name and the SERIAL file, then parses fixed positions of the serial record into provider, week,
 * date and base flag. Failures while reading or parsing the serial file are wrapped in
 * ExchangeSetImportException with the file path. A folder that does not exist throws from
 * GetDirectories before any of this.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet
{
    /// <summary>
    /// One exchange set folder: ENC_ROOT and its SERIAL.ENC (or SERIAL.AIO), whose fixed-width
    /// record gives the provider, week, issue date and whether the set is a base set.
    /// </summary>
    public class ExchangeSetInfo
    {
        public Guid Provider { get; private set; }
        public DateTime Date { get; private set; }
        public WeekNumber WeekNumber { get; private set; }
        public bool IsBase { get; private set; }
        public string EncRootPath { get; private set; }

        public ExchangeSetInfo(string path)
        {
            var dir = new DirectoryInfo(path);
            // When no ENC_ROOT folder is present, the path is still built from the folder path, so
            // EncRootPath is always set but may not exist.
            EncRootPath = dir.GetDirectories().FirstOrDefault(d => string.Equals(d.Name, "ENC_ROOT", StringComparison.InvariantCultureIgnoreCase))?.FullName
                ?? Path.Combine(path, "ENC_ROOT");

            // The first file that matches either name wins, and names are compared without regard
            // to case.
            var serial = dir.GetFiles().FirstOrDefault(f => string.Equals(f.Name, "SERIAL.ENC", StringComparison.InvariantCultureIgnoreCase)
                                                         || string.Equals(f.Name, "SERIAL.AIO", StringComparison.InvariantCultureIgnoreCase));
            if (serial == null)
            {
                throw new ExchangeSetImportException("No SERIAL.ENC in " + path);
            }

            try
            {
                var record = File.ReadAllText(serial.FullName);
                // A SERIAL.AIO file decides the provider by its name alone; otherwise the record's
                // first two characters go to ProviderFromDsid.
                Provider = string.Equals(serial.Name, "SERIAL.AIO", StringComparison.InvariantCultureIgnoreCase)
                    ? Providers.AIO
                    : Providers.ProviderFromDsid(record.Substring(0, 2));
                // The week token, e.g. "WK07-24" or "WK07_24", may appear anywhere in the record,
                // and only the first match is used; with no match Value is an empty string.
                WeekNumber = WeekNumber.Parse(new Regex(@"WK\d{2}[\-_]\d{2}").Match(record).Value, '/');
                // Characters 12 to 19 must hold eight digits in yyyyMMdd; a record shorter than 20
                // characters makes Substring throw, and that exception is wrapped below.
                Date = DateTime.ParseExact(record.Substring(12, 8), "yyyyMMdd", CultureInfo.InvariantCulture);
                // Characters 20 to 29 are trimmed and compared to "BASE" exactly, with case
                // mattering; any other text means the set is not a base set.
                IsBase = record.Substring(20, 10).Trim() == "BASE";
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception.
                throw new ExchangeSetImportException("Could not read " + serial.FullName, e);
            }
        }
    }
}
