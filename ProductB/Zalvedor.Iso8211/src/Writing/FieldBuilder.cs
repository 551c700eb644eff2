using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace Zalvedor.Iso8211.Writing
{
    /// <summary>
    /// Build a Data Field. This can be written to a record writer.
    /// </summary>
    public class FieldBuilder
    {
        private DataDescriptiveField _ddf;
        /// <summary>
        /// Starts with one empty group so subfields can be added at once; RepeatSubfields appends
        /// further groups.
        /// </summary>
        private List<SubFieldGroup> sfgs = new List<SubFieldGroup> { new SubFieldGroup() };

        internal FieldBuilder(DataDescriptiveField fieldDescription)
        {
            _ddf = fieldDescription;
        }
        
        /// <summary>
        /// Gets the Current Group being Built.
        /// </summary>
        private SubFieldGroup CurrentGroup
        {
            get
            {
                return sfgs.Last();
            }
        }

        /// <summary>
        /// Set the Value, applying to all subfields
        /// </summary>
        public void SetValue(object val)
        {
            // Only a Single-structure field may hold one value with an empty subfield tag.
            if (_ddf.DataStructureCode != DataStructureCode.Single)
            {
                throw new InvalidOperationException("Field has multiple subfields");
            }

            // Replaces any earlier value in the current group, so calling it twice keeps only the
            // last.
            CurrentGroup.Clear();
            AddSubfieldInternal("", val);
        }

        /// <summary>
        /// Add the specified value as a subfield. This is not meaningful on a single field.
        /// </summary>
        public FieldBuilder AddSubfield<T>(string tag, T value)
        {
            AddSubfieldInternal(tag, value);
            return this;
        }

        /// <summary>
        /// Add the specified nullable value as a Subfield. This is not meaningful on a single field.
        /// </summary>
        public FieldBuilder AddSubfield<T>(string tag, T? value) where T:struct
        {
            // A null nullable is stored as a missing value, so it is written as empty or padding.
            AddSubfieldInternal(tag, (value.HasValue) ? value.Value : (object)null);
            return this;
        }

        /// <summary>
        /// Add an empty Subfield - This can be used to ensure values line up in the case where the value is missing
        /// </summary>
        public FieldBuilder AddEmptySubfield(string tag)
        {
            AddSubfieldInternal(tag, null);
            return this;
        }

        /// <summary>
        /// Repeat through the subfields of the definition for each parameter
        /// </summary>
        public FieldBuilder RepeatSubfields()
        {
            sfgs.Add(new SubFieldGroup());
            return this;
        }

        /// <summary>
        /// Internal method to add a subfield
        /// </summary>
        private void AddSubfieldInternal(string tag, object value)
        {
            // Throws if the tag is not defined, and SingleOrDefault also throws if the definition
            // lists the tag twice.
            var def = _ddf.SubFieldDefinitions.SingleOrDefault(d => d.Tag == tag);
            if (def == null)
            {
                throw new InvalidOperationException(string.Format("No such subfield: {0}", tag));
            }

            // Stores the HasValue flag from whether the value is null, so a null marks a missing
            // subfield.
            CurrentGroup.Add(new SubField(tag, value, value != null));
        }

        /// <summary>
        /// Gets the Tag Name of the Built Field
        /// </summary>
        public string Tag
        {
            get
            {
                return _ddf.Tag;
            }
        }

        /// <summary>
        /// Build a field from the provided subfields
        /// </summary>
        public BuiltField Build()
        {
            // Groups are written one after another in the order they were added, then a single
            // field terminator follows.
            using (MemoryStream StreamBytes = new MemoryStream())
            using (Iso8211LowLevelWriter bw = new Iso8211LowLevelWriter(StreamBytes, Encoding.UTF8))
            {
                foreach (var group in sfgs)
                {
                    BuildGroup(bw, group);
                }

                bw.WriteFieldTerminator();

                return new BuiltField(Tag, ((MemoryStream)bw.BaseStream).ToArray());
            }
        }

        #region Actual field building

        private void BuildGroup(Iso8211LowLevelWriter writer, SubFieldGroup group)
        {
            // Follows the definition order, not the order of adding, so every group writes each
            // defined subfield, using null for any that are absent.
            for (int subfieldIndex = 0; subfieldIndex < this._ddf.SubFieldDefinitions.Count; subfieldIndex++)
            {
                var sfd = this._ddf.SubFieldDefinitions[subfieldIndex];
                var sf = group.SingleOrDefault(def => def.Tag == sfd.Tag);

                object value = null;
                if (sf != null)
                {
                    value = sf.GetValue();
                }

                try
                {
                    writer.WriteSingleValue(value, sfd);
                }
                catch (Exception ex)
                {
                    // Wraps the failure with the field and subfield tags, e.g. "Writing ABCD/XYZ",
                    // to show which value failed.
                    throw new InvalidOperationException(string.Format("Writing {0}/{1}", this._ddf.Tag, sfd.Tag), ex);
                }
            }
        }

        #endregion
    }
}
