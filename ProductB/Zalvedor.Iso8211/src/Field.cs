using System.Collections.Generic;
using System.Linq;

namespace Zalvedor.Iso8211
{
    /// <summary>
    /// A field description of the data descriptive record, with the field controls that start it.
    /// </summary>
    public abstract class Field
    {
        public string Tag { get; set; }

        public DataStructureCode DataStructureCode { get; set; }

        public DataTypeCode DataTypeCode { get; set; }

        public char FieldTerminatorPrintableGraphic { get; set; }

        public char UnitTerminatorPrintableGraphic { get; set; }

        /// <summary>
        /// Only present when the leader's field control length is over 6.
        /// </summary>
        public string TruncatedEscapeSequence { get; set; }
    }

    /// <summary>
    /// The field whose tag is all zeros: the file title and the parent/child tag pairs.
    /// </summary>
    public class FileControlField : Field
    {
        public string ExternalFileTitle { get; set; }

        public string ListOfFieldTagPairs { get; set; }
    }

    /// <summary>
    /// Describes one data field: its name and the subfields of each repeat, in order. A field of
    /// Single structure has one subfield definition with an empty tag.
    /// </summary>
    public class DataDescriptiveField : Field
    {
        public string DataFieldName { get; set; }

        public List<SubFieldDefinition> SubFieldDefinitions { get; set; } = new List<SubFieldDefinition>();
    }

    public class FieldCollection : List<Field>
    {
        /// <summary>
        /// Null when no field has the tag.
        /// </summary>
        public Field GetFieldByTag(string tag)
        {
            return this.FirstOrDefault(f => f.Tag == tag);
        }
    }

    /// <summary>
    /// A field of a data record. A Single-structure field holds its Value; the others hold one
    /// SubFieldGroup per repeat of their subfields.
    /// </summary>
    public class DataField
    {
        public DataField(string tag)
        {
            Tag = tag;
        }

        public string Tag { get; private set; }

        public object Value { get; set; }

        public List<SubFieldGroup> SubFieldGroups { get; private set; } = new List<SubFieldGroup>();
    }
}
