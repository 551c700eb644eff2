/*
 * Lets the user pick a target folder, then copies the program directory into a VelnoTro subfolder
 * there while a small window names each top-level file or folder as it is copied. The copy leaves
 * out the running program's portable settings folder and then creates an empty folder of the same
 * name, so the copy starts with fresh portable settings. Errors are logged and shown in a message
 * box, and on both paths the progress window is closed before any message appears.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Core.Utils;
using VelnoTro.Local;

namespace VelnoTro.Utils
{
    /// <summary>
    /// Copies the program onto a chosen folder (e.g. a USB stick) as a portable version: the copy
    /// holds an empty "portable" folder beside its executable, so it keeps its settings there
    /// (Configuration.GetPortableFolder) instead of in the user's AppData.
    /// </summary>
    public class CreatePortableForm : Form
    {
        private const string IniSection = "PORTABLE_FORM";
        public const string CopyFolderName = "VelnoTro";
        private Label LblCopying;
        private Label LblFile;

        public CreatePortableForm()
        {
            InitializeComponent();
            TEXT.FormLocalizeRecursive(this, IniSection);
            LblFile.Text = string.Empty;
        }

        public static void CreatePortable()
        {
            string target;
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = TEXT.GetInterface(IniSection, "const_choosefolder");
                // Cancelling the folder dialog ends here, before any form is created or anything
                // is copied.
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                target = dialog.SelectedPath;
            }

            var form = new CreatePortableForm();
            form.Show();
            try
            {
                // ShowItem is passed as the callback, so the window's label changes before each
                // item is copied.
                string copy = CreatePortable(target, form.ShowItem);
                form.Close();
                MessageBox.Show(string.Format(TEXT.GetInterface(IniSection, "const_created"), copy), "VelnoTro");
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                form.Close();
                MessageBox.Show(ex.Message, "VelnoTro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies the program folder into targetFolder\VelnoTro, leaving out the program's own
        /// portable settings, and makes the copy's empty portable folder. Returns the copy's folder.
        /// </summary>
        public static string CreatePortable(string targetFolder, Action<string> showItem = null)
        {
            var source = new DirectoryInfo(Configuration.ProgramDirectory);
            var copy = new DirectoryInfo(Path.Combine(targetFolder, CopyFolderName));
            string portableName = new DirectoryInfo(Configuration.GetPortableFolder()).Name;
            // Throws when the copy folder is the program folder itself, for example when C:\Tools
            // is chosen while the program runs from C:\Tools\VelnoTro. The check ignores case and
            // trailing separators.
            if (copy.FullName.TrimEnd(Path.DirectorySeparatorChar).Equals(source.FullName.TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException(TEXT.GetInterface(IniSection, "const_samefolder"));
            }
            // Create does nothing when the folder already exists, and the copies below overwrite
            // files that have the same names.
            copy.Create();

            foreach (FileInfo fi in source.GetFiles())
            {
                if (showItem != null) showItem(fi.Name);
                fi.CopyTo(Path.Combine(copy.FullName, fi.Name), true);
            }
            foreach (DirectoryInfo sub in source.GetDirectories())
            {
                // The only folder skipped is a direct subfolder whose name equals the last segment
                // of the portable folder's path.
                if (sub.Name == portableName)
                {
                    continue;
                }
                if (showItem != null) showItem(sub.Name);
                UFile.CopyDirectory(sub, copy.CreateSubdirectory(sub.Name));
            }

            copy.CreateSubdirectory(portableName);
            return copy.FullName;
        }

        private void ShowItem(string name)
        {
            LblFile.Text = name;
            LblFile.Refresh();
            // The copy runs on the UI thread, so DoEvents is what lets the window repaint between
            // items.
            Application.DoEvents();
        }

        private void InitializeComponent()
        {
            LblCopying = new Label();
            LblFile = new Label();
            SuspendLayout();
            // 
            // LblCopying
            // 
            LblCopying.Location = new Point(12, 12);
            LblCopying.Name = "LblCopying";
            LblCopying.Size = new Size(360, 20);
            LblCopying.Text = "Copying the program:";
            // 
            // LblFile
            // 
            LblFile.Location = new Point(12, 36);
            LblFile.Name = "LblFile";
            LblFile.Size = new Size(360, 20);
            // 
            // CreatePortableForm
            // 
            ClientSize = new Size(384, 70);
            ControlBox = false;
            Controls.Add(LblFile);
            Controls.Add(LblCopying);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "CreatePortableForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Portable version";
            ResumeLayout(false);
        }
    }
}
