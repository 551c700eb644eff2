using VelnoTro.Core.Interfaces;
using VelnoTro.Local;

namespace VelnoTro.Controls.InputControls
{
    /// <summary>
    /// For the SingleVariableLookUps, WordLookUps, NamedSummaryLookUps
    /// This encapsulates the parameters that describe the type of lookup and the section which were used last time etc.
    /// These parameters are read when the instance is created.
    /// </summary>
    public class VariableInputParameters : IVariableInputParameters
    {
        private readonly string _section = string.Empty;
        private readonly string _moduletag = string.Empty;
        private bool _allowMultiVarSelect;
        private bool _allowConstants = true;
        private bool _allowFactorVariables =  true;
        private string _level = string.Empty;

        /// <summary>
        /// constructor - parameter selection for the helper box (AddDiagnosticsDialog)
        /// </summary>
        /// <param name="argSection"></param>
        /// <param name="argModuleTag"></param>
        public VariableInputParameters(string argSection, string argModuleTag)
        {
            _section = argSection;
            _moduletag = argModuleTag;
            ReadFromIniFiles();
        }

        /// <summary>
        /// Get the parameters which will tell us what sort of lookup methods should be used
        /// </summary>
        private void ReadFromIniFiles()
        {
            // Constants and factor variables are allowed unless the saved value is something other
            // than "1".
            _allowConstants = GetSavedValue("const", "1") == "1";
            _allowFactorVariables = GetSavedValue("factor", "1") == "1";
            // Inverted on purpose by the comparison: multi-variable selection is enabled only when
            // the saved "words" value differs from "1", so the default "1" disables it.
            _allowMultiVarSelect = GetSavedValue("words", "1") != "1";
            // Level falls back to an empty string when nothing is saved for this section and
            // module.
            _level = TEXT.ReadAdjustableProperty(_section, _moduletag, "LEVEL", "");
        }

        public bool AllowMultiVarSelect
        {
            get { return _allowMultiVarSelect; }
        }

        public bool AllowConstants
        {
            get { return _allowConstants; }
        }

        public bool AllowFactorVariables
        {
            get { return _allowFactorVariables; }
        }

        public string Level { get { return _level; } }

        private string GetSavedValue(string parameter, string defvalue)
        {
            var Value_ = TEXT.ReadAdjustableProperty(_section, _moduletag, parameter, defvalue);
            return Value_;
        }
    }
}
