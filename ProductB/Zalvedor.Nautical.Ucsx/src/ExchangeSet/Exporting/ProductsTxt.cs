/*
 * Writes a Products.txt listing for a catalogue: a fixed header, one comma-separated line per
 * cell, then a closing :ECS marker. Make handles the file and directory, calls MakeHeader once,
 * then builds each cell's line with MakeLineFromCell from that cell's latest version and its most
 * recent base version.
 */
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.Model;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Linq;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Exporting
{
    /// <summary>
    /// Products.txt file creator
    /// </summary>
    public class ProductsTxt
    {

        /// <summary>
        /// Crete a ProductsTxt file for the Catalogue
        /// </summary>
        /// <param name="cat">The catalogue</param>
        /// <param name="filePath">Where to write the file</param>
        public void Make(Catalogue cat, string filePath)
        {
            var fi = new FileInfo(filePath);
            // FileInfo.Directory is null when the path is a root, so there would be no parent
            // folder to create the file in.
            if(fi.Directory == null)
            {
                throw new DirectoryNotFoundException("No ProductsTxt parent directory");
            }
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            using (var sw = new StreamWriter(filePath, false))
            {
                sw.Write(MakeHeader(cat));
                foreach (var cell in cat.Cells)
                {
                    var line = MakeLineFromCell(cell);
                    if (line != string.Empty)
                    {
                        sw.WriteLine(line);
                    }
                }
                sw.WriteLine(":ECS");
                sw.Close();
            }
        }

        private string MakeHeader(Catalogue cat)
        {
            var sb = new StringBuilder();
            // The header date uses invariant culture and a 24-hour clock, so the text does not
            // change with the machine's locale.
            sb.AppendLine(":DATE " + cat.UpdateDate.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture));
            sb.AppendLine(":VERSION 2");
            sb.AppendLine(":CONTENT FULL");
            sb.AppendLine(":ENC");
            return sb.ToString();
        }

        private string MakeLineFromCell(ICell cell)
        {
            var last = cell.Versions.Last();
            var ver = last.VersionNumber;
            var name = $"{cell.Name}.000";
            // Searches from the newest version backwards, so this finds the most recent base
            // version; First throws if the cell has no base version.
            var baseVersion = cell.Versions.Reverse().First(cv => cv.IsBase);
            var issueBase = baseVersion?.IssueDate.HasValue == true ? baseVersion.IssueDate.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture) : "";
            // A withdrawn latest version is reported with edition 0.
            var edition = last.IsWithdrawal ? 0 : ver.EditionNo;
            // Example: a base at edition 3 update 0 gives isUpdate false, so the issue-edition and
            // update columns stay blank; edition 3 update 2 gives isUpdate true and an update
            // column of 2.
            var isUpdate = !last.IsBase || ver.UpdateNo > 0;
            var issueEdition = isUpdate && last.IssueDate.HasValue ? last.IssueDate.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture) : "";
            var updateNo = isUpdate ? ver.UpdateNo.ToString(CultureInfo.InvariantCulture) : "";
            // The north-east corner of the bounding rectangle supplies north and east, and the
            // south-west corner supplies south and west.
            var extentE = cell.Extent.BoundingCylRect.NorthEast.ToGeoPoint();
            var extentW = cell.Extent.BoundingCylRect.SouthWest.ToGeoPoint();
            var north = extentE.LatGeodetic.Degrees;
            var east = extentE.Lon.Degrees;
            var south = extentW.LatGeodetic.Degrees;
            var west = extentW.Lon.Degrees;
            var encryption = cell.Provider.Encrypted ? "1" : "0";
            var updateForUser = baseVersion.VersionNumber.UpdateNo; // NEW IN V2
            var updateDate = "";
            var updateNoCorrs = "";
            var subDir = "";
            // Column order is fixed: name, base issue date, edition, issue date, update number, a
            // blank, then south, west, north and east to five decimals, a run of empty columns,
            // the encryption flag twice, the base version's update number and three trailing
            // blanks.
            var cols = new string[]{ name, issueBase, edition.ToString(), issueEdition, updateNo, string.Empty, south.ToString("F5", CultureInfo.InvariantCulture),
                west.ToString("F5", CultureInfo.InvariantCulture), north.ToString("F5", CultureInfo.InvariantCulture), east.ToString("F5", CultureInfo.InvariantCulture),
                "","","","","","","","","","","","","","","","","","","",
                encryption, encryption, updateForUser.ToString(), updateDate, updateNoCorrs, subDir  };
            return string.Join(",", cols);
        }
    }
}
