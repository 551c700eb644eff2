/*
 * Reads a CSPro dictionary line by line into a flat list of items. It then creates one Stata
 * variable per item, a string for alpha items and a double otherwise, each with its label and
 * value labels, and turns every non-blank data line into one row. The dictionary's RecordTypeStart
 * and RecordTypeLen locate the record type on each line. An item is filled when it is an id item
 * or when its record type matches the line's type. Numbers are parsed with the invariant culture
 * and implied decimals are divided out; a field that doesn't parse stays unset. The filled
 * container is saved through ContainerFacade and its Count is reported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DSContainer.Core;
using DSContainer.Core.Variables;
using VelnoTro.Core.Utils;
using VelnoTro.Local;

namespace VelnoTro.Utils
{
    /// <summary>
    /// Converts CSPro data into a Stata dataset: the dictionary (.dcf) gives each item's name,
    /// label, position and width in the fixed-width data file, and its value sets the value labels.
    /// Every line of the data file becomes one observation; a line takes the id items and the items
    /// of the record its record type names (the items of other records stay missing).
    /// </summary>
    public static class CsproConverter
    {
        private const string IniSection = "CSPRO_CONVERTER";

        /// <summary>
        /// Describes one variable to create: Start is the 1-based column in a data line, Len is the
        /// field width, and RecordType is null for id items.
        /// </summary>
        private class CsproItem
        {
            public string Name;
            public string Label;
            public int Start;
            public int Len;
            public bool Alpha;
            public int Decimals;
            public bool DecimalChar;
            public string RecordType;
            /// <summary>
            /// The copies made for each occurrence share this same dictionary instance with the
            /// item they come from.
            /// </summary>
            public Dictionary<int, string> ValueLabels = new Dictionary<int, string>();
        }

        public static void Convert()
        {
            string dictionaryFile = AskFile(TEXT.GetInterface(IniSection, "const_dictionary"), "CSPro dictionary (*.dcf)|*.dcf|*.*|*.*");
            // A null result means the user cancelled; every dialog step returns quietly in that
            // case.
            if (dictionaryFile == null) return;
            string dataFile = AskFile(TEXT.GetInterface(IniSection, "const_data"), "CSPro data (*.dat;*.txt)|*.dat;*.txt|*.*|*.*");
            if (dataFile == null) return;

            string stataFile;
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "Stata (*.dta)|*.dta";
                dialog.FileName = Path.GetFileNameWithoutExtension(dataFile) + ".dta";
                dialog.InitialDirectory = Path.GetDirectoryName(dataFile);
                if (dialog.ShowDialog() != DialogResult.OK) return;
                stataFile = dialog.FileName;
            }

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The wait cursor is reset on both the success path and the error path before any
                // message box is shown.
                int rows = Convert(dictionaryFile, dataFile, stataFile);
                Cursor.Current = Cursors.Default;
                MessageBox.Show(string.Format(TEXT.GetInterface(IniSection, "const_converted"), rows, stataFile), "VelnoTro");
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                Log.WriteException(ex);
                MessageBox.Show(ex.Message, "VelnoTro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static string AskFile(string title, string filter)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Title = title;
                dialog.Filter = filter;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>
        /// Writes the data file as a Stata dataset and returns the number of observations.
        /// </summary>
        public static int Convert(string dictionaryFile, string dataFile, string stataFile)
        {
            int recordTypeStart, recordTypeLen;
            List<CsproItem> items = ReadDictionary(dictionaryFile, out recordTypeStart, out recordTypeLen);

            var container = new Container();
            container.Label = Path.GetFileNameWithoutExtension(dictionaryFile);
            foreach (CsproItem item in items)
            {
                // When AddVariable returns false, the whole conversion stops before any data is
                // read, and the message names the item.
                if (!container.AddVariable(item.Alpha ? VariableType.String : VariableType.Double, item.Name))
                {
                    throw new InvalidDataException(string.Format(TEXT.GetInterface(IniSection, "const_badname"), item.Name));
                }
                // Labels longer than Container.MaxLabelLength are cut, not rejected.
                container.SetVarLabel(item.Name, Truncate(item.Label, Container.MaxLabelLength));
                if (item.ValueLabels.Count > 0)
                {
                    // The value label set takes the variable's own name. Occurrence copies
                    // therefore register the one shared dictionary under each of their own names.
                    container.ValueLabels[item.Name] = item.ValueLabels;
                    container.SetValueLabelsName(item.Name, item.Name);
                }
            }

            foreach (string line in File.ReadLines(dataFile, Encoding.UTF8))
            {
                if (line.Trim().Length == 0) continue;
                // When RecordTypeLen is zero, recordType stays null and every item is filled on
                // every line.
                string recordType = recordTypeLen > 0 ? Field(line, recordTypeStart, recordTypeLen) : null;
                int row = container.AddRow();
                foreach (CsproItem item in items)
                {
                    // Id items (RecordType null) are filled on every line. Record items are filled
                    // only on a matching line, so a line with "2" in the type column skips the
                    // items of record "1".
                    if (item.RecordType != null && recordType != null && item.RecordType != recordType) continue;
                    string text = Field(line, item.Start, item.Len);
                    if (item.Alpha)
                    {
                        container.SetValue(item.Name, row, text);
                    }
                    else
                    {
                        double value;
                        // A field that doesn't parse, including an empty one, leaves the cell
                        // unset.
                        if (TryNumber(text, item, out value))
                        {
                            container.SetValue(item.Name, row, value);
                        }
                    }
                }
            }

            ContainerFacade.Save(container, stataFile);
            return container.Count;
        }

        private static bool TryNumber(string text, CsproItem item, out double value)
        {
            // Commas become dots, so "3,5" parses as 3.5 whatever the current culture is.
            if (!double.TryParse(text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }
            // Without a decimal character the decimals are implied: "1234" with 2 decimals is 12.34.
            if (item.Decimals > 0 && !item.DecimalChar)
            {
                value = value / Math.Pow(10, item.Decimals);
            }
            return true;
        }

        private static string Field(string line, int start, int len)
        {
            // Start is 1-based. A start outside the line gives an empty field, and a field that
            // runs past the end of the line is shortened: on a 10-character line, start 8 with
            // length 5 takes characters 8 to 10.
            if (start < 1 || start > line.Length) return string.Empty;
            return line.Substring(start - 1, Math.Min(len, line.Length - start + 1)).Trim();
        }

        private static string Truncate(string text, int length)
        {
            return text.Length > length ? text.Substring(0, length) : text;
        }

        /// <summary>
        /// Reads the items of the id and record sections of a dictionary; an item with several
        /// occurrences gives one variable per occurrence (NAME_1, NAME_2, ...).
        /// </summary>
        private static List<CsproItem> ReadDictionary(string dictionaryFile, out int recordTypeStart, out int recordTypeLen)
        {
            var items = new List<CsproItem>();
            // These take their values when the [Dictionary] section ends. They stay 0 when that
            // section lacks the keys, and a length of 0 turns record matching off.
            int typeStart = 0, typeLen = 0;
            bool dictionaryDecimalChar = false;
            string section = string.Empty;
            // This is the current record's type; items read while it is null become id items.
            string recordType = null;
            var keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Dictionary<int, string> valueSet = null;
            CsproItem lastItem = null;

            // A section's keys are collected until the next header and are interpreted only here,
            // when that section ends. The keys are then cleared so the next section starts empty.
            Action endSection = () =>
            {
                if (section == "item")
                {
                    // lastItem is kept so that a following [ValueSet] section can attach its
                    // labels to this item.
                    lastItem = MakeItem(keys, recordType, dictionaryDecimalChar);
                    AddOccurrences(items, lastItem, keys);
                }
                else if (section == "record")
                {
                    // Record types are compared with the line's type field as plain strings, so
                    // surrounding quotes are stripped: 'A' becomes A.
                    recordType = Unquote(Key(keys, "RecordTypeValue"));
                }
                else if (section == "dictionary")
                {
                    typeStart = ToInt(Key(keys, "RecordTypeStart"));
                    typeLen = ToInt(Key(keys, "RecordTypeLen"));
                    dictionaryDecimalChar = Key(keys, "DecimalChar").Equals("Yes", StringComparison.OrdinalIgnoreCase);
                }
                keys.Clear();
            };

            foreach (string rawLine in File.ReadLines(dictionaryFile, Encoding.UTF8))
            {
                string line = rawLine.Trim();
                if (line.Length == 0) continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    endSection();
                    // Header names are lowercased, so [IdItems] and [iditems] are handled the same
                    // way.
                    section = line.Substring(1, line.Length - 2).Trim().ToLowerInvariant();
                    if (section == "iditems")
                    {
                        // The previous section has already ended above. Items after [IdItems]
                        // belong to no record until a [Record] section sets a type.
                        recordType = null;
                    }
                    if (section == "valueset" && lastItem != null)
                    {
                        // Value labels go to the item read just before. For an item with
                        // occurrences, this is the dictionary that all its copies share.
                        valueSet = lastItem.ValueLabels;
                    }
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                string key = line.Substring(0, eq).Trim();
                string value = line.Substring(eq + 1).Trim();
                if (section == "valueset" && key.Equals("Value", StringComparison.OrdinalIgnoreCase))
                {
                    // A value set repeats the Value key, so each value line is handled as it is
                    // read; storing these lines in keys would keep only the last one.
                    AddValueLabel(valueSet, lastItem, value);
                }
                else
                {
                    keys[key] = value;
                }
            }
            // Closes the final section, which has no following header to trigger the call.
            endSection();
            recordTypeStart = typeStart;
            recordTypeLen = typeLen;
            return items;
        }

        private static CsproItem MakeItem(Dictionary<string, string> keys, string recordType, bool dictionaryDecimalChar)
        {
            // An item with no DecimalChar key of its own takes the dictionary-wide setting.
            string decimalChar = Key(keys, "DecimalChar");
            return new CsproItem
            {
                Name = Key(keys, "Name").ToLowerInvariant(),
                Label = FirstLanguage(Key(keys, "Label")),
                Start = ToInt(Key(keys, "Start")),
                Len = ToInt(Key(keys, "Len")),
                Alpha = Key(keys, "DataType").Equals("Alpha", StringComparison.OrdinalIgnoreCase),
                Decimals = ToInt(Key(keys, "Decimal")),
                DecimalChar = decimalChar.Length == 0 ? dictionaryDecimalChar : decimalChar.Equals("Yes", StringComparison.OrdinalIgnoreCase),
                RecordType = recordType
            };
        }

        private static void AddOccurrences(List<CsproItem> items, CsproItem item, Dictionary<string, string> keys)
        {
            // A missing or non-positive Occurrences value counts as one.
            int occurrences = Math.Max(1, ToInt(Key(keys, "Occurrences")));
            if (occurrences == 1)
            {
                items.Add(item);
                return;
            }
            // Occurrences lie side by side: an item at start 10 with length 2 and 3 occurrences
            // gives name_1 at 10, name_2 at 12 and name_3 at 14.
            for (int i = 0; i < occurrences; i++)
            {
                items.Add(new CsproItem
                {
                    Name = item.Name + "_" + (i + 1),
                    Label = item.Label,
                    Start = item.Start + i * item.Len,
                    Len = item.Len,
                    Alpha = item.Alpha,
                    Decimals = item.Decimals,
                    DecimalChar = item.DecimalChar,
                    RecordType = item.RecordType,
                    ValueLabels = item.ValueLabels
                });
            }
        }

        /// <summary>
        /// "Value=1;Male" labels the value 1; ranges ("1:5;...") and labels of alpha items have no
        /// Stata value label and are left out.
        /// </summary>
        private static void AddValueLabel(Dictionary<int, string> valueSet, CsproItem item, string value)
        {
            if (valueSet == null || item == null || item.Alpha) return;
            // A value line with no semicolon carries no label and is skipped.
            int semicolon = value.IndexOf(';');
            if (semicolon < 0) return;
            string code = value.Substring(0, semicolon).Trim();
            string label = FirstLanguage(value.Substring(semicolon + 1).Trim());
            double number;
            if (code.Contains(":") || !double.TryParse(code, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return;
            // Only whole numbers are kept, because the label dictionary is keyed by int; a code of
            // 1.5 is dropped.
            if (number != Math.Floor(number)) return;
            // When a code repeats, the label read last is the one kept.
            valueSet[(int)number] = label;
        }

        private static string Key(Dictionary<string, string> keys, string key)
        {
            string value;
            // A missing key reads as an empty string, so callers need no null checks, and ToInt
            // turns such a value into 0.
            return keys.TryGetValue(key, out value) ? value : string.Empty;
        }

        private static int ToInt(string text)
        {
            int value;
            // Any text that isn't an integer, including an empty string, gives 0.
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        private static string Unquote(string text)
        {
            return text.Trim('\'', '"');
        }

        /// <summary>
        /// Labels of a dictionary in several languages are separated by "|"; the first is taken.
        /// </summary>
        private static string FirstLanguage(string label)
        {
            int bar = label.IndexOf('|');
            return bar < 0 ? label : label.Substring(0, bar);
        }
    }
}
