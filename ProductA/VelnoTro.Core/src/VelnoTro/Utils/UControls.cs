using System.Drawing;
using System.Windows.Forms;

namespace VelnoTro.Utils
{
    public static class UControls
    {
        public static void CenterControlInParent(Control c)
        {
            Control p = c.Parent;
            c.Left = (p.ClientSize.Width - c.Width) / 2;
            c.Top = (p.ClientSize.Height - c.Height) / 2;
        }

        /// <summary>
        /// Shows a picture of the control in a large window.
        /// </summary>
        public static void ViewControlLarge(Control c)
        {
            var bmp = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
            ViewBitmapLarge(bmp);
        }

        /// <summary>
        /// Shows the picture, scaled to fit, in a maximized window until it is closed.
        /// </summary>
        public static void ViewBitmapLarge(Bitmap bmp)
        {
            using (var f = new Form { WindowState = FormWindowState.Maximized, ShowInTaskbar = false, Text = "VelnoTro" })
            {
                f.Controls.Add(new PictureBox { Dock = DockStyle.Fill, Image = bmp, SizeMode = PictureBoxSizeMode.Zoom });
                f.ShowDialog();
            }
        }
    }
}
