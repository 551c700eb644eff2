/*
 * Holds a dataset as a generated storage type plus per-variable metadata (label, format,
 * value-label set name, changed flag) kept in ContainerVarInfo objects. _nameVars finds a
 * variable's accessor by name, and _varOrder defines which variables exist and in what order. A
 * name must be in both for GetVarInfo to accept it. Structural changes (add, drop, move) all go
 * through Rebuild, which composes a new storage type and copies rows and metadata across. Only if
 * the copy finishes does Rebuild swap storage, accessors and order together. Values are read as
 * objects, numbers or display text, where numeric codes at or above the type's missing code
 * collapse to StataDouble.MissingValue. Before writing rows, the string widths of the storage type
 * are set from the current data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DSContainer.Calculators;
using DSContainer.Core.Interfaces;
using DSContainer.Core.Serialization;
using DSContainer.Core.Storage;
using DSContainer.Core.Variables;
using DSContainer.Formats;

namespace DSContainer.Core
{
    /// <summary>
    /// A dataset in memory: rows held by a storage type generated for its variables, plus the
    /// labels, formats, value labels and sort order of the file. Variables are bound to the
    /// storage accessors by name; adding, dropping or moving a variable composes a new storage
    /// type and copies the rows over.
    /// </summary>
    public class Container : IContainer
    {
        public const int NameLength = Constants.VAR_NAME_LENGTH;
        public const int MaxLabelLength = Constants.VAR_LABEL_LENGTH;

        /// <summary>
        /// Replaced as a whole by Rebuild; rows themselves live in its Data list.
        /// </summary>
        private IStorage _storage;
        /// <summary>
        /// Accessor and metadata for each variable name, built from the fields of the storage type.
        /// </summary>
        private Dictionary<string, ContainerVarInfo> _nameVars;
        /// <summary>
        /// The authoritative list of variables. A name present in _nameVars but not here is treated
        /// as unknown.
        /// </summary>
        private List<string> _varOrder;
        private ValueLabelsContainer _valueLabels = new ValueLabelsContainer();
        private string _label = string.Empty;
        /// <summary>
        /// Names of the variables the rows are sorted by, in key order; empty when unsorted.
        /// </summary>
        private string[] _sortedVars = new string[0];

        #region constructors

        public Container()
            : this(0)
        {
        }

        public Container(int capacity)
        {
            // An empty layout gives a storage type with no variables; capacity is passed to its
            // constructor.
            var structureType = StorageTemplate.ComposeContainerStorageType_IL(new List<VarInfo>());
            Init((IStorage)Activator.CreateInstance(structureType, capacity), new HeaderInfo());
            // The code page is set here only. The other constructor leaves LabelCodePage at zero
            // unless the caller sets it.
            LabelCodePage = Constants.DEFAULT_FILE_CODE_PAGE;
        }

        public Container(IStorage storage, HeaderInfo header)
        {
            Init(storage, header);
        }

        private void Init(IStorage storage, HeaderInfo header)
        {
            Header = header;
            _label = header.Label ?? string.Empty;
            // Bind starts with an empty order, and the loop below fills it in header order.
            Bind(storage, new List<string>());
            foreach (var varInfo in header.VarInfos)
            {
                _varOrder.Add(varInfo.VarName);
                // This assumes every header variable has a field in the storage type; a missing
                // name throws KeyNotFoundException.
                var info = _nameVars[varInfo.VarName];
                info.SetLabel(varInfo.VarLabel ?? string.Empty);
                info.SetFormat(varInfo.VarFormat);
                info.SetValueFormatName(varInfo.ValueFormatName ?? string.Empty);
                if (typeof(string) == varInfo.VarType)
                {
                    // The width from the header is pushed into the storage type for string
                    // variables only.
                    SetMaxStringLength(varInfo.VarName, varInfo.VarLength);
                }
            }

            var sorted = new List<string>();
            if (null != header.SortedList)
            {
                // Sort positions are 1-based indexes into the variable order, and reading stops at
                // the first out-of-range entry. With variables [x, y, z] and positions [3, 1, 0],
                // the sort order is [z, x].
                foreach (var number in header.SortedList)
                {
                    if (number <= 0 || number > _varOrder.Count)
                        break;
                    sorted.Add(_varOrder[number - 1]);
                }
            }
            _sortedVars = sorted.ToArray();
        }

        private void Bind(IStorage storage, List<string> varOrder)
        {
            _storage = storage;
            // Accessors are derived from the storage type, so the name-to-field map always matches
            // this storage.
            _nameVars = ContainerHelper.CalculateTypeFieldInfo(storage.StorageType, storage.StructureType);
            _varOrder = varOrder;
        }

        #endregion

        #region properties and events

        /// <summary>
        /// The header the container was built from; saving keeps its format version.
        /// </summary>
        internal HeaderInfo Header { get; private set; }

        public IStorage Storage
        {
            get { return _storage; }
        }

        public int Count
        {
            // Rows are counted from storage; this can differ from HeaderCount before or during
            // loading.
            get { return _storage.Data.Count; }
        }

        public string Label
        {
            get { return _label; }
            set
            {
                if (_label != value)
                {
                    // Set only by a real change. Nothing here clears it except ClearChangedState.
                    IsLabelChanged = true;
                }
                _label = value;
            }
        }

        public bool IsLabelChanged { get; set; }

        public int LabelCodePage { get; set; }

        public bool AreDataLoaded { get; set; }

        /// <summary>
        /// Row count given by the file header, known before the rows are read.
        /// </summary>
        public int HeaderCount { get; set; }

        public bool DataTypePromotion { get; set; }

        public ValueLabelsContainer ValueLabels
        {
            get { return _valueLabels; }
        }

        public string[] SortedVars
        {
            get { return _sortedVars; }
        }

        public string[] VarNames
        {
            get { return _varOrder.ToArray(); }
        }

        public int VarCount
        {
            get { return _varOrder.Count; }
        }

        public ProgressEventHandler ProgressHandler { get; set; }

        /// <summary>
        /// Handlers added here are the ProgressHandler itself, so setting ProgressHandler to null
        /// removes them too.
        /// </summary>
        public event ProgressEventHandler Progress
        {
            add { ProgressHandler += value; }
            remove { ProgressHandler -= value; }
        }

        public event VariableEventHandler VariableAdded;
        public event VariableEventHandler VariableDropped;
        public event VariableEventHandler VariablePromoted;

        /// <summary>
        /// Returns false when a handler asks to stop.
        /// </summary>
        public bool OnProgress(int percentCompleted)
        {
            var handler = ProgressHandler;
            // With no handler, work always continues.
            return null == handler || handler(this, percentCompleted);
        }

        public static T CreateException<T>(string messageKey, params object[] args) where T : Exception, new()
        {
            return ContainerHelper.CreateException<T>(null, messageKey, args);
        }

        #endregion

        #region values

        public object this[string varName, int row]
        {
            get { return GetValue(varName, row); }
            set { SetValue(varName, row, value); }
        }

        public object GetValue(string name, int index)
        {
            return GetVarInfo(name).GetValue(index);
        }

        public T GetValue<T>(string name, int index)
        {
            // This is an unboxing cast, so T must be the variable's exact storage type, e.g. the
            // field's own numeric type, or it throws InvalidCastException.
            return (T)GetValue(name, index);
        }

        public void SetValue(string name, int index, object value)
        {
            GetVarInfo(name).SetValue(index, value);
        }

        public T[] GetVariableData<T>(string varName)
        {
            // One value per row, read in row order.
            var data = new T[Count];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = GetValue<T>(varName, i);
            }
            return data;
        }

        /// <summary>
        /// Any missing code of a numeric variable, and every string, gives StataDouble.MissingValue.
        /// </summary>
        public double GetValueAsNumeric(string varName, int i)
        {
            var varType = GetVarType(varName);
            if (VariableType.String == varType)
            {
                // Strings have no numeric value, so they always count as missing.
                return StataDouble.MissingValue;
            }
            double value = Convert.ToDouble(GetValue(varName, i));
            double missing = Convert.ToDouble(VariableTypeHelper.VarTypeMissingValues[varType]);
            // Every code from the type's missing code upward is a missing value. All of them
            // collapse to one value so callers test a single threshold.
            return value >= missing ? StataDouble.MissingValue : value;
        }

        /// <summary>
        /// A number is shown through its value label when it has one, else in its display format.
        /// </summary>
        public string GetValueAsString(string varName, int i)
        {
            bool missing;
            if (VariableType.String == GetVarType(varName))
            {
                return GetValueAsString(varName, i, null, true, out missing);
            }
            // Numbers use their Stata display format, parsed on every call.
            return GetValueAsString(varName, i, FormatTranslator.ParseStataFormat(GetVarFormat(varName)), true, out missing);
        }

        public string GetValueAsString(string varName, int i, FormatInfo format, bool useValueLabels, out bool missing)
        {
            if (VariableType.String == GetVarType(varName))
            {
                var text = (string)GetValue(varName, i) ?? string.Empty;
                // For strings, an empty or null value is what counts as missing.
                missing = 0 == text.Length;
                return text;
            }

            double value = GetValueAsNumeric(varName, i);
            // The numeric value was already collapsed by GetValueAsNumeric, so one comparison
            // covers every missing code.
            missing = value >= StataDouble.MissingValue;
            if (missing)
            {
                return VariableTypeHelper.NUMERIC_MISSING_STRING_REPRESENTATION;
            }

            Dictionary<int, string> labels;
            string label;
            // Only whole numbers can have a value label. A value of 2.5 skips the lookup, while
            // 2.0 looks up key 2 in the variable's set.
            if (useValueLabels && Math.Floor(value) == value
                && _valueLabels.TryGetValue(GetValueLabelsName(varName), out labels)
                && labels.TryGetValue((int)value, out label))
            {
                return label;
            }
            // Without a format, the default double formatting of .NET is used.
            return null == format ? value.ToString() : format.Format(value);
        }

        #endregion

        #region variables

        private ContainerVarInfo GetVarInfo(string name)
        {
            ContainerVarInfo info;
            // Unknown and null names throw ArgumentOutOfRangeException through CreateException.
            if (null == name || !_nameVars.TryGetValue(name, out info) || !_varOrder.Contains(name))
            {
                throw CreateException<ArgumentOutOfRangeException>("VarNameIsNotRecognized", name);
            }
            return info;
        }

        public bool DoesVarExist(string name)
        {
            return null != name && _varOrder.Contains(name);
        }

        public VariableType GetVarType(string name)
        {
            // The variable type comes from the CLR type of its storage field.
            return VariableTypeHelper.ReverseVarTypes[GetVarInfo(name).Field.FieldType];
        }

        /// <summary>
        /// Returns -1 for an unknown name.
        /// </summary>
        public int GetVarIndex(string name)
        {
            return _varOrder.IndexOf(name);
        }

        public void SetVarIndex(string name, int index)
        {
            // Called only to throw for an unknown name before any work is done.
            GetVarInfo(name);
            var order = new List<string>(_varOrder);
            order.Remove(name);
            // The index is clamped after removal. With [a, b, c], moving a to 10 gives [b, c, a],
            // and moving it to -1 gives [a, b, c].
            order.Insert(Math.Max(0, Math.Min(index, order.Count)), name);
            // Even a pure reorder copies every row into a new storage type. The result is ignored,
            // so a stop request leaves the old order.
            Rebuild(order, null, null);
        }

        public string GetVarLabel(string name)
        {
            return GetVarInfo(name).GetLabel() ?? string.Empty;
        }

        public void SetVarLabel(string name, string label)
        {
            var info = GetVarInfo(name);
            if (info.GetLabel() != label)
            {
                // The flag is only raised here, never lowered, so setting a label back to its old
                // value keeps it changed.
                info.IsLabelChanged = true;
            }
            info.SetLabel(label);
        }

        public bool IsVarLabelChanged(string name)
        {
            return GetVarInfo(name).IsLabelChanged;
        }

        public void SetVarLabelChanged(string name, bool value)
        {
            GetVarInfo(name).IsLabelChanged = value;
        }

        public string GetVarFormat(string name)
        {
            return GetVarInfo(name).GetFormat();
        }

        public void SetVarFormat(string name, string format)
        {
            GetVarInfo(name).SetFormat(format);
        }

        /// <summary>
        /// An empty string means the variable has no value labels.
        /// </summary>
        public string GetValueLabelsName(string name)
        {
            return GetVarInfo(name).GetValueFormatName() ?? string.Empty;
        }

        public void SetValueLabelsName(string name, string valueLabelsName)
        {
            GetVarInfo(name).SetValueFormatName(valueLabelsName);
        }

        public bool AddVariable(VariableType type, string name)
        {
            return AddVariable(type, name, VariableTypeHelper.VarTypeMissingValues[type]);
        }

        /// <summary>
        /// Every row gets defaultValue. Returns false for a name that is taken or not valid.
        /// </summary>
        public bool AddVariable(VariableType type, string name, object defaultValue)
        {
            try
            {
                ContainerHelper.CheckNameValidity(name);
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
            if (DoesVarExist(name))
            {
                return false;
            }

            var order = new List<string>(_varOrder);
            order.Add(name);
            // The new variable is placed last. A stop request during the copy returns false with
            // nothing added.
            if (!Rebuild(order, name, VariableTypeHelper.VarTypes[type]))
            {
                return false;
            }

            // Runs after Rebuild because the new field exists only in the new storage.
            for (int i = 0; i < Count; i++)
            {
                SetValue(name, i, defaultValue);
            }
            // Clears the changed flag logic's baseline: a freshly added variable with an empty
            // label is not marked as changed, since SetVarLabel compares against the label the new
            // accessor starts with.
            SetVarLabel(name, string.Empty);
            SetVarFormat(name, VariableType.String == type
                ? VariableTypeHelper.DEFAULT_STRING_FORMAT
                : VariableTypeHelper.DEFAULT_NUMERIC_FORMAT);
            SetValueLabelsName(name, string.Empty);

            if (null != VariableAdded)
            {
                VariableAdded(this, name, type);
            }
            return true;
        }

        public bool DropVariable(string name)
        {
            if (!DoesVarExist(name))
            {
                return false;
            }
            var type = GetVarType(name);
            var order = new List<string>(_varOrder);
            order.Remove(name);
            if (!Rebuild(order, null, null))
            {
                return false;
            }
            // A dropped variable can no longer be a sort key.
            _sortedVars = Array.FindAll(_sortedVars, sortedVar => sortedVar != name);

            if (null != VariableDropped)
            {
                VariableDropped(this, name, type);
            }
            return true;
        }

        /// <summary>
        /// The variable keeps its storage field; only the name it is found under changes.
        /// </summary>
        public void RenameVariable(string oldName, string newName)
        {
            // Looking up oldName first makes an unknown name throw before newName is checked.
            var info = GetVarInfo(oldName);
            ContainerHelper.CheckNameValidity(newName);
            // Renaming a variable to its own name also throws here.
            if (DoesVarExist(newName))
            {
                throw CreateException<ArgumentOutOfRangeException>("VarAlreadyExists", newName);
            }
            _nameVars.Remove(oldName);
            _nameVars[newName] = info;
            // The name keeps its position in the variable order and in the sort keys.
            _varOrder[_varOrder.IndexOf(oldName)] = newName;
            for (int i = 0; i < _sortedVars.Length; i++)
            {
                if (_sortedVars[i] == oldName)
                    _sortedVars[i] = newName;
            }
        }

        /// <summary>
        /// Composes a storage type for the given variable order and copies every row into it.
        /// newName names a variable that is not in the container yet and gets newType. Returns
        /// false, leaving the container as it was, when progress asks to stop.
        /// </summary>
        private bool Rebuild(List<string> order, string newName, Type newType)
        {
            var layout = new List<VarInfo>();
            foreach (var name in order)
            {
                // Existing variables keep their field type; only newName takes newType.
                var type = name == newName ? newType : _nameVars[name].Field.FieldType;
                int length = typeof(string) == type
                    ? (name == newName ? 0 : CalculateStringBytesLength(name))
                    : VariableTypeHelper.TypeSizes[type];
                layout.Add(new VarInfo(length, 0, type, name));
            }

            var storageType = StorageTemplate.ComposeContainerStorageType_IL(layout);
            // The new storage gets Count rows up front so values can be set by index.
            var storage = (IStorage)Activator.CreateInstance(storageType, Count);
            storage.InternalBulkAddRows(Count);
            var nameVars = ContainerHelper.CalculateTypeFieldInfo(storage.StorageType, storage.StructureType);

            var counter = new ProgressCounter(this);
            for (int row = 0; row < Count; row++)
            {
                if (!counter.ReportIncrement(row))
                {
                    // Nothing has been assigned to the container yet, so stopping here leaves it
                    // unchanged.
                    return false;
                }
                foreach (var name in order)
                {
                    if (name != newName)
                        nameVars[name].SetValue(row, _nameVars[name].GetValue(row));
                }
            }

            foreach (var name in order)
            {
                if (name == newName)
                    continue;
                var oldInfo = _nameVars[name];
                var newInfo = nameVars[name];
                newInfo.SetLabel(oldInfo.GetLabel());
                newInfo.SetFormat(oldInfo.GetFormat());
                newInfo.SetValueFormatName(oldInfo.GetValueFormatName());
                // Metadata lives on the accessors, so it must be copied to the new ones or it
                // would be lost.
                newInfo.IsLabelChanged = oldInfo.IsLabelChanged;
            }

            // Storage, accessors and order are swapped together, keeping all three consistent.
            _storage = storage;
            _nameVars = nameVars;
            _varOrder = order;
            return true;
        }

        #endregion

        #region rows

        public int AddRow()
        {
            int index = _storage.AddRow();
            foreach (var name in _varOrder)
            {
                // New rows start as missing in every variable, using each type's missing code.
                SetValue(name, index, VariableTypeHelper.VarTypeMissingValues[GetVarType(name)]);
            }
            return index;
        }

        public void DropRow(int index)
        {
            _storage.Data.RemoveAt(index);
        }

        /// <summary>
        /// Stable sort in ascending order of the given variables; numeric missing values come
        /// last. No variables leaves the rows as they are.
        /// </summary>
        public void Sort(params string[] varNames)
        {
            if (null == varNames || 0 == varNames.Length)
            {
                return;
            }

            int count = Count;
            var keys = new List<IComparable[]>();
            foreach (var varName in varNames)
            {
                bool isString = VariableType.String == GetVarType(varName);
                var column = new IComparable[count];
                for (int i = 0; i < count; i++)
                {
                    // Keys are read before any row moves. Strings use empty for null, and numbers
                    // use GetValueAsNumeric, so all missing codes compare equal.
                    column[i] = isString
                        ? ((string)GetValue(varName, i) ?? string.Empty)
                        : GetValueAsNumeric(varName, i);
                }
                keys.Add(column);
            }

            var rows = new List<int>(count);
            for (int i = 0; i < count; i++)
            {
                rows.Add(i);
            }
            rows.Sort((a, b) =>
            {
                foreach (var column in keys)
                {
                    // Strings compare ordinally and numbers compare as doubles.
                    int result = column[a] is string
                        ? string.CompareOrdinal((string)column[a], (string)column[b])
                        : column[a].CompareTo(column[b]);
                    if (0 != result)
                        return result;
                }
                // The original index breaks ties, which makes the otherwise unstable List.Sort
                // stable.
                return a.CompareTo(b);
            });

            IList data = _storage.Data;
            var sortedRows = new object[count];
            for (int i = 0; i < count; i++)
            {
                // Rows are first copied out in their new order, because writing back in place
                // would overwrite rows not yet read.
                sortedRows[i] = data[rows[i]];
            }
            for (int i = 0; i < count; i++)
            {
                data[i] = sortedRows[i];
            }
            // Cloned so later changes to the caller's array do not alter the recorded sort order.
            _sortedVars = (string[])varNames.Clone();
        }

        public void ClearSort()
        {
            _sortedVars = new string[0];
        }

        #endregion

        #region strings and saving

        /// <summary>
        /// Length of the longest value of a string variable, in characters.
        /// </summary>
        public int CalculateMaxStringVarLength(string varName)
        {
            int max = 0;
            for (int i = 0; i < Count; i++)
            {
                var value = (string)GetValue(varName, i);
                // Null values count as length 0.
                if (null != value && value.Length > max)
                    max = value.Length;
            }
            return max;
        }

        /// <summary>
        /// Width in bytes a string variable needs in the file, from 1 to 244. Reading every cell
        /// also decodes the cells never read before, which the row writer needs.
        /// </summary>
        internal int CalculateStringBytesLength(string varName)
        {
            // The width is measured in bytes of the label code page, so a character that needs
            // several bytes widens the field accordingly.
            var encoding = Encoding.GetEncoding(LabelCodePage);
            // Starts at 1, so an all-empty or all-null variable still gets a width of 1.
            int max = 1;
            for (int i = 0; i < Count; i++)
            {
                var value = (string)GetValue(varName, i);
                if (null != value)
                    max = Math.Max(max, encoding.GetByteCount(value));
            }
            return Math.Min(max, Constants.MAX_STRING_VALUE_LENGTH);
        }

        private void SetMaxStringLength(string varName, int length)
        {
            // The field name minus the storage prefix names the static setter on the generated
            // type.
            string fieldName = GetVarInfo(varName).Field.Name.Substring(StorageTemplate.FIELD_NAME_PREFIX.Length);
            // Invoked as a static method, so the width is set on the storage type itself. It is
            // passed as a byte.
            _storage.StorageType.GetMethod(StorageTemplate.SET_MAX_LENGTH_NAME_PREFIX + fieldName)
                .Invoke(null, new object[] { (byte)length });
        }

        /// <summary>
        /// Writes the rows; each string variable is written as wide as the header says.
        /// </summary>
        public void SaveDataToStream(Saver saver, BinaryWriter writer)
        {
            foreach (var varName in _varOrder)
            {
                if (VariableType.String == GetVarType(varName))
                {
                    // Widths are recomputed from the current data just before writing, so the
                    // writer never uses a stale header width.
                    SetMaxStringLength(varName, CalculateStringBytesLength(varName));
                }
            }
            _storage.WriteToStream(saver, writer);
        }

        public void ClearChangedState()
        {
            IsLabelChanged = false;
            // Changed flags are cleared on every accessor and on the value labels, but not in the
            // header.
            foreach (var info in _nameVars.Values)
            {
                info.IsLabelChanged = false;
            }
            _valueLabels.ClearChangedState();
        }

        #endregion
    }
}
