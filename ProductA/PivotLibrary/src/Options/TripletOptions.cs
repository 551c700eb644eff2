/*
 * Holds the layout options of one sheet, read from a flat ini dictionary in the constructor. The
 * sheet key gives the template, and keys made of the sheet name plus _SWITCH, _ROWHEADERS,
 * _COLHEADERS, _NAME or _TABCOLOR give the regular flag, the header names, the display name and
 * the tab colour. Unset options keep their defaults.
 */
using System.Collections.Generic;
using SpreadsheetGear;
using Out;

namespace PivotLibrary.Options
    {
    public class TripletOptions
        {
        public bool IsRegular { get; set; }

        public bool IsComplex { get; set; }

        public string Template { get; set; }

        public string Switch { get; set; }

        public string SheetName { get; set; }

        public string[] RowNames { get; set; }

        public string[] ColNames { get; set; }

        public bool IsAddColumnNames { get; set; }
        public bool IsAddRowNames { get; set; }

        public Color TabColor { get; set; }


        /// <summary>
        /// Reads per-sheet options keyed by the sheet name and suffixed keys such as _SWITCH and
        /// _NAME. A missing sheet key leaves Template null, and the layout is then not complex.
        /// </summary>
        public TripletOptions(string sheet, Dictionary<string, string> ini)
            {
            if (ini.ContainsKey(sheet))
                Template = ini[sheet];
            string switchName = string.Format("{0}_SWITCH", sheet);
            if (ini.ContainsKey(switchName))
                Switch = ini[switchName];
            // Without a _SWITCH key, Switch stays null and is passed to ParseBool with false as
            // the fallback.
            IsRegular = Utils.ParseBool(Switch, false);
            // A comma or backslash in the template marks it complex; these are the same separators
            // that split a grid template into cells and rows.
            if (Template != null && (Template.Contains(",") || Template.Contains("\\")))
                IsComplex = true;
            switchName = string.Format("{0}_ROWHEADERS", sheet);
            if (ini.ContainsKey(switchName))
                {
                IsAddRowNames = false;
                var rows = ini[switchName];
                // A leading "/" turns on adding row names and is stripped, and empty entries are
                // dropped; e.g. "/A,,B" gives IsAddRowNames true and RowNames A and B.
                if (rows.StartsWith("/"))
                    {
                    IsAddRowNames = true;
                    rows = rows.Substring(1);
                    }
                RowNames = rows.Split(new[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);

                }
            switchName = string.Format("{0}_COLHEADERS", sheet);
            if (ini.ContainsKey(switchName))
                {
                // Column headers follow the same "/" rule; without the key, ColNames stays null.
                IsAddColumnNames = false;
                var cols = ini[switchName];
                if (cols.StartsWith("/"))
                    {
                    IsAddColumnNames = true;
                    cols = cols.Substring(1);
                    }
                ColNames = cols.Split(new[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                }
            switchName = string.Format("{0}_NAME", sheet);
            // Without _NAME, the name is the format placeholder "{0}".
            SheetName = ini.ContainsKey(switchName) ? ini[switchName].Trim() : "{0}";

            switchName = string.Format("{0}_TABCOLOR", sheet);
            // Transparent is the default and is also passed to GetColor as its fallback argument.
            TabColor = Colors.Transparent;
            if (ini.ContainsKey(switchName))
                TabColor = CellStyles.GetColor((ini[switchName]).Trim(), Colors.Transparent);
            }
        }
    }
