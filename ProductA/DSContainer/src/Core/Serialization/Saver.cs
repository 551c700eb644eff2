/*
 * Writes a Container in the layout the Loader reads: format byte, header, variable tables and
 * expansion fields, then the rows through the container itself, then one value label table per
 * label set. All text goes through WriteString, which encodes with the container's code page and
 * pads or cuts it to a fixed width. Numbers are written in BinaryWriter's low-byte-first order.
 * After a write the container's changed flags are cleared.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using DSContainer.Core.Serialization;

namespace DSContainer.Core.Serialization
{
  public class Saver
  {
    private readonly Container Container;
    private readonly BinaryWriter Writer;
    private readonly Encoding Encoding;

    #region save methods

    public static void Save(Container container, string fileName)
    {
      // The existing file is deleted first, so no old bytes remain past the new end.
      if (File.Exists(fileName))
        File.Delete(fileName);

      using (var fileStream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write))
      using (var bufferedStream = new BufferedStream(fileStream))
      using (var writer = new BinaryWriter(bufferedStream))
        Save(container, writer);
    }

    public static void Save(Container container, BinaryWriter writer)
    {
      var saver = new Saver(container, writer);
      saver.Write();
    }

    public Saver(Container container, BinaryWriter writer)
    {
      Container = container;
      Writer = writer;
      // Uses the code page the loader stored in the container, so text is written back in the
      // encoding it was read with.
      Encoding = Encoding.GetEncoding(container.LabelCodePage);
    }

    /// <summary>
    /// The order must match the loader: header, rows, value labels. Clearing the changed flags
    /// afterwards marks the container as saved.
    /// </summary>
    public void Write()
    {
      HeaderInfo info = HeaderInfo.CreateFromContainer(Container);
      WriteHeader(info);

      WriteData();
      WriteEnumerationLabels();

      Container.ClearChangedState();
    }

    private void WriteEnumerationLabels()
    {
      foreach (KeyValuePair<string, Dictionary<int, string>> entry in Container.ValueLabels)
        WriterVarValueLabel(entry.Key, entry.Value);
    }

    /// <summary>
    /// The layout mirrors Loader.ReadValueLabels: total length, name, 3 zero padding bytes, entry
    /// count, text length, offsets, values, text.
    /// </summary>
    private void WriterVarValueLabel(string valueFormatName, Dictionary<int, string> valueLabels)
    {
      int[] offsetsArray;
      int[] sortedValuesArray;
      string textTable = ComposeTextTable(valueLabels, out offsetsArray, out sortedValuesArray);
      int length = CalculateValueLabelTableLength(valueLabels.Count, textTable);

      Writer.Write(length);
      WriteString(valueFormatName, Container.NameLength);
      Writer.Write(new byte[3]);

      Writer.Write(valueLabels.Count);
      Writer.Write(textTable.Length);

      WriteInt32List(Writer, offsetsArray);
      WriteInt32List(Writer, sortedValuesArray);

      WriteString(textTable, textTable.Length);
    }

    private static void WriteInt32List(BinaryWriter writer, int[] list)
    {
      foreach (var integer in list)
        writer.Write(integer);
    }

    /// <summary>
    /// Values are sorted ascending, and each label records its offset in the text table and gets a
    /// closing zero. For example, {1: Yes, 0: No} gives values [0, 1], offsets [0, 3] and text
    /// No\0Yes\0 of length 7.
    /// </summary>
    private static string ComposeTextTable(Dictionary<int, string> valueLabels, out int[] offsetsArray, out int[] sortedValuesArray)
    {
      var values = new List<int>(valueLabels.Keys);
      values.Sort();

      offsetsArray = new int[valueLabels.Count];
      sortedValuesArray = new int[valueLabels.Count];
      StringBuilder textTable = new StringBuilder();

      for (int i = 0; i < values.Count; i++)
      {
        int value = values[i];

        sortedValuesArray[i] = value;
        offsetsArray[i] = textTable.Length;

        textTable.Append(valueLabels[value]);
        textTable.Append('\0');
      }

      return textTable.ToString();
    }

    /// <summary>
    /// Counts the two 4-byte counters, 4 bytes per offset, 4 bytes per value, and the text; for the
    /// example above that is 8 + 8 + 8 + 7 = 31.
    /// </summary>
    private static int CalculateValueLabelTableLength(int numberOfEntries, string textTable)
    {
      return 8 + 4 * numberOfEntries + 4 * numberOfEntries + textTable.Length;
    }

    private void WriteData()
    {
      Container.SaveDataToStream(this, Writer);
    }

    #endregion

    #region header writing

    private void WriteHeader(HeaderInfo info)
    {
      // The format byte goes first because Loader.CreateLoader reads it to pick the loader
      // version.
      Writer.Write((byte)info.Format);
      Writer.Write((byte)info.ByteOrder);
      Writer.Write(info.FileType);
      Writer.Write((byte)0); // Unused (same as 113)

      Writer.Write((short)info.VarInfos.Count); // number of variables
      Writer.Write(info.RowCount); // number of observations

      WriteString(info.Label, Container.MaxLabelLength); // 80 + 1
      WriteString(info.TimeStamp, 18); // 17 + 1

      WriteVarInfo(info);
      WriteExpansionFields(info);
    }

    private void WriteExpansionFields(HeaderInfo info)
    {
      if (info.ExpansionFields != null)
        foreach (var field in info.ExpansionFields)
        {
          Writer.Write(field.DataType);
          Writer.Write(field.Contents.Length);
          Writer.Write(field.Contents);
        }

      // A zero type byte and a zero 32-bit length end the expansion list for the loader.
      Writer.Write(new byte[] { 0, 0, 0, 0, 0 });
    }

    private void WriteVarInfo(HeaderInfo info)
    {
      var varInfos = info.VarInfos;

      foreach (var varInfo in varInfos)
        Writer.Write(varInfo.VarTypeCode);

      foreach (var varInfo in varInfos)
        WriteString(varInfo.VarName, Container.NameLength); // 32 + 1

      foreach (var number in info.SortedList)
        Writer.Write(number);

      int formatLength = VarInfoHelper.FormatRecordLength(info.Format);
      foreach (var varInfo in varInfos)
        WriteString(varInfo.VarFormat, formatLength);

      foreach (var varInfo in varInfos)
        WriteString(varInfo.ValueFormatName, Container.NameLength); // 32 + 1

      foreach (var varInfo in varInfos)
        WriteString(varInfo.VarLabel, Container.MaxLabelLength); // 80 + 1
    }

    /// <summary>
    /// Writes exactly length bytes: the encoded text cut at length, padded with zeros. For example,
    /// age in a 33-byte field gives 3 text bytes and 30 zeros. Null or empty text writes only
    /// zeros, and text that fills the field leaves no closing zero.
    /// </summary>
    public void WriteString(string value, int length)
    {
      var stringBytes = new byte[length];
      var encodedValueBytes = string.IsNullOrEmpty(value) ? new byte[0] : Encoding.GetBytes(value);
      var min = Math.Min(encodedValueBytes.Length, length);

      for (int i = 0; i < min; i++)
        stringBytes[i] = encodedValueBytes[i];
      for (int i = min; i < length; i++)
        stringBytes[i] = 0;

      Writer.Write(stringBytes);
    }

    #endregion
  }
}
