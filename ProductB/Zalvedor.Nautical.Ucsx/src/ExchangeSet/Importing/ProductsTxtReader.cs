/*
 * Parses a PRODUCTS.TXT listing into header values plus one cell entry per data line, all inside
 * the constructor. A line counts as a header only when a tag starts it. The date, version and
 * content tags set properties, lines starting with :ENC or :ECS are skipped, and every other line
 * is read as comma-separated cell data. A missing file, a malformed header value or a short data
 * line throws, so no reader object is returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Importing
{
    #region Products reader class

    internal class ProductsTxtReader
    {
        public DateTime Date { get; private set; }
        public bool Full { get; private set; }
        public List<ProductsTxtReaderCell> Cells { get; private set; }
        public int Version { get; private set; }

        public ProductsTxtReader(string path)
        {
            Cells = new List<ProductsTxtReaderCell>();
            if (!System.IO.File.Exists(path))
            {
                throw new System.IO.FileNotFoundException("Products.txt file not found", path);
            }
            var lines = System.IO.File.ReadAllLines(path);
            foreach (var line in lines)
            {
                // IndexOf == 0 requires the tag at the start of the line. A repeated tag
                // overwrites the earlier value. A missing tag leaves the default in place, so Full
                // stays false and Version stays 0.
                if (line.IndexOf(":DATE ") == 0)
                {
                    var i = line.Substring(6);
                    // The text after the six-character tag must match the format exactly.
                    // AssumeUniversal reads it as UTC, and ToUniversalTime keeps the stored value
                    // in UTC instead of local time.
                    Date = DateTime.ParseExact(i, "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).ToUniversalTime();
                }
                else if (line.IndexOf(":VERSION ") == 0)
                {
                    var i = line.Substring(9);
                    Version = int.Parse(i);
                }
                else if (line.IndexOf(":CONTENT ") == 0)
                {
                    // Trimmed and compared ignoring case, so " full " counts as FULL.
                    var i = line.Substring(9).Trim();
                    if (i.Equals("FULL", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Full = true;
                    }
                    else if (i.Equals("PARTIAL", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Full = false;
                    }
                    else
                    {
                        throw new FormatException("Content tag in PRODUCTS.TXT is not FULL or PARTIAL");
                    }
                }
                else if (line.IndexOf(":ENC") == 0)
                {
                    continue;
                }
                else if (line.IndexOf(":ECS") == 0)
                {
                    continue;
                }
                else
                {
                    var segs = line.Split(new char[] { ',' });
                    // Index 33 is the last one read, so 34 fields are needed. A blank line splits
                    // into a single field and throws here too.
                    if (segs.Length < 34)
                    {
                        throw new FormatException("Cannot read line of PRODUCTS.TXT");
                    }
                    // Fields 5, 10 to 29 and 31 are dropped, and the kept values stay raw strings.
                    // Replace strips every ".000", turning AB123456.000 into AB123456. The flag is
                    // true only when field 30 is exactly "1", with no trimming.
                    var cell = new ProductsTxtReaderCell
                    {
                        cellName = segs[0].Replace(".000", string.Empty),
                        baseCellIssueDate = segs[1],
                        baseCellEd = segs[2],
                        issueDateLatestUpdate = segs[3],
                        latestUpdateNum = segs[4],
                        slat = segs[6],
                        wlon = segs[7],
                        nlat = segs[8],
                        elon = segs[9],
                        compressedAndEncrypted = (segs[30].Equals("1", StringComparison.InvariantCultureIgnoreCase)),
                        baseCellUpdateNum = segs[32],
                        lastUpdateNumForPrevEd = segs[33]
                    };
                    Cells.Add(cell);
                }
            }
        }
    }
    #endregion

    #region Products txt item

    internal class ProductsTxtReaderCell
    {
        /// <summary>
        /// An edition of "0", ignoring surrounding spaces, marks the cell as withdrawn.
        /// </summary>
        public bool IsWithdrawn { get { return baseCellEd.Trim().Equals("0", StringComparison.InvariantCultureIgnoreCase); } }
        public string cellName;
        public string baseCellIssueDate;
        public string baseCellEd;
        public string issueDateLatestUpdate;
        public string latestUpdateNum;
        public string slat;
        public string wlon;
        public string nlat;
        public string elon;
        public bool compressedAndEncrypted;
        public string baseCellUpdateNum;
        public string lastUpdateNumForPrevEd;
    }
    #endregion

}
