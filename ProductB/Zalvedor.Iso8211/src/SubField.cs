using System.Collections.Generic;

namespace Zalvedor.Iso8211
{
    /// <summary>
    /// One value of a field; HasValue is false where the subfield was left empty.
    /// </summary>
    public class SubField
    {
        private readonly object _value;

        public SubField(string tag, object value, bool hasValue)
        {
            Tag = tag;
            _value = value;
            HasValue = hasValue;
        }

        public string Tag { get; private set; }

        public bool HasValue { get; private set; }

        public object GetValue()
        {
            return _value;
        }
    }

    /// <summary>
    /// One pass through a field's subfield definitions.
    /// </summary>
    public class SubFieldGroup : List<SubField>
    {
    }

    /// <summary>
    /// A subfield's tag and format, e.g. "A(2)": character data two wide; width 0 means the value
    /// ends at a unit terminator. Binary forms such as "b14" give their subtype and byte count.
    /// </summary>
    public class SubFieldDefinition
    {
        public string Tag { get; set; }

        public string Format { get; set; }

        public FormatTypeCode FormatTypeCode { get; set; }

        public int SubFieldWidth { get; set; }

        public ExtendedBinaryForm BinaryFormSubType { get; set; }

        public int BinaryFormPrecision { get; set; }
    }
}
