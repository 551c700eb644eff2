// placeholder until br-a10 lands
using System.Windows.Forms;

namespace VelnoTro.Dialogs
{
    public class DebugForm : Form
    {
    }
}
