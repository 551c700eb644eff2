/*
 * Gives a labelled input an editable label: the label is a text box whose edits raise the same
 * change notification as the input value, and whose text is saved and loaded under LabelTag next
 * to that value. The localized label text becomes the text box's cue instead of its content. Tag
 * production also requires a filled label whenever LabelTag is set.
 */
using System.ComponentModel;
using VelnoTro.Config;
using VelnoTro.Local;
using VelnoTro.Utils;
using JetBrains.Annotations;

namespace VelnoTro.Controls
{
    public abstract class EditableLabelledInputContainer
        : LabelledInputContainer
    {
        #region Label logic

        protected override void CreateLabelComponent()
        {
            Lbl = new System.Windows.Forms.TextBox();
            Lbl.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            // Label edits go through InputTextChangedHandler, so the dispatcher treats them like
            // edits of the value itself.
            Lbl.TextChanged += InputTextChangedHandler;
        }

        public override void SaveToFile(cIni iniFile)
        {
            base.SaveToFile(iniFile);
            SaveLabelToFile(iniFile);
        }

        public override void LoadFromFile(cIni iniFile)
        {
            base.LoadFromFile(iniFile);
            LoadLabelFromFile(iniFile);
        }

        private void SaveLabelToFile(cIni iniFile)
        {
            // Without LabelTag the label is not persisted. The label text goes into the shared
            // inputs section, not the IniFileSection used for the value.
            if (string.IsNullOrEmpty(LabelTag)) return;
            iniFile.WriteValue(Configuration.Const_File_Inputs_Section,
                               LabelTag,
                               Lbl.Text);
        }

        private void LoadLabelFromFile(cIni iniFile)
        {
            if (string.IsNullOrEmpty(LabelTag)) return;
            string lLabel
                = iniFile.ReadValue(Configuration.Const_File_Inputs_Section,
                                    LabelTag, string.Empty);
            // A missing key reads as an empty string, which clears the label.
            SetLabelText(lLabel);
        }
        #endregion

        #region ITextAssignable Members

        public override void AssignProperTexts()
        {
            string tLabel = "";

            if (ParentModule != null)
            {
                tLabel = TEXT.GetProperFieldAttribute(TagVelnotro, "label",
                                                      ParentModule.
                                                          ModuleInfo.ModuleName);
            }

            var lCTb = Lbl as System.Windows.Forms.TextBox;
            // Only a text box can show a cue. The localized text stays empty when no parent module
            // is assigned.
            if (lCTb != null) CueProvider.SetCue(lCTb, tLabel);
        }

        #endregion

        public string LabelTag { get; set; }

        [Browsable(false)]
        public override string ProduceTags
        {
            get
            {
                // An empty result means the input contributes no tag: there is no TagVelnotro, the
                // value is empty, or LabelTag is set and the label is empty.
                if (string.IsNullOrEmpty(TagVelnotro)) return string.Empty;
                if (StringValue == string.Empty) return string.Empty;
                if (!string.IsNullOrEmpty(LabelTag))
                    if (Lbl.Text == string.Empty) return string.Empty;
                return TagVelnotro;
            }
        }
    }
}
