/*
 * Hosts a RadioGroupControl inside the boxed input container and forwards value, width and flow
 * settings to it. InitializeInput creates the editor and wires the container's size and tag events
 * and the editor's selection event, so it has to run before any member that reads _editor. When
 * the container resizes, its client width is pushed to the editor. Tag changes are copied onto the
 * editor. Selection changes come back up as SelectionChanged and then as a generic text change.
 */
using System;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;

namespace VelnoTro.Controls.InputControls
{
    public class BoxedRadioInput : BoxedInputContainer
    {
        private RadioGroupControl _editor;

        public event RadioGroupSelectionChange SelectionChanged;

        /// <summary>
        /// Every other member dereferences _editor, so calling them before this method throws a
        /// NullReferenceException.
        /// </summary>
        public override void InitializeInput()
        {

            this._editor = new RadioGroupControl();

            this._editor.Location = new System.Drawing.Point(3, 3);

            ActiveInput = _editor;

            this.SizeChanged += new EventHandler(BoxedRadioInputSizeChanged);
            this.TagChanged += BoxedRadioInputTagChanged;

            _editor.SelectionChanged += EditorSelectionChanged;
        }

        public override void AssignProperTexts()
        {
            string moduleTag;

            // The module tag is read once and serves two purposes: it looks up this control's
            // "label" field attribute, and it is handed to the editor before LocalizeRadioButtons
            // so the button texts resolve in the same module.
            moduleTag = ParentModuleTag();
            SetLabelText(TEXT.GetProperFieldAttribute(this.TagVelnotro, "label", moduleTag));
            _editor.SetModuleTag(moduleTag);
            _editor.LocalizeRadioButtons();
        }

        #region gettersSetters
        public override string DefaultStringValue()
        {
            // An empty string is the default value, meaning no button is selected.
            return "";
        }

        public override void SetStringValue(string v)
        {
            _editor.SetStringValue(v);
        }

        public override string GetStringValue()
        {
            return _editor.StringValue;
        }

        /// <summary>
        /// Use this command to set default width of every button in the group in pixels.
        /// </summary>
        public int ControlWidth
        {
            get
            {
                return this._editor.ButtonWidth;
            }
            set
            {
                this._editor.SetWidth(value);
            }
        }

        public FlowDirection ButtonsFlow
        {
            get
            {
                return _editor.ButtonsFlow;
            }
            set
            {
                _editor.ButtonsFlow = value;
            }
        }
        #endregion gettersSetters

        #region auto width
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                // GrowAndShrink is set on this control, the holder and the editor before AutoSize
                // is applied, so the box can shrink as well as grow. The cast below throws
                // InvalidCastException if Holder is not a GroupBox.
                AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                base.AutoSize = value;
                ((GroupBox)this.Holder).AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                _editor.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.Holder.AutoSize = value;
                _editor.AutoSize = value;
            }
        }
        public override System.Drawing.Size MaximumSize
        {
            get
            {
                return base.MaximumSize;
            }
            // Assigned values are ignored, so the maximum always stays at the base value.
            set { }
        }
        public override System.Drawing.Size MinimumSize
        {
            get
            {
                return base.MinimumSize;
            }
            // Assigned values are ignored here as well, leaving the base minimum in force.
            set { }
        }

        private void BoxedRadioInputSizeChanged(object sender, EventArgs e)
        {
            // The editor's width is set to the container's client width before _Resize is called
            // on it.
            this._editor.SetWidth(this.ClientSize.Width);
            this._editor._Resize();

        }
        private void BoxedRadioInputTagChanged(object sender, string oldTag, string newTag)
        {
            _editor.Tag_VelnoTro = TagVelnotro;
        }
        #endregion auto width


        private void EditorSelectionChanged(int newButtonIndex)
        {
            // Subscribers receive the new index first. The text-changed handler then runs even
            // when nobody is subscribed.
            if (this.SelectionChanged != null)
                this.SelectionChanged(newButtonIndex);
            InputTextChangedHandler(this, new EventArgs());
        }

        public override string ProduceTags
        {
            get
            {
                // The produced tags are simply the current string value.
                return StringValue;
            }
        }

        public override void ClearErrorCondition()
        {
        }

        public override void SetErrorCondition()
        {
            throw new NotImplementedException("SetErrorCondition() is not implemented for BoxedRadioInput");
        }
    }

}
