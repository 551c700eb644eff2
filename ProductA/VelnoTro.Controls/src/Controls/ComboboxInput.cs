using System;
using System.Windows.Forms;

namespace VelnoTro.Controls
{
    /// <summary>
    /// Labelled drop-down of the options listed under the field's "Items" parameter; the value is
    /// the tag of the chosen option.
    /// </summary>
    public class ComboboxInput : NonEditableLabelledInputContainer
    {
        public ComboboxInput()
        {
            TagChanged += ComboboxInputTagChanged;
        }

        private DorvaliaCB Combo
        {
            get { return (DorvaliaCB)ActiveInput; }
        }

        public override void InitializeInput()
        {
            var cb = new DorvaliaCB { DropDownStyle = ComboBoxStyle.DropDownList };
            cb.SelectedIndexChangedF += InputTextChangedHandler;
            ActiveInput = cb;
        }

        void ComboboxInputTagChanged(object sender, string oldTag, string newTag)
        {
            Combo.ParentModuleTagAtCreation = ParentModuleTagAtCreation;
            Combo.TagVelnotro = TagVelnotro;
        }

        public override string GetStringValue()
        {
            return Combo.StringValue;
        }

        public override void SetStringValue(string value)
        {
            Combo.StringValue = value;
        }

        public override string DefaultStringValue()
        {
            return string.Empty;
        }

        /// <summary>
        /// Its tag and "TAG.item" of the chosen item; the "-1" of no choice gives no item.
        /// </summary>
        public override string ProduceTags
        {
            get
            {
                string tags = base.ProduceTags;
                if (tags == string.Empty || StringValue == "-1") return tags;
                return tags + " " + TagVelnotro + "." + StringValue;
            }
        }
    }

    /// <summary>
    /// Labelled check box; the value is "1" when checked, else "0".
    /// </summary>
    public class BinaryInput : NonEditableLabelledInputContainer
    {
        private CheckBox Box
        {
            get { return (CheckBox)ActiveInput; }
        }

        public override void InitializeInput()
        {
            var box = new CheckBox();
            box.CheckedChanged += InputTextChangedHandler;
            ActiveInput = box;
        }

        public override string GetStringValue()
        {
            return Box.Checked ? "1" : "0";
        }

        public override void SetStringValue(string value)
        {
            Box.Checked = value == "1";
        }

        public override string DefaultStringValue()
        {
            return "0";
        }

        public override string ProduceTags
        {
            get { return Box.Checked ? TagVelnotro : string.Empty; }
        }
    }
}
