/*
 * Shows every installed module with a check box, all checked at first. SwitchModulesOff turns a
 * list of tags into check states, and GetModulesOffTags turns the states back into a list. The
 * ItemCheck guard runs for user clicks and for SwitchModulesOff alike, so the last checked module
 * can never be cleared.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Local;
using VelnoTro.Modules.Manager;

namespace VelnoTro.Dialogs
{
    /// <summary>
    /// Lets the user switch installed modules on and off. The switched-off modules are kept as a
    /// space-separated list of tags (MODULES/SwitchedOff); at least one module stays on.
    /// </summary>
    public class ModulesManagerForm : Form
    {
        private const string IniSection = "MODULES_MANAGER";
        private Label LblInfo;
        private CheckedListBox ModulesList;
        private Button BtnOK;

        public ModulesManagerForm()
        {
            InitializeComponent();
            LanguageManager.AdjustFormRightToLeft(this);
            Text = TEXT.GetInterface(IniSection, "ModulesManagerForm");
            LblInfo.Text = TEXT.GetInterface(IniSection, "LblInfo");
            BtnOK.Text = TEXT.GetInterface(IniSection, "BtnOK");
            foreach (ModuleEntry entry in ModulesListProvider.GetModuleEntries())
                ModulesList.Items.Add(entry, true);
        }

        /// <summary>
        /// Unchecks the modules whose tags are listed (space-separated).
        /// </summary>
        public void SwitchModulesOff(string tags)
        {
            // The list is lower-cased and split on whitespace, so a module matches only if its
            // ModuleTag is itself lower-case; null counts as no tags.
            var off = new List<string>((tags ?? string.Empty).ToLower().Split());
            // SetItemChecked raises ItemCheck, so the guard applies here too. For example, with
            // three modules all listed, the first two are cleared and the third stays checked.
            for (int i = 0; i < ModulesList.Items.Count; i++)
                ModulesList.SetItemChecked(i, !off.Contains(((ModuleEntry) ModulesList.Items[i]).ModuleTag));
        }

        public string GetModulesOffTags()
        {
            string off = string.Empty;
            for (int i = 0; i < ModulesList.Items.Count; i++)
                if (!ModulesList.GetItemChecked(i))
                    off += " " + ((ModuleEntry) ModulesList.Items[i]).ModuleTag;
            // Each tag is added with a leading space and Trim removes the first one: "" + " a" + "
            // c" gives "a c". With every module on, the result is empty.
            return off.Trim();
        }

        private void ModulesList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The last module that is on can't be switched off.
            if (e.NewValue == CheckState.Unchecked && ModulesList.CheckedIndices.Count <= 1)
                e.NewValue = CheckState.Checked;
        }

        private void InitializeComponent()
        {
            LblInfo = new Label();
            ModulesList = new CheckedListBox();
            BtnOK = new Button();
            SuspendLayout();
            // 
            // LblInfo
            // 
            LblInfo.Location = new Point(12, 9);
            LblInfo.Name = "LblInfo";
            LblInfo.Size = new Size(360, 32);
            LblInfo.Text = "Modules";
            // 
            // ModulesList
            // 
            ModulesList.CheckOnClick = true;
            ModulesList.Location = new Point(12, 44);
            ModulesList.Name = "ModulesList";
            ModulesList.Size = new Size(360, 214);
            ModulesList.TabIndex = 0;
            ModulesList.ItemCheck += ModulesList_ItemCheck;
            // 
            // BtnOK
            // 
            BtnOK.DialogResult = DialogResult.OK;
            BtnOK.Location = new Point(272, 268);
            BtnOK.Name = "BtnOK";
            BtnOK.Size = new Size(100, 24);
            BtnOK.TabIndex = 1;
            BtnOK.Text = "OK";
            BtnOK.UseVisualStyleBackColor = true;
            // 
            // ModulesManagerForm
            // 
            AcceptButton = BtnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(384, 304);
            Controls.Add(BtnOK);
            Controls.Add(ModulesList);
            Controls.Add(LblInfo);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ModulesManagerForm";
            ShowInTaskbar = true;
            Text = "Modules";
            ResumeLayout(false);
        }
    }
}
