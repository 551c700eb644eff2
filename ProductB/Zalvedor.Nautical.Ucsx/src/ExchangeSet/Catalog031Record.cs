/*
 * Maps the CATD field of one ISO 8211 catalogue record onto string and nullable double properties,
 * one per subfield tag. The DataRecord constructor reads only the first subfield group of the
 * first CATD field. The parameterless constructor leaves every property null, so a record can be
 * filled in by hand.
 */
using System;
using System.Globalization;
using System.Linq;
using Zalvedor.Iso8211;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet
{
    /// <summary>
    /// One CATD record of CATALOG.031: a file of the exchange set, its bounds, CRC and comment.
    /// </summary>
    public class Catalog031Record
    {
        public string FILE { get; set; }
        public string LFIL { get; set; }
        public string VOLM { get; set; }
        public string IMPL { get; set; }
        public double? SLAT { get; set; }
        public double? WLON { get; set; }
        public double? NLAT { get; set; }
        public double? ELON { get; set; }
        public string CRCS { get; set; }
        public string COMT { get; set; }

        public Catalog031Record()
        {
        }

        /// <summary>
        /// Reads the CATD field of a data record; empty subfields stay null.
        /// </summary>
        public Catalog031Record(DataRecord record)
        {
            // First throws InvalidOperationException when the record has no CATD field, and the
            // First on the next line throws the same way when the field has no subfield groups.
            var catd = record.Fields.First(f => f.Tag == "CATD");
            // Subfields without a value are skipped, so their properties stay null; missing bounds
            // stay null rather than becoming 0.
            foreach (var sf in catd.SubFieldGroups.First().Where(s => s.HasValue))
            {
                var value = sf.GetValue();
                // Tags not listed here are ignored.
                switch (sf.Tag)
                {
                    case "FILE": FILE = value.ToString(); break;
                    case "LFIL": LFIL = value.ToString(); break;
                    case "VOLM": VOLM = value.ToString(); break;
                    case "IMPL": IMPL = value.ToString(); break;
                    // With the invariant culture a string value must use '.' as the decimal point;
                    // text that is not a number throws FormatException.
                    case "SLAT": SLAT = Convert.ToDouble(value, CultureInfo.InvariantCulture); break;
                    case "WLON": WLON = Convert.ToDouble(value, CultureInfo.InvariantCulture); break;
                    case "NLAT": NLAT = Convert.ToDouble(value, CultureInfo.InvariantCulture); break;
                    case "ELON": ELON = Convert.ToDouble(value, CultureInfo.InvariantCulture); break;
                    case "CRCS": CRCS = value.ToString(); break;
                    case "COMT": COMT = value.ToString(); break;
                }
            }
        }
    }
}
