using System.ComponentModel;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Core.Interfaces;

namespace VelnoTro.Controls
{
    /// <summary>
    /// Root of the input controls: the tag (raising TagChanged), the value as a string over the
    /// Get/Set/DefaultStringValue of each input, the module the control was created in, and the
    /// modules dispatcher every input reaches for the status line.
    /// </summary>
    public abstract class AbstractInputContainer : UserControl, ITaggedInput
    {
        private static IModulesDispatcher _modulesDispatcher;

        public static void RegisterModulesDispatcher(IModulesDispatcher md)
        {
            _modulesDispatcher = md;
        }

        public static IModulesDispatcher GetModulesDispatcher()
        {
            return _modulesDispatcher;
        }

        protected AbstractInputContainer()
        {
            ParentModuleTagAtCreation = InputsDispatcher.GetActiveModuleTag();
        }

        [Browsable(false)]
        public string ParentModuleTagAtCreation { get; set; }

        public event TagChangedDelegate TagChanged;

        string _tagVelnotro;

        public string TagVelnotro
        {
            get { return _tagVelnotro; }
            set
            {
                string oldTag = _tagVelnotro;
                _tagVelnotro = value;
                var tagChanged = TagChanged;
                if (tagChanged != null) tagChanged(this, oldTag, value);
            }
        }

        public abstract string GetStringValue();

        public abstract void SetStringValue(string value);

        public abstract string DefaultStringValue();

        public string StringValue
        {
            get { return GetStringValue(); }
            set { SetStringValue(value); }
        }

        /// <summary>
        /// The option tags this input gives the validators: its tag while it holds a value.
        /// </summary>
        [Browsable(false)]
        public virtual string ProduceTags
        {
            get
            {
                if (string.IsNullOrEmpty(TagVelnotro)) return string.Empty;
                return StringValue.Trim() == string.Empty ? string.Empty : TagVelnotro;
            }
        }

        protected string IniFileSection
        {
            get { return Configuration.Const_File_Inputs_Section; }
        }

        protected void SetModuleStatusText(string text)
        {
            var md = GetModulesDispatcher();
            if (md == null || md.GetCurrentModule() == null) return;
            md.GetCurrentModule().SetStatusText(text);
        }
    }
}
