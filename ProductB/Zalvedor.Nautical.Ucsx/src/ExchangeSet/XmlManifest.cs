/*
 * Reads and writes a cell manifest XML file describing one cell: its version numbers and dates,
 * withdrawal flag, bounding coordinates, CRC and IMPL values, and auxiliary files. FromDirectory
 * and FromPackage find a .manx file in a folder and hand it through FromFile to the parser. The
 * parser derives the cell name and extension from the manifest's file name and the directory from
 * its location. Write uses the same element names and a file name the parser can split back into
 * cell name and extension.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Zalvedor.Nautical.Ucsx.Extractor;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet
{
    /// <summary>
    /// Encapsulates all the data in a cell manifest XML file (manx) and performs read / write functions for the file.
    /// </summary>
    public class XmlManifest
    {
        #region Properties

        public string CellName { get; private set; }

        public string CellFileExtension { get; set; }

        public string CountryCode { get; set; }

        public string Directory { get; private set; }

        public int EDTN { get; set; }

        public int UPDN { get; set; }

        public DateTime? UADT { get; set; }

        public DateTime ISDT { get; set; }

        public string IMPL { get; set; }

        public string CRC { get; set; }

        public string LFIL { get; set; }

        public double SLAT { get; set; }
        public double WLON { get; set; }
        public double NLAT { get; set; }
        public double ELON { get; set; }

        public bool? IsWithdrawal { get; set; }

        /// <summary>
        /// Combines the edition and update numbers into one version value.
        /// </summary>
        public CellVersionNumber VersionNumber => new CellVersionNumber(EDTN, UPDN);

        /// <summary>
        /// Yields the cell data file first, then each auxiliary file in list order, all as paths
        /// under Directory. It is evaluated lazily, so changes to Auxes show up in the next
        /// enumeration.
        /// </summary>
        public IEnumerable<string> Files
        {
            get
            {
                yield return Path.Combine(Directory, CellName + CellFileExtension);

                foreach (var aux in Auxes)
                {
                    yield return Path.Combine(Directory, aux.FileName);
                }
            }
        }

        /// <summary>
        /// A manifest carrying a UADT date counts as a base cell; without one, IsBase is false.
        /// </summary>
        public bool IsBase
        {
            get
            {
                return UADT != null;
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// Auxiliary file entries, filled by the parser from aux_files and written back by Write in
        /// the same order.
        /// </summary>
        public List<AuxData> Auxes = new List<AuxData>();
        #endregion

        #region Constructors

        /// <summary>
        /// cellName needs at least eight characters. Its first eight become CellName and its first
        /// two the country code, so a longer string such as a file name is cut to the cell part.
        /// </summary>
        public XmlManifest(string directoryName, string cellName)
        {
            Directory = directoryName;
            CellName = cellName.Substring(0, 8);
            CountryCode = cellName.Substring(0, 2);
        }
        #endregion

        #region Read

        /// <summary>
        /// Wraps every parse failure, such as a missing required element or a malformed number or
        /// date, in a creation exception naming the file.
        /// </summary>
        public static XmlManifest FromFile(string path)
        {
            try
            {
                return FromRootAndXml(path);
            }
            catch (Exception ex)
            {
                throw new ExchangeSetCreationException("Unable to read " + path, ex);
            }
        }

        static XmlManifest FromRootAndXml(string path)
        {
            var root = Path.GetDirectoryName(path);
            var file = Path.GetFileName(path);

            // With no resolver, external resources referenced by the XML are not fetched while
            // loading.
            var x = new XmlDocument { XmlResolver = null };
            using (File.OpenRead(path))
            {
                x.Load(path);
            }

            // This is an absolute path, so the document element must be manifest or the later
            // required lookups fail.
            var manifest = x.DocumentElement.SelectSingleNode("/manifest");

            // The file name is read by position: characters 0 to 7 are the cell name and 9 to 11
            // the extension. For example, XX000001_003.manx gives cell XX000001 with extension
            // .003.
            var m = new XmlManifest(root, file.Substring(0, 8)) { CellFileExtension = "." + file.Substring(9, 3) };

            var version = x.DocumentElement.SelectSingleNode("/manifest/version");

            // Without a version element, EDTN and UPDN stay 0, UADT stays null and ISDT keeps its
            // default value. Inside the element, EDTN, UPDN and UADT are optional but ISDT is
            // required.
            if (version != null)
            {
                var edtn = version.SelectSingleNode("EDTN");

                if (edtn != null)
                {
                    m.EDTN = int.Parse(edtn.InnerXml);
                }

                var updn = version.SelectSingleNode("UPDN");

                if (updn != null)
                {
                    m.UPDN = int.Parse(updn.InnerXml);
                }

                // Both dates use the yyyyMMdd form with invariant culture.
                var uadtStr = version.SelectSingleNode("UADT") != null ? version.SelectSingleNode("UADT")?.InnerXml : null;
                var isdtStr = version.SelectSingleNode("ISDT").InnerXml;

                if (uadtStr == null)
                {
                    m.UADT = null;
                }
                else
                {
                    m.UADT = DateTime.ParseExact(uadtStr, "yyyyMMdd", CultureInfo.InvariantCulture);
                }

                m.ISDT = DateTime.ParseExact(isdtStr, "yyyyMMdd", CultureInfo.InvariantCulture);

                // Withdrawal has three states: absent leaves null, 1 gives true and any other
                // integer gives false.
                var withdrawalStr = version.SelectSingleNode("Withdrawal") != null ? version.SelectSingleNode("Withdrawal").InnerXml : null;

                if (withdrawalStr == null)
                {
                    m.IsWithdrawal = null;
                }
                else
                {
                    m.IsWithdrawal = int.Parse(withdrawalStr) == 1;
                }
            }

            // LFIL is optional and stays null when absent; CRC, IMPL and the four coordinates
            // below are required.
            m.LFIL = manifest.SelectSingleNode("LFIL") != null ? manifest.SelectSingleNode("LFIL")?.InnerXml : null;

            m.CRC = manifest.SelectSingleNode("CRC").InnerXml;
            m.IMPL = manifest.SelectSingleNode("IMPL").InnerXml;

            // Coordinates are parsed with invariant culture, so a dot is the decimal separator
            // whatever the machine's locale.
            m.SLAT = double.Parse(manifest.SelectSingleNode("SLAT").InnerXml, CultureInfo.InvariantCulture);
            m.WLON = double.Parse(manifest.SelectSingleNode("WLON").InnerXml, CultureInfo.InvariantCulture);
            m.NLAT = double.Parse(manifest.SelectSingleNode("NLAT").InnerXml, CultureInfo.InvariantCulture);
            m.ELON = double.Parse(manifest.SelectSingleNode("ELON").InnerXml, CultureInfo.InvariantCulture);

            var auxFiles = manifest.SelectSingleNode("aux_files");
            if (auxFiles != null)
            {
                // Each child of aux_files must have filename, impl and crc children.
                foreach (XmlNode auxfile in auxFiles)
                {
                    var aux = new AuxData
                    {
                        FileName = auxfile.SelectSingleNode("filename").InnerXml,
                        IMPL = auxfile.SelectSingleNode("impl").InnerXml,
                        CRC = auxfile.SelectSingleNode("crc").InnerXml
                    };

                    m.Auxes.Add(aux);
                }
            }

            return m;
        }

        /// <summary>
        /// Returns null for a missing date, otherwise the eight-digit year-month-day text the
        /// parser expects.
        /// </summary>
        public static string FormatDateToyyyyMMdd(DateTime? dt)
        {
            if (!dt.HasValue)
                return null;

            return dt.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }
        #endregion

        #region Write
        /// <summary>
        /// The output name joins the cell name and the extension without its dot. For example, cell
        /// XX000001 with .003 becomes XX000001_003.manx in targetDir, which the parser splits back
        /// the same way; an existing file of that name is overwritten.
        /// </summary>
        public void Write(string targetDir)
        {
            var filename = CellName + "_" + CellFileExtension.Substring(1) + ".manx";

            var settings = new XmlWriterSettings { NewLineOnAttributes = true, Indent = true, IndentChars = "\t" };

            using (var xw = XmlWriter.Create(Path.Combine(targetDir, filename), settings))
            {
                xw.WriteStartDocument();

                xw.WriteStartElement("manifest");

                if (LFIL != null)
                {
                    xw.WriteElementString("LFIL", LFIL);
                }

                // Each coordinate is written with ten decimal places in invariant culture.
                xw.WriteElementString("SLAT", SLAT.ToString("F10", CultureInfo.InvariantCulture));
                xw.WriteElementString("WLON", WLON.ToString("F10", CultureInfo.InvariantCulture));
                xw.WriteElementString("NLAT", NLAT.ToString("F10", CultureInfo.InvariantCulture));
                xw.WriteElementString("ELON", ELON.ToString("F10", CultureInfo.InvariantCulture));

                xw.WriteElementString("CRC", CRC);
                xw.WriteElementString("IMPL", IMPL);

                // aux_files is written even when Auxes is empty, and the parser reads the empty
                // element as no entries.
                xw.WriteStartElement("aux_files");

                foreach (var aux in Auxes)
                {
                    xw.WriteStartElement("aux");

                    xw.WriteElementString("filename", aux.FileName);
                    xw.WriteElementString("crc", aux.CRC);
                    xw.WriteElementString("impl", aux.IMPL);

                    xw.WriteEndElement();
                }

                xw.WriteEndElement();

                xw.WriteStartElement("version");

                xw.WriteElementString("EDTN", EDTN.ToString());
                xw.WriteElementString("UPDN", UPDN.ToString());

                // A null withdrawal flag is written as 0, so after a round trip it reads back as
                // false rather than null.
                xw.WriteElementString("Withdrawal", IsWithdrawal.GetValueOrDefault(false) ? "1" : "0");

                // UADT is written only when present, so IsBase survives a round trip.
                if (UADT != null)
                {
                    xw.WriteElementString("UADT", FormatDateToyyyyMMdd(UADT.Value));
                }

                xw.WriteElementString("ISDT", FormatDateToyyyyMMdd(ISDT));

                xw.WriteEndElement();

                xw.WriteEndElement();

                xw.WriteEndDocument();
            }
        }
        #endregion

        public static XmlManifest FromPackage(Package package)
        {
            return FromDirectory(package.RootPath);
        }

        public static XmlManifest FromDirectory(string path)
        {
            var directory = new DirectoryInfo(path);

            if (!directory.Exists)
            {
                throw new ExchangeSetCreationException("Directory not found - " + directory.FullName);
            }

            // When several .manx files exist, the first one the enumeration yields is used.
            var fileName = directory.EnumerateFiles("*.manx").FirstOrDefault();

            if (fileName == null)
            {
                throw new ExchangeSetCreationException("Manx file not found - " + directory.FullName);
            }

            return FromFile(fileName.FullName);
        }

        public class AuxData
        {
            public string FileName { get; set; }
            public string CRC { get; set; }
            public string IMPL { get; set; }
        }
    }
}
