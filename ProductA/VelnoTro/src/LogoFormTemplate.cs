using System.Drawing;
using System.Windows.Forms;

namespace VelnoTro
{
    /// <summary>
    /// Base of the program's small dialogs: a form with the program's logo in its top left corner.
    /// Derived forms place LogoPicture in their own designer code.
    /// </summary>
    public class LogoFormTemplate : Form
    {
        protected PictureBox LogoPicture;

        public LogoFormTemplate()
        {
            InitializeComponent();
            LogoPicture.Image = LogoImage();
        }

        /// <summary>
        /// The icon of the running program, or none when it has no icon (e.g. under Mono).
        /// </summary>
        private static Image LogoImage()
        {
            try
            {
                Icon icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
                return icon == null ? null : icon.ToBitmap();
            }
            catch
            {
                return null;
            }
        }

        private void InitializeComponent()
        {
            LogoPicture = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(LogoPicture)).BeginInit();
            SuspendLayout();
            // 
            // LogoPicture
            // 
            LogoPicture.Location = new Point(12, 12);
            LogoPicture.Name = "LogoPicture";
            LogoPicture.Size = new Size(56, 56);
            LogoPicture.SizeMode = PictureBoxSizeMode.Zoom;
            LogoPicture.TabStop = false;
            // 
            // LogoFormTemplate
            // 
            ClientSize = new Size(400, 300);
            Controls.Add(LogoPicture);
            Name = "LogoFormTemplate";
            ((System.ComponentModel.ISupportInitialize)(LogoPicture)).EndInit();
            ResumeLayout(false);
        }
    }
}
