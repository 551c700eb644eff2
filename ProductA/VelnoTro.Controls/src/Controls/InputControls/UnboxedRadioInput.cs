/*
 * An input container that hosts a RadioGroupControl in its panel holder and exposes it as the
 * active input. The group's string value is the tag of the checked button. TagVelnotro changes are
 * pushed into the group, which rebuilds its buttons. Selection changes are re-raised as
 * SelectionChanged, and the container's text-changed handling runs afterwards. Sizing properties
 * are forwarded to the group, so the container follows the group's computed size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Controls.InputControls
{
    /// <summary>
    /// This represents a group of radiobuttons
    /// </summary>
    public class UnboxedRadioInput : TrivialInputContainer
    {
        private RadioGroupControl _editor;

        public event RadioGroupSelectionChange SelectionChanged;

        public override void InitializeInput()
        {
            // InitializeInput has to run first, because most members dereference _editor without a
            // null check.
            _editor = new RadioGroupControl();
            ActiveInput = _editor;
            _editor.AutoSize = true;
            SizeChanged += UnboxedRadioInputSizeChanged;
            TagChanged += UnboxedRadioInputTagChanged;
            _editor.SelectionChanged += EditorSelectionChanged;
        }

        public override void AssignProperTexts()
        {
            // The group keeps this module tag for its hover hints, while its button labels are
            // resolved through the active module tag.
            var tmpmoduleTag = ParentModuleTag();
            _editor.SetModuleTag(tmpmoduleTag);
            _editor.LocalizeRadioButtons();
        }

        public override string DefaultStringValue()
        {
            // Gives "-1" when there is no group or it has no items; otherwise it gives the first
            // item tag, which is the button the group checks by default.
            if (null == _editor) return "-1";
            if (null == _editor.GetItems()) return "-1";
            return _editor.GetItems().Length == 0 ? "-1" : _editor.GetItems()[0];
        }

        public override void SetStringValue(string v)
        {
            _editor.SetStringValue(v);
        }

        public override string GetStringValue()
        {
            return _editor.StringValue;
        }

        public override void ClearErrorCondition()
        {
        }

        public override void SetErrorCondition()
        {
            throw new NotImplementedException("SetErrorCondition() is not implemented for UnboxedRadioInput");
        }

        public int ControlWidth
        {
            get { return _editor.ButtonWidth; }
            set { _editor.SetWidth(value); }
        }

        public FlowDirection ButtonsFlow
        {
            get { return _editor.ButtonsFlow; }
            set { _editor.ButtonsFlow = value; }
        }

        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                // GrowAndShrink is set on the container, on the holder panel (a Panel, as
                // TrivialInputContainer creates it) and on the group, so every level shrinks as
                // well as grows with the group's computed size.
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                base.AutoSize = value;
                ((Panel)Holder).AutoSizeMode = AutoSizeMode.GrowAndShrink;
                _editor.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                Holder.AutoSize = value;
                _editor.AutoSize = value;
            }
        }

        public override Size MaximumSize
        {
            get { return base.MaximumSize; }
            // Assigned limits are dropped here, while the inner group sets its own minimum and
            // maximum when it auto-sizes.
            set {  }
        }

        public override Size MinimumSize
        {
            get { return base.MinimumSize; }
            set { }
        }

        private void UnboxedRadioInputSizeChanged(object sender, EventArgs e)
        {
            _editor._Resize();
        }

        private void UnboxedRadioInputTagChanged(object sender, string oldTag, string newTag)
        {
            // Setting the group's tag reloads its items, relabels them and checks the first
            // button.
            _editor.Tag_VelnoTro = TagVelnotro;
        }

        private void EditorSelectionChanged(int newButtonIndex)
        {
            // Listeners get the new button index before the container's text-changed handling
            // runs.
            if (null != SelectionChanged)
            {
                SelectionChanged(newButtonIndex);
            }

            // we need to make sure that selection and label both update immediately
            InputTextChangedHandler(this, new EventArgs());
        }

        public override string ProduceTags
        {
            get
            {
                return StringValue;
            }
        }
    }
}
