/*
 * Shows a registration dialog that asks for an email address when the configuration holds none.
 * IfUnregisteredAskToRegister is the entry point and opens the form modally only when no email is
 * on file. The form validates the address and passes it to UInternet.QuietlyRegisterEmailAddress.
 * On closing, it calls PreserveRegistration with the silent marker if no email is stored. On load,
 * a stored anonymous or silent marker counts as no email.
 */
using System;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Core.Config;
using VelnoTro.Local;
using VelnoTro.Utils;
using System.Drawing;

namespace VelnoTro
{
    public class RegistrationForm : Form
    {
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private TextBox TBoxMessage;
        private TextBox RegEmailTextBox;
        private Button BtnProceed;
        private Label LblSelect;
        private Label LblWelcome;
        string IniSection = "REGISTER_FORM";
        public RegistrationForm()
        {
            InitializeComponent();
            SplashForm.SubstituteCorner(pictureBox1);
            AdjustRightToLeft();
            // The controls are moved into the picture box so the transparent labels draw over its
            // image. The picture box sits at (0,0), so their form coordinates stay valid after the
            // move.
            AssignParent(pictureBox1);            
            SetDefaultFocus();
        }

        public static void IfUnregisteredAskToRegister()
        {
            // Any stored value counts as registered here, including the anonymous and silent
            // markers.
            var emailOnFile = Configuration.ReadStringValue(RegStatus.reg_section, "Email", string.Empty);
            if (!string.IsNullOrEmpty(emailOnFile))
            {
                return;
            }
            var registerform = new RegistrationForm {StartPosition = FormStartPosition.CenterScreen};            
            registerform.ShowDialog();
        }

        /// <summary>
        /// Under right-to-left layout, the button is aligned to the message's left edge and the
        /// labels to its right edge. With the message right at 13+539=552 and LblSelect width 258,
        /// LblSelect.Left becomes 552-6-258=288.
        /// </summary>
        private void AdjustRightToLeft()
        {
            LanguageManager.AdjustFormRightToLeft(this);
            if (!RightToLeftLayout)
            {
                return;
            }
            BtnProceed.Left = TBoxMessage.Left;
            LblSelect.Left = TBoxMessage.Right - 6 - LblSelect.Width;
            LblWelcome.Left = TBoxMessage.Right - (LblWelcome.Width) + 6;
        }

        private void AssignParent(Control C)
        {
            TBoxMessage.Parent = C;
            RegEmailTextBox.Parent = C;
            BtnProceed.Parent = C;
            LblSelect.Parent = C;
            LblWelcome.Parent = C;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            TEXT.FormLocalizeRecursive(this, IniSection);
            TBoxMessage.Text = TEXT.GetInterface(IniSection, "TBoxMessage");
            // The first three characters of the localized text are dropped.
            LblSelect.Text = TEXT.GetInterface(IniSection, "RadioEmailOption").Substring(3);
            string email = Configuration.ReadStringValue(RegStatus.reg_section, "Email", "");
            if ((email == RegStatus.anonymous_email || email == RegStatus.silent_email))
            {
                email = "";
            }
            if (email != "")
            {
                RegEmailTextBox.Text = email;
            }
            else
            {
                RegEmailTextBox.Text = TEXT.GetInterface(IniSection, "email_hint");
            }
            string emailCue = TEXT.GetInterface(IniSection, "email_cue");
            CueProvider.SetCue(RegEmailTextBox, emailCue);
            SetDefaultFocus(); 
        }

        /// <summary>
        /// An invalid address shows an error and keeps the form open. A valid one is submitted with
        /// a wait cursor, and Close then raises FormClosing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            var emailaddress = RegEmailTextBox.Text;
            if (!UInternet.IsValidEmailAddress(emailaddress))
            {
                MessageBox.Show(TEXT.GetInterface(IniSection, "error_invalidemail") + ": " + emailaddress, "VelnoTro", MessageBoxButtons.OK, MessageBoxIcon.Error);                
                SetDefaultFocus();
                return;
            }
            Cursor = Cursors.WaitCursor;
            UInternet.QuietlyRegisterEmailAddress(RegEmailTextBox.Text);
            Cursor = Cursors.Arrow;
            Close();
        }

        /// <summary>
        /// Runs on every close, including the Register path; it only acts when no email is stored.
        /// </summary>
        private void RegistrationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            string email = Configuration.ReadStringValue(RegStatus.reg_section, "Email", "");
            if (string.IsNullOrEmpty(email))
            {
                UInternet.PreserveRegistration(RegStatus.silent_email, true);
            }
        }

        private void SetDefaultFocus()
        {
            RegEmailTextBox.Focus();
        }

        private void RegistrationForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpHelper.ShowHelpFile(this, "330");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationForm));
            pictureBox1 = new PictureBox();
            TBoxMessage = new TextBox();
            RegEmailTextBox = new TextBox();
            BtnProceed = new Button();
            LblSelect = new Label();
            LblWelcome = new Label();
            ((System.ComponentModel.ISupportInitialize) (pictureBox1)).BeginInit();
            SuspendLayout();
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pictureBox1.Image = ((Image) (resources.GetObject("pictureBox1.Image")));
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(577, 504);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            // 
            // TBoxMessage
            // 
            TBoxMessage.BackColor = Color.White;
            TBoxMessage.BorderStyle = BorderStyle.None;
            TBoxMessage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            TBoxMessage.Location = new Point(13, 219);
            TBoxMessage.Multiline = true;
            TBoxMessage.Name = "TBoxMessage";
            TBoxMessage.ReadOnly = true;
            TBoxMessage.Size = new Size(539, 45);
            TBoxMessage.TabIndex = 0;
            TBoxMessage.TabStop = false;
            TBoxMessage.Text = "Dear VelnoTro users,  we invite you to register in our User's database by providing us your email address. We  will notify registered users about updates, and new releases of VelnoTro.";
            // 
            // RegEmailTextBox
            // 
            RegEmailTextBox.BackColor = Color.White;
            RegEmailTextBox.Location = new Point(61, 332);
            RegEmailTextBox.Name = "RegEmailTextBox";
            RegEmailTextBox.Size = new Size(407, 20);
            RegEmailTextBox.TabIndex = 0;
            RegEmailTextBox.Text = "name(at)site.web";
            // 
            // BtnProceed
            // 
            BtnProceed.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            BtnProceed.Location = new Point(201, 437);
            BtnProceed.Name = "BtnProceed";
            BtnProceed.Size = new Size(137, 24);
            BtnProceed.TabIndex = 1;
            BtnProceed.Text = "Register >>";
            BtnProceed.UseVisualStyleBackColor = true;
            BtnProceed.Click += button1_Click;
            // 
            // LblSelect
            // 
            LblSelect.AutoSize = true;
            LblSelect.BackColor = Color.Transparent;
            LblSelect.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            LblSelect.Location = new Point(12, 277);
            LblSelect.Name = "LblSelect";
            LblSelect.Size = new Size(258, 13);
            LblSelect.TabIndex = 5;
            LblSelect.Text = "Please select one of the VelnoTro Registration options:";
            // 
            // LblWelcome
            // 
            LblWelcome.AutoSize = true;
            LblWelcome.BackColor = Color.Transparent;
            LblWelcome.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            LblWelcome.Location = new Point(10, 199);
            LblWelcome.Name = "LblWelcome";
            LblWelcome.Size = new Size(157, 13);
            LblWelcome.TabIndex = 6;
            LblWelcome.Text = "Thank you for installing VelnoTro!";
            // 
            // RegistrationForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(575, 502);
            Controls.Add(LblWelcome);
            Controls.Add(TBoxMessage);
            Controls.Add(LblSelect);
            Controls.Add(BtnProceed);
            Controls.Add(RegEmailTextBox);
            Controls.Add(pictureBox1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RegistrationForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "VelnoTro Registration";
            FormClosing += RegistrationForm_FormClosing;
            Load += Form1_Load;
            HelpRequested += RegistrationForm_HelpRequested;
            ((System.ComponentModel.ISupportInitialize) (pictureBox1)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
