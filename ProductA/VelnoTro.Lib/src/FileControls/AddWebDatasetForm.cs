/*
 * Two dialogs that ask for the address of a web source, with texts looked up in the
 * WEBDATASET_FORM section. The base form lays out label and text box pairs in a two-column table
 * with the OK and Cancel row last. The derived form takes that button row off, adds its login and
 * password rows, and puts the buttons back, so the buttons always end the table.
 */
using System.Windows.Forms;
using VelnoTro.Local;

namespace VelnoTro.Lib.FileControls
{
    /// <summary>
    /// Asks for the address of a web dataset (or web project, by WebFormType).
    /// </summary>
    public class AddWebDatasetSimpleForm : Form
    {
        const string IniSection = "WEBDATASET_FORM";

        /// <summary>
        /// Protected so derived forms can add rows; each AddRow call fills both columns of one row.
        /// </summary>
        protected readonly TableLayoutPanel Grid = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
        private readonly TextBox _url = new TextBox { Dock = DockStyle.Fill, Width = 360 };

        public AddWebDatasetSimpleForm() : this(WebFormType.Data)
        {
        }

        public AddWebDatasetSimpleForm(WebFormType formType)
        {
            // Only the Project type changes the form, and only its title.
            Text = TEXT.GetInterface(IniSection, formType == WebFormType.Project ? "title_project" : "title_data");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(Grid);
            AddRow("url", _url);
            var ok = new Button { DialogResult = DialogResult.OK, Text = TEXT.GetInterface(IniSection, "ok") };
            var cancel = new Button { DialogResult = DialogResult.Cancel, Text = TEXT.GetInterface(IniSection, "cancel") };
            // Right-to-left flow with Cancel added first puts OK to the left of Cancel at the
            // right edge.
            var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Grid.Controls.Add(buttons);
            // The button row spans both columns.
            Grid.SetColumnSpan(buttons, 2);
            // Enter presses OK and Escape presses Cancel; both close the dialog through their
            // DialogResult.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected void AddRow(string labelKey, TextBox box)
        {
            Grid.Controls.Add(new Label { Text = TEXT.GetInterface(IniSection, labelKey), AutoSize = true, Anchor = AnchorStyles.Left });
            Grid.Controls.Add(box);
        }

        public string URL
        {
            // Trimmed, unlike Login and the passwords, which are returned as typed.
            get { return _url.Text.Trim(); }
        }
    }

    /// <summary>
    /// The web dataset form that also asks for the login, the password and the content password.
    /// </summary>
    public class AddWebDatasetForm : AddWebDatasetSimpleForm
    {
        private readonly TextBox _login = new TextBox { Dock = DockStyle.Fill };
        /// <summary>
        /// Both password boxes mask their text with the system password character.
        /// </summary>
        private readonly TextBox _password = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        private readonly TextBox _contentPassword = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };

        public AddWebDatasetForm() : this(WebFormType.Data)
        {
        }

        public AddWebDatasetForm(WebFormType formType) : base(formType)
        {
            // The base constructor added the button panel last, so it is the final control; it is
            // taken off and re-added so the new rows come before it.
            var buttons = Grid.Controls[Grid.Controls.Count - 1];
            Grid.Controls.Remove(buttons);
            AddRow("login", _login);
            AddRow("password", _password);
            AddRow("contentpassword", _contentPassword);
            Grid.Controls.Add(buttons);
            Grid.SetColumnSpan(buttons, 2);
        }

        public string Login { get { return _login.Text; } }
        public string Password { get { return _password.Text; } }
        public string ContentPassword { get { return _contentPassword.Text; } }
    }
}
