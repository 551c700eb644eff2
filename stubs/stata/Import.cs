// Stand-in for Stata (see Program.cs): the imports of the program's converters, whose do-files
// read a file and write it as a .dta (`saveold "<dst>"`, written here through DSContainer):
//  - `mata usesys_import("<src>")` (SPSSSYSConverter): an SPSS system file of this machine's byte
//    order, uncompressed or bytecode-compressed; numeric and string variables (up to 255 bytes)
//    with their variable labels. Value labels, documents and extension records are skipped.
//  - `insheet using "<src>", tab` (TabTextConverter): names in the first line, tab-separated rows;
//    a column is numeric when every value parses as a number (an empty one is missing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DSContainer.Calculators;
using DSContainer.Core;
using DSContainer.Core.Variables;

namespace StataStandIn
{
    /// <summary>
    /// Builds a Container from one of two inputs. The system-file reader reads the dictionary
    /// records up to record 999 to create the variables. It then takes one 8-byte segment from
    /// Segments for each dictionary entry, string continuations included, to fill each row. The tab
    /// reader loads the whole file and settles each column's type before filling that column.
    /// Unlike the insheet command, which lowercases variable names unless told to keep their case,
    /// TabText keeps the header names exactly as written.
    /// </summary>
    internal static class Import
    {
        public static Container SpssSystemFile(string file)
        {
            using (var r = new BinaryReader(File.OpenRead(file)))
            {
                string magic = Encoding.ASCII.GetString(r.ReadBytes(4));
                r.ReadBytes(60);
                int layout = r.ReadInt32();
                r.ReadInt32();
                int compression = r.ReadInt32();
                if (magic != "$FL2" || (layout != 2 && layout != 3) || compression > 1)
                    throw new InvalidDataException("not an SPSS system file this stand-in reads: " + file);
                r.ReadInt32();
                int cases = r.ReadInt32();
                double bias = r.ReadDouble();
                r.ReadBytes(84);

                var data = new Container();
                Encoding text = Encoding.GetEncoding(data.LabelCodePage);
                var names = new List<string>();
                var widths = new List<int>();
                var owners = new List<int>();
                int record;
                while ((record = r.ReadInt32()) != 999)
                {
                    if (record == 2)
                    {
                        int type = r.ReadInt32();
                        int hasLabel = r.ReadInt32();
                        int missings = r.ReadInt32();
                        r.ReadBytes(8);
                        string name = text.GetString(r.ReadBytes(8)).TrimEnd();
                        string label = null;
                        if (hasLabel == 1)
                        {
                            int length = r.ReadInt32();
                            label = text.GetString(r.ReadBytes((length + 3) / 4 * 4), 0, length);
                        }
                        r.ReadBytes(8 * Math.Abs(missings));
                        if (type >= 0)
                        {
                            names.Add(name);
                            widths.Add(type);
                            data.AddVariable(type == 0 ? VariableType.Double : VariableType.String, name);
                            if (label != null) data.SetVarLabel(name, label);
                        }
                        owners.Add(names.Count - 1);
                    }
                    else if (record == 3)
                        for (int n = r.ReadInt32(); n > 0; n--)
                        {
                            r.ReadDouble();
                            r.ReadBytes((r.ReadByte() + 8) / 8 * 8 - 1);
                        }
                    else if (record == 4) r.ReadBytes(4 * r.ReadInt32());
                    else if (record == 6) r.ReadBytes(80 * r.ReadInt32());
                    else if (record == 7)
                    {
                        r.ReadInt32();
                        int size = r.ReadInt32();
                        r.ReadBytes(size * r.ReadInt32());
                    }
                    else throw new InvalidDataException("record type " + record + " in " + file);
                }
                r.ReadInt32();

                var segments = new Segments(r, compression == 1, bias);
                for (int row = 0; cases < 0 || row < cases; row++)
                {
                    var strings = names.Select(n => new List<byte>()).ToArray();
                    var numbers = new double[names.Count];
                    foreach (int v in owners)
                    {
                        byte[] segment = segments.Next();
                        if (segment == null) return data;
                        if (widths[v] > 0) strings[v].AddRange(segment);
                        else numbers[v] = BitConverter.ToDouble(segment, 0);
                    }
                    int i = data.AddRow();
                    for (int v = 0; v < names.Count; v++)
                        if (widths[v] > 0) data.SetValue(names[v], i, text.GetString(strings[v].ToArray(), 0, widths[v]).TrimEnd());
                        else data.SetValue(names[v], i, numbers[v] == -double.MaxValue ? StataDouble.MissingValue : numbers[v]);
                }
                return data;
            }
        }

        /// <summary>
        /// The 8-byte segments of the cases, read straight or through the bytecodes of a compressed
        /// file; null at the end of the data.
        /// </summary>
        private class Segments
        {
            private readonly BinaryReader _r;
            private readonly bool _compressed;
            private readonly double _bias;
            private byte[] _codes = new byte[0];
            private int _next;

            public Segments(BinaryReader r, bool compressed, double bias)
            {
                _r = r;
                _compressed = compressed;
                _bias = bias;
            }

            public byte[] Next()
            {
                if (!_compressed) return Full(_r.ReadBytes(8));
                while (true)
                {
                    if (_next == _codes.Length)
                    {
                        _codes = _r.ReadBytes(8);
                        _next = 0;
                        if (_codes.Length < 8) return null;
                    }
                    byte code = _codes[_next++];
                    if (code == 0) continue;
                    if (code == 252) return null;
                    if (code == 253) return Full(_r.ReadBytes(8));
                    if (code == 254) return Encoding.ASCII.GetBytes("        ");
                    return BitConverter.GetBytes(code == 255 ? -double.MaxValue : code - _bias);
                }
            }

            private static byte[] Full(byte[] segment)
            {
                return segment.Length == 8 ? segment : null;
            }
        }

        public static Container TabText(string file)
        {
            string[] lines = File.ReadAllLines(file).Where(l => l.Length > 0).ToArray();
            string[] names = lines[0].Split('\t');
            string[][] rows = lines.Skip(1).Select(l => l.Split('\t')).ToArray();
            var data = new Container();
            double x;
            for (int v = 0; v < names.Length; v++)
            {
                bool numeric = rows.All(f => v >= f.Length || f[v].Length == 0 || double.TryParse(f[v], NumberStyles.Float, CultureInfo.InvariantCulture, out x));
                data.AddVariable(numeric ? VariableType.Double : VariableType.String, names[v]);
                for (int i = 0; i < rows.Length; i++)
                {
                    if (v == 0) data.AddRow();
                    string value = v < rows[i].Length ? rows[i][v] : string.Empty;
                    if (numeric) data.SetValue(names[v], i, value.Length == 0 ? StataDouble.MissingValue : double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture));
                    else data.SetValue(names[v], i, value);
                }
            }
            return data;
        }
    }
}
