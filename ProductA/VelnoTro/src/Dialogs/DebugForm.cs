/*
 * Shows a read-only text of support details gathered when the form is built: program, settings and
 * session locations, local and web versions, language, installation ID, system, runtime and
 * process time. Both the Close button and Esc shut it.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using VelnoTro.Config;

namespace VelnoTro.Dialogs
{
    /// <summary>
    /// Diagnostic information for support, opened from the About box: where the program, its
    /// settings and its session are, the versions and the installation ID.
    /// </summary>
    public class DebugForm : Form
    {
        private TextBox InfoTextBox;
        private Button BtnClose;

        public DebugForm()
        {
            InitializeComponent();
            // The text is filled once here and does not update while the form stays open.
            InfoTextBox.Text = CollectInfo();
        }

        /// <summary>
        /// Each value is appended as a "label: value" line in a fixed order, exactly as the
        /// Configuration call returns it.
        /// </summary>
        private static string CollectInfo()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Program folder: " + Configuration.ProgramDirectory);
            sb.AppendLine("Settings file: " + Configuration.ConfigFileName());
            sb.AppendLine("Session folder: " + VelnoTro_Session.SessionFolder);
            sb.AppendLine("Session redirected: " + VelnoTro_Session.SessionIsRedirected);
            sb.AppendLine("Version: " + Configuration.GetLocalExe_Version());
            sb.AppendLine("Web version: " + Configuration.GetRemoteExeVersion);
            sb.AppendLine("Language: " + Configuration.GetVelnoTroLanguage());
            sb.AppendLine("Installation ID: " + Configuration.GetThisInstallationID());
            sb.AppendLine("System: " + Configuration.GetWinVersion());
            sb.AppendLine("Runtime: " + Environment.Version);
            sb.AppendLine("Process time: " + Configuration.GetProcessTime());
            return sb.ToString();
        }

        private void BtnCloseClick(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            InfoTextBox = new TextBox();
            BtnClose = new Button();
            SuspendLayout();
            // 
            // InfoTextBox
            // 
            InfoTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            InfoTextBox.Location = new Point(12, 12);
            InfoTextBox.Multiline = true;
            InfoTextBox.Name = "InfoTextBox";
            InfoTextBox.ReadOnly = true;
            InfoTextBox.ScrollBars = ScrollBars.Both;
            InfoTextBox.Size = new Size(560, 300);
            InfoTextBox.TabIndex = 1;
            InfoTextBox.WordWrap = false;
            // 
            // BtnClose
            // 
            BtnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtnClose.DialogResult = DialogResult.Cancel;
            BtnClose.Location = new Point(497, 322);
            BtnClose.Name = "BtnClose";
            BtnClose.Size = new Size(75, 25);
            BtnClose.TabIndex = 0;
            BtnClose.Text = "Close";
            BtnClose.Click += BtnCloseClick;
            // 
            // DebugForm
            // 
            CancelButton = BtnClose;
            ClientSize = new Size(584, 359);
            Controls.Add(BtnClose);
            Controls.Add(InfoTextBox);
            Name = "DebugForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Debug information";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
