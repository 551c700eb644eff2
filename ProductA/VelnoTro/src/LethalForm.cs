/*
 * Builds a fixed, topmost dialog with a read-only, scrollable details box that callers fill
 * through the public DetailsTB field. Its Close button ends the dialog with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VelnoTro
{
    /// <summary>
    /// The message shown when the program can't go on; the caller puts the reason into DetailsTB
    /// and exits after the dialog closes.
    /// </summary>
    public class LethalForm : Form
    {
        private Label LblMessage;
        public TextBox DetailsTB;
        private Button BtnClose;

        public LethalForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            LblMessage = new Label();
            DetailsTB = new TextBox();
            BtnClose = new Button();
            SuspendLayout();
            // 
            // LblMessage
            // 
            LblMessage.Location = new Point(12, 9);
            LblMessage.Name = "LblMessage";
            LblMessage.Size = new Size(460, 20);
            LblMessage.Text = "VelnoTro can't continue and will close.";
            // 
            // DetailsTB
            // 
            DetailsTB.Location = new Point(12, 34);
            DetailsTB.Multiline = true;
            DetailsTB.Name = "DetailsTB";
            DetailsTB.ReadOnly = true;
            DetailsTB.ScrollBars = ScrollBars.Vertical;
            DetailsTB.Size = new Size(460, 120);
            DetailsTB.TabStop = false;
            // 
            // BtnClose
            // 
            BtnClose.DialogResult = DialogResult.OK;
            BtnClose.Location = new Point(372, 164);
            BtnClose.Name = "BtnClose";
            BtnClose.Size = new Size(100, 24);
            BtnClose.TabIndex = 0;
            BtnClose.Text = "Close";
            BtnClose.UseVisualStyleBackColor = true;
            // 
            // LethalForm
            // 
            AcceptButton = BtnClose;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(484, 200);
            Controls.Add(BtnClose);
            Controls.Add(DetailsTB);
            Controls.Add(LblMessage);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LethalForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "VelnoTro";
            TopMost = true;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
