/*
 * Lets the user pick one of the enabled modules, with the current one preselected and a
 * description of the selection shown beside the list. The caller reads ModuleTag after the dialog
 * closes; it is empty when nothing is selected.
 */
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Local;
using VelnoTro.Modules.Manager;

namespace VelnoTro.Dialogs
{
    /// <summary>
    /// Asks which enabled module to work in. "Don't ask again" is written at once
    /// (DIALOGS/DontAskModule), also when the dialog is cancelled.
    /// </summary>
    public class ModuleChoiceForm : Form
    {
        private const string IniSection = "MODULE_CHOICE";
        private Label LblChoose;
        private ListBox ModulesList;
        private TextBox DescriptionTB;
        private CheckBox DontAskCB;
        private Button BtnOK;
        private Button BtnCancel;

        public ModuleChoiceForm(string currentTag)
        {
            InitializeComponent();
            LanguageManager.AdjustFormRightToLeft(this);
            Text = TEXT.GetInterface(IniSection, "ModuleChoiceForm");
            LblChoose.Text = TEXT.GetInterface(IniSection, "LblChoose");
            DontAskCB.Text = TEXT.GetInterface(IniSection, "DontAskCB");
            BtnOK.Text = TEXT.GetInterface(IniSection, "BtnOK");
            BtnCancel.Text = TEXT.GetInterface(IniSection, "BtnCancel");
            // The CheckedChanged handler is already attached, so a stored true writes the same
            // value back at once.
            DontAskCB.Checked = Configuration.ReadBoolValue("DIALOGS", "DontAskModule", false);

            // Split() splits on whitespace, and tags without a ModuleEntry are skipped, so list
            // positions can differ from positions in the string.
            foreach (string tag in ModulesDispatcher.EnabledModulesString.Split())
            {
                ModuleEntry entry = ModulesListProvider.GetModuleEntryByTag(tag);
                if (entry == null) continue;
                int i = ModulesList.Items.Add(entry);
                // Preselecting the entry for currentTag also fills the description through
                // SelectedIndexChanged.
                if (tag == currentTag)
                    ModulesList.SelectedIndex = i;
            }
            // Falls back to the first module when currentTag is not in the list; with no modules
            // nothing is selected.
            if (ModulesList.SelectedIndex < 0 && ModulesList.Items.Count > 0)
                ModulesList.SelectedIndex = 0;
        }

        public string ModuleTag
        {
            get
            {
                var entry = ModulesList.SelectedItem as ModuleEntry;
                return entry == null ? string.Empty : entry.ModuleTag;
            }
        }

        private void ModulesList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            DescriptionTB.Text = ModulesProtoFactory.GetModuleDescription(ModuleTag);
            // OK stays enabled only while a ModuleEntry is selected.
            BtnOK.Enabled = ModuleTag != string.Empty;
        }

        private void DontAskCB_CheckedChanged(object sender, System.EventArgs e)
        {
            Configuration.WriteStringValue("DIALOGS", "DontAskModule", DontAskCB.Checked ? "1" : "0");
        }

        private void InitializeComponent()
        {
            LblChoose = new Label();
            ModulesList = new ListBox();
            DescriptionTB = new TextBox();
            DontAskCB = new CheckBox();
            BtnOK = new Button();
            BtnCancel = new Button();
            SuspendLayout();
            // 
            // LblChoose
            // 
            LblChoose.Location = new Point(12, 9);
            LblChoose.Name = "LblChoose";
            LblChoose.Size = new Size(460, 18);
            LblChoose.Text = "Select a module";
            // 
            // ModulesList
            // 
            ModulesList.Location = new Point(12, 30);
            ModulesList.Name = "ModulesList";
            ModulesList.Size = new Size(220, 212);
            ModulesList.TabIndex = 0;
            ModulesList.SelectedIndexChanged += ModulesList_SelectedIndexChanged;
            ModulesList.DoubleClick += (s, e) => { if (ModuleTag != string.Empty) DialogResult = DialogResult.OK; };
            // 
            // DescriptionTB
            // 
            DescriptionTB.Location = new Point(242, 30);
            DescriptionTB.Multiline = true;
            DescriptionTB.Name = "DescriptionTB";
            DescriptionTB.ReadOnly = true;
            DescriptionTB.Size = new Size(230, 212);
            DescriptionTB.TabStop = false;
            // 
            // DontAskCB
            // 
            DontAskCB.Location = new Point(12, 252);
            DontAskCB.Name = "DontAskCB";
            DontAskCB.Size = new Size(250, 24);
            DontAskCB.TabIndex = 1;
            DontAskCB.Text = "Don't ask again";
            DontAskCB.CheckedChanged += DontAskCB_CheckedChanged;
            // 
            // BtnOK
            // 
            BtnOK.DialogResult = DialogResult.OK;
            BtnOK.Location = new Point(282, 252);
            BtnOK.Name = "BtnOK";
            BtnOK.Size = new Size(90, 24);
            BtnOK.TabIndex = 2;
            BtnOK.Text = "OK";
            BtnOK.UseVisualStyleBackColor = true;
            // 
            // BtnCancel
            // 
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnCancel.Location = new Point(382, 252);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Size = new Size(90, 24);
            BtnCancel.TabIndex = 3;
            BtnCancel.Text = "Cancel";
            BtnCancel.UseVisualStyleBackColor = true;
            // 
            // ModuleChoiceForm
            // 
            AcceptButton = BtnOK;
            CancelButton = BtnCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(484, 288);
            Controls.Add(BtnCancel);
            Controls.Add(BtnOK);
            Controls.Add(DontAskCB);
            Controls.Add(DescriptionTB);
            Controls.Add(ModulesList);
            Controls.Add(LblChoose);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ModuleChoiceForm";
            Text = "VelnoTro";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
