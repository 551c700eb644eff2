// placeholder until br-a10 lands
using System.Windows.Forms;

namespace VelnoTro
{
    public class LogoFormTemplate : Form
    {
        protected PictureBox LogoPicture = new PictureBox();

        public LogoFormTemplate()
        {
            Controls.Add(LogoPicture);
        }
    }
}
