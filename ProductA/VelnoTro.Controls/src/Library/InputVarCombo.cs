/*
 * Two labelled inputs for picking variables, one with a fixed caption and one with an editable
 * caption, pass their value, multi-select flag and error display to a VarComponent.
 * InitializeInput creates that VarComponent as ActiveInput. Each later change of TagVelnotro then
 * configures it with the module tag, the input tag and the parameters for that tag.
 * InitializeInput must run before a tag is set, because the tag handler reads ActiveInput through
 * a cast and calls it at once.
 */
using System;
using System.ComponentModel;
using VelnoTro.Controls;
using VelnoTro.Controls.InputControls;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Library
{
    /// <summary>
    /// Labelled input that picks a Stata variable (or a varlist where multi-select is on) from the
    /// variables of the module's datasets; the editor is a VarComponent, which also checks the
    /// text and shows the error. The value is the space-separated names.
    /// </summary>
    public class InputVarCombo : NonEditableLabelledInputContainer, IInputVarComboMarkup
    {
        public InputVarCombo()
        {
            // The handler is hooked here, so every later assignment to TagVelnotro reconfigures
            // the VarComponent.
            TagChanged += InputVarComboTagChanged;
        }

        private VarComponent VarInput
        {
            get { return (VarComponent)ActiveInput; }
        }

        public override void InitializeInput()
        {
            var vc = new VarComponent();
            // Changes made in the VarComponent reach the container's InputTextChangedHandler, the
            // same way ComboboxInput and BinaryInput wire their controls.
            vc.StringValueChanged += InputTextChangedHandler;
            ActiveInput = vc;
        }

        /// <summary>
        /// Multi-variable, constant and factor flags and the collection (LEVEL) come from the
        /// field's parameters in the module's fields ini.
        /// </summary>
        void InputVarComboTagChanged(object sender, string oldTag, string newTag)
        {
            // A null or empty tag skips configuration, so the VarComponent keeps whatever settings
            // it already had.
            if (string.IsNullOrEmpty(TagVelnotro)) return;
            VarInput.SetModuleTag(ParentModuleTag());
            VarInput.SetInputTag(TagVelnotro);
            // The parameters are built from the same tag and module tag that were just given to
            // the VarComponent.
            VarInput.InitializeControlCommon(new VariableInputParameters(TagVelnotro, ParentModuleTag()));
        }

        /// <summary>
        /// EXTCombo.TakeSelectorItem walks up the parents to the nearest IInputVarComboMarkup. When
        /// this is true, a picked name is appended unless the text already holds it, so "age" plus
        /// "sex" gives "age sex". Otherwise the picked name replaces the text.
        /// </summary>
        public bool AllowMultiVarSelect
        {
            get { return VarInput.AllowMultiVarSelect; }
            set { VarInput.AllowMultiVarSelect = value; }
        }

        public override string GetStringValue()
        {
            return VarInput.GetStringValue();
        }

        public override void SetStringValue(string value)
        {
            VarInput.SetStringValue(value);
        }

        public override string DefaultStringValue()
        {
            return string.Empty;
        }

        public override void SetErrorCondition()
        {
            VarInput.SetErrorCondition();
        }

        public override void SetErrorCondition(string msg)
        {
            VarInput.SetErrorCondition(true, msg);
        }

        public override void ClearErrorCondition()
        {
            VarInput.ClearErrorCondition();
        }
    }

    /// <summary>
    /// InputVarCombo whose caption is an editable text box saved under LabelTag.
    /// </summary>
    public class InputVarComboEditable : EditableLabelledInputContainer, IInputVarComboMarkup
    {
        /// <summary>
        /// This class mirrors InputVarCombo step for step and differs only in its editable-caption
        /// base class, so a change to one usually belongs in both.
        /// </summary>
        public InputVarComboEditable()
        {
            TagChanged += InputVarComboTagChanged;
        }

        private VarComponent VarInput
        {
            get { return (VarComponent)ActiveInput; }
        }

        public override void InitializeInput()
        {
            var vc = new VarComponent();
            vc.StringValueChanged += InputTextChangedHandler;
            ActiveInput = vc;
        }

        void InputVarComboTagChanged(object sender, string oldTag, string newTag)
        {
            if (string.IsNullOrEmpty(TagVelnotro)) return;
            VarInput.SetModuleTag(ParentModuleTag());
            VarInput.SetInputTag(TagVelnotro);
            VarInput.InitializeControlCommon(new VariableInputParameters(TagVelnotro, ParentModuleTag()));
        }

        public bool AllowMultiVarSelect
        {
            get { return VarInput.AllowMultiVarSelect; }
            set { VarInput.AllowMultiVarSelect = value; }
        }

        public override string GetStringValue()
        {
            return VarInput.GetStringValue();
        }

        public override void SetStringValue(string value)
        {
            VarInput.SetStringValue(value);
        }

        public override string DefaultStringValue()
        {
            return string.Empty;
        }

        public override void SetErrorCondition()
        {
            VarInput.SetErrorCondition();
        }

        public override void SetErrorCondition(string msg)
        {
            VarInput.SetErrorCondition(true, msg);
        }

        public override void ClearErrorCondition()
        {
            VarInput.ClearErrorCondition();
        }
    }
}
