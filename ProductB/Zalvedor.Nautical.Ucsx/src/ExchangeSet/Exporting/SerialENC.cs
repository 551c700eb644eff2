/*
 * Builds the single-record SERIAL.ENC or SERIAL.AIO text for a catalogue. The constructor sets
 * every field from the catalogue and the exchange set type. ToString joins those fields in a fixed
 * order, and Write saves that string to a path, normally the one FileName gives for a target
 * folder.
 */
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.Model;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Zalvedor.Nautical.Ucsx.ExchangeSet.Exporting
{
    /// <summary>
    /// Makes Serial.ENC file
    /// </summary>
    internal class SerialENC
    {

        bool IsAIO;

        string DSID;

        string IssueWeekYear;

        DateTime IssueDate;

        string MediaType;

        string S63Version;

        string MediaNumber;

        /// <summary>
        /// Ends the record after the last field; ToString turns these bytes into text with UTF-8
        /// before it is written.
        /// </summary>
        byte[] Delimiter = { 0x0B, 0x0D, 0x0A };

        public SerialENC(Catalogue cat, TypeOfExchangeSet type)
        {
            DSID = GetDSIDFromCat(cat);
            IssueDate = cat.UpdateDate;
            IssueWeekYear = MakeIssueWeekString(cat.WeekNumber);
            if (type == TypeOfExchangeSet.Base)
            {
                MediaType = "BASE".PadRight(10, ' ');
            }
            else
            {
                MediaType = "UPDATE".PadRight(10, ' ');
            }

            S63Version = "02.00";

            // Uses the first letter of the padded media type, giving B01X01 for a base set and
            // U01X01 for an update.
            MediaNumber = MediaType.First().ToString() + "01X01";

            // AIO
            if (cat.Provider.Guid == Providers.AIO)
            {
                // AIO catalogues use S63 version 01.00 and are written to SERIAL.AIO instead of
                // SERIAL.ENC.
                S63Version = "01.00";
                IsAIO = true;
            }
        }

        static string MakeIssueWeekString(WeekNumber week)
        {                      
            return week.FormatForSerialEnc().PadRight(10, ' ');
        }

        static string GetDSIDFromCat(Catalogue cat)
        {
            // A null provider name becomes empty and falls through to the default case, which
            // throws; NOAA and UKCoastal are rejected with NotImplementedException.
            var provider = cat.Provider.Name ?? "";
            switch (provider)
            {
                case "PRIMAR": return "PM";
                case "AVCS":
                case "AIO": return "GB";      
                case "NOAA":
                    throw new NotImplementedException("NOAA transmittals do not need a SERIAL.ENC");
                case "UKCoastal":
                    throw new NotImplementedException("Sam imports UKCoastal transmittals with a SERIAL.ENC");
                default:
                    throw new ArgumentOutOfRangeException(provider, "Provider not recognised");
            }
        }

        public override string ToString()
        {
            // The fields are a 2-letter DSID, a week padded to 10 characters, an 8-digit date, a
            // 10-character media type, a 5-character version and a 6-character media number,
            // followed by the delimiter.
            return DSID + IssueWeekYear + IssueDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture)
                + MediaType + S63Version + MediaNumber + Encoding.UTF8.GetString(Delimiter);
        }

        public void Write(string filePath)
        {
            using (var sw = new StreamWriter(filePath))
            {
                sw.Write(ToString());
                sw.Close();
            }

        }

        public string FileName(string folder)
        {
            return Path.Combine(folder, IsAIO ? "SERIAL.AIO" : "SERIAL.ENC");
        }

    }
}
