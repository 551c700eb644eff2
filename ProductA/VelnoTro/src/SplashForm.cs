/*
 * Shows a borderless, topmost start screen and registers itself as the shared
 * Configuration.SplashProgress while it is being constructed, so other code can set its two status
 * lines and move its bar. Each status setter repaints its label at once with Refresh, so the new
 * text appears without waiting for the message loop. On closing, the form clears the shared
 * reference only when that reference still points at this form.
 */
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Local;
using VelnoTro.Properties;

namespace VelnoTro
{
    /// <summary>
    /// Start screen shown while modules load. It is the program's progress display during the
    /// start (Configuration.SplashProgress): module loading writes its status and moves the bar.
    /// </summary>
    public class SplashForm : Form, ISplashForm
    {
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private ProgressBar progressBar1;

        public SplashForm()
        {
            InitializeComponent();
            SubstituteCorner(pictureBox1);
            Configuration.SplashProgress = this;
        }

        public string StatusText1
        {
            get { return label1.Text; }
            set { label1.Text = value; label1.Refresh(); }
        }

        public string StatusText2
        {
            get { return label2.Text; }
            set { label2.Text = value; label2.Refresh(); }
        }

        public ProgressBar Bar
        {
            get { return progressBar1; }
        }

        public void SetLabel1Default()
        {
            // The result is the localized loading text, a space, then the product version.
            StatusText1 = TEXT.GetInterface("MAIN_PROGRAM", "status_loading") + " " + Application.ProductVersion;
        }

        /// <summary>
        /// Puts the program's corner picture into a form's picture box.
        /// </summary>
        public static void SubstituteCorner(PictureBox pictureBox)
        {
            pictureBox.Image = Resources.Corner1;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // A later splash may have replaced the shared reference, so only this form's own
            // registration is cleared.
            if (Configuration.SplashProgress == this)
                Configuration.SplashProgress = null;
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            pictureBox1 = new PictureBox();
            label1 = new Label();
            label2 = new Label();
            progressBar1 = new ProgressBar();
            ((System.ComponentModel.ISupportInitialize) (pictureBox1)).BeginInit();
            SuspendLayout();
            // 
            // pictureBox1
            // 
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(480, 200);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabStop = false;
            // 
            // label1
            // 
            label1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.Location = new Point(12, 210);
            label1.Name = "label1";
            label1.Size = new Size(456, 24);
            label1.Text = "VelnoTro";
            // 
            // label2
            // 
            label2.Location = new Point(12, 240);
            label2.Name = "label2";
            label2.Size = new Size(456, 18);
            label2.Text = string.Empty;
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(12, 264);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(456, 14);
            // 
            // SplashForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(480, 290);
            Controls.Add(progressBar1);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(pictureBox1);
            FormBorderStyle = FormBorderStyle.None;
            Name = "SplashForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "VelnoTro";
            TopMost = true;
            ((System.ComponentModel.ISupportInitialize) (pictureBox1)).EndInit();
            ResumeLayout(false);
        }
    }
}
