/*
 * Builds a small fixed informational dialog whose designer texts are then localized from the
 * BROWSER_WARNING_FORM section. Its OK button ends it through both its DialogResult and the click
 * handler, and it is also the accept button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Local;

namespace VelnoTro.Dialogs
{
    /// <summary>
    /// Shown before the tables browser: the tables and previews in the browser are examples made
    /// from sample data, not results of the user's own data.
    /// </summary>
    public class TablesBrowserWarningForm : Form
    {
        private const string IniSection = "BROWSER_WARNING_FORM";
        private PictureBox pictureBox1;
        private Label LblWarning;
        private Button BtnOk;

        public TablesBrowserWarningForm()
        {
            InitializeComponent();
            // Called after InitializeComponent so that the controls and their designer texts exist
            // when localization walks the form.
            TEXT.FormLocalizeRecursive(this, IniSection);
            pictureBox1.Image = SystemIcons.Information.ToBitmap();
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            pictureBox1 = new PictureBox();
            LblWarning = new Label();
            BtnOk = new Button();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            SuspendLayout();
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new Point(12, 12);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(32, 32);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabStop = false;
            // 
            // LblWarning
            // 
            LblWarning.Location = new Point(56, 12);
            LblWarning.Name = "LblWarning";
            LblWarning.Size = new Size(380, 60);
            LblWarning.TabIndex = 1;
            LblWarning.Text = "The tables and pictures shown in the browser are examples made from sample data.";
            // 
            // BtnOk
            // 
            BtnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtnOk.DialogResult = DialogResult.OK;
            BtnOk.Location = new Point(361, 80);
            BtnOk.Name = "BtnOk";
            BtnOk.Size = new Size(75, 25);
            BtnOk.TabIndex = 0;
            BtnOk.Text = "OK";
            BtnOk.Click += BtnOkClick;
            // 
            // TablesBrowserWarningForm
            // 
            AcceptButton = BtnOk;
            ClientSize = new Size(448, 117);
            Controls.Add(BtnOk);
            Controls.Add(LblWarning);
            Controls.Add(pictureBox1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TablesBrowserWarningForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Tables browser";
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ResumeLayout(false);
        }
    }
}
