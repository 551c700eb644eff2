/*
 * Reads a versioned binary data file into a Container. The static entry points open a buffered
 * reader, consume the first byte as the format version and pick the subclass that knows that
 * version's format record length. Every operation then parses the header into one shared
 * HeaderInfo. The number readers, row reader and string helpers rely on that header for byte
 * order, row length and variable offsets, so it must be read before anything else. The file holds
 * the header, then fixed-length rows, then value label tables up to the end of the stream, and
 * full, header-only, data-only and label-only loads all walk it in that order.
 */
using System;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Collections.Generic;

using VelnoTro.Core.Utils;

using DSContainer.Core;
using DSContainer.Core.Storage;
using DSContainer.Core.Variables;
using DSContainer.Core.Serialization;

using VelnoTro_Library;

using DSContainer.Serialization;

namespace DSContainer.Core.Serialization
{
    internal abstract class Loader
    {
        /// <summary>
        /// Stands just past the version byte after CreateLoader, and every read advances it, so the
        /// methods must be called in file order.
        /// </summary>
        private BinaryReader _reader;
        /// <summary>
        /// Decodes labels and value label text; code page 0 falls back to the system default.
        /// </summary>
        private Encoding _fileEncoding;
        /// <summary>
        /// Replaced on each ReadHeaderInfo call; its byte order, row count, row length and variable
        /// offsets drive every later read.
        /// </summary>
        private HeaderInfo _info;

#region OnProgressEventHandler
        /// <summary>
        /// Percent completed event notifies how much percentage of data have been loaded
        /// </summary>
        protected event PercentCompletedDelegate OnPercentCompleted;
#endregion OnProgressEventHandler

        #region properties
        protected abstract StataFileFormat StataFormat { get; }
        /// <summary>
        /// Fixed byte width of each variable's format string in the header, which differs between
        /// format versions.
        /// </summary>
        protected abstract int FormatRecordLength { get; }

        #endregion

        #region static methods

        /// <summary>
        /// Opens the file read-only and disposes it after loading, so the returned Container keeps
        /// no hold on the file.
        /// </summary>
        public static Container Load(string fileName, int codePage, PercentCompletedDelegate onPercentCompleted)
        {
            using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            using (var bufferedStream = new BufferedStream(fileStream))
            using (var reader = new BinaryReader(bufferedStream))
            {
                return Load(reader, codePage, onPercentCompleted);
            }
        }

        /// <summary>
        /// The reader must sit at the very start of the file, because CreateLoader consumes the
        /// version byte. Returns null when the rows don't fit in the stream or the storage fails to
        /// read them.
        /// </summary>
        public static Container Load(BinaryReader reader, int codePage, PercentCompletedDelegate onPercentCompleted)
        {
            var cLoader = CreateLoader(reader, codePage);
            cLoader.OnPercentCompleted = onPercentCompleted;

            return cLoader.Read(reader);
        }

        public static Container LoadHeader(string fileName, int codePage)
        {
            using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            using (var bufferedStream = new BufferedStream(fileStream))
            using (var reader = new BinaryReader(bufferedStream))
            {
                return LoadHeader(reader, codePage);
            }
        }

        /// <summary>
        /// Parses only the header: the container gets storage for zero rows and is marked as having
        /// no data, while HeaderCount still reports the file's row count.
        /// </summary>
        public static Container LoadHeader(BinaryReader reader, int codePage)
        {
            var cLoader = CreateLoader(reader, codePage);
            return cLoader.ReadHeader(reader);
        }

        /// <summary>
        /// Reload metadata separately from the data (e.g. if labels are changed by another application)
        /// </summary>
        /// <param name="container"></param>
        /// <param name="fileName"></param>
        /// <param name="codePage"></param>
        public static void ReloadLabels(Container container, string fileName, int codePage)
        {
            using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            using (var bufferedStream = new BufferedStream(fileStream))
            using (var reader = new BinaryReader(bufferedStream))
            {
                ReloadLabels(container, reader, codePage);
            }
        }

        public static void ReloadLabels(Container container, BinaryReader reader, int codePage)
        {
            var cLoader = CreateLoader(reader, codePage);
            cLoader.ReloadLabels(container, reader);
        }


        public static bool LoadData(Container container, string fileName)
        {
            using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            using (var bufferedStream = new BufferedStream(fileStream))
            using (var reader = new BinaryReader(bufferedStream))
            {
                return LoadData(container, reader);
            }
        }

        /// <summary>
        /// Uses the code page stored in the container, so text is decoded the same way as at the
        /// first load.
        /// </summary>
        public static bool LoadData(Container container, BinaryReader reader)
        {

            var cLoader = CreateLoader(reader, container.LabelCodePage);
            return cLoader.ReadData(container, reader);
        }

        /// <summary>
        /// Reads one byte, the format version; for example 114 gives Loader114, and any value other
        /// than 113, 114 or 115 throws. Afterwards the reader stands at the byte order byte that
        /// ReadHeaderInfo expects.
        /// </summary>
        private static Loader CreateLoader(BinaryReader reader, int codePage)
        {
            Loader loader;
            int version = reader.ReadByte();
            switch (version)
            {
                case 113:
                    loader = new Loader113(reader, codePage);
                    break;
                case 114:
                    loader = new Loader114(reader, codePage);
                    break;
                case 115:
                    loader = new Loader115(reader, codePage);
                    break;
                default:
                    throw new InvalidStataFileVersionException(version);
            }
            return loader;
        }
        #endregion

        #region constructor
        /// <summary>
        /// Code page 0 selects Encoding.Default; any other value must be one Encoding.GetEncoding
        /// accepts, or construction throws.
        /// </summary>
        protected Loader(BinaryReader reader, int codePage)
        {
            if (0 == codePage)
                _fileEncoding = Encoding.Default;
            else
                _fileEncoding = Encoding.GetEncoding(codePage);

            _reader = reader;
        }
        #endregion

        #region main loading procedure
        /// <summary>
        /// Header, then rows inside CreateFromDataStream, then the value labels that follow the
        /// rows. Changed flags are cleared last, so the freshly loaded state counts as unchanged.
        /// </summary>
        private Container Read(BinaryReader reader)
        {
            ReadHeaderInfo();
            var container = CreateFromDataStream();
            if (null == container)
                return null;

            container.LabelCodePage = _fileEncoding.CodePage;
            container.AreDataLoaded = true;
            container.HeaderCount = _info.RowCount;

            ReadValueLabels(container);

            container.ClearChangedState();

            return container;
        }


        private Container ReadHeader(BinaryReader reader)
        {
            ReadHeaderInfo();

            var container = CreateFromHeaderInfo();
            if (null == container)
                return null;

            container.AreDataLoaded = false;
            container.HeaderCount = _info.RowCount;
            container.LabelCodePage = _fileEncoding.CodePage;

            return container;
        }

        /// <summary>
        /// Fills an existing container, for instance one made by LoadHeader. The header is parsed
        /// again to get row count and length and to move the reader onto the rows. A stored sort
        /// order is re-applied after reading. Returns false on a null container, a stream too short
        /// for the rows, or a failed read.
        /// </summary>
        private bool ReadData(Container container, BinaryReader reader)
        {
            if (null == container)
                return false;

            ReadHeaderInfo();

            if (!DataFitsInStream())
                return false;

            if (!container.Storage.ReadFromStream(RowReader(), _info.RowCount, _info.RowLength, percentCompleted => container.OnProgress(percentCompleted)))
                return false;

            if (null != container.SortedVars)
                container.Sort(container.SortedVars);

            container.AreDataLoaded = true;
            ReadValueLabels(container);

            return true;
        }

        /// <summary>
        /// Refreshes the file label, variable labels and value labels without touching the data.
        /// Labels changed locally keep their values.
        /// </summary>
        private void ReloadLabels(Container container, BinaryReader reader)
        {
            if (null == container)
                return;

            ReadHeaderInfo();

            if (!container.IsLabelChanged)
            {
                container.Label = _info.Label;
                // Resetting the flag marks the reloaded text as matching the file.
                container.IsLabelChanged = false;
            }

            foreach (var varInfo in _info.VarInfos)
            {
                if (!container.IsVarLabelChanged(varInfo.VarName))
                {
                    container.SetVarLabel(varInfo.VarName, varInfo.VarLabel);
                    container.SetVarLabelChanged(varInfo.VarName, false);
                }
            }

            // Rows are skipped by seeking rather than read, which lands the reader on the first
            // value label table.
            SkipData();

            container.LabelCodePage = _fileEncoding.CodePage;
            ReadValueLabels(container);

        }

        /// <summary>
        /// Each table holds a 32-bit length (read and ignored), a name, 3 padding bytes, the entry
        /// count n, the text length, n offsets, n values and the text block. A failing table is
        /// logged and the loop keeps reading until the stream position reaches its length.
        /// </summary>
        private void ReadValueLabels(Container container)
        {

            while (_reader.BaseStream.Position != _reader.BaseStream.Length)
            {

                try
                {
                    // Enumeration label subtable
                    ReadInt32();
                    string valueFormatName = ReadString(Container.NameLength);

                    // padding (3 bytes)
                    _reader.ReadBytes(3);

                    int n = ReadInt32();
                    int txtLen = ReadInt32();

                    // Offsets and values take 4 bytes each, hence 8L * n; the long keeps large
                    // counts from overflowing. On bad sizes the reader jumps to the end, so the
                    // loop stops after the exception is logged.
                    if (n < 0 || txtLen < 0 || 8L * n + txtLen > RemainingBytes())
                    {
                        _reader.BaseStream.Seek(0, SeekOrigin.End);
                        throw new EndOfStreamException();
                    }

                    int[] off = ReadInt32List(n);
                    int[] val = ReadInt32List(n);
                    string txt = ReadEntireString(txtLen);
                    Dictionary<int, string> enumLabels = new Dictionary<int, string>();
                    for (int i = 0; i < n; i++)
                    {
                        // Each label runs from its offset to the next zero byte. For example, text
                        // No\0Yes\0 with offsets 0 and 3 and values 0 and 1 gives {0: No, 1: Yes}.
                        int j = txt.IndexOf('\0', off[i]);
                        enumLabels[val[i]] = txt.Substring(off[i], j - off[i]);
                    }

                    // Tables edited in the container are left alone; a later table in the file
                    // with the same name overwrites an earlier one.
                    if (!container.ValueLabels.AreLabelsChanged(valueFormatName))
                    {
                        container.ValueLabels[valueFormatName] = enumLabels;
                        container.ValueLabels.SetValueLabelsChanged(valueFormatName, false);
                    }

                }
                catch (Exception e)
                {
                    Log.WriteLine("Unexpected end while reading enumeration (value) labels");
                    Log.WriteException(e);
                }

            }
        }
        #endregion


        #region low-level operations
        int ReadInt32()
        {
            int value = _reader.ReadInt32();
            // HILO means high byte first, while BinaryReader reads low byte first, so such values
            // are byte-swapped.
            return ByteOrder.HILO == _info.ByteOrder ? (int)ByteSwap.swap((uint)value) : value;
        }

        int ReadInt16()
        {
            short value = _reader.ReadInt16();
            return ByteOrder.HILO == _info.ByteOrder ? (short)ByteSwap.swap((ushort)value) : value;
        }

        short[] ReadInt16List(int length)
        {
            short[] result = new short[length];
            int i = 0;

            for (; i < length; i++)
                result[i] = _reader.ReadInt16();
            // Swaps in a second pass, after all items are read, only when the file is
            // high-byte-first.
            if (ByteOrder.HILO == _info.ByteOrder)
                for (i = 0; i < length; i++)
                    result[i] = (short)ByteSwap.swap((ushort)result[i]);

            return result;
        }

        int[] ReadInt32List(int length)
        {
            int[] result = new int[length];
            int i = 0;

            for (; i < length; i++)
                result[i] = _reader.ReadInt32();
            if (ByteOrder.HILO == _info.ByteOrder)
                for (i = 0; i < length; i++)
                    result[i] = (int)ByteSwap.swap((uint)result[i]);

            return result;
        }

        /// <summary>
        /// The numbers in the rows of a high-byte-first file are reversed in a copy of the rows,
        /// so the storage reads them as it reads any other file.
        /// </summary>
        BinaryReader RowReader()
        {
            // Low-byte-first rows are handed to storage straight from the file reader.
            if (ByteOrder.HILO != _info.ByteOrder)
                return _reader;
            // Copies every row into memory and reverses each numeric variable's VarLength bytes at
            // its Offset; string bytes are left as they are. For example, a 4-byte int at offset 2
            // in 10-byte rows is reversed at bytes 2 to 5, then 12 to 15, and so on.
            byte[] rows = _reader.ReadBytes(_info.RowCount * _info.RowLength);
            for (int row = 0; row < rows.Length; row += _info.RowLength)
                foreach (var varInfo in _info.VarInfos)
                    if (typeof(string) != varInfo.VarType)
                        Array.Reverse(rows, row + varInfo.Offset, varInfo.VarLength);
            return new BinaryReader(new MemoryStream(rows));
        }

        long RemainingBytes()
        {
            return _reader.BaseStream.Length - _reader.BaseStream.Position;
        }

        bool DataFitsInStream()
        {
            // Multiplies as long so large files don't overflow: 1,000,000 rows of 3,000 bytes is
            // 3,000,000,000, beyond int range.
            return _info.RowCount >= 0 && (long)_info.RowCount * (long)_info.RowLength <= RemainingBytes();
        }

        void SkipData()
        {
            _reader.BaseStream.Seek(_info.RowCount * _info.RowLength, SeekOrigin.Current);
        }

        Container CreateFromHeaderInfo()
        {
            // The storage type is built at run time from the variable list; its constructor
            // argument is the row capacity, here 0 since no rows are read.
            Type storageType = StorageTemplate.ComposeContainerStorageType_IL(_info.VarInfos);
            IStorage storage = (IStorage)Activator.CreateInstance(storageType, new object[] { 0 });
            return new Container(storage, _info) { Label = _info.Label };
        }

        Container CreateFromDataStream()
        {
            if (!DataFitsInStream())
                return null;

            Type storageType = StorageTemplate.ComposeContainerStorageType_IL(_info.VarInfos);
            // Storage sized for every row is filled from the row reader, which may hold
            // byte-swapped copies, and reports progress through OnPercentCompleted.
            IStorage storage = (IStorage)Activator.CreateInstance(storageType, new object[] { _info.RowCount });

            if (!storage.ReadFromStream(RowReader(), _info.RowCount, _info.RowLength, OnPercentCompleted))
                return null;

            return new Container(storage, _info) { Label = _info.Label };
        }
        #endregion

        #region Header info
        /// <summary>
        /// After the version byte come byte order, file type (read but not kept), one unused byte,
        /// a 16-bit variable count, a 32-bit row count, an 81-byte label, an 18-byte timestamp, the
        /// variable tables and the expansion fields.
        /// </summary>
        void ReadHeaderInfo()
        {
            _info = new HeaderInfo();
            _info.Format = StataFormat;

            _info.ByteOrder = (ByteOrder)_reader.ReadByte();
            byte filetype = _reader.ReadByte();

            byte Unused = _reader.ReadByte();
            int varCount = ReadInt16();
            _info.RowCount = ReadInt32();

            byte[] caption = _reader.ReadBytes(81);
            _info.Label = StrzToUnicode(caption, _fileEncoding.CodePage);
            _info.TimeStamp = ReadString(18);

            ReadVarInfo(varCount);

            ReadExpansionFields();

            // Offsets and lengths can be resolved only once every variable is known; the returned
            // total becomes the row length.
            _info.RowLength = VarInfoHelper.ResolveLengths(_info.VarInfos);
        }

        void ReadExpansionFields()
        {
            var expFields = new List<ExpansionField>();

            while (true)
            {
                var expField = new ExpansionField();
                expField.DataType = _reader.ReadByte();
                int len = ReadInt32();
                // Each field is a type byte, a 32-bit length and that many bytes. A zero length
                // ends the list, matching the five zero bytes Saver writes.
                if (0 == len)
                    break;
                // A negative length, or one larger than the bytes left, throws instead of reading
                // past the stream.
                if (len < 0 || len > RemainingBytes())
                    throw new EndOfStreamException();
                expField.Contents = _reader.ReadBytes(len);
                expFields.Add(expField);
            }

            _info.ExpansionFields = expFields.ToArray();
        }

        /// <summary>
        /// The file stores each attribute as a column over all variables, so each attribute gets
        /// its own loop in file order, the same order Saver.WriteVarInfo writes.
        /// </summary>
        void ReadVarInfo(int varCount)
        {
            _info.VarInfos = new VarInfo[varCount];
            for (int i = 0; i < varCount; i++)
                _info.VarInfos[i] = new VarInfo();

            foreach (var varInfo in _info.VarInfos)
            {
                varInfo.VarTypeCode = _reader.ReadByte();
                varInfo.VarType = VariableTypeHelper.VarTypes[VariableTypeHelper.GetVarType(varInfo.VarTypeCode)];
            }

            foreach (var varInfo in _info.VarInfos)
                varInfo.VarName = ReadString(Container.NameLength);

            ReadSortedList();

            foreach (var varInfo in _info.VarInfos)
                varInfo.VarFormat = ReadString(FormatRecordLength);

            foreach (var varInfo in _info.VarInfos)
                varInfo.ValueFormatName = ReadString(Container.NameLength);

            foreach (var varInfo in _info.VarInfos)
            {
                byte[] rawLabel = _reader.ReadBytes(Container.MaxLabelLength);
                varInfo.VarLabel = StrzToUnicode(rawLabel, _fileEncoding.CodePage);
            }
        }

        void ReadSortedList()
        {
            // One 16-bit entry per variable, followed by a two-byte terminator that is read and
            // discarded without swapping.
            _info.SortedList = ReadInt16List(_info.VarInfos.Count);
            _reader.ReadInt16(); //two null bytes
        }
        #endregion

        #region utilities
        /// <summary>
        /// Decodes exactly maxLength bytes with the file encoding and keeps inner zero bytes, which
        /// value label text uses as separators.
        /// </summary>
        string ReadEntireString(int maxLength)
        {
            byte[] rawString;
            rawString = _reader.ReadBytes(maxLength);
            return _fileEncoding.GetString(rawString);
        }

        /// <summary>
        /// Always consumes maxLength bytes but keeps only those before the first zero byte, turning
        /// each byte into the char of the same number instead of going through the file encoding.
        /// </summary>
        string ReadString(int maxLength)
        {
            string result = string.Empty;

            byte[] rawString = _reader.ReadBytes(maxLength);
            int i = 0;
            while (i < maxLength && rawString[i] > 0)
            {
                result += Convert.ToChar(rawString[i]);
                i++;
            }

            return result;
        }


        /// <summary>
        /// Stops at the first zero byte and never includes the buffer's last byte, so an 81-byte
        /// label yields at most 80 bytes of text, decoded with the given code page.
        /// </summary>
        static string StrzToUnicode(byte[] S, int FileCodePage)
        {
            int n = 0;
            while (n < S.Length - 1 && S[n] > 0)
                n++;
            byte[] b = new byte[n];
            for (int i = 0; i < n; i++)
                b[i] = S[i];

            Encoding fileEncoding = Encoding.GetEncoding(FileCodePage);

            return fileEncoding.GetString(b);
        }

        #endregion
    }
}
