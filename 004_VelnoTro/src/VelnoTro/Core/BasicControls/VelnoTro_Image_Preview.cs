// placeholder until br-a10 lands
using System.ComponentModel;
using System.Windows.Forms;

namespace VelnoTro.Core.BasicControls
{
    public class VelnoTro_Image_Preview : UserControl
    {
        public VelnoTro_Image_Preview(IContainer container)
        {
            container.Add(this);
        }

        public void MouseWheelReact(int delta)
        {
        }

        public void ClearPicture()
        {
        }

        public void LoadPicture(string fileName)
        {
        }
    }
}
