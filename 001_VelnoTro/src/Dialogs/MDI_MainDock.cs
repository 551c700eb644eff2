// placeholder until br-a10 lands
using System.Windows.Forms;

namespace VelnoTro.DockingMainMock
{
    public class MDI_MainDock : Form
    {
    }
}
